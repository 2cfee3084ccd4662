/// <summary>
/// Five path kinds, numbered implicitly from 0 (stay) to 4 (backparabola).
/// </summary>
public enum ActionPathType
{
    stay,
    line,
    parabola,
    backline,
    backparabola,
}
