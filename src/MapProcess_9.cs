/*
 * Runs the flow of a timed event map whose state comes from DongYingManager.Instance.SceneInfo and
 * NpcInfo. Start registers one build listener and three server-message listeners and adds a leave
 * button, and OnDisable removes each of them. Scene info either starts a prepare countdown or,
 * while running, marks dead bosses and the elite NPC with ActionType 501 and shows the end
 * countdown. A build with id BUILD_ID is kept as a block and destroyed once left_prepare_time is
 * 0. OnUpdateTime writes the countdown's remaining time back into SceneInfo for that check to
 * read.
 */
using System;
using UnityEngine;

/// <summary>
/// 东瀛入侵活动地图流程
/// </summary>
public class MapProcess_9 : BaseMapProcess
{
    /// <summary>
    /// Id of the build that OnBuild keeps as blockBuild.
    /// </summary>
    private const int BUILD_ID = 1430001;//阻挡建筑
    /// <summary>
    /// Set by OnBuild on the first matching build; CheckDestroyBlockBuild destroys it once the
    /// prepare time is 0.
    /// </summary>
    private Build blockBuild;
    /// <summary>
    /// Found in OnAckDYSceneInfo; until then OnDYMonsterInfo skips the elite branch because this is
    /// null.
    /// </summary>
    private Npc eliteNpc;//精英怪

    public override void Start()
    {
        // Every listener added here is removed in OnDisable with the same handler, so the add and
        // remove lists must stay paired.
        BuildManager.Instance.AddEventListener("ADD_BUILD", OnBuild);
        FastHelpManager.Instance.HideHelpItem();
        DongYingManager.Instance.AddEventListener("ACK_DY_SCENE_INFO", OnAckDYSceneInfo);
        DongYingManager.Instance.AddEventListener("ACK_DY_BATTLE_END", OnAckDYBattleEnd);
        DongYingManager.Instance.AddEventListener("DY_MONSTER_INFO", OnDYMonsterInfo);
        LeaveBtn.AddButton(Toolbar.Instance.transform, OnLeave);
        base.Start();
    }

    public override void OnDisable()
    {
        // LeaveBtn.btnGo is the object that LeaveBtn.AddButton created in Start.
        UnityEngine.Object.Destroy(LeaveBtn.btnGo);
        BuildManager.Instance.RemoveEventListener("ADD_BUILD", OnBuild);
        FastHelpManager.Instance.ShowHelpItem();
        DongYingManager.Instance.RemoveEventListener("ACK_DY_SCENE_INFO", OnAckDYSceneInfo);
        DongYingManager.Instance.RemoveEventListener("ACK_DY_BATTLE_END", OnAckDYBattleEnd);
        DongYingManager.Instance.RemoveEventListener("DY_MONSTER_INFO", OnDYMonsterInfo);
    }

    private void OnBuild(BaseEvent be)
    {
        Build build = ((SceneEvent)be).data as Build;
        // The listener is removed on the first match, so any later builds with the same id are
        // ignored.
        if (build.Info != null && build.Info.id == BUILD_ID)
        {
            BuildManager.Instance.RemoveEventListener("ADD_BUILD", OnBuild);
            blockBuild = build;
            CommonUtil.RecursiveAndSetLayer(blockBuild.GameObject, "Map");
            // A block build that arrives after the prepare time has already reached 0 is destroyed
            // at once.
            CheckDestroyBlockBuild();
        }
    }

    private void OnDYMonsterInfo(BaseEvent be)
    {
        Npc boss = NpcManager.Instance.GetNpc((int)DongYingManager.Instance.NpcInfo.bossid);
        // The boss branch is checked first, so when the boss is dead the elite is not updated by
        // this message.
        if (DongYingManager.Instance.NpcInfo.boss_state == ProtoMsg.enumDongYingBossState.DongYingBossState_Die)
        {
            boss.ActionType = 501;
        }
        else if (DongYingManager.Instance.SceneInfo.elite_monster == ProtoMsg.enumDongYingBossState.DongYingBossState_Die && eliteNpc != null)
        {
            eliteNpc.ActionType = 501;
        }
    }

    private void OnAckDYBattleEnd(BaseEvent be)
    {
        // The message is shown for 2 seconds while the main city scene loads.
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动时间已结束，正在回主城！"), 2f);
        SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
    }

    private void OnAckDYSceneInfo(BaseEvent be)
    {
        // In Prepare, the countdown starts from left_prepare_time, reports each new value to
        // OnUpdateTime, and calls OnCountDownEnd when it finishes.
        if (DongYingManager.Instance.SceneInfo.state == ProtoMsg.enumDongYingBattleState.DongYingBattleState_Prepare)
        {
            //准备阶段倒计时
            ScenePVPManager.Instance.showCountDown(DongYingManager.Instance.SceneInfo.left_prepare_time, false, 0, LanguageXml.GetLanguage("活动将在："), LanguageXml.GetLanguage("后开启"), OnCountDownEnd, 284, OnUpdateTime);
        }
        else if (DongYingManager.Instance.SceneInfo.state == ProtoMsg.enumDongYingBattleState.DongYingBattleState_Running)
        {
            //已死亡的boss
            foreach (ProtoMsg.stDYBossInfo bossInfo in DongYingManager.Instance.SceneInfo.boss_info)
            {
                if (bossInfo.boss_state == ProtoMsg.enumDongYingBossState.DongYingBossState_Die)
                {
                    // Every boss listed as dead gets ActionType 501, so a late join still shows
                    // dead bosses in that state.
                    NpcManager.Instance.GetNpc((int)bossInfo.bossid).ActionType = 501;
                }
            }

            //已死亡的精英怪
            foreach (Npc npc in NpcManager.Instance.NpcList)
            {
                // The elite is the NPC with funcType 21; it is recorded here and marked dead when the
                // server reports it dead.
                if (npc.NpcConf.funcType == 21)
                {
                    // The first NPC with funcType 21 is kept even when it is alive, so
                    // OnDYMonsterInfo can mark it later.
                    eliteNpc = npc;
                    if (DongYingManager.Instance.SceneInfo.elite_monster == ProtoMsg.enumDongYingBossState.DongYingBossState_Die)
                    {
                        eliteNpc.ActionType = 501;
                    }
                    break;
                }
            }
            // Also runs the block check, so joining during Running removes the block if the
            // prepare time is 0.
            ShowActiveEndTime();
        }
    }

    private void ShowActiveEndTime()
    {
        CheckDestroyBlockBuild();
        ScenePVPManager.Instance.showCountDown(DongYingManager.Instance.SceneInfo.left_end_time, false, 0, LanguageXml.GetLanguage("活动将在："), LanguageXml.GetLanguage("后结束"), null, 284, null);
    }

    private void OnCountDownEnd()
    {
        // The state is switched to Running locally, without waiting for the server, so OnLeave and
        // later checks see the new phase.
        DongYingManager.Instance.SceneInfo.state = ProtoMsg.enumDongYingBattleState.DongYingBattleState_Running;
        ShowActiveEndTime();
    }

    private void OnUpdateTime(uint time)
    {
        // CheckDestroyBlockBuild reads this value after the countdown ends and destroys the block
        // only when it is 0.
        DongYingManager.Instance.SceneInfo.left_prepare_time = time;
    }

    private void OnLeave()
    {
        // Only the End state leaves at once; Prepare and Running ask for confirmation first.
        if (DongYingManager.Instance.SceneInfo.state == ProtoMsg.enumDongYingBattleState.DongYingBattleState_End)
        {
            SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("东瀛入侵活动进行中，是否确定离开？"), () =>
            {
                SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
            }, null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
        }
    }

    /// <summary>
    /// 准备时间结束后销毁阻挡建筑
    /// </summary>
    private void CheckDestroyBlockBuild()
    {
        // Needs scene info, a prepare time of 0 and a recorded block; if any of these is missing,
        // nothing is destroyed.
        if (DongYingManager.Instance.SceneInfo != null && DongYingManager.Instance.SceneInfo.left_prepare_time == 0 && blockBuild != null)
        {
            blockBuild.Destroy();
        }
    }
}
