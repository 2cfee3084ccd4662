/*
 * Shows the merge-server discount item page: rule text, the crossed-out old price and the new
 * price from PriceXml, and the stock that is left. Init looks up the labels, fills the static
 * texts once and hooks the buy button to SpecialBuyPanel.Setup. Show registers listeners for the
 * UI-info and purchase replies and then requests the current info. Both replies write the
 * remaining count to the label and to the static lastItemCount.
 */
using ProtoMsg;
using UnityEngine;

public class ServiceCombinePage3 : BasePage
{
    private ServiceCombinePage3 currentPage;
    public ServiceCombinePage3 CurrentPage
    {
        get { return currentPage; }
        set { currentPage = value; }
    }

    private Transform TRoot;    
    private UILabel Rule;

    private UILabel RemainningNumber;
    private UILabel BeforePrice;
    private UILabel NowPrice;

    private UIButton BtnBuy;

    public ServiceCombinePage3(Transform parent, string type) : base(parent, type)
    {
    }

    /// <summary>
    /// Static, so the last remaining count the server reported is shared by every instance and can
    /// be read without a page reference.
    /// </summary>
    public static uint lastItemCount;

    protected override void Init()
    {
        TRoot = transform.Find("TRoot");
        Rule = transform.Find("TRoot/Rule1/Label").gameObject.GetComponent<UILabel>();

        RemainningNumber = transform.Find("TRoot/Rule2/Remainning/Number").gameObject.GetComponent<UILabel>();
        BtnBuy = transform.Find("TRoot/Rule2/BtnBuy").gameObject.GetComponent<UIButton>();
        BeforePrice = transform.Find("TRoot/Rule2/ICON/Before/Price").gameObject.GetComponent<UILabel>();
        NowPrice = transform.Find("TRoot/Rule2/ICON/After/Price").gameObject.GetComponent<UILabel>();

        // Refresh runs only here, so the prices and end time come from PriceXml as it was when the
        // page was built.
        Refresh();

        EventDelegate.Add(BtnBuy.onClick, SpecialBuyPanel.Setup);
        base.Init();
    }

    public override void Show()
    {
        // Both listeners are registered before RequestOpen sends its request, so the first reply
        // is caught.
        ProtoManager.AddMsgListener<stRetMergeServerItemUI_SC>(ServerOpen);
        ProtoManager.AddMsgListener<stRetBuyMergeServerItem_SC>(ServerBuyStone);
        RequestOpen();
        base.Show();
    }

    public override void Hide()
    {
        ProtoManager.RemoveMsgListener<stRetMergeServerItemUI_SC>(ServerOpen);
        ProtoManager.RemoveMsgListener<stRetBuyMergeServerItem_SC>(ServerBuyStone);
        base.Hide();
    }

    public void RequestOpen()
    {
        var req = new stReqMergeServerItemUI_CS();
        ProtoManager.Send(req);
    }

    public void ServerOpen(BaseEvent obj)
    {
        var e = (ProtoEvent) obj;
        var data = e.GetData<stRetMergeServerItemUI_SC>();

        // A purchase reply updates this too, so it always holds whichever reply came last.
        lastItemCount = data.left_count;
        RemainningNumber.text = LanguageXml.GetLanguage("剩余数量：") + data.left_count;
    }

    public void ServerBuyStone(BaseEvent obj)
    {
        var e = (ProtoEvent)obj;
        var data = e.GetData<stRetBuyMergeServerItem_SC>();

        lastItemCount = data.left_count;
        RemainningNumber.text = LanguageXml.GetLanguage("剩余数量：") + data.left_count;
    }

    private void Refresh()
    {
        TRoot.gameObject.SetActive(true);

        Rule.text = LanguageXml.GetLanguage("活动规则：\n1、活动期间，在活动页面购买道具享受特惠折扣。 \n2、仅在活动页面购买指定道具享有特价，商城等其他方式购买仍需支付原价。\n活动截止时间: ") + SingletonInstance<PriceXml>.Instance.EndTime;   

        // The value is wrapped in NGUI strikethrough markup, so the old price is drawn crossed
        // out.
        BeforePrice.text = "[s]" + SingletonInstance<PriceXml>.Instance.BeforePrice + "[/s]";
        NowPrice.text = SingletonInstance<PriceXml>.Instance.NowPrice.ToString();
    }

}
