/// <summary>
/// Tabs of the rewards hall; the value is the N of its "tagButton_N" button.
/// </summary>
public enum WelfarePanelPage
{
    QIAN_DAO = 1,
    MONTH_VIP = 2,
    DENG_JI = 3,
    ZHAN_DOU_LI = 4,
    RES_RECONVERY = 5,
}
