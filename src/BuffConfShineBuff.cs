/// <summary>
/// Buff table shineBuff: 0 means a copy of the hero does not inherit the buff.
/// </summary>
public enum BuffConfShineBuff
{
    NotCopy = 0,
}
