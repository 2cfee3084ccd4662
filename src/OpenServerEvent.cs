/*
 * Event that the open-server proxy dispatches, carrying a type string and an optional untyped
 * payload.
 */
using ProtoMsg;

public class OpenServerEvent : BaseEvent
{
    public const string DAY_RECHARGE_INFO = "DAY_RECHARGE_INFO";
    public const string GET_DAY_RECHARGE_REWARD = "GET_DAY_RECHARGE_REWARD";

    public object data;

    public OpenServerEvent(string type, object data = null) : base(type)
    {
        this.data = data;
    }
}
