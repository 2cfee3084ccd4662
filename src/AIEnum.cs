/// <summary>
/// Values of the buff table's columns that the battle AI tests for.
/// </summary>
public class AIEnum
{
    public enum BuffConfUseBuffPrecondition
    {
        None = 0,
    }

    public enum BuffConfRemoveBuffState
    {
        None = 0,
    }

    public enum BuffConfRemoveMarkState
    {
        None = 0,
    }

    /// <summary>
    /// repeatCount: 1 cannot stack, 2 same type is not replaced, 3 same type is replaced.
    /// </summary>
    public enum BuffConfBuffRepeatCount
    {
        NotRepeat = 1,
    }

    /// <summary>
    /// repeatType: 1 recalculates effect and time, 2 only refreshes time; 0 neither.
    /// </summary>
    public enum BuffConfBuffRepeatType
    {
        NotRepeat = 0,
    }

    public enum BuffConfCanEffectRange
    {
        All = 0,
    }

    public enum BattleRoundProcessSkillType
    {
        NormalSkill = SkillType.NORMAL,
    }
}
