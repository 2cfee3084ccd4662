/// <summary>
/// State of a seven-day activity reward: not done, can be taken, taken.
/// </summary>
public enum SevenActivityState
{
    NOT_FINISH = 0,
    CAN_GET = 1,
    ALREADY_GET = 2,
}
