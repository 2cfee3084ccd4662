/// <summary>
/// State of an activity reward row: not done, done (can be taken), taken.
/// </summary>
public enum ActivityStateType
{
    NOT_FINISH = 0,
    FINISH = 1,
    RECEIVED = 2,
}
