/// <summary>
/// Kinds of player bubble: a fight invite, revenge, gold, and function bubbles (FUNC and the four
/// numbers after it).
/// </summary>
public enum ActiveTypeEnum
{
    ACTIVE_TYPE_FIGHT = 1,
    ACTIVE_TYPE_REVERGE = 2,
    ACTIVE_TYPE_GOLD = 3,
    ACTIVE_TYPE_FUNC = 4,
}
