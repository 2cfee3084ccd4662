/// <summary>
/// Camp ids as the player's campId holds them: 1 erengu, 2 wulinmeng.
/// </summary>
public enum CampInitEnum
{
    CAMP_EREN = 1,
    CAMP_WULIN = 2,
}
