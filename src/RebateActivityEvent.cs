/// <summary>
/// An event that carries an optional payload, read back through Data; the payload is null when none
/// is passed.
/// </summary>
public class RebateActivityEvent : ThanksgivingActivityEvent
{
	private object data;

	public RebateActivityEvent(string type, object data = null) : base(type)
	{
		this.data = data;
	}

	public object Data
	{
		get
		{
			return data;
		}
	}
}
