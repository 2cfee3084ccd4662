/*
 * Posts scripted chat lines under random names to players at level 30 or below. Setup starts a
 * one-second repeating tick and listens for scene initialisation. When a scene finishes loading
 * outside ROLE scenes for a low-level player, OnLoadComplete picks a random dialog list and starts
 * ShowNextDialog. That method sends one line into channel 7 through ChatMessageManager and
 * schedules the next line until the list ends. UpdateDialog counts ticks while no scene is loading
 * and the map is neither 500 nor 501; at DIALOG_CD it starts a new round.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 新手玩家头顶口播
/// 只有等级不超过30才播
/// </summary>
public class OffLineRoleDialog:SingletonInstance<OffLineRoleDialog>
{
    const int SHOW_LEVEL = 30;
    const int DIALOG_CD = 120;
    const int SHOW_NEXT_DIALOG_CD = 10;
    int cdTime = 0;
    int dialogIndex = 0;
    List<string> dialogList = null;
    public void Setup()
    {
        SetInterval.Start(UpdateDialog, 1, true);
        SceneManager.Instance.AddEventListener("SceneEvent_InitComplete", OnLoadComplete);
    }
    void OnLoadComplete(BaseEvent be)
    {
        // Only this branch resets cdTime. Once the count reaches DIALOG_CD and the check fails,
        // every later tick calls this method again.
        if (Global.ActorInfo != null && Global.ActorInfo.Level <= SHOW_LEVEL && SceneManager.Instance.SceneType!=SceneEnum.ROLE)
        {
            cdTime = 0;
            dialogIndex = 0;
            dialogList = SingletonInstance<DialogContentXml>.Instance.DialogList[RandomUtil.Random(0, SingletonInstance<DialogContentXml>.Instance.DialogList.Count)];
            ShowNextDialog();
        }
    }
    void UpdateDialog()
    {
        if (!SceneManager.Instance.IsStartLoading
            && SceneManager.Instance.MapID != 500
            && SceneManager.Instance.MapID != 501)
        {
            if (cdTime == DIALOG_CD)
            {
                OnLoadComplete(null);
            }
            else
            {
                cdTime++;
            }
        }
    }
    void ShowNextDialog()
    {
        // Clearing any pending timer first keeps two chains of lines from running at once.
        SetTimeout.Clear(ShowNextDialog);
        Cmd_6102 cmd = new Cmd_6102(null);
        cmd.Channel = 7;
        cmd.UserID = 0;
        cmd.UserName = SingletonInstance<ConfigManager>.Instance.GetRandomChatName;
        cmd.AvatarID = (UInt32)RandomUtil.Random(2000, 2002);
        cmd.Content = dialogList[dialogIndex];
        ChatMessageManager.OnChatMessage(cmd);
        dialogIndex++;
        if (dialogIndex == dialogList.Count)
        {
            dialogIndex = 0;
        }
        else
        {
            //删除对话框需要一段时间，连续对话须在此之后
            SetTimeout.Start(ShowNextDialog, RandomUtil.Random(9, SHOW_NEXT_DIALOG_CD), true);
        }
    }
}
