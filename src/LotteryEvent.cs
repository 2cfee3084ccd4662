/// <summary>
/// Event for lottery clicks, panel and result info and a flip-again request, with an untyped
/// payload in data that receivers cast as the raiser intended.
/// </summary>
public class LotteryEvent : BaseEvent
{
	public const string LOTTERY_MAIN_CLICK = "lotteryMainClick";

	public const string LOTTERY_OPERATE_CLICK = "lotteryOperateClick";

	public const string LOTTERY_PANEL_INFO = "lotteryPanelInfo";

	public const string LOTTERY_RESULT_INFO = "lotteryResultInfo";

	public const string FLIP_AGAIN = "flipAgain";

	public object data;

	public LotteryEvent(string type, object data = null) : base(type)
	{
		this.data = data;
	}
}
