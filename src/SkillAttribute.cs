/// <summary>
/// Damage attribute kinds; 3 combines physical and magic.
/// </summary>
public class SkillAttribute {

    /// <summary>
    ///     无属性
    /// </summary>
	public const int NONE = 0;

    /// <summary>
    ///     物理属性
    /// </summary>
    public const int PHYSICS = 1;

    /// <summary>
    ///     法术属性
    /// </summary>
    public const int MAGIC = 2;

    /// <summary>
    ///     综合属性
    /// </summary>
    public const int MIX = 3;
}
