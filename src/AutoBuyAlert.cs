/*
 * Confirmation alert with an extra auto-buy checkbox. The static Show builds it from a prefab and
 * shows it above other modules. The module data chooses which of two SettingManager flags the
 * checkbox reads and writes. Clicking the box flips that flag, and Cancel clears it. Both
 * broadcast the new value as a SELECT event, and IsSelect reports the last value set here.
 */
using System;
using UnityEngine;

public class AutoBuyAlert : Alert
{

    private GameObject selectAutoBuy;
    int type;
    int select;

    public static Alert Show(string message, Action onOk = null, Action onCancel = null, string notice = "", string okLabel = "", string cancelLabel = "", bool okVipColor = false, bool cancelVipColor = false, Action noticeFun = null, object data = default(object))
    {
        // Empty button labels fall back to localized default texts.
        if (okLabel == string.Empty)
        {
            okLabel = LanguageXml.GetLanguage("确 定");
        }
        if (cancelLabel == string.Empty)
        {
            cancelLabel = LanguageXml.GetLanguage("取 消");
        }
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/" + ModuleEnum.UI_AUTO_BUY_ALERT_PANEL));
        // The prefab's AppModule component must be an Alert, because the cast throws otherwise.
        Alert alert = (Alert)go.GetComponent<AppModule>();
        alert.ShowAlert(message, onOk, onCancel, notice, okLabel, cancelLabel, okVipColor, cancelVipColor, noticeFun, data);

        UIPanel panel = go.GetComponent<UIPanel>();
        // The depth is set after ShowAlert, so the alert draws at AlertDepth.
        panel.depth = ModuleManager.AlertDepth;
        return alert;
    }

    protected override void OnAwake()
    {
        selectAutoBuy = transform.Find("selectAutoBuy/selectAutoBuy").gameObject;
        UIEventListener.Get(transform.Find("selectAutoBuy").gameObject).onClick = SelectClick;
        transform.Find("selectAutoBuy/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("材料不足自动购买");
        TextureLoader.SetUISpriteAndLabel(this.transform, "UI_AUTO_BUY_ALERT_PANEL");
        // The checkbox and its texts are set up before base.OnAwake runs.
        base.OnAwake();
    }

    protected override void OnShow()
    {

        // data is a boxed int or null (Show's default); 0 uses IsAutoDZBuySelect, 1 uses
        // IsAutoRLBuySelect, and null or any other value leaves the toggle as it is.
        type = data == null ? -1 : (int)data;
        if(type ==0)
        {
            selectAutoBuy.SetActive(SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 1);
        }
        else if(type ==1)
        {
            selectAutoBuy.SetActive(SingletonInstance<SettingManager>.Instance.IsAutoRLBuySelect == 1);
        }
        base.OnShow();
    }

    private void SelectClick(GameObject go)
    {
        if (type == 0)
        {
            // The stored flag is flipped, so 0 becomes 1 and any other value becomes 0. When type
            // is neither 0 nor 1, select keeps its previous value and is still broadcast.
            select = SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect == 0 ? 1 : 0;
            SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect = select;
        }
        else if (type == 1)
        {
            select = SingletonInstance<SettingManager>.Instance.IsAutoRLBuySelect == 0 ? 1 : 0;
            SingletonInstance<SettingManager>.Instance.IsAutoRLBuySelect = select;
        }

        selectAutoBuy.SetActive(select == 1);
        // Listeners receive the new state, 1 or 0, as the event's data under UI_ALERT.
        ModuleManager.DispathcEvent(new ModuleEvent("SELECT", ModuleEnum.UI_ALERT, select));
    }


    /// <summary>
    /// Cancel turns auto-buy off for the current type before the base cancel handling runs.
    /// </summary>
    protected override void OnCancelClick(GameObject obj)
    {
        if (type == 0)
        {
            select = 0;
            SingletonInstance<SettingManager>.Instance.IsAutoDZBuySelect = select;
        }
        else if (type == 1)
        {
            select = 0;
            SingletonInstance<SettingManager>.Instance.IsAutoRLBuySelect = select;
        }
        ModuleManager.DispathcEvent(new ModuleEvent("SELECT", ModuleEnum.UI_ALERT, select));
        base.OnCancelClick(obj);
    }

    /// <summary>
    /// The select field starts at 0 and changes only in SelectClick and OnCancelClick, so this
    /// reads false until one of them sets it to 1.
    /// </summary>
    public bool IsSelect
    {
        get
        {
            return select == 1;
        }
    }

}
