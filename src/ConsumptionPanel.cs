/*
 * Describes an accumulated-spending gift pack from the OpenserverModel passed as module data. It
 * shows the title, the amount that must be spent, and one reward line per item.
 */
using UnityEngine;

public class ConsumptionPanel : AppModule
{
    UILabel titleTxt;
    UILabel contentTxt;
    UILabel rewardTxt;
    OpenserverModel openserverModel;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, Hide);
        titleTxt = this.transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
        contentTxt = this.transform.Find("contentTxt").gameObject.GetComponent<UILabel>();
        rewardTxt = this.transform.Find("rewardTxt").gameObject.GetComponent<UILabel>();
		transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("礼包内容：");
        base.OnAwake();
    }
    protected override void OnShow()
    {
        openserverModel = this.data as OpenserverModel;
        titleTxt.text = openserverModel.desc;
        contentTxt.text = LanguageXml.GetLanguage("活动期间累计消费") + openserverModel.yb + LanguageXml.GetLanguage("元宝，即可领取该礼包。");
        string rewardinfo = string.Empty;
        // Each reward becomes the item's quality-coloured name plus " xCount"; lines are joined
        // with newlines, so two items give "A x2\nB x5". Each ID must exist in itemConfMap.
        foreach (ItemInfo kvp in openserverModel.itemList)
        {
            ItemConf item = SingletonInstance<ConfigManager>.Instance.itemConfMap[kvp.ID];
            if (rewardinfo != string.Empty)
            {
                rewardinfo += "\n";
            }
            rewardinfo += QualityColor.GetColorText(item.Name, item.Quality) + " x" + kvp.Count;
        }
        rewardTxt.text = rewardinfo;
        base.OnShow();
    }
}
