/// <summary>
/// Camp ids: 1 erengu, 2 wulinmeng.
/// </summary>
public enum CampEnum
{
    erengu = 1,
    wulinmeng = 2,
}
