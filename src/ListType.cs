/// <summary>
/// Three list kinds, numbered implicitly from 0 (Level) to 2 (ConsumGold) to 2 (Charm).
/// </summary>
public enum ListType
{
    Level,
    ConsumGold,
    Charm,
}
