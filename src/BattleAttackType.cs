/// <summary>
/// How a skill acts on its targets (skill table AttackType): 1 damage, 2 heal, 3 summon, 4 revive.
/// </summary>
public class BattleAttackType
{
    public const int NORMAL = 1;
    public const int CURE = 2;
    public const int SUMMONER = 3;
    public const int TYPE_REBORN = 4;
}
