/// <summary>
/// 感恩节活动事件
/// </summary>
public class ThanksgivingActivityEvent : BaseEvent
{
    /// <summary>
    /// Event type names for activity info updates and reward updates, passed to the BaseEvent
    /// constructor.
    /// </summary>
    public const string UPDATE_ACTIVITY_INFO = "UPDATE_ACTIVITY_INFO";
    public const string UPDATAE_REWARD = "UPDATAE_REWARD";

    public ThanksgivingActivityEvent(string type) : base (type)
    {

    }
}
