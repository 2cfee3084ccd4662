/*
 * Connects the client to the server for a camp battle mode. Setup registers one handler per server
 * reply or notice with ProtoManager. Each handler unpacks its ProtoEvent payload and drives the UI
 * through CampTuiController, its campTuiBattle and campTuiSingUp views, ModuleManager, toast
 * popups and alerts. The stReq…_CS methods build and send the matching requests. State is shared
 * through CampTuiController statics (isSign, isCamp, isTeam, teamPos, isDied, effectDepth,
 * synchroSaveTime), which handlers both read and write. Some handlers defer their UI work through
 * SetTimeout.Start, so any flag read inside the callback is read when it runs, not when the
 * message arrived.
 */
using System;
using ProtoMsg;
using UnityEngine;

public class CampTuiManager : EventDispatcher, CampTuiInterface
    {
        /// <summary>
        /// Lazily created singleton backing Instance; the first read of Instance constructs it and
        /// later reads return the same object.
        /// </summary>
        private static CampTuiManager instance = null;
        public static CampTuiManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CampTuiManager();
                }
                return instance;
            }
        }
    
    /// <summary>
    /// Wires every handler in this class to its message type; none of the handlers are registered
    /// until this runs. Each listener is keyed by the generic message type and bound to the method
    /// of the same name.
    /// </summary>
    public void Setup()
    {
        ProtoManager.AddMsgListener<stAckCBROnTimeEnter_SC>(stAckCBROnTimeEnter_SC);
        ProtoManager.AddMsgListener<stAckRegCBRUIInfo_SC>(stAckRegCBRUIInfo_SC);
        ProtoManager.AddMsgListener<stAckRegCBRacing_SC>(stAckRegCBRacing_SC);
        ProtoManager.AddMsgListener<stAckCBRAutoEnter_SC>(stAckCBRAutoEnter_SC);
        ProtoManager.AddMsgListener<stAckEnterCBRacing_SC>(stAckEnterCBRacing_SC);
        ProtoManager.AddMsgListener<stAckCBRInfo_SC>(stAckCBRInfo_SC);
        ProtoManager.AddMsgListener<stAckInspirCBR_SC>(stAckInspirCBR_SC);
        ProtoManager.AddMsgListener<stAckCBRRank_SC>(stAckCBRRank_SC);
        ProtoManager.AddMsgListener<stAckScoreChange_SC >(stAckScoreChange_SC);
        ProtoManager.AddMsgListener<stAckBroadcastFin_SC>(stAckBroadcastFin_SC);
        ProtoManager.AddMsgListener<stAckBroadcastPK_SC>(stAckBroadcastPK_SC);
        ProtoManager.AddMsgListener<stAckCBRPopQueue_SC>(stAckCBRPopQueue_SC);
        ProtoManager.AddMsgListener<stAckCBRPlace_SC>(stAckCBRPlace_SC);
        ProtoManager.AddMsgListener<stAckAutoQueue_SC>(stAckAutoQueue_SC);
        ProtoManager.AddMsgListener<stAckCBRReborn_SC>(stAckCBRReborn_SC);
        ProtoManager.AddMsgListener<stNtyCBRFinalRes_SC>(stNtyCBRFinalRes_SC);
        ProtoManager.AddMsgListener<stAckCBRDie_SC>(stAckCBRDie_SC);
        ProtoManager.AddMsgListener<stAckSyncChannel_SC>(stAckSyncChannel_SC);
        ProtoManager.AddMsgListener<stNtyCBRBegin_SC>(stNtyCBRBegin_SC);
    }

    public void Clear()
    {

    }

    /// <summary>
    /// Always marks a delayed entry first. It only asks the controller to join the battle when the
    /// current scene is not already BATTLE, passing null because no UI object triggered it.
    /// </summary>
    public void stAckCBROnTimeEnter_SC(BaseEvent e)
    {
        CampTuiController.isDelayEnter = true;
        if (SceneManager.Instance.SceneType != SceneEnum.BATTLE)
        {
            CampTuiController.Instance.CanmpJoinBattle(null);
        }
    }

    /// <summary>
    /// Opens the sign-up module with the full reply as its data.
    /// </summary>
    public void stAckRegCBRUIInfo_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckRegCBRUIInfo_SC proto = protoEvent.GetData<stAckRegCBRUIInfo_SC>();
        ModuleManager.Show(ModuleEnum.UI_CAMP_SIGNONUP, proto, true, false, true);
    }

    /// <summary>
    /// Maps res codes to toasts: 0 refreshes the sign-up button label and sets isSign, while 1, 2
    /// and 3 show distinct refusal or already-registered messages. Any other code produces no
    /// feedback.
    /// </summary>
    public void stAckRegCBRacing_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckRegCBRacing_SC proto = protoEvent.GetData<stAckRegCBRacing_SC>();
        if (proto.res == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("报名成功"), 1.5f);
            CampTuiController.campTuiSingUp.UpdateButtonLabel();
            CampTuiController.isSign = true;
        }
        else if (proto.res == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在注册时间内"), 1.5f);
        }
        else if (proto.res == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不够"), 1.5f);
        }
        else if (proto.res == 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("您已报名成功"), 1.5f);
        }
    }

    /// <summary>
    /// Only res 2 gives the player feedback; every other result is silent.
    /// </summary>
    public void stAckCBRAutoEnter_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckCBRAutoEnter_SC proto = protoEvent.GetData<stAckCBRAutoEnter_SC>();
        if (proto.res == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("状态不对"), 1.5f);
        }
    }

    /// <summary>
    /// On res 0 this immediately sends stReqCBRInfo_CS; the stAckCBRInfo_SC handler below opens the
    /// battle module when that reply arrives. Any non-zero res shows a cannot-enter toast instead.
    /// </summary>
    public void stAckEnterCBRacing_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckEnterCBRacing_SC proto = protoEvent.GetData<stAckEnterCBRacing_SC>();
        if (proto.res == 0)
        {
            stReqCBRInfo_CS(null);
        }
        else
        {
             PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能进入战场"), 1.5f);
        }
    }

    /// <summary>
    /// Opens the battle module with the full info reply as its data.
    /// </summary>
    public void stAckCBRInfo_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckCBRInfo_SC proto = protoEvent.GetData<stAckCBRInfo_SC>();
        ModuleManager.Show(ModuleEnum.UI_CAMP_BATTLE,  proto, true, false, true);
    }

    /// <summary>
    /// res 0 shows success and pushes the new inspire_info into the battle view. res 1 offers the
    /// UI_YAOYIYAO module in an alert only when AppOpenManager contains 21, otherwise it shows a
    /// plain toast. res 2 opens an alert whose confirm action is PayManager.Pay.
    /// </summary>
    public void stAckInspirCBR_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckInspirCBR_SC proto = protoEvent.GetData<stAckInspirCBR_SC>();
        if (proto.res == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("成功鼓舞"), 1.5f);
            CampTuiController.campTuiBattle.UpdateInspire(proto.inspire_info);
        }
        else if (proto.res == 1)
        {
            if (AppOpenManager.Contains(21))
            {
                Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), () => { ModuleManager.Show(ModuleEnum.UI_YAOYIYAO, null, false, false, true); });
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
            }
        }
        else if (proto.res == 2)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay, null, "", "", "", false, false, null, false, (Alert alert) =>
            {
                // The alert's UIPanel sortingOrder is set to 2 inside the alert callback.
                alert.GetComponent<UIPanel>().sortingOrder = 2;
            });
        }
    }

    /// <summary>
    /// isOpenScore is set before the score panel is shown and filled with the rank data.
    /// </summary>
    public void stAckCBRRank_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckCBRRank_SC proto = protoEvent.GetData<stAckCBRRank_SC>();
        CampTuiController.isOpenScore = true;
        CampTuiController.campTuiBattle.ScoreShow(true);
        CampTuiController.campTuiBattle.UpdateScoreRank(proto);

    }

    /// <summary>
    /// Both updates run together after SetTimeout.Start with argument 1. The kill animation plays
    /// only when pk_flag is set, and the score only updates if isCamp is true at the moment the
    /// callback runs.
    /// </summary>
    public void stAckScoreChange_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckScoreChange_SC proto = protoEvent.GetData<stAckScoreChange_SC>();
        SetTimeout.Start(() =>
        {
            if (proto.pk_flag == true)
            {
                CampTuiController.campTuiBattle.AddKillAnimation((int)proto.kill);
            }
            if (CampTuiController.isCamp == true)
            {
                CampTuiController.campTuiBattle.UpdateScore((int)proto.score);
            }
            
        }, 1);
    }

    /// <summary>
    /// Hands the broadcast payload to the controller, which owns what happens to it next.
    /// </summary>
    public void stAckBroadcastFin_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckBroadcastFin_SC  proto = protoEvent.GetData< ProtoMsg.stAckBroadcastFin_SC >();
        CampTuiController.Instance.AddCastFinDir(proto);
    }

    public void stAckBroadcastPK_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stAckBroadcastPK_SC proto = protoEvent.GetData<stAckBroadcastPK_SC>();
        CampTuiController.Instance.AddBroadCase(proto);
    }

    /// <summary>
    /// Forwards the pop_info list to the controller's AddTeam.
    /// </summary>
    public void stAckCBRPopQueue_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckCBRPopQueue_SC  proto = protoEvent.GetData< ProtoMsg.stAckCBRPopQueue_SC >();
        CampTuiController.Instance.AddTeam(proto.pop_info);
    }

    /// <summary>
    /// On res 0, teamPos is stored before the label refresh and ShowTeamLabel, which receives that
    /// position directly. The lay state is then set on the object for proto.info.channel. res 1 to
    /// 4 each show their own refusal toast, and any other code is silent.
    /// </summary>
    public void stAckCBRPlace_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckCBRPlace_SC  proto = protoEvent.GetData< ProtoMsg.stAckCBRPlace_SC >();
        if (proto.res == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("成功加入排队"), 1.5f);
            CampTuiController.teamPos = (int)proto.pos;
            CampTuiController.campTuiBattle.UpdateTeamLabel();
            CampTuiController.campTuiBattle.ShowTeamLabel(CampTuiController.teamPos);
            CampTuiController.campTuiBattle.SetLayState(CampTuiController.campTuiBattle.GetGameObject(proto.info.channel));
        }
        else if (proto.res == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经放置"), 1.5f);
        }
        else if (proto.res == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("在复活中"), 1.5f);
        }
        else if (proto.res == 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经设置了自动战斗"), 1.5f);
        }
        else if (proto.res == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在房间中"), 1.5f);
        }
    }

    /// <summary>
    /// Ignored entirely when isCamp is false. Otherwise type true turns isTeam and the button state
    /// on and false turns them off, each with its own toast.
    /// </summary>
    public void stAckAutoQueue_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckAutoQueue_SC  proto = protoEvent.GetData< ProtoMsg.stAckAutoQueue_SC >();
        if (CampTuiController.isCamp == false)
        {
            return;
        }
        if (proto.type == true)
        {
            CampTuiController.isTeam = true;
            CampTuiController.campTuiBattle.SetButtonName(true);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("开启自动排队"), 1.5f);
        }
        else
        {
            CampTuiController.isTeam = false;
            CampTuiController.campTuiBattle.SetButtonName(false);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("取消自动排队"), 1.5f);
        }
    }

    /// <summary>
    /// res 0 clears isDied, hides the death overlay with a time of 0, and sets effectDepth to 3100.
    /// Any non-zero res, not just one code, opens the top-up alert.
    /// </summary>
    public void stAckCBRReborn_SC(BaseEvent e)
    {
         ProtoEvent protoEvent = (ProtoEvent)e;
		ProtoMsg.stAckCBRReborn_SC  proto = protoEvent.GetData< ProtoMsg.stAckCBRReborn_SC >();
         if (proto.res == 0)
         {
             PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已复活"), 1.5f);
             CampTuiController.isDied = false;
             CampTuiController.campTuiBattle.ShowBehide(false, 0);
             CampTuiController.effectDepth = 3100;
         }
         else
         {
             Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay, null, "", "", "", false, false, null, false, (Alert alert) =>
             {
                 alert.GetComponent<UIPanel>().sortingOrder = 2;
             });
         }   
    }

    /// <summary>
    /// isCamp is checked when the message arrives rather than inside the deferred callback, unlike
    /// stAckScoreChange_SC. The reward panel is then refreshed after SetTimeout.Start with argument
    /// 1.
    /// </summary>
    public void stNtyCBRFinalRes_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stNtyCBRFinalRes_SC proto = protoEvent.GetData<stNtyCBRFinalRes_SC>();
        if (CampTuiController.isCamp == false)
        {
            return;
        }
        SetTimeout.Start(() =>
        {
           CampTuiController.campTuiBattle.RefrushBounsInterface(proto); 
        }, 1);
    }

    /// <summary>
    /// After SetTimeout.Start with argument 1, this shows the death overlay with reborn_time_left,
    /// restores the team button, and sets effectDepth to 3000. stAckCBRReborn_SC sets it to 3100
    /// again.
    /// </summary>
    public void stAckCBRDie_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stAckCBRDie_SC proto = protoEvent.GetData<stAckCBRDie_SC>();
        SetTimeout.Start(() =>
        {
           CampTuiController.campTuiBattle.ShowBehide(true,proto.reborn_time_left);
           CampTuiController.campTuiBattle.TeamButtonReinstatement();
           CampTuiController.effectDepth = 3000;
        }, 1);
    }

    /// <summary>
    /// Passes the synced channel data straight to the battle view.
    /// </summary>
    public void stAckSyncChannel_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stAckSyncChannel_SC proto = protoEvent.GetData<stAckSyncChannel_SC>();
        CampTuiController.campTuiBattle.SynchroChanel(proto);
    }

    /// <summary>
    /// When the battle begins, the view's star display is updated, the battle mask is closed and
    /// the team button is restored, in that order.
    /// </summary>
    public void stNtyCBRBegin_SC(BaseEvent e)
    {
        ProtoEvent protoEvent = (ProtoEvent)e;
        ProtoMsg.stNtyCBRBegin_SC proto = protoEvent.GetData<stNtyCBRBegin_SC>();
        CampTuiController.campTuiBattle.UpdateBattleStar();
        CampTuiController.campTuiBattle.OpenBattleMask(false);
        CampTuiController.campTuiBattle.TeamButtonReinstatement();
    }

    public void stReqRegCBRUIInfo_CS(GameObject go)
    {
        ProtoMsg.stReqRegCBRUIInfo_CS proto = new stReqRegCBRUIInfo_CS();
        ProtoManager.Send<stReqRegCBRUIInfo_CS>(proto);
    }

    /// <summary>
    /// auto_enter carries the caller's flag into the registration request.
    /// </summary>
    public void  stReqRegCBRacing_CS(bool isTrue)
    {
        ProtoMsg.stReqRegCBRacing_CS proto = new stReqRegCBRacing_CS();
        proto.auto_enter = isTrue;
        ProtoManager.Send<stReqRegCBRacing_CS>(proto);
    }

	/// <summary>
	/// Sends the auto-enter flag on its own, separately from registration.
	/// </summary>
	public void stReqCBRAutoEnter_CS(bool isTrue)
    {
		ProtoMsg.stReqCBRAutoEnter_CS proto = new stReqCBRAutoEnter_CS();
		proto.auto_enter = isTrue;
		ProtoManager.Send< stReqCBRAutoEnter_CS >(proto);
    }

    public void stReqCBRInfo_CS(GameObject  go)
    {
        ProtoMsg.stReqCBRInfo_CS proto = new stReqCBRInfo_CS();
        ProtoManager.Send<stReqCBRInfo_CS>(proto);
    }

    /// <summary>
    /// go must be non-null because its name chooses the type. A press on the object named
    /// Sprite_yuanbao sends type 2, and any other object sends type 1.
    /// </summary>
    public void stReqInspirCBR_CS(GameObject go)
    {
        ProtoMsg.stReqInspirCBR_CS proto = new stReqInspirCBR_CS();
         if (go.name == "Sprite_yuanbao")
         {
             proto.type = 2;
         }
         else
         {
             proto.type = 1;
         }
        ProtoManager.Send<stReqInspirCBR_CS>(proto);
    }

    public void stReqCBRRank_CS(GameObject go)
    {
        ProtoMsg.stReqCBRRank_CS proto = new ProtoMsg.stReqCBRRank_CS();
        ProtoManager.Send<ProtoMsg.stReqCBRRank_CS>(proto);
    }

    /// <summary>
    /// The int team is cast to uint for the channel field. In C#'s default unchecked context, a
    /// negative value wraps, so -1 becomes 4294967295.
    /// </summary>
    public void stReqCBRPlace_CS(int team)
    {
        ProtoMsg.stReqCBRPlace_CS proto = new ProtoMsg.stReqCBRPlace_CS();
        proto.channel = (uint)team;
        ProtoManager.Send<ProtoMsg.stReqCBRPlace_CS>(proto);
    }

    /// <summary>
    /// The sent type is the negation of the argument. Passing true, for example, sends type false,
    /// and stAckAutoQueue_SC then switches isTeam off when the server echoes it.
    /// </summary>
    public void stReqAutoQueue_CS(bool isTrue)
    {
        ProtoMsg.stReqAutoQueue_CS proto = new ProtoMsg.stReqAutoQueue_CS();
        proto.type = !isTrue;
        ProtoManager.Send<ProtoMsg.stReqAutoQueue_CS>(proto);
    }

    public void stReqCBRReborn_CS(GameObject go)
    {
        ProtoMsg.stReqCBRReborn_CS proto = new ProtoMsg.stReqCBRReborn_CS();
        ProtoManager.Send<ProtoMsg.stReqCBRReborn_CS>(proto);
    }

    public void stReqEnterCBR_CS(GameObject e)//进入场景
    {
        ProtoMsg.stReqEnterCBR_CS proto = new ProtoMsg.stReqEnterCBR_CS();
        ProtoManager.Send<ProtoMsg.stReqEnterCBR_CS>(proto);

    }

    public void stReqQuitCBR_CS(GameObject go)//退出场景
    {
        ProtoMsg.stReqQuitCBR_CS proto = new ProtoMsg.stReqQuitCBR_CS();
        ProtoManager.Send<ProtoMsg.stReqQuitCBR_CS>(proto);
    }

    /// <summary>
    /// Throttled to one send per 10 seconds of Time.time. If synchroSaveTime is 5.0, a call at 12.0
    /// is dropped because 7 &lt; 10, while a call at 15.0 sends and stores 15.0. Dropped calls
    /// leave the stored time unchanged.
    /// </summary>
    public void stReqSyncChannel_CS(GameObject go)
    {
        if (Time.time - CampTuiController.synchroSaveTime >= 10)
        {
            CampTuiController.synchroSaveTime = Time.time;
            ProtoMsg.stReqSyncChannel_CS proto = new ProtoMsg.stReqSyncChannel_CS();
            ProtoManager.Send<ProtoMsg.stReqSyncChannel_CS>(proto);
        }
    }
    }
