/// <summary>
/// Event for task updates by category, main-task fetch, monster kills and completion, storing an
/// optional mainTaskInfo and an untyped Data payload.
/// </summary>
public class TaskEvent : BaseEvent
{
	/// <summary>
	/// Its value is "TaskEvent", not the "update" that DataEvent, FubenEvent, HeroEvent and
	/// ReinforcementEvent use for their update constants.
	/// </summary>
	public const string UPDATE = "TaskEvent";

	public const string TASK_UPDATE = "TASK_UPDATE";

	public const string MAIN_TASK_UPDATE = "MAIN_TASK_UPDATE";

	public const string SUB_TASK_UPDATE = "SUB_TASK_UPDATE";

	public const string DIALY_TASK_UPDATE = "DIALY_TASK_UPDATE";

	public const string REWARD_TASK_UPDATE = "REWARD_TASK_UPDATE";

	public const string CAMP_TASK_UPDATE = "CAMP_TASK_UPDATE";

	public const string WANTED_TASK_UPDATE = "WANTED_TASK_UPDATE";

	public const string TEAM_WANTED_UPDATE = "TEAM_WANTED_UPDATE";

	public const string CANG_BAO_TASK_UPDATE = "CANG_BAO_TASK_UPDATE";

	public const string GET_MAIN_TASK = "GET_MAIN_TASK";

	public const string WANTED_TASK_UPDATE_IN_NPC = "WANTED_TASK_UPDATE_IN_NPC";

	public const string KILL_TASK_MONSTER = "TASK_MONSTER";

	public const string COMPLETE = "TaskComplete";

	private mainTaskInfo info;

	public object Data;

	public TaskEvent(string type, mainTaskInfo task = null, object data = null) : base(type)
	{
		this.info = task;
		this.Data = data;
	}
}
