/*
 * Shows a dialog saying a feature needs VIP level n, with PayManager.Pay and ClickPrivilege as its
 * two actions and a close button added. ClickPrivilege opens the VIP module from actor level 10,
 * otherwise shows a notice.
 */
using System;
using UnityEngine;

public class VipTripsPrivilege
{
    public static void SelectPrivilege(int level)
	{
        Alert.Show(LanguageXml.GetLanguage("此功能需达到V") + level + LanguageXml.GetLanguage("后开启！"), PayManager.Pay, ClickPrivilege, string.Empty, LanguageXml.GetLanguage("充 值"), LanguageXml.GetLanguage("查看更多特权"), true, true, null, false, delegate(Alert alert)
        {
            CloseButton.AddCloseButton(alert.transform, new Action(alert.Hide), null);
        });
	}


    static System.Action<Alert> ask;

    static void ClickPrivilege()
    {
        if (Global.ActorInfo.Level < 10)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_VIP);
        }
    }
}
