// 帮会相关的事件

public class GangEvent : BaseEvent
{
    public const string BACK_TRIAL_INFO = "BACK_TRIAL_INFO"; //冒险团-试炼信息

    public const string BACK_TRIAL_REWARD = "BACK_TRIAL_REWARD"; //试炼结束界面

    public const string BACK_TRIAL_CONTRIBUTION_INFO = "BACK_TRIAL_CONTRIBUTION_INFO"; //贡献界面信息

    public const string BACK_TRIAL_DISTRIBUTION_REWARD = "BACK_TRIAL_DISTRIBUTION_REWARD"; //獎勵分配

    /// <summary>
    /// Payload set once in the constructor and exposed read-only through Data.
    /// </summary>
    private object data;

    /// <summary>
    /// dada defaults to null, so an event with no payload can be raised with just its type string.
    /// </summary>
    public GangEvent(string type, object dada = null)
        : base(type)
    {
        data = dada;
    }

    public object Data
    {
        get { return data; }
    }
}
