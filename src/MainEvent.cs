/// <summary>
/// Holds five type-name strings; its constructor is private, so only code inside MainEvent can
/// create one, passing an optional object to eventObj.
/// </summary>
public class MainEvent : BaseEvent
{
	/// <summary>
	/// This, the other two TASK_ strings and PAOPAO_SEND_TARGET are static but not const, so they
	/// can be reassigned at runtime and cannot serve as switch case labels.
	/// </summary>
	public static string TASK_TEMPLATE_BTN_CLICK = "TASK_TEMPLATE_BTN_CLICK";

	public static string TASK_TEMPLATE_BTN_GO_CLICK = "TASK_TEMPLATE_BTN_GO_CLICK";

	public static string TASK_TEMPLATE_BTN_IMMIDATE_CLICK = "TASK_TEMPLATE_BTN_IMMIDATE_CLICK";

	public const string FACEBOOK_ID_UPDATE = "FACEBOOK_ID_UPDATE";

	public static string PAOPAO_SEND_TARGET = "PAOPAO_SEND_TARGET";

	private MainEvent(string type, object obj = null) : base(type, obj)
	{
	}
}
