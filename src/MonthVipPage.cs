/*
 * Drives the month-card tab of the welfare panel by rendering the card state cached in
 * WelfareProxy.Instance.ackTaoCanCardInfo. Its single button either opens payment or sends a claim
 * request. Awake wires the view and draws once from the cached data. Show and Hide add and remove
 * the two proxy listeners, so refreshes and claim results reach the page only while it is shown. A
 * claim goes out as message 6818, and its outcome comes back through ackTaoCanCardRewardResult.
 */
using UnityEngine;

public class MonthVipPage : WelfareBasePage
{
    private GameObject getBtn;

    private GameObject tipTxt;

    private UILabel timeTxt;

    private UILabel ybTxt;

    private UILabel stateTxt;
		
	/// <summary>
	/// Button captions for the buy, claim and claimed states, looked up once per page instance when
	/// the fields initialize.
	/// </summary>
	private string RECHARGE = LanguageXml.GetLanguage("购买");

	private string CAN_GET = LanguageXml.GetLanguage("领取");

	private string GETTED = LanguageXml.GetLanguage("已领取");

    public MonthVipPage(Transform parent, WelfarePanelPage type)
        : base(parent, type)
    {
    }

    protected override void Awake()
    {
        transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余：");
        transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日可领取：");
        transform.Find("Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("月卡");
        transform.Find("Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色相关奖励在本界面领取");
        transform.Find("tipTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前月卡剩余天数不足，请点击右侧按钮购买。");
        stateTxt = transform.Find("getBtn/stateTxt").gameObject.GetComponent<UILabel>();
        timeTxt = transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
        ybTxt = transform.Find("ybTxt").gameObject.GetComponent<UILabel>();
        getBtn = transform.Find("getBtn").gameObject;
        tipTxt = transform.Find("tipTxt").gameObject;
        tipTxt.SetActive(false);
        UIEventListener.Get(getBtn).onClick = ReqGetReward;
        // Draws from whatever card info the proxy already holds, because the info listener is only
        // added later in Show.
        OnAckTaoCanCardInfo(null);
    }

    public override void Show()
    {
        WelfareProxy.Instance.AddEventListener("ACK_TAO_CAN_CARD_INFO", OnAckTaoCanCardInfo);
        WelfareProxy.Instance.AddEventListener("ACK_TAO_CAN_CARD_REWARD", RetGetReward);
        base.Show();
    }

    public override void Hide()
    {
        WelfareProxy.Instance.RemoveEventListener("ACK_TAO_CAN_CARD_INFO", OnAckTaoCanCardInfo);
        WelfareProxy.Instance.RemoveEventListener("ACK_TAO_CAN_CARD_REWARD", RetGetReward);
        base.Hide();
    }

    private void ReqGetReward(GameObject go)
    {
        if (WelfareProxy.Instance.ackTaoCanCardInfo == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }
        // Only a leftDay of exactly zero opens payment here; any other value goes on to the claim
        // request.
        if (WelfareProxy.Instance.ackTaoCanCardInfo.leftDay == 0)
        {
            PayManager.Pay();
            return;
        }
        ByteArray b = new ByteArray();
        // The request body is one unsigned byte holding the month card's type from VipRechargeXML.
        b.WriteUnsignedByte(VipRechargeXML.MonthCard.type);
        SocketManager.Send(6818u, b);
    }

    private void RetGetReward(BaseEvent be)
    {
        // Result 0 marks the claim as done on the button, 1 and 2 only show a popup, and any other
        // value changes nothing.
        if (WelfareProxy.Instance.ackTaoCanCardRewardResult == 0)
        {
            stateTxt.text = GETTED;
            NguiUtil.SetGreyAndBoxCollider(getBtn, true);
            return;
        }
        if (WelfareProxy.Instance.ackTaoCanCardRewardResult == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已领！"), 1.5f);
            return;
        }
        if (WelfareProxy.Instance.ackTaoCanCardRewardResult == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已过期，不可领取！"), 1.5f);
            return;
        }
    }

    private void OnAckTaoCanCardInfo(BaseEvent be)
    {
        if (WelfareProxy.Instance.ackTaoCanCardInfo == null)
        {
            return;
        }
        // Status 0 and 1 choose the button caption, and for any other status the caption keeps its
        // previous text. For example, status 1 with leftDay 5 shows the claimed caption and greys
        // the button, while status 1 with leftDay 0 shows the buy caption.
        if (WelfareProxy.Instance.ackTaoCanCardInfo.status == 0)
        {
            stateTxt.text = WelfareProxy.Instance.ackTaoCanCardInfo.leftDay <= 0 ? RECHARGE : CAN_GET;
        }
        else if (WelfareProxy.Instance.ackTaoCanCardInfo.status == 1)
        {
            if (WelfareProxy.Instance.ackTaoCanCardInfo.leftDay > 0)
            {
                stateTxt.text = GETTED;
                NguiUtil.SetGreyAndBoxCollider(getBtn, true);
            }
            else
            {
                stateTxt.text = RECHARGE;
            }
        }
        // With days left, the amount label shows diamond and the shortage tip hides; with leftDay
        // 0 or less, the amount is "0" and the tip shows.
        if (WelfareProxy.Instance.ackTaoCanCardInfo.leftDay > 0)
        {
            tipTxt.SetActive(false);
            ybTxt.text = WelfareProxy.Instance.ackTaoCanCardInfo.diamond.ToString();
        }
        else
        {
            tipTxt.SetActive(true);
            ybTxt.text = "0";
        }
        // The remaining time is leftDay followed by the localized day suffix.
        timeTxt.text = WelfareProxy.Instance.ackTaoCanCardInfo.leftDay + LanguageXml.GetLanguage("天");
    }
}
