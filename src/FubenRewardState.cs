/// <summary>
/// State of a chapter star chest: not reached, can be taken, taken.
/// </summary>
public enum FubenRewardState
{
    NOT_REACH = 0,
    CAN_GET = 1,
    RECEIVED = 2,
}
