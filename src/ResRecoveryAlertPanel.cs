using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI_RES_RECOVERY_ALERT_PANEL: the items and the coin or ingots of a rebirth or a recovery.
/// ChongshengPage shows it with a LianhuaChongshengModel, a reborn hero's returned items and ingots
/// (glod); OK closes it. ResRecoveryGrid and ResRecoveryPage show it with a ResRecoveryModel, what
/// one entry or one one-key button gives and what it costs; OK sends the recovery (6832: the
/// model's index, then 1 for a one-key button or 0 for an entry) once coin or ingots suffice, and
/// the server answers with the new recovery info (6831).
/// </summary>
public class ResRecoveryAlertPanel : AppModule
{
    private UILabel titleTxt;

    private UILabel desTxt;

    private UIGrid itemGrid;

    private GameObject coinIcon;

    private GameObject ybIcon;

    private UILabel moneyTxt;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        desTxt = transform.Find("desTxt").GetComponent<UILabel>();
        itemGrid = transform.Find("itemGrid").GetComponent<UIGrid>();
        coinIcon = transform.Find("coinIcon").gameObject;
        ybIcon = transform.Find("ybIcon").gameObject;
        moneyTxt = transform.Find("moneyTxt").GetComponent<UILabel>();
        transform.Find("okBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
        UIEventListener.Get(transform.Find("okBtn").gameObject).onClick = OnOk;
    }

    protected override void OnShow()
    {
        List<ItemInfo> itemInfoList;
        LianhuaChongshengModel chongsheng = data as LianhuaChongshengModel;
        if (chongsheng != null)
        {
            titleTxt.text = LanguageXml.GetLanguage("重生");
            desTxt.text = chongsheng.hero.Name + LanguageXml.GetLanguage("重生成功，返还以下资源");
            SetMoney(false, (uint)chongsheng.glod);
            itemInfoList = chongsheng.itemInfoList;
        }
        else
        {
            ResRecoveryModel model = (ResRecoveryModel)data;
            titleTxt.text = LanguageXml.GetLanguage(model.isNeedCoin ? "铜币找回50%" : "元宝找回100%");
            desTxt.text = model.resRecoverConf.findResDes;
            SetMoney(model.isNeedCoin, model.isNeedCoin ? model.needCoin : model.needYb);
            itemInfoList = model.itemInfoList;
        }
        for (int i = 0; i < itemInfoList.Count; i++)
        {
            ItemGrid grid = ItemGrid.GetItemGrid();
            grid.transform.parent = itemGrid.transform;
            grid.transform.localScale = Vector3.one;
            grid.Info = itemInfoList[i];
            grid.IsShowName = true;
        }
        itemGrid.Reposition();
    }

    private void SetMoney(bool isCoin, uint num)
    {
        coinIcon.SetActive(isCoin);
        ybIcon.SetActive(!isCoin);
        moneyTxt.text = num.ToString();
    }

    private void OnOk(GameObject go)
    {
        ResRecoveryModel model = data as ResRecoveryModel;
        if (model != null)
        {
            if (model.isNeedCoin && Global.ActorInfo.Gold < model.needCoin)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
                return;
            }
            if (!model.isNeedCoin && Global.ActorInfo.Diamand < model.needYb)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("元宝不足！"), 1.5f);
                return;
            }
            SocketManager.Send(CmdID.C_6832, model.Index, model.isOneKey ? 1u : 0u);
        }
        Hide();
    }
}
