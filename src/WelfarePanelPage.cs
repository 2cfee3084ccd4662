/// <summary>
/// Tabs of the rewards hall; the value is the N of its "tagButton_N" button.
/// </summary>
public enum WelfarePanelPage
{
    QIAN_DAO = 1,
    DENG_JI = 2,
    ZHAN_DOU_LI = 3,
    MONTH_VIP = 4,
    RES_RECONVERY = 5,
}
