/// <summary>
/// Event for a path stop with a Status of Normal, Brock or Cancel; its PATH_STOP string differs
/// from MapEvent.PATH_STOP, so the two never match.
/// </summary>
public class PlayerPathEvent : BaseEvent
{
	public enum Status
	{
		Normal,
		Brock,
		Cancel
	}

	public const string PATH_STOP = "PathStop";

	public PlayerPathEvent.Status state;

	public PlayerPathEvent(string type, PlayerPathEvent.Status sts = PlayerPathEvent.Status.Normal) : base(type)
	{
		this.state = sts;
	}
}
