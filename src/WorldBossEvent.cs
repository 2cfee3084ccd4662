/// <summary>
/// World boss event with an untyped payload, plus the string type names that listeners subscribe
/// to. data defaults to null, so a receiver must cast it to whatever the sender supplied and handle
/// events sent without a payload.
/// </summary>
public class WorldBossEvent : BaseEvent
{
    public object data;

    public const string WORLD_BOSS_BUFF_BUY_RESULT = "WorldBossBuffBuyResult";
    public const string WORLD_BOSS_BUFF_COUNT = "WorldBossBuffCount";
    public const string WORLD_BOSS_BATTLE_RESULT = "WorldBossBattleResult";
    public const string WORLD_BOSS_SYNC_INFO = "WorldBossSyncInfo";
    public const string WORLD_BOSS_ENTER_RESULT = "WorldBossEnterResult";
    public const string WORLD_BOSS_MAIN_INFO = "WorldBossMainInfo";
    public const string WORLD_BOSS_CHALLENGE = "WorldBossChallenge";
    public const string WORLD_BOSS_QUIT = "WorldBossQuit";
    public const string WORLD_BOSS_ACTIVE = "WorldBossActive";
    public const string WORLD_BOSS_END = "WorldBossEnd";

    public WorldBossEvent(string type, object data = null)
        : base(type)
    {
        this.data = data;
    }
}
