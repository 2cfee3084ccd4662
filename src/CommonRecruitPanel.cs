/// <summary>
/// Base panel for recruit screens: it keeps gold, diamond and two token counts current in the top
/// bar and leaves cost and result handling to subclasses through virtual hooks. OnAwake caches the
/// labels and fills the currency text once. OnShow subscribes to socket command 6155, the lottery
/// panel-info and result events, and bag item updates, then requests a bag refresh and the lottery
/// panel info. OnHide removes the same four listeners. Panel info is routed to OnUpdateCostInfo and
/// results to OnResultInfo, and both are empty here.
/// </summary>
public class CommonRecruitPanel : AppModule
{
    protected UILabel coinTxt;
    protected UILabel diamondTxt;
    protected const int MAX_RECRUIT_NUM = 10;

    private UILabel jinLingNumTxt;
    private UILabel yinLingNumTxt;
	public CommonRecruitPanel()
	{
	}

	protected override void OnAwake()
	{
        CloseButton.AddCloseButton(this.transform, ClosePanel);
        ResizeUtil.AlignToTop(this.transform.Find("topContainer").gameObject);
        ResizeUtil.AlignToBottom(this.transform.Find("bottomContainer").gameObject);
        coinTxt = this.transform.Find("topContainer/coinBtn/coinTxt").gameObject.GetComponent<UILabel>();
        diamondTxt = this.transform.Find("topContainer/diamondBtn/diamondTxt").gameObject.GetComponent<UILabel>();

        jinLingNumTxt = this.transform.Find("topContainer/jinlingSprite/numTxt").gameObject.GetComponent<UILabel>();
        yinLingNumTxt = this.transform.Find("topContainer/yinlingSprite/numTxt").gameObject.GetComponent<UILabel>();
        // A null event fills the currency labels right away, before any 6155 update. The token
        // counts wait for the first ItemUpdate.
        OnUpdateResource(null);
	}

    protected override void OnShow()
    {
        SocketManager.AddCmdListener(6155u, OnUpdateResource);

        LotteryManager.AddEventListener("lotteryPanelInfo", OnUpdateInfo);
        LotteryManager.AddEventListener("lotteryResultInfo", OnResultInfo);

        ItemManager.AddEventListener("ItemUpdate", OnUpdateItemList);
        // The listeners are added before these requests are sent, so replies to them reach the
        // handlers above.
        ItemManager.UpdateList(ItemEnum.BAG);
        SingletonInstance<LotteryManager>.Instance.RequestLotteryPanelInfo();
    }

    protected override void OnHide()
    {
        ItemManager.RemoveEventListener("ItemUpdate", OnUpdateItemList);
        SocketManager.RemoveCmdListener(6155u, OnUpdateResource);
        LotteryManager.RemoveEventListener("lotteryPanelInfo", OnUpdateInfo);
        LotteryManager.RemoveEventListener("lotteryResultInfo", OnResultInfo);
    }

    protected virtual void OnUpdateInfo(BaseEvent be)
    {
        OnUpdateCostInfo();
    }

    private void OnUpdateItemList(BaseEvent be)
    {
        yinLingNumTxt.text = ItemManager.GetItemCnt(SingletonInstance<ChouJiangXml>.Instance.YinlingId).ToString();
        jinLingNumTxt.text = ItemManager.GetItemCnt(SingletonInstance<ChouJiangXml>.Instance.JinlingId).ToString();
    }

    protected virtual void OnUpdateCostInfo()
    {

    }

    protected virtual void OnResultInfo(BaseEvent be)
    {

    }

    protected virtual void ClosePanel()
    {
        this.Hide();
    }

    protected virtual void OnUpdateResource(BaseEvent be)
    {
        this.coinTxt.text = Global.ActorInfo.Gold.ToString();
        this.diamondTxt.text = Global.ActorInfo.Diamand.ToString();
    }
}
