/// <summary>
/// Event for scene load and init, adding or removing players, heroes and builds, and state changes,
/// carrying the raising Scene and an untyped payload.
/// </summary>
public class SceneEvent : BaseEvent
{
	public const string LOAD_COMPLETE = "SceneEvent_LoadComplete";

	public const string INIT_COMPLETE = "SceneEvent_InitComplete";

	public const string ADD_PLAYER_ALL = "addPlayerALL";

	public const string ADD_PLAYER = "addPlayer";

	public const string REMOVE_PLAYER = "removePlayer";

	public const string UPDATE_STATE = "updateState";

	public const string ADD_HERO = "addHero";

	public const string HERO_TEAM_READY = "heroTeamReady";

	public const string ADD_PLAYER_COMPLETE = "addPlayerComplete";

	public const string IS_ZHUJUE_WALK = "is_zhujue_walk";

	public const string ADD_BUILD = "ADD_BUILD";

	public Scene sender;

	public object data;

	/// <summary>
	/// Both default to null, so listeners must check sender and data before use.
	/// </summary>
	public SceneEvent(string type, Scene scene = null, object data = null) : base(type)
	{
		this.data = data;
		this.sender = scene;
	}
}
