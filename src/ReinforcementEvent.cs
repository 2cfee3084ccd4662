/// <summary>
/// Event for one update notice carrying an optional ProtoMsg.stCompSkillMsg, null when omitted.
/// </summary>
public class ReinforcementEvent : BaseEvent
{
	public const string UPDATE = "update";

	private ProtoMsg.stCompSkillMsg info;

	public ReinforcementEvent(string type, ProtoMsg.stCompSkillMsg reinforcementInfo = null) : base(type)
	{
		this.info = reinforcementInfo;
	}
}
