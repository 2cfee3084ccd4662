/*
 * Copies the player's recharge count, gold, diamonds, power, VIP level and last power time from a
 * _6155 message into Global.ActorInfo. It then refreshes the toolbar, camp and camp war displays.
 * Messages that arrive before ActorInfo exists are dropped.
 */
using UnityEngine;

public class CmdListener_6155
{
    /// <summary>
    /// Set true on each update and never reset here, so other code can poll it.
    /// </summary>
    public static bool baseResUpdate;

    public CmdListener_6155()
    {
    }

    static CmdListener_6155()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6155, onData);
    }

    #region command

    static void onData(BaseEvent e)
    {
        if (Global.ActorInfo == null)
        {
            return;
        }
        SocketEvent data = (SocketEvent) e;
        Cmd_6155 cmd = new Cmd_6155(data.Data);

        Global.ActorInfo.RechargeNum = cmd.RechargeNum;
        Global.ActorInfo.Gold = cmd.Gold;
        Global.ActorInfo.Diamand = cmd.Diamand;
        Global.ActorInfo.Power = cmd.Power;
        Global.ActorInfo.VipLevel = cmd.VipLevel;
        Global.ActorInfo.LastGetPowerTime = cmd.LastGetPowerTime;
        baseResUpdate = true;
        Toolbar.Instance.UpdateVip();
        Toolbar.Instance.UpdateBaseResource();

        CampManager.DispatchEvent(new DataEvent("updateGoldChange"));
        CampWarManager.Instance.UpdateBaseResource();
    }

    #endregion
}
