/*
 * Shows a combat-power change alarm at a quiet moment. The first Type 1 update after an alarm
 * stores the previous Force in oldForce, so several updates collapse into one alarm from the
 * earliest value to the latest. Check runs on each update and again on scene init, level-up, task
 * completion and module hide. It shows the alarm only when Force differs and there is no loading,
 * no loaded level other than "100", no level-up or completion animation and no open module. After
 * showing the alarm it resets oldForce.
 */
using System;
using UnityEngine;

public class CmdListener_5115
{
    /// <summary>
    /// Zero means no change is pending.
    /// </summary>
    static uint oldForce;

    public CmdListener_5115()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._5115, onData);
        SceneManager.Instance.AddEventListener("SceneEvent_InitComplete", Check);
        PlayerManager.Instance.AddEventListener("levelUp", CheckLevel);
        TaskManager.AddEventListener("TaskComplete", new System.Action<BaseEvent>(Check));
        ModuleManager.AddEventListener("hide", new System.Action<BaseEvent>(Check));
    }

    static void  onData(BaseEvent e)
    {
        if (Global.ActorInfo == null)
        {
            return;
        }
        SocketEvent data = (SocketEvent) e;
        Cmd_5115	cmd = new Cmd_5115( data.Data );

        switch( cmd.Type )
        {
            case 1://修改
            {
                if (oldForce == 0) {
                    oldForce = Global.ActorInfo.Force;
                }
                Global.ActorInfo.Force = cmd.Force;
                Check();
                break;
            }
        }
    }

    static void CheckLevel(BaseEvent e = null)
    {
        if (Global.ActorInfo == null)
        {
            return;
        }
        // Level-up also refreshes the camp coin display and all task state before checking.
        Toolbar.Instance.UpdateCampRes(SingletonInstance<CampManager>.Instance.ackCampCoin);
        TaskManager.Instance.applyAlltask();
        Check(e);
    }

    static void  Check(BaseEvent e = null)
    {
        if (Global.ActorInfo == null)
        {
            return;
        }
        
        if (oldForce != 0 && oldForce != Global.ActorInfo.Force) {
            if (Application.isLoadingLevel) {
                return;
            }
            if (Application.loadedLevelName!= "100") {
                return;
            }
            if (PlayerManager.Instance.IsLevelUpPlaying) {
                return;
            }
            //成就未播放动画资源
            if(TaskManager.Instance.IsCompletePlaying)
            {
                return;
            }

            if(ModuleManager.AnyModuleOpen)
            {
                return;
            }

            ForceAlarm.ShowAlarm((int)oldForce, (int)Global.ActorInfo.Force);
            oldForce = 0;
        }
    }
}
