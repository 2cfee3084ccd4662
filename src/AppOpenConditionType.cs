/// <summary>
/// Three condition kinds with explicit values 1 to 3, so 0 names no member.
/// </summary>
public enum AppOpenConditionType
{
    level = 1,
    task = 2,
    vip = 3,
}
