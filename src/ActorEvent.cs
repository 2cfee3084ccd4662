/// <summary>
/// Event for a single level-up type string, with no payload.
/// </summary>
public class ActorEvent : BaseEvent
{
	public const string LEVEL_UP = "levelUp";

	public ActorEvent(string type) : base(type)
	{
	}
}
