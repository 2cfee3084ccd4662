/// <summary>
/// Battle value sets used by the buff process.
/// </summary>
public class BattleEnum
{
    public enum BattleAttackType
    {
        NORMAL = global::BattleAttackType.NORMAL,
        CURE = global::BattleAttackType.CURE,
    }
}
