/// <summary>
/// An event of the Dongying invasion activity, with an optional value (e.g. time left).
/// </summary>
public class DongYingEvent : BaseEvent
{
    public object Data;

    public DongYingEvent(string type, object data = null) : base(type)
    {
        Data = data;
    }
}
