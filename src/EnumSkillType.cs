/// <summary>
/// Skill table Type values that damage formulas tell apart.
/// </summary>
public enum EnumSkillType
{
    NORMAL_ATTACK = SkillType.NORMAL,
    UNIQUE_ATTACK = SkillType.UNIQUE,
    TRACK_ATTACK = SkillType.PURSUE,
}
