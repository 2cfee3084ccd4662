/// <summary>
/// Skill effect kinds, from 0 (none) to 4.
/// </summary>
public class SkillAttack{

    /// <summary>
    ///     无
    /// </summary>
	public const int NONE = 0;

    /// <summary>
    ///     伤害
    /// </summary>
    public const int DAMAGE = 1;

    /// <summary>
    ///     治疗
    /// </summary>
    public const int CURE = 2;

    /// <summary>
    ///     复活
    /// </summary>
    public const int REBORN = 3;

    /// <summary>
    ///     复制
    /// </summary>
    public const int COPY = 4;
}
