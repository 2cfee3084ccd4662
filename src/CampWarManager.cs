/**
 * CampWarManager.cs
 */
 
using UnityEngine;
using System;
using System.Collections.Generic;

public class CampWarManager
{
    /// <summary>
    /// Server battle phases, compared with stAckCBInfo.status in OnCampWarInfoBack. Only the CLOSE,
    /// OEPN_GATE and PK cases act there. REGISTER, REGIS_SYNC and CLOSE_GATE break with no effect.
    /// </summary>
    enum CAMP_BATTLE_STATUS
    {
        CAMP_BATTLE_CLOSE = 0,            //不活动时期
        CAMP_BATTLE_REGISTER = 1,        //报名
        CAMP_BATTLE_REGIS_SYNC = 2,        //等待
        CAMP_BATTLE_OEPN_GATE = 3,        //等待战斗
        CAMP_BATTLE_CLOSE_GATE = 4,        //等待结算
        CAMP_BATTLE_PK = 5                //PK瞬间
    }

    public enum CampWarStatus
    {
        CampWar_free = 0,
        CampWar_HitOther = 1,//挑战别人中
        CampWar_HitByOther =2,// 被别人挑战中
        CampWar_Die = 3,
    }

    /// <summary>
    /// Created on first read of Instance and then reused. clear() resets the battle data, but the
    /// instance itself is never replaced.
    /// </summary>
    private static CampWarManager _instance;

    ProtoMsg.stAckCBUIInfo_SC   stAckCBUIInfo;                                                      //获取阵营战UI信息
    /// <summary>
    /// Latest personal battle info. Each stAckCBInfo_SC replaces it, and OnCampWarInfoUpdate
    /// patches its two camp scores in place. clear() and OnLeaveWar set it to null, and
    /// showCampWarUi reads it without a null check.
    /// </summary>
    public ProtoMsg.stAckCBInfo_SC      stAckCBInfo;                                                         //获取阵营战个人信息
    /// <summary>
    /// Non-null once final settlement has arrived. showCampWarUi, the morale-out alarm and
    /// showMap500Tips check it so they stay quiet after the war ends. Setup and clear reset it to
    /// null.
    /// </summary>
    public ProtoMsg.stNtyCBFinalRes_SC stNtyCBFinalRes;                                             //阵营战结算
    ProtoMsg.stNtyCBChallengeRes_SC     stNtyCBChallengeRes;                                        //战斗结果通知
    /// <summary>
    /// Stored by OnCampWarSingleOver and dropped again by the PK branch of OnCampWarInfoBack after
    /// the local-end alarm is shown.
    /// </summary>
    ProtoMsg.stNtyCBLocalBattleEnd_SC stNtyCBLocalBattleEnd;                             //局部战场一场战斗结束

    /// <summary>
    /// Assigned from CampPlayerList.Instance.OnShow in the open-gate phase. While it is null,
    /// showCampWarUi calls OnShow itself before showing the list.
    /// </summary>
    private CampPlayerList CampPlayListUI;

    private CampResultPanel CampResultUI;
    /// <summary>
    /// Spawn position from a successful enter reply. It is saved before the battlefield scene
    /// starts loading and is read back through getHeroPosition.
    /// </summary>
    private uint            playerBornPos;
    public ulong            challengePlayer;

    public static CampWarManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new CampWarManager();
            }

            return _instance;
        }
    }

    public CampWarManager()
    {

    }

    /// <summary>
    /// Resets personal info, settlement, local-end notice and the quit flag. Unlike Setup, it
    /// leaves stAckCBUIInfo, stNtyCBChallengeRes and inCampWarBattleTime untouched, and it removes
    /// no listeners.
    /// </summary>
    public void clear()
    {
        stAckCBInfo = null;
        stNtyCBFinalRes = null;
        stNtyCBLocalBattleEnd = null;
        quitWarFalg = false;
    }

    /// <summary>
    /// Registers the handlers for both the camp war and the camp-chief challenge, then requests the
    /// UI info. Registration comes before the request so that OnGetCampWarUIInfo is already
    /// listening when the reply arrives.
    /// </summary>
    public void Setup()
    {
        //清空战场报错数据
        stNtyCBFinalRes = null;
        stNtyCBChallengeRes = null;
        stNtyCBLocalBattleEnd = null;
      

        //战场前系统事件初始化
        ProtoManager.AddMsgListener<ProtoMsg.stAckCBUIInfo_SC>(OnGetCampWarUIInfo);                                     //            阵营战场UI信息
        ProtoManager.AddMsgListener<ProtoMsg.stAckRegisCBRes_SC>(OnCampWarSignUp);                                      //1542        战场报名返回信息
        ProtoManager.AddMsgListener<ProtoMsg.stAckCBAutoEnter_SC>(OnCampWarAutoEnterACK);                               //1542优化    战场自动传送回来信息
        ProtoManager.AddMsgListener<ProtoMsg.stReqEnterCB_CSC>(OnCampWarAutoEnter);                                     //1542        战场开始进入准备
        ProtoManager.AddMsgListener<ProtoMsg.stAckEnterCB_SC>(OnCampWarEnterWar);                                       //1542        战场开始进入
        ProtoManager.AddMsgListener<ProtoMsg.stNtyCBChallengeBegin_SC>(OnCampWarBegin);                                 //1542        战场开始
        ProtoManager.AddMsgListener<ProtoMsg.stAckCBInfo_SC>(OnCampWarInfoBack);                                        //阵营战个人信息返回
        ProtoManager.AddMsgListener<ProtoMsg.stNtyCBCampInfo_SC>(OnCampWarInfoUpdate);                                  //服务器每5秒推送阵营信阵营信息息
        ProtoManager.AddMsgListener<ProtoMsg.stNtyCBChallengeRes_SC>(OnCampWarPVPPlayerBack);
        ProtoManager.AddMsgListener<ProtoMsg.stNtyCBLocalBattleEnd_SC>(OnCampWarSingleOver);                            //局部战场结束单独数据
        ProtoManager.AddMsgListener<ProtoMsg.stNtyCBFinalRes_SC>(OnCampWarOver);                                        //阵营战结束系统数据
        ProtoManager.AddMsgListener<ProtoMsg.stAckCBQuitBattle_SC>(OnQuitBattleBack);                                   //阵营战退出战斗信息返回


        //阵营战人数显示事件注册
        PlayerManager.Instance.AddEventListener("addPlayerALL", onAddPlayerAll);                                        //其他玩家加入
        // These four scene-player events, including addPlayerALL above, feed CampPlayerList. Each
        // handler acts only when the current map's processType is 4, so on other maps they do
        // nothing.
        PlayerManager.Instance.AddEventListener("removePlayer", onRemovePlayer);                                        //其他玩家移除
        PlayerManager.Instance.AddEventListener("addPlayer", onAddPlayer);                                              //其他玩家数据改变
        PlayerManager.Instance.AddEventListener("updateState", onUpdateState);                                          //其他玩家状态改变

        //阵营长挑战赛
        ProtoManager.AddMsgListener<ProtoMsg.stAckCampChiefUI_SC>(OnLeaderWarFirstUIBack);                              //第一次进入界面返回
        ProtoManager.AddMsgListener<ProtoMsg.stAckCLGCampChief_SC>(OnLeaderWarCanChallengeBack);                        //直接挑战返回
        ProtoManager.AddMsgListener<ProtoMsg.ackCLRegisInfo_SC>(OnLeaderWarChallengeInfoBack);                          //进入报名界面返回
        ProtoManager.AddMsgListener<ProtoMsg.ackCLSelectCraft_SC>(OnLeaderWarEliminationInfoBack);                      //进入擂台赛界面返回
        ProtoManager.AddMsgListener<ProtoMsg.ackCLSCEnd_SC>(OnLeaderWarEnd);                                            //挑战赛结束返回
        ProtoManager.AddMsgListener<ProtoMsg.ackCLRegisBattleRes_SC>(OnLeaderWarChallengeInfoUpdate);                   //报名战斗结果更新
        ProtoManager.AddMsgListener<ProtoMsg.ackCLSZhuWei_SC>(OnLeaderWarEncourageBack);                                //优化十一，加油

        // The reply is handled by OnGetCampWarUIInfo, which caches it and broadcasts
        // campWarUiUpdate.
        ApplyCampInfo();
    }

    /// <summary>
    /// The null check guards the processType read. The event data is cast to the full scene user
    /// list and handed to CampPlayerList.addPlayerAll.
    /// </summary>
    void onAddPlayerAll(BaseEvent e)
    {
        if (SceneManager.Instance.MapConf == null)
        {
            return;

        }
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            SceneEvent le = e as SceneEvent;
            ProtoMsg.stRetSceneUserInfo_SC data = le.data as ProtoMsg.stRetSceneUserInfo_SC;
            CampPlayerList.Instance.addPlayerAll(data);
        }
    }

    /// <summary>
    /// The event data here is the removed user's 64-bit id, unboxed directly. The combined
    /// condition does the same MapConf null guard as the other handlers.
    /// </summary>
    void onRemovePlayer(BaseEvent e)
    {
        if (SceneManager.Instance.MapConf != null
           && SceneManager.Instance.MapConf.processType == 4)
        {
            SceneEvent le = e as SceneEvent;
            UInt64 user = (UInt64)le.data;
            CampPlayerList.Instance.removePlayer(user);
        }
    }

    /// <summary>
    /// The cast result is checked before adding, so an event whose data is not a stSceneUserInfo is
    /// dropped rather than passed on.
    /// </summary>
    void onAddPlayer(BaseEvent e)
    {
        if (SceneManager.Instance.MapConf == null)
        {
            return;

        }
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            SceneEvent le = e as SceneEvent;
            ProtoMsg.stSceneUserInfo data = le.data as ProtoMsg.stSceneUserInfo;
            if (data != null)
            {
                CampPlayerList.Instance.addPlayer(data);
            }
        }
    }

    /// <summary>
    /// Forwards a player's state change to the list, only on processType 4 maps.
    /// </summary>
    void onUpdateState(BaseEvent e)
    {
        if (SceneManager.Instance.MapConf == null)
        {
            return;

        }
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            SceneEvent le = e as SceneEvent;
            ProtoMsg.stSceneUserInfo data = le.data as ProtoMsg.stSceneUserInfo;
            CampPlayerList.Instance.updateState(data);
        }
    }

    //test 
    public void  sendTest(uint type = 0 )
    {
        ProtoMsg.stReqCBDebug_CS send = new ProtoMsg.stReqCBDebug_CS();
        send.op = type;
        ProtoManager.Send(send);
    }
	/// <summary>
	/// Sends an empty camp-chief debug request with no fields set.
	/// </summary>
	public void sendLeaderWarTest()
	{
		ProtoMsg.reqCLDebug_CS send = new ProtoMsg.reqCLDebug_CS ();
		ProtoManager.Send (send);
	}

    #region 收到的服务器信息
    /// <summary>
    /// Caches the UI info, then rebroadcasts it as campWarUiUpdate to the listeners added through
    /// the static AddEventListener.
    /// </summary>
    void OnGetCampWarUIInfo(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        stAckCBUIInfo = e.GetData<ProtoMsg.stAckCBUIInfo_SC>();

        DispathcEvent(new CampWarEvent("campWarUiUpdate", stAckCBUIInfo));
        
    }

    /// <summary>
    /// Relays the sign-up reply unchanged as campWarSignUp; no state is kept.
    /// </summary>
    void OnCampWarSignUp(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        ProtoMsg.stAckRegisCBRes_SC stAckRegisCBRes = e.GetData<ProtoMsg.stAckRegisCBRes_SC>();

        DispathcEvent(new CampWarEvent("campWarSignUp", stAckRegisCBRes));

    }

    /// <summary>
    /// Relays the auto-enter reply unchanged as campWarAutoEnterACK.
    /// </summary>
    void OnCampWarAutoEnterACK(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        ProtoMsg.stAckCBAutoEnter_SC stAckCBAutoEnter = e.GetData<ProtoMsg.stAckCBAutoEnter_SC>();

        DispathcEvent(new CampWarEvent("campWarAutoEnterACK", stAckCBAutoEnter));
    }

    /// <summary>
    /// Handles the enter prompt, and only when type is 1. A RECRUIT or BATTLE scene, or a
    /// processType 5 map, queues the UI_CAMP_TIME_COME panel instead of interrupting. A processType
    /// 4 map does nothing, and any other map shows an Alert with ApplyEnterWar as its callback.
    /// </summary>
    void OnCampWarAutoEnter(BaseEvent obj)
    {

        ProtoEvent e = (ProtoEvent)obj;
        ProtoMsg.stReqEnterCB_CSC stReqEnterCB = e.GetData<ProtoMsg.stReqEnterCB_CSC>();
        //通知客户端进入战场
        if (stReqEnterCB.type == 1)
        {

            // Scene type is checked first, so a RECRUIT or BATTLE scene defers the panel whatever
            // the map's processType is.
            if (SceneManager.Instance.SceneType == SceneEnum.RECRUIT
                   || SceneManager.Instance.SceneType == SceneEnum.BATTLE)
            {
                ModuleManager.AddDelayPanel(ModuleEnum.UI_CAMP_TIME_COME);
                return;
            }

            // The map branches run only outside those scenes, and they read MapConf without a null
            // check.
            if (SceneManager.Instance.MapConf.processType != 4)
            {
                if (SceneManager.Instance.MapConf.processType == 5)
                {
                    ModuleManager.AddDelayPanel(ModuleEnum.UI_CAMP_TIME_COME);
                }
                else
                {
                    Alert.Show(LanguageXml.GetLanguage("是否要进入战场，点击取消，将失去本次战斗资格！"), ApplyEnterWar);
                }
            }

        }

    }

    /// <summary>
    /// Acts only on res 0. It hides other players, picks the battlefield map for the hero's level,
    /// and loads it as a CITY scene only when that map's config has processType 4. If no level
    /// range matches, getCanEnterMap returns 0 and nothing loads, though players stay hidden.
    /// </summary>
    void OnCampWarEnterWar(BaseEvent obj)
    {
        ProtoEvent e = (ProtoEvent)obj;
        ProtoMsg.stAckEnterCB_SC stAckEnterCB = e.GetData<ProtoMsg.stAckEnterCB_SC>();
        if (stAckEnterCB.res == 0)
        {
            PlayerManager.Instance.ShowPlayer(false);
            int canEnterMap = getCanEnterMap();
			if (canEnterMap != 0) {
				// mapConfMap is indexed directly, so the map id from the battlefield config must
				// also exist in the map config.
				MapConf enterMapConf = ConfigManager.Instance.mapConfMap [canEnterMap];
				if (enterMapConf.processType == 4) {
					playerBornPos = stAckEnterCB.pos;
					SceneManager.Instance.Load (canEnterMap, SceneEnum.CITY);
				}
			}

        }
    }

    /// <summary>
    /// On processType 4 maps, broadcasts campWarBegin, schedules HideBuild after a delay of 2 and
    /// shows the player list.
    /// </summary>
    void OnCampWarBegin(BaseEvent e)
    {
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            DispathcEvent(new CampWarEvent("campWarBegin", null));
            addTime2Build(2);
            showCampWarUi();
        }
    }

    /// <summary>
    /// Stores the personal info and moves the client through the battle phases. group_end takes
    /// priority over every status: it shows the local-end alarm leading to OnLeaveWar, and nothing
    /// else runs.
    /// </summary>
    void OnCampWarInfoBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        stAckCBInfo = ee.GetData<ProtoMsg.stAckCBInfo_SC>();
        if (stAckCBInfo.group_end)
        {
            Alarm.Show(LanguageXml.GetLanguage("本次局部战场结束，点击确定按钮退出战场"), OnLeaveWar, "", "", false, true, true);
            return;
        }


        // The flag is read and reset before the switch. A local end flagged by OnCampWarSingleOver
        // therefore affects only the first info reply after it, and only if that reply is in the
        // PK phase.
        bool wasSmallWarOver = smallWarOver;
        smallWarOver = false;
        switch (stAckCBInfo.status)
        {
            case (int)CAMP_BATTLE_STATUS.CAMP_BATTLE_CLOSE:
                {
                    Alarm.Show(LanguageXml.GetLanguage("阵营战已经结束，点击确定按钮退出战场"), OnLeaveWar, "", "", false, true, true);
                    break;
                }
            case (int)CAMP_BATTLE_STATUS.CAMP_BATTLE_REGISTER:
                {
                    break;
                }
            case (int)CAMP_BATTLE_STATUS.CAMP_BATTLE_REGIS_SYNC:
                {
                    break;
                }
            // Open-gate phase: battle time stays off until the countdown ends and onCountDown
            // switches it on. The countdown runs left_time + 5, so a left_time of 10 gives 15.
            case (int)CAMP_BATTLE_STATUS.CAMP_BATTLE_OEPN_GATE:
                {
                    inCampWarBattleTime = false;

                    if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 4)
                    {
                        // Keeping the returned list stops showCampWarUi from calling OnShow a
                        // second time.
                        CampPlayListUI = CampPlayerList.Instance.OnShow(stAckCBInfo);
                    }
                    //倒计时开始
                    ScenePVPManager.Instance.showCountDown(stAckCBInfo.left_time + 5, false, 0, LanguageXml.GetLanguage("大战即将在："), LanguageXml.GetLanguage(" 后爆发"), onCountDown, 284); 
                    break;
                }
            case (int)CAMP_BATTLE_STATUS.CAMP_BATTLE_CLOSE_GATE:
                {
                    break;
                }
            // Checked in this order: a local battle that just ended shows the leave alarm. Morale
            // at or below zero shows the leave alarm, or nothing if settlement has already
            // arrived. Otherwise the battle is live, buildings are hidden after the delay and the
            // list is shown.
            case (int)CAMP_BATTLE_STATUS.CAMP_BATTLE_PK:
                {

                    if (wasSmallWarOver)
                    {
                        inCampWarBattleTime = false;
                        playerQuitWar = false;
                        Alarm.Show(LanguageXml.GetLanguage("本次局部战场结束，点击确定按钮退出战场"), OnLeaveWar, "", "", false, true, true);
                        stNtyCBLocalBattleEnd = null;
                    }
                    else if (stAckCBInfo.morale <= 0)
                    {
                        inCampWarBattleTime = false;
                        playerQuitWar = false;
                        if (stNtyCBFinalRes == null)
                        {
                            Alarm.Show(LanguageXml.GetLanguage("个人士气值消耗完毕，将被传出战场。"), OnLeaveWar, "", "", false, true, true);
                        }
                    }

                    else
                    {
                        inCampWarBattleTime = true;
                        addTime2Build(2);
                        showCampWarUi();
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Copies only the two camp scores into stAckCBInfo. Pushes that arrive before any personal
    /// info, or after clear or OnLeaveWar nulled it, are dropped.
    /// </summary>
    void OnCampWarInfoUpdate(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.stNtyCBCampInfo_SC stUpdataInfo = ee.GetData<ProtoMsg.stNtyCBCampInfo_SC>();
        if (stAckCBInfo == null)
        {
            return;
        }
        stAckCBInfo.erg_score = stUpdataInfo.erg_score;
        stAckCBInfo.wlm_score = stUpdataInfo.wlm_score;
        if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 4)
        {
            CampPlayerList.Instance.showTitleInfo(stAckCBInfo);
        }
    }

    void OnCampWarPVPPlayerBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.stNtyCBChallengeRes_SC stbattleInfo = ee.GetData<ProtoMsg.stNtyCBChallengeRes_SC>();
    }
    /// <summary>
    /// Set by OnCampWarSingleOver and cleared by the next OnCampWarInfoBack.
    /// </summary>
    private bool smallWarOver = false;
    /// <summary>
    /// Stores the local-end notice, raises the flag and requests fresh personal info. The leave
    /// alarm comes from the PK branch of OnCampWarInfoBack when that reply arrives, not from here.
    /// </summary>
    void OnCampWarSingleOver(BaseEvent e)
    {
     	 Debug.Log(LanguageXml.GetLanguage("局部战斗结束++++++++++++++++++++++++++++++++++++++++++++++++++++++++++"));
        ProtoEvent ee = (ProtoEvent)e;
        stNtyCBLocalBattleEnd = ee.GetData<ProtoMsg.stNtyCBLocalBattleEnd_SC>();
        smallWarOver = true;
        
        ApplyCampWarInfo();
    }

    /// <summary>
    /// Stores the settlement and stops battle time. The result panel shows at once only when a map
    /// is loaded, it is not processType 5 or 6, and the scene is not BATTLE. In every other case,
    /// including a null MapConf, the panel is queued with AddDelayPanel.
    /// </summary>
    void OnCampWarOver(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        stNtyCBFinalRes = ee.GetData<ProtoMsg.stNtyCBFinalRes_SC>();
        inCampWarBattleTime = false;

        if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType != 5 && SceneManager.Instance.MapConf.processType != 6 && SceneManager.Instance.SceneType != SceneEnum.BATTLE)
        {
            ModuleManager.Show(ModuleEnum.UI_CampResult, null);
        }
        else 
        {
            ModuleManager.AddDelayPanel(ModuleEnum.UI_CampResult);
        }
    }

    /// <summary>
    /// The reply's content is not read; receiving it is enough to send the player back through the
    /// parameterless OnCampWarOver.
    /// </summary>
    void OnQuitBattleBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.stAckCBQuitBattle_SC msg = ee.GetData<ProtoMsg.stAckCBQuitBattle_SC>();

        OnCampWarOver();
    }

    /// <summary>
    /// Loads map 100 as a CITY scene and marks the player as quit. Unlike OnLeaveWar, it does not
    /// check the current map or clear stAckCBInfo.
    /// </summary>
    public void OnCampWarOver()
    {
        SceneManager.Instance.Load(100, SceneEnum.CITY);
        playerQuitWar = true;
        inCampWarBattleTime = false;
    }

    /// <summary>
    /// Relays the chief UI reply as leaderWarOpenUI.
    /// </summary>
    void OnLeaderWarFirstUIBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.stAckCampChiefUI_SC msg = ee.GetData<ProtoMsg.stAckCampChiefUI_SC>();
        
       
        DispathcEvent(new CampWarEvent("leaderWarOpenUI", msg));
        
    }
    void OnLeaderWarCanChallengeBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.stAckCLGCampChief_SC msg = ee.GetData<ProtoMsg.stAckCLGCampChief_SC>();

        DispathcEvent(new CampWarEvent("leaderWarCanChallenge", msg));
    }
    /// <summary>
    /// Opens the apply panel directly with the reply instead of dispatching an event.
    /// </summary>
    void OnLeaderWarChallengeInfoBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.ackCLRegisInfo_SC msg = ee.GetData<ProtoMsg.ackCLRegisInfo_SC>();

        ModuleManager.Show(ModuleEnum.UI_LeaderHuntApply, msg);

    }
    /// <summary>
    /// Type 0 opens the elimination panel with the reply. Any other type is broadcast as
    /// leaderWarEliminationInfoUpdate.
    /// </summary>
    void OnLeaderWarEliminationInfoBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.ackCLSelectCraft_SC msg = ee.GetData<ProtoMsg.ackCLSelectCraft_SC>();
        if (msg.type == 0)
        {
            ModuleManager.Show(ModuleEnum.UI_LeaderHuntElimination, msg);
        }
        else
        {
            DispathcEvent(new CampWarEvent("leaderWarEliminationInfoUpdate", msg));
        }
    }
    void OnLeaderWarEnd(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.ackCLSCEnd_SC msg = ee.GetData<ProtoMsg.ackCLSCEnd_SC>();

    }
    void OnLeaderWarChallengeInfoUpdate(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.ackCLRegisBattleRes_SC msg = ee.GetData<ProtoMsg.ackCLRegisBattleRes_SC>();

        DispathcEvent(new CampWarEvent("leaderWarChallengeInfoUpdate", msg));
    }
    /// <summary>
    /// Only res 0 is broadcast, so a failed cheer reply produces no event.
    /// </summary>
    void OnLeaderWarEncourageBack(BaseEvent e)
    {
        ProtoEvent ee = (ProtoEvent)e;
        ProtoMsg.ackCLSZhuWei_SC msg = ee.GetData<ProtoMsg.ackCLSZhuWei_SC>();

        if (msg.res == 0)
        {
            DispathcEvent(new CampWarEvent("leaderWarEncourageSucc", msg));
        }
    }
    #endregion

    #region 发送信息到服务器
    public void ApplyCampInfo()
    {
        ProtoMsg.stReqCBUIInfo_CS send = new ProtoMsg.stReqCBUIInfo_CS();
        ProtoManager.Send(send); 
    }

    public void ApplyCampWarSignUp()
    {
        ProtoMsg.stReqRegisCB_CS send = new ProtoMsg.stReqRegisCB_CS();
        ProtoManager.Send(send);
    }

    /// <summary>
    /// auto_enter carries 1 for true and 0 for false.
    /// </summary>
    public void ApplyAutoEnter(bool isAuto = true)
    {
        ProtoMsg.stReqCBAutoEnter_CS send = new ProtoMsg.stReqCBAutoEnter_CS();
        if (isAuto)
        {
            send.auto_enter = 1;
        }
        else
        {
            send.auto_enter = 0;
        }
        ProtoManager.Send(send);
    }

    /// <summary>
    /// Sends an empty stReqEnterCB_CSC. Messages of this same type are also received by
    /// OnCampWarAutoEnter.
    /// </summary>
    public void ApplyEnterWar()
    {
        ProtoMsg.stReqEnterCB_CSC send = new ProtoMsg.stReqEnterCB_CSC();
        ProtoManager.Send(send);
    }

    public void ApplyCampWarInfo()
    {
        ProtoMsg.stReqCBInfo_CS send = new ProtoMsg.stReqCBInfo_CS();
        ProtoManager.Send(send);
    }

    public void ApplyUserGoldReborn()
    {
        ProtoMsg.stReqBuyReborn_CS onsend = new ProtoMsg.stReqBuyReborn_CS();
        ProtoManager.Send(onsend);
    }

    /// <summary>
    /// Uses the camp-war reborn request, unlike ApplyUserGoldReborn, which sends the general
    /// stReqBuyReborn_CS.
    /// </summary>
    public void ApplyUserGoldRebornInCampWar() 
    {
        ProtoMsg.stReqCBReborn_CS onsend = new ProtoMsg.stReqCBReborn_CS();
        ProtoManager.Send(onsend);
    }

    public void ApplyQuitBattle()
    {
        ProtoMsg.stReqCBQuitBattle_CS onsend = new ProtoMsg.stReqCBQuitBattle_CS();
        ProtoManager.Send(onsend);
    }

    /// <summary>
    /// campId defaults to 1 when no camp is given.
    /// </summary>
    public void ApplyLeaderWarUI(uint campId = 1)
    {
        ProtoMsg.stReqCampChiefUI_CS onsend = new ProtoMsg.stReqCampChiefUI_CS();
        onsend.campid = campId;
        ProtoManager.Send(onsend);
    }

    public void ApplyLeaderWarInfo()
    {
        ProtoMsg.stReqCampChiefInfo_CS onsend = new ProtoMsg.stReqCampChiefInfo_CS();
        ProtoManager.Send(onsend);
    }

    public void ApplyLeaderImmediately(ulong userID)
    {
        ProtoMsg.stReqCLGCampChief_CS onsend = new ProtoMsg.stReqCLGCampChief_CS();
        onsend.charid = userID;
        ProtoManager.Send(onsend);
    }

    public void ApplyChallengePos(uint pos)
    {
        ProtoMsg.reqCLRegis_CS onsend = new ProtoMsg.reqCLRegis_CS();
        onsend.pos_chall = pos;
        ProtoManager.Send(onsend);
    }

    /// <summary>
    /// Sends the local hero's UserID together with the given result value, unchanged.
    /// </summary>
    public void ApplyResultToServer(uint winner)
    {
        ProtoMsg.stNotifyCampChief_CS onsend = new ProtoMsg.stNotifyCampChief_CS();
        onsend.charid = Global.ActorInfo.UserID;
        onsend.result = winner;
        ProtoManager.Send(onsend);
    }


    public void ApplyEncourageSomeone(uint pos)
    {
        ProtoMsg.reqCLSCZhuWei_CS onsend = new ProtoMsg.reqCLSCZhuWei_CS();
        onsend.zhuwei_no = pos;
        ProtoManager.Send(onsend);
    }
    #endregion
    #region 功能函数API
    /// <summary>
    /// Requests personal info; the reply drives the phase handling in OnCampWarInfoBack.
    /// </summary>
    public void enterBattleFieldAlready()
    {
        ApplyCampWarInfo();
    }

    public uint getHeroPosition()
    {
        return playerBornPos;
    }

    /// <summary>
    /// Shows the list only before final settlement and on processType 4 maps. It expects
    /// stAckCBInfo to be set, because play_st is read directly. A play_st of 3 also shows the
    /// reborn countdown.
    /// </summary>
    public void showCampWarUi()
    {
        if (stNtyCBFinalRes == null
           && SceneManager.Instance.MapConf != null
           && SceneManager.Instance.MapConf.processType == 4)
        {
            if (CampPlayListUI == null)
            {
                CampPlayerList.Instance.OnShow(stAckCBInfo);
            }

            CampPlayerList.Instance.ShowPlayList();

            if (stAckCBInfo.play_st == 3)
            {
                CampPlayerList.Instance.showRebornTime(stAckCBInfo.reborn_time_left);
            }
        }
    }


    /// <summary>
    /// Returns the mapID of the first battlefield config, in dictionary enumeration order, whose
    /// belowLevel..upLevel range contains the hero's level, both ends inclusive. It returns 0 if
    /// none does. For example, level 45 with a 40–49 entry returns that entry's mapID.
    /// </summary>
    public static int getCanEnterMap()
    {
        int level = (int)Global.ActorInfo.Level;
        Dictionary<int, BattleFieldConf> mapReturn = ConfigManager.Instance.getBattleFieldMap();
        foreach (int id in mapReturn.Keys)
        {
            if (level >= mapReturn[id].belowLevel && level <= mapReturn[id].upLevel)
            {
                return mapReturn[id].mapID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same range search as getCanEnterMap, returning grade instead; 0 when no range matches.
    /// </summary>
    public static int getCanEnterMapLevel()
    {
        int level = (int)Global.ActorInfo.Level;
        Dictionary<int, BattleFieldConf> mapReturn = ConfigManager.Instance.getBattleFieldMap();
        foreach (int id in mapReturn.Keys)
        {
            if (level >= mapReturn[id].belowLevel && level <= mapReturn[id].upLevel)
            {
                return mapReturn[id].grade;
            }
        }
        return 0;
    }

    /// <summary>
    /// Switching battle time on here is what lets UpdateBaseResource forward to the list.
    /// </summary>
    void onCountDown()
    {
        inCampWarBattleTime = true;
    }

    /// <summary>
    /// Clearing any pending HideBuild before starting keeps repeated calls from stacking extra
    /// runs.
    /// </summary>
    void addTime2Build(float time)
    {
        SetTimeout.Clear(HideBuild);
        SetTimeout.Start(HideBuild, time, true);
    }

    /// <summary>
    /// Cancels its own timer, then destroys each build listed in the current map element config
    /// that BuildManager has, except id 50000001.
    /// </summary>
    void HideBuild()
    {
        SetTimeout.Clear(HideBuild);
        if (SceneManager.Instance.MapElementConf != null)
        {
            for (int i = 0; i < SceneManager.Instance.MapElementConf.buildNodes.Count; i++)
            {
                if (SceneManager.Instance.MapElementConf.buildNodes[i].id != 50000001 && (BuildManager.Instance.GetBuild(SceneManager.Instance.MapElementConf.buildNodes[i].id) != null))
                {
                    BuildManager.Instance.GetBuild(SceneManager.Instance.MapElementConf.buildNodes[i].id).Destroy();
                }
            }
        }
    }
   
    /// <summary>
    /// Always drops personal info and the 500 flag. Only on a processType 4 map does it set
    /// quitWarFalg and load map 100, so elsewhere it just clears data.
    /// </summary>
    void OnLeaveWar()
    {
        stAckCBInfo = null;
        show500Flag = false;
        if (SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 4)
        {
            quitWarFalg = true;
            SceneManager.Instance.Load(100, SceneEnum.CITY);
        }
    }
    /// <summary>
    /// Sets show500Flag. While no final settlement exists, it also shows the war-over alarm that
    /// leads to OnLeaveWar.
    /// </summary>
    public void showMap500Tips()
    {
        show500Flag = true;
        if (stNtyCBFinalRes == null)
        {
            Alarm.Show(LanguageXml.GetLanguage("战场已经结束，请返回主城"), OnLeaveWar, "", "", false, true, true);
        }
    }

    /// <summary>
    /// Forwards to the list only while battle time is on and on a processType 4 map.
    /// </summary>
    public void UpdateBaseResource()
    {

        if (inCampWarBattleTime && SceneManager.Instance.MapConf != null && SceneManager.Instance.MapConf.processType == 4)
        {
            CampPlayerList.Instance.UpdateBaseResource();
        }
    }

    #endregion
    #region  事件通知

    /// <summary>
    /// Static, so listeners persist independently of the singleton. Every CampWarEvent broadcast
    /// goes through DispathcEvent.
    /// </summary>
    static private EventDispatcher _eventDispatcher = new EventDispatcher();                //监听器

    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    /// <summary>
    /// Turned on by countdown end or a live PK reply. Turned off by settlement, quitting, the
    /// open-gate phase and the PK leave branches.
    /// </summary>
    public bool inCampWarBattleTime = false;
    private bool  playerQuitWar = false;
    /// <summary>
    /// Set when OnLeaveWar loads the city from a battlefield map; within this class only clear()
    /// resets it.
    /// </summary>
    public bool quitWarFalg =false;
    private bool show500Flag = false;//避免界面重复打开
    #endregion
}
