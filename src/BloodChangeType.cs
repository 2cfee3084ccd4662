/// <summary>
/// How a health change was caused; 0 means no change.
/// </summary>
public class BloodChangeType {
    /// <summary>
    /// 不改变血量
    /// </summary>
	public const int NO_CHANGE = 0;

    /// <summary>
    /// BUFF改变血量
    /// </summary>
    public const int BUFF_CHANGE = 1;

    /// <summary>
    /// 技能改变血量
    /// </summary>
    public const int SKILL_CHANGE = 2;
}
