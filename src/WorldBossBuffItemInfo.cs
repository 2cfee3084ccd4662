/// <summary>
/// Data holder for a world boss buff: count, cost and two percentage values.
/// </summary>
public class WorldBossBuffItemInfo
{
    public int count;
    public int cost;
    public int addPercent;
    public int perCent;
}
