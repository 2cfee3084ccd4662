/*
 * Event whose type strings name three results of the seven-day activity.
 */
using UnityEngine;

public class SevenDaysActiveEvent : BaseEvent
{
    public const string RET_ACTIVE_INFO = "RET_ACTIVE_INFO";

    public const string RET_GET_RWD = "RET_GET_RWD";

    public const string RET_GET_HERO = "RET_GET_HERO";

    public SevenDaysActiveEvent(string type)
        : base(type)
    {
    }
}
