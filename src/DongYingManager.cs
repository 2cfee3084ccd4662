/*
 * Client-side state and messaging for the DongYing activity scene. Setup registers handlers for
 * eight server reply types. The Req methods build and send request messages. The handlers cache
 * replies and dispatch DongYingEvent notifications to UI listeners. Two pieces of state are
 * shared: sceneInfo, which each scene-info reply replaces whole and the elite-info and battle-end
 * replies patch, and npcInfo, which comes from boss replies or is built locally for elites. Most
 * request methods read sceneInfo.state, so a scene-info reply is needed before them.
 */
using ProtoMsg;
public class DongYingManager : EventDispatcher
{
    /// <summary>
    /// Created on the first read of Instance.
    /// </summary>
    private static DongYingManager instance = null;
    /// <summary>
    /// Latest scene reply, null until the first one arrives and after Clear; handlers below change
    /// its state and elite_monster fields in place.
    /// </summary>
    private stAckDYSceneInfo_SC sceneInfo;
    /// <summary>
    /// The NPC for the dialog panel: for bosses it comes from the server reply, for elites it is
    /// built locally in ReqEliteInfo.
    /// </summary>
    private stDYBossInfo npcInfo;


    public DongYingManager() { }

    public static DongYingManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DongYingManager();
            }
            return instance;
        }
    }

    /// <summary>
    ///  初始化
    /// </summary>
    public void Setup()
    {
        // Each call binds one reply message type to its handler, so replies that arrive before
        // Setup runs are not seen here.
        ProtoManager.AddMsgListener<ProtoMsg.stAckDYBossInfo_SC>(OnAckDYBossInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stAckDYSceneInfo_SC>(OnAckDYSceneInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stAckDYEliteInfo_SC>(OnAckDYEliteInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stAckChannlgeDYElite_SC>(OnAckChannlgeDYElite);
        ProtoManager.AddMsgListener<ProtoMsg.stAckRobDYBoss_SC>(OnAckRobDYBoss);
        ProtoManager.AddMsgListener<ProtoMsg.stAckQuitRobDYBoss_SC>(OnAckQuitRobDYBoss);
        ProtoManager.AddMsgListener<ProtoMsg.stAckEntryDY_SC>(OnAckEntryDY);
        ProtoManager.AddMsgListener<ProtoMsg.stAckDYBattleEnd_SC>(OnAckDYBattleEnd);
    }

    /// <summary>
    ///  清除
    /// </summary>
    public void Clear()
    {
        // Both fields are refilled only by the server replies handled below.
        sceneInfo = null;
        npcInfo = null;
    }

    #region  提供界面访问字段
    /// <summary>
    /// 东营场景信息
    /// </summary>
    public stAckDYSceneInfo_SC SceneInfo
    {
        get { return sceneInfo; }
    }

    /// <summary>
    /// npc信息
    /// </summary>
    public stDYBossInfo NpcInfo
    {
        get { return npcInfo; }
    }
    #endregion

    #region 提供界面使用消息请求方法
    /// <summary>
    ///  请求进入东营场景
    /// </summary>
    public void ReqEnterDongYingScene()
    {
        stReqEnterDY_CS cs = new stReqEnterDY_CS();
        ProtoManager.Send(cs);
    }

    /// <summary>
    ///  请求Boss信息
    /// </summary>
    public void ReqBossInfo(uint bossId)
    {
        // Team members return silently with no popup, unlike the ended-activity check below.
        if (TeamManager.Instance.IsTeamMember)
        {
            return;
        }

        // Once state is End, set by a scene reply or by OnAckDYBattleEnd, no request is sent and a
        // 1.5 second popup is shown instead.
        if (sceneInfo.state == enumDongYingBattleState.DongYingBattleState_End)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }

        // The reply goes to OnAckDYBossInfo, which stores boss_info in npcInfo.
        stReqDYBossInfo_CS cs = new stReqDYBossInfo_CS();
        cs.bossid = bossId;
        ProtoManager.Send(cs);
    }

    /// <summary>
    /// 请求排队抢Boss
    /// </summary>
    /// <param name="bossId"></param>
    public void ReqFightBossQueue(uint bossId)
    {
        if (sceneInfo.state == enumDongYingBattleState.DongYingBattleState_End)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }

        // The result comes back in OnAckRobDYBoss.
        stReqRobDYBoss_CS cs = new stReqRobDYBoss_CS();
        cs.bossid = bossId;
        ProtoManager.Send(cs);
    }

    /// <summary>
    ///  请求退出排队
    /// </summary>
    /// <param name="bossId"></param>
    public void ReqFightBossDequeue(uint bossId)
    {
        if (sceneInfo.state == enumDongYingBattleState.DongYingBattleState_End)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }

        // The reply goes to OnAckQuitRobDYBoss.
        stReqQuitRobDYBoss_CS cs = new stReqQuitRobDYBoss_CS();
        ProtoManager.Send(cs);
    }

    /// <summary>
    ///  请求精英怪信息
    /// </summary>
    /// <param name="eliteId"></param>
    public void ReqEliteInfo(uint eliteId)
    {
        if (TeamManager.Instance.IsTeamMember)
        {
            return;
        }
        if (sceneInfo.state == enumDongYingBattleState.DongYingBattleState_End)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }
        // Elites need no server round trip: the boss info type is reused with the elite id and the
        // cached sceneInfo.elite_monster as its state, and the dialog panel opens at once.
        npcInfo = new stDYBossInfo();
        npcInfo.bossid = eliteId;
        npcInfo.boss_state = sceneInfo.elite_monster;
        ModuleManager.Show(ModuleEnum.UI_DONG_YING_DIALOG_PANEL, null);
    }

    /// <summary>
    ///  请求挑战精英怪
    /// </summary>
    public void ReqFightElite()
    {
        if (sceneInfo.state == enumDongYingBattleState.DongYingBattleState_End)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动已结束！"), 1.5f);
            return;
        }

        // The message carries no target id; reply code 1 in OnAckChannlgeDYElite means this elite
        // was already challenged.
        stReqChannlgeDYElite_CS cs = new stReqChannlgeDYElite_CS();
        ProtoManager.Send(cs);
    }

    /// <summary>
    ///  战斗之后是否返回主城
    /// </summary>
    public bool IsBackToCity
    {
        get
        {
            // Only PVP types 104 and 105 are checked; for any other type the getter returns false
            // without reading sceneInfo.
            if (BattlePVPManager.PvpType == 104u || BattlePVPManager.PvpType == 105u)
            {
                // Reading this property has side effects: when the activity has ended it shows a
                // popup, marks the fight as quit and loads the main city, and it repeats all of
                // this on every read.
                if (sceneInfo.state == enumDongYingBattleState.DongYingBattleState_End)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动时间已结束，正在回主城！"), 2);
                    FightManager.Instance.IsQuit = true;
                    SceneManager.Instance.Load(Global.mainCity, global::SceneEnum.CITY);
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    #region 响应服务器消息事件
    /// <summary>
    /// 东营活动结束
    /// </summary>
    private void OnAckDYBattleEnd(BaseEvent be)
    {
        // The cached state is patched rather than replaced, so later request checks see End
        // without a new scene reply.
        sceneInfo.state = enumDongYingBattleState.DongYingBattleState_End;
        DispatchEvent(new DongYingEvent("ACK_DY_BATTLE_END", null));
    }

    /// <summary>
    /// 进入东营回应
    /// </summary>
    private void OnAckEntryDY(BaseEvent be)
    {
        uint result = ((ProtoEvent)be).GetData<stAckEntryDY_SC>().res;
        // Code 0 loads scene 503 as a city scene, codes 1 and 2 show popups, and any other code
        // does nothing.
        if (result == 0)
        {
            SceneManager.Instance.Load(503, SceneEnum.CITY);
        }
        else if (result == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在活动时间内！"), 1.5f);
        }
        else if (result == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前地图人数已满，请稍后！"), 1.5f);
        }
    }

    /// <summary>
    ///  Npc信息回应
    /// </summary>
    private void OnAckDYBossInfo(BaseEvent be)
    {
        stAckDYBossInfo_SC cs = ((ProtoEvent)be).GetData<stAckDYBossInfo_SC>();
        npcInfo = cs.boss_info;
        // Type 0 opens the dialog panel. Type 1 only raises DY_MONSTER_INFO so listeners can
        // refresh. Any other type just stores npcInfo.
        if (cs.type == 0)
        {
            ModuleManager.Show(ModuleEnum.UI_DONG_YING_DIALOG_PANEL, null);
        }
        else if (cs.type == 1)
        {
            DispatchEvent(new DongYingEvent("DY_MONSTER_INFO", null));
        }
    }

    /// <summary>
    ///  场景信息回应
    /// </summary>
    /// <param name="be"></param>
    private void OnAckDYSceneInfo(BaseEvent be)
    {
        // The whole cached object is replaced, which discards earlier local changes to state or
        // elite_monster.
        sceneInfo = ((ProtoEvent)be).GetData<stAckDYSceneInfo_SC>();
        DispatchEvent(new DongYingEvent("ACK_DY_SCENE_INFO", null));
    }

    /// <summary>
    ///  精英怪信息
    /// </summary>
    /// <param name="be"></param>
    private void OnAckDYEliteInfo(BaseEvent be)
    {
        stAckDYEliteInfo_SC cs = ((ProtoEvent)be).GetData<stAckDYEliteInfo_SC>();
        // Only the elite field is updated, and the same DY_MONSTER_INFO event is raised as for
        // type 1 boss replies.
        sceneInfo.elite_monster = cs.elite_monster;
        DispatchEvent(new DongYingEvent("DY_MONSTER_INFO", null));
    }

    /// <summary>
    ///  挑战精英怪回应
    /// </summary>
    /// <param name="be"></param>
    private void OnAckChannlgeDYElite(BaseEvent be)
    {
        uint result = ((ProtoEvent)be).GetData<stAckChannlgeDYElite_SC>().res;
        if (result == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已挑战，不能重复挑战！"), 1.5f);
        }
    }

    /// <summary>
    ///  抢Boss回应
    /// </summary>
    /// <param name="be"></param>
    private void OnAckRobDYBoss(BaseEvent be)
    {
        stAckRobDYBoss_SC cs = ((ProtoEvent)be).GetData<stAckRobDYBoss_SC>();
        if (cs.res == 0)
        {
            // On success left_time is passed as the event data. Codes 1 and 2 show popups, and
            // other codes are ignored.
            DispatchEvent(new DongYingEvent("ACK_ROB_DY_BOSS", cs.left_time));
        }
        else if (cs.res == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("敌人正在战斗中！"), 1.5f);
        }
        else if (cs.res == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("敌人已经死亡！"), 1.5f);
        }

    }

    /// <summary>
    /// Handles the reply to the message sent by ReqFightBossDequeue.
    /// </summary>
    private void OnAckQuitRobDYBoss(BaseEvent be)
    {
        uint result = ((ProtoEvent)be).GetData<stAckQuitRobDYBoss_SC>().res;
    }
    #endregion
}
