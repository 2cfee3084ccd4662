/// <summary>
/// 布局中top值，为了方便查找，特意使用这个类
/// </summary>
class GangVsInfoType
{
    /// <summary>
    /// Higher values mark earlier rounds, from 4 for 16-to-8 down to 1 for the final.
    /// </summary>
    public const uint VS_16_TO_8 = 4;
    public const uint VS_8_TO_4 = 3;
    public const uint VS_4_TO_2 = 2;
    public const uint VS_2_TO_1 = 1;
}
