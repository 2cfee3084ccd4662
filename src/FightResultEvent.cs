/// <summary>
/// Battle result event with a type string (Win, Fail, OVER) and optional data.
/// </summary>
public class FightResultEvent : BaseEvent
{
	public const string Win = "win";

	public const string Fail = "fail";

	public const string OVER = "over";

	public object data;

	public FightResultEvent(string type, object data = null) : base(type)
	{
		this.data = data;
	}
}
