/// <summary>
/// Event carrying one of four gang-war update type names plus an optional payload of any type; the
/// payload is set only in the constructor and read back through Data.
/// </summary>
public class GangWarEvent : BaseEvent
{
    public const string UPDATE_REMATCH_VS_INFO = "UPDATE_REMATCH_VS_INFO";
    public const string UPDATE_FINAL_VS_INFO = "UPDATE_FINAL_VS_INFO";
    public const string UPDATE_FINAL_REWARD = "UPDATE_FINAL_REWARD";
    public const string UPDATE_DISTRIBUTION_REWARD = "UPDATE_DISTRIBUTION_REWARD";

    private object data;

    public GangWarEvent(string type, object dada = null)
        : base(type)
    {
        this.data = dada;
    }
    /// <summary>
    /// 得到消息体
    /// </summary>
    public object Data
    {
        get
        {
            return data;
        }
    }
}
