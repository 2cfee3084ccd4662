/// <summary>
/// Event that carries an app id, with type strings for removing an app and for adding or removing a
/// red point.
/// </summary>
public class AppOpenEvent : BaseEvent {
	public const string REMOVE_APP = "REMOVE_APP";
	public const string REMOVE_RED_POINT = "REMOVE_RED_POINT";
	public const string ADD_RED_POINT = "ADD_RED_POINT";

	int appId = 0;
	public AppOpenEvent(string type, int appId) : base(type) {
		this.appId = appId;
	}

	public int AppId {
		get { return appId; }
	}
}
