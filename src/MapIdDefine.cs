/// <summary>
/// Map ids of the two tower maps, where every player is shown.
/// </summary>
public class MapIdDefine
{
    public const int BossTowerMap = 507;
    public const int DevilTowerMap = 508;
}
