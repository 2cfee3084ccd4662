/// <summary>
/// Integer state codes: 0 unopened, 1 ready, 2 battle.
/// </summary>
public class  WorldBossStatus
{
    public const int UN_OPEN = 0;
    public const int READY = 1;
    public const int BATTLE = 2;
}
