/// <summary>
/// Event carrying only a type string: generic update, add and remove notices, plus names of single
/// values that changed, such as camp, online state, quality, name, team, gold, VIP and gang logo or
/// name.
/// </summary>
public class DataEvent : BaseEvent
{
	/// <summary>
	/// Same string as FubenEvent.UPDATE, HeroEvent.UPDATE and ReinforcementEvent.UPDATE, so only
	/// the event's class, not its Type, tells these apart.
	/// </summary>
	public const string Update = "update";

	public const string Add = "add";

	public const string Remove = "remove";

	public const string CampType = "CampType";

	public const string ActionRes = "ActionRes";

	public const string Online = "Online";

	public const string GameQuality = "GameQuality";

	public const string UpdateName = "UpdateName";

	public const string Team = "Team";

	public const string AuraFlagType = "auraFlagType";

	public const string QuickFightStatus = "QuickFightStatus";

	public const string CampBattleStatus = "CampBattleStatus";

	public const string IsDead = "IsDead";

	public const string UsStatus = "UsStatus";

	public const string GB_COMBO = "GB_COMBO";

	public const string TaskState = "TaskState";

	public const string TitleId = "TitleId";

	public const string GoldChange = "GoldChange";

	public const string UPDATE_VIP = "UPDATE_VIP";

	public const string UPDATE_GANG_LOGO = "UPDATE_GANG_LOGO";

	public const string UPDATE_GANG_NAME = "UPDATE_GANG_NAME";

	public DataEvent(string type) : base(type)
	{
	}
}
