/// <summary>
/// Guide step ids of main menu buttons.
/// </summary>
public class GuideEnum
{
    public const int BtnGuide23 = 23;
    public const int BtnGuide72 = 72;
    public const int BtnGuide92 = 92;
    public const int BtnGuide111 = 111;
}
