/// <summary>
/// Feature id of the camp battle sign-up.
/// </summary>
public class AppOpenCheck
{
    public const int CAMPTUI = (int)AppType.ZHEN_YING;
}
