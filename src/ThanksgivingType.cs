/// <summary>
/// 感恩节活动类型
/// </summary>
public class ThanksgivingType
{
    /// <summary>
    /// Zero-based week index for the activity.
    /// </summary>
    public const int FIRST_WEEK = 0; // 第一周活动
    public const int SECOND_WEEK = 1; // 第二周活动
    public const int THIRD_WEEK = 2; // 第三周活动
}
