/// <summary>
/// Currency codes for world boss purchases: 0 for coin, 1 for gold.
/// </summary>
public class WorldBossBuyType
{
    public const int COIN = 0;
    public const int GOLD = 1;
}
