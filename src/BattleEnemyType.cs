/// <summary>
/// What a battle is fought against (the enemy type passed to BattleAIManager.BattleStart and kept
/// in BattleActionInfo.EnemyType).
/// </summary>
public class BattleEnemyType
{
    public const int HERO_FUBEN = 3;
    public const int QUALIFYING = 4;
    public const int HAPPY_FOREST = 6;
    public const int TYPE_OTHER_PLAYER = 7;
    public const int CHALLENGE_CREEP = 8;
    public const int WILD_MONSTER = 9;
    public const int CHALLENGE_NPC = 20;
    public const int LEADER_HUNT = 12;
    public const int FORMATION_TUTORIAL = 16;
    public const int TOYS = 5;
    public const int NEW_MENPAIZHAN = 18;
    public const int WANTED = 10;
    public const int PIPEISAI = 14;
    public const int REVENGE = 19;
    public const int PVP = 7;
    public const int GANG_CONVOY_WREST = 13;
}
