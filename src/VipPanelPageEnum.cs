/// <summary>
/// Page of the VIP screen that a caller asks it to open on (show data of UI_VIP).
/// </summary>
public enum VipPanelPageEnum
{
    RECHARGE = 0,
}
