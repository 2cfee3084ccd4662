/*
 * Client-side controller for the guild battle flow: it registers protobuf message handlers, sends
 * the player's requests, and turns the server's replies into popups, scene loads, view updates and
 * dispatched events. Setup must run before any reply arrives, since it binds each incoming message
 * type to its handler here and also sets up the cross-server and season rank singletons. Replies
 * that carry a ret code go through ShowTrips, and their success branch runs only when that code is
 * not one of 1 to 15. Static fields hold the state the handlers share: the roster in mgr, the
 * current editor in userId, the swap selection in chioseId and chioseIdGroup, and the signUp and
 * primary views that handlers refresh.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class FactionBattleManager : EventDispatcher, FactionMessageInterface
{
    /// <summary>
    /// Created on first read of Instance and reused afterwards.
    /// </summary>
    static FactionBattleManager instance;
    /// <summary>
    /// Character id of whoever currently holds the edit state. stRetGBEdit_SC sets it on state 1
    /// and resets it to 0 otherwise, and stReqGBpb_CS compares it with the local player's id.
    /// </summary>
    static ulong userId = 0;

    /// <summary>
    /// Checked before sending requests. In stReqGBReg_CS, 2 blocks registration. In
    /// stRetGBPreEnter_CS, 0 sends the enter request, while 1 and 3 show different refusal popups.
    /// Nothing in this class assigns it except through the TaoTaiJoinState setter.
    /// </summary>
    static int taoTaiJoinState = 0;
    /// <summary>
    /// When true, and the player's GuildJob is 2 or more, registration first asks for confirmation,
    /// because the shown prompt says unallocated top-8 rewards will be cleared.
    /// </summary>
    static bool isBouns = false;

    /// <summary>
    /// Registration view that the rank, rematch, final, registration and cheer replies call into.
    /// It is assigned from outside this class.
    /// </summary>
    public static FactionSignUp signUp = null;
    /// <summary>
    /// Preliminaries view that most edit and roster handlers refresh. Some handlers check it for
    /// null and others call it directly, so it must be assigned before those replies arrive.
    /// </summary>
    public static FactionPrimary primary = null;
	/// <summary>
	/// Local copy of the preliminary roster. stRetGBPreEnter_SC and stRetGBPreInfoMgr_SC replace it
	/// wholesale, and the incremental roster messages patch it through AddGroupPlayer and
	/// RemoveGroupPlayer.
	/// </summary>
	public static stGuildPreBattleMgr mgr = new stGuildPreBattleMgr();

    /// <summary>
    /// Character id of the player selected as the swap target. stRetGBEditPos_CS uses it as the
    /// destination, and stGuildBattleUser_SC treats 0 as no selection.
    /// </summary>
    static ulong chioseId = 0;
    /// <summary>
    /// Group of the selected swap target, sent as dst_group by stRetGBEditPos_CS.
    /// </summary>
    static int chioseIdGroup = 0;

    static public FactionBattleManager Instance
    {
        get
        {
            // Lazy creation with no locking. Setup still has to be called on the instance to
            // register the handlers.
            if (instance == null)
            {
                instance = new FactionBattleManager();
            }
            return instance;
        }
    }

    static public ulong UserId
    {
        get
        {
            return userId;
        }
        set
        {
            userId = value;
        }
    }

    static public ulong ChioseId
    {
        get
        {
            return FactionBattleManager.chioseId;
        }
        set
        {
            FactionBattleManager.chioseId = value;
        }
    }

    static public int ChioseIdGroup
    {
        get
        {
            return FactionBattleManager.chioseIdGroup;
        }
        set
        {
            FactionBattleManager.chioseIdGroup = value;
        }
    }

    static public int TaoTaiJoinState
    {
        get { return taoTaiJoinState; }
        set { FactionBattleManager.taoTaiJoinState = value; }
    }

    static public bool IsBouns
    {
        get { return isBouns; }
        set { isBouns = value; }
    }

	/// <summary>
	/// Appends the player to the first group whose id matches. If no group matches, the player is
	/// dropped without notice, and nothing here prevents the same charid from being added twice.
	/// </summary>
	public void AddGroupPlayer(int group ,stGPreBUserInfo player )
	{
		for(int i = 0;i < mgr.group_list.Count; i++)
		{
			if((int)mgr.group_list[i].group == group )
			{
				mgr.group_list[i].user_list.Add(player);
				break;
			}
		}
	}

	/// <summary>
	/// Finds each group with a matching id and removes the first entry in it whose charid equals
	/// the player's. Only charid is compared, so the passed object does not need to be the stored
	/// one.
	/// </summary>
	public void RemoveGroupPlayer(int group ,stGPreBUserInfo player )
	{
		for(int i = 0;i < mgr.group_list.Count; i++)
		{
			if((int)mgr.group_list[i].group == group )
			{
				for(int j = 0 ; j < mgr.group_list[i].user_list.Count; j++)
				{
					if(player.charid == mgr.group_list[i].user_list[j].charid)
					{
						mgr.group_list[i].user_list.RemoveAt(j);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches groups in list order and returns the first entry with this charid, or null if no
	/// group holds it.
	/// </summary>
	public stGPreBUserInfo GetStGPreBUserInfo(ulong charid)
	{
		for(int i = 0;i < mgr.group_list.Count; i++)
		{
			for(int j = 0; j < mgr.group_list[i].user_list.Count; j++)
			{ 
				if(mgr.group_list[i].user_list[j].charid == charid)
				{
					return mgr.group_list[i].user_list[j];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Same search as GetStGPreBUserInfo, but it returns the group id instead of the entry. The
	/// result is -1 when the charid is in no group, so callers must check for -1 before using it as
	/// a group.
	/// </summary>
	public int GetStGPreBUserGroup(ulong charid)
	{
		for(int i = 0;i < mgr.group_list.Count; i++)
		{
			for(int j = 0; j < mgr.group_list[i].user_list.Count; j++)
			{ 
				if(mgr.group_list[i].user_list[j].charid == charid)
				{
					return (int)mgr.group_list[i].group;
				}
			}
		}
		return -1;
	}


    /// <summary>
    /// Each reply handler is bound to its message type here. Replies received before this call have
    /// no handler in this class.
    /// </summary>
    public void Setup()
    {
        // Unlike the others, this binds a client-to-server message type to a method that sends a
        // fresh enter request whenever that event arrives.
        ProtoManager.AddMsgListener<stReqEnterGB_CSC>(stReqEnterGB_CSC);
        ProtoManager.AddMsgListener<stRetEnterGB_SC>(stReqEnterGB_SC);
		ProtoManager.AddMsgListener<stRetGuildBattle_SC>(stReqGuildBattle_SC);
		ProtoManager.AddMsgListener<stRetGBReg_SC>(stReqGBReg_SC);
		ProtoManager.AddMsgListener<stRetGBPreEnter_SC>(stRetGBPreEnter_SC);
		ProtoManager.AddMsgListener<stRetGBpbt_SC>(stRetGBpbt_SC);
		ProtoManager.AddMsgListener<stRetGBEdit_SC>(stRetGBEdit_SC);
		ProtoManager.AddMsgListener<stRetGBPreRank_SC>(stRetGBPreRank_SC);
		ProtoManager.AddMsgListener<stRetGBRepeat_SC>(stRetGBRepeat_SC);
		ProtoManager.AddMsgListener<stRetGBFinal_SC>(stRetGBFinal_SC);
		ProtoManager.AddMsgListener<stRetGBChangePos_SC>(stRetGBChangePos_SC);
		ProtoManager.AddMsgListener<stGuildBattleUser_SC>(stGuildBattleUser_SC);
		ProtoManager.AddMsgListener<stRetGBEditPos_SC>(stRetGBEditPos_SC);
		ProtoManager.AddMsgListener<stRetGBEditKick_SC>(stRetGBEditKick_SC);
		ProtoManager.AddMsgListener<stRetGBPreInfo_SC>(stRetGBPreInfo_SC);
        ProtoManager.AddMsgListener<stRetGBRewUI_SC>(RetFinalReward);
        ProtoManager.AddMsgListener<stRetGBRewAllot_SC>(RetDistributioneward);
		ProtoManager.AddMsgListener<stRetGBPreInfoMgr_SC>(stRetGBPreInfoMgr_SC);
		ProtoManager.AddMsgListener<stRetGBCheer_SC>(stRetGBCheer_SC);

		// 跨服排位赛
		SingletonInstance<FCDArea>.Instance.Setup();
		SingletonInstance<FCDEmbattle>.Instance.Setup();
		SingletonInstance<FCDLeaderDefence>.Instance.Setup();
		SingletonInstance<FCDInfo>.Instance.Setup();
		SingletonInstance<FCDLog>.Instance.Setup();
		SingletonInstance<FCDWinOrLose>.Instance.Setup();
		// 季度排行榜
		SingletonInstance<FCDRankOfSeason>.Instance.Setup();
    }

	public void Clear()
	{
	}

    /// <summary>
    /// Maps server result codes 1 to 15 to localized popups and returns true when one was shown.
    /// Any other value, including 0, returns false, and callers treat that as success. For example,
    /// ret 7 shows the target-group-full popup, and a caller such as stRetGBChangePos_SC then skips
    /// its view update.
    /// </summary>
    bool ShowTrips(int type)
    {
        switch (type)
        {
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在报名时间内"), 1.5f);
                return true;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经加入了报名"), 1.5f);
                return true;
            case 3:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("加入时间不对"), 1.5f);
                return true;
            case 4:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("加入错误未报名"), 1.5f);
                return true;
            case 5:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("重复加入"), 1.5f);
                return true;
            case 6:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("切换组时间错误"), 1.5f);
                return true;
            case 7:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("切换目标组人满"), 1.5f);
                return true;
            case 8:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("加入人数已满"), 1.5f);
                return true;
            case 9:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有长老跟掌门才可以报名"), 1.5f);
                return true;
            case 10:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("有人正在编辑"), 1.5f);
                return true;
            case 11:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("有人正在屏蔽"), 1.5f);
                return true;
            case 12:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("编辑自己"), 1.5f);
                return true;
            case 13:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在编辑时间内"), 1.5f);
                return true;
            case 14:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在屏蔽时间内"), 1.5f);
                return true;
            case 15:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("三日门派活跃度不足200,无法报名"), 1.5f);
                return true;
        }
        return false;
    }

	
	/// <summary>
	/// 请求进入门派战 客户端到服务器
	/// </summary>
    public void stReqEnterGB_CSC(BaseEvent e)
    {
        ProtoManager.Send(new stReqEnterGB_CSC());
    }
	
	/// <summary>
	/// 返回门派战 结果 服务器到客户端
	/// </summary>
    void stReqEnterGB_SC(BaseEvent e)
    {
        stRetEnterGB_SC resp = ((ProtoEvent)e).GetData<stRetEnterGB_SC>();
        // On res 0 the primary view's timer is cleared, the spawn position from the reply is
        // stored on the hero before the scene changes, and the scene loads only after the
        // countdown calls enterGangWar. Any other res value shows a single popup.
        if (resp.res == 0)
        {
            primary.ClearTime();
			PlayerManager.Instance.HeroPlayer.Info.GangSpawnPos = (int)resp.pos;
            ScenePVPManager.Instance.showThreeTwoOne(enterGangWar);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不可进入门派战"), 1.5f);
        }
    }

    void enterGangWar()
    {
        // Passed as the countdown callback in stReqEnterGB_SC, so this load runs only once the
        // countdown finishes.
        SceneManager.Instance.Load(501, SceneEnum.CITY);
    }
	
	/// <summary>
	/// 获取布阵信息  执行立即访问的回调函数 
	/// </summary>
    public void stReqGuildBattle_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGuildBattle_SC resp = _e.GetData<stRetGuildBattle_SC>();
        // Reply to stReqGuildBattle_CS. The whole response object is handed to the battle module
        // as its data.
        ModuleManager.Show(ModuleEnum.UI_FACTION_BATTLE, resp,true,false);
    }
	
	/// <summary>
	/// 门派战 报名 返回 code 值了判断提示 服务器发到客户端
	/// </summary>
    public void stReqGBReg_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBReg_SC resp = _e.GetData<stRetGBReg_SC>();
        if(!ShowTrips((int)resp.ret))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("报名成功"), 1.5f);
            // Runs only when ShowTrips returned false, so the label switches to registered state
            // only on success.
            signUp.SingOnLabel(true);
        }
    }
	
	/// <summary>
	/// 门派战 进入 code 为了门派战 界面错误提示 状态服务器发到客户端
	/// </summary>
    public void stRetGBPreEnter_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBPreEnter_SC resp = _e.GetData<stRetGBPreEnter_SC>();
        // When the current map's processType is 7 or 99, the reply is ignored completely and mgr
        // keeps its old value.
        if (SceneManager.Instance.MapConf != null)
        {
            if (SceneManager.Instance.MapConf.processType == 7
                || SceneManager.Instance.MapConf.processType == 99)
            {
                return;
            }
        }
        // mgr is replaced before ret is checked, so even a reply carrying an error code overwrites
        // the stored roster.
        mgr = resp.ui_info;
        if(!ShowTrips((int)resp.ret))
        {
            ModuleManager.Show(ModuleEnum.UI_FACTION_PRELIMINARIES, mgr,true, false);
        }
    }

	/// <summary>
	/// 门派战 进入 点击通知下发 状态的变化
	/// </summary>
    public void stRetGBpbt_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBpbt_SC resp = _e.GetData<stRetGBpbt_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            // Stores the new state before the view reads it in UpdatePingBi.
            mgr.pb_state = resp.state;
            primary.UpdatePingBi();
        }
    }

	/// <summary>
	/// 门派战 进入 编辑 状态的变化 以后通知玩家 以修改返回
	/// </summary>
    public void stRetGBEdit_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBEdit_SC resp = _e.GetData<stRetGBEdit_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            // State 1 means someone took edit control: their charid goes into userId and the edit
            // mask is cleared. Otherwise userId is reset to 0 and the team view is redrawn.
            // edit_state is written last, just before UpdateBianJi reads it.
            if (resp.state == 1)
            {
                userId = resp.charid;
                primary.UpdateBianJiMask(false);
            }
            else
            {
                userId = 0;
                primary.UpdateChangeTeam();
            }
            mgr.edit_state = resp.state;
            primary.UpdateBianJi();
        }
    }
	
	/// <summary>
	/// 预赛结果  门派战 进入 排名数据
	/// </summary>
    public void stRetGBPreRank_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBPreRank_SC resp = _e.GetData<stRetGBPreRank_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            signUp.ShowInterface(FactionType.PRELIMINARIES, resp);
        }
    }
	
	/// <summary>
	/// 复赛结果 门派战 进入 淘汰赛数据
	/// </summary>
    public void stRetGBRepeat_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBRepeat_SC resp = _e.GetData<stRetGBRepeat_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            // The view is switched with no payload, and the bracket data travels to listeners
            // through the dispatched event instead.
            signUp.ShowInterface(FactionType.INTERMEDIARY, null);
            this.DispatchEvent(new GangWarEvent("UPDATE_REMATCH_VS_INFO", resp.tree_info));
        }
    }
	
	/// <summary>
	/// 决赛结果 门派战 进入 决赛
	/// </summary>
    public void stRetGBFinal_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBFinal_SC resp = _e.GetData<stRetGBFinal_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            signUp.ShowInterface(FactionType.FINALS, null);
            // The final data is read from the event a second time for the dispatch, and the
            // loading alert is hidden only after listeners have run.
            this.DispatchEvent(new GangWarEvent("UPDATE_FINAL_VS_INFO", ((ProtoEvent)e).GetData<stRetGBFinal_SC>()));
            LoadingAlert.HideAlarm();
        }
    }
	
	/// <summary>
	/// 调转阵营结果 门派战 进入 调整阵容 返回数据
	/// </summary>
    public void stRetGBChangePos_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBChangePos_SC resp = _e.GetData<stRetGBChangePos_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            // Redraws the teams and then applies the change-team state, in that order, only when
            // ret passed ShowTrips.
            primary.UpdateChangeTeam();
            primary.SetFactionChangeTeam();
        }
    }

	/// <summary>
	/// 请求布阵信息 客户端到服务器
	/// </summary>
    public void stReqGuildBattle_CS()
    {
        stReqGuildBattle_CS _e = new stReqGuildBattle_CS();
        ProtoManager.Send(_e);
    }

	/// <summary>
	/// 请求报名 客户端到服务器
	/// </summary>
    public void stReqGBReg_CS(GameObject e)
    {
        // 2 blocks registration with a popup and nothing is sent. Any other value goes on to send
        // the request.
        if (taoTaiJoinState == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("报名时间已过,无法加入本次门派战"), 1.5f);
        }
        else
        {
            var msg = new stReqGBReg_CS();
            // The message is built before the prompt and captured by the delegate, so it is sent
            // only if the player confirms. Declining sends nothing.
            if (isBouns && (int)Global.ActorInfo.GuildJob >= 2)
            {
                Alert.Show(LanguageXml.GetLanguage("报名成功将清除上周未分配完的8强奖励 \n是否继续报名？"), delegate
                {
                    ProtoManager.Send(msg);
                }, null, string.Empty, string.Empty, string.Empty, false, false, null, false);
            }
            else
            {
                ProtoManager.Send(msg);
            } 
        }
    }

	/// <summary>
	/// 请求进入 客户端到服务器
	/// </summary>
    public void stRetGBPreEnter_CS(GameObject e)
    {
        // The parameter is ignored, so stRetGBPreInfo_SC can call this with null. A state of 2, or
        // any value other than 0, 1 and 3, does nothing.
        if (taoTaiJoinState == 0)
        {
            var _e = new stReqGBPreEnter_CS();
            ProtoManager.Send(_e);
        }
        else if (taoTaiJoinState == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("贵门派已被淘汰不能加入"), 1.5f);
        }
        else if (taoTaiJoinState == 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不在加入时间内"), 1.5f);
        }
    }

	/// <summary>
	/// 点击通知下发 状态的变化 客户端到服务器
	/// </summary>
    public void stReqGBpb_CS(GameObject e)
    {
        // Allowed only while edit mode is on and the local player is the one recorded as editor in
        // userId.
        if (mgr.edit_state == 1 && UserId == Global.ActorInfo.UserID)
        {
            var _e = new stReqGBpb_CS();
            ProtoManager.Send(_e);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有开启编辑的人才可以开启屏蔽"), 1.5f);
        }
    }
	
	/// <summary>
	/// 编辑 状态的变化 以后通知玩家 以修改返回  客户端到服务器
	/// </summary>
    public void stReqGBEdit_CS(GameObject e)
    {
        var _e = new stReqGBEdit_CS();
        ProtoManager.Send(_e);
    }

	/// <summary>
	/// 预赛结果  门派战 进入 排名数据  客户端到服务器
	/// </summary>
    public void stReqGBPreRank_CS(GameObject e)
    {
        // e may be null when this is called from code. Then the grey check is skipped and the
        // request is always sent.
        if (e != null)
        {
            UIWidget r = e.GetComponent<UIWidget>();
            // A greyed button means the results are not available yet, so a popup is shown and
            // nothing is sent.
            if (r != null && r.Grey)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("预赛第一轮结束即可查看"), 1.5f);
                return;
            }
        }
        var _e = new stReqGBPreRank_CS();
        ProtoManager.Send(_e);
    }
	
	/// <summary>
	/// 复赛结果 门派战 进入 客户端到服务器
	/// </summary>
    public void stReqGBRepeat_CS(GameObject e)
    {
        if (e != null)
        {
            UIWidget r = e.GetComponent<UIWidget>();
            if (r != null && r.Grey)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("预赛第二轮结束即可查看"), 1.5f);
                return;
            }
        }
        var _e = new stReqGBRepeat_CS();
        ProtoManager.Send(_e);
    }

	/// <summary>
	/// 决赛结果 门派战 客户端到服务器
	/// </summary>
    public void stRetGBFinal_CS(GameObject e)
    {
        if (e != null)
        {
            UIWidget r = e.GetComponent<UIWidget>();
            if (r != null && r.Grey)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("复赛结束即可查看"), 1.5f);
                return;
            }
        }
        var _e = new stReqGBFinal_CS();
        ProtoManager.Send(_e);
    }

	/// <summary>
	/// 门派战 进入 调整阵营  客户端到服务器
	/// </summary>
    public void stRetGBChangePos_CS(GameObject e)
    {
        stReqGBChangePos_CS _e = new stReqGBChangePos_CS();
        // e must carry a FactionPlayer component. Its GroupId becomes the destination group.
        _e.dst_group = (uint)e.GetComponent<FactionPlayer>().GroupId;
        ProtoManager.Send(_e);
    }

    public void ReqFinalReward()
    {
        ProtoManager.Send(new stReqGBRewUI_CS());
    }

    /// <summary>
    /// The userId parameter hides the static userId field. The value sent here is the target
    /// character passed in, not the stored editor.
    /// </summary>
    public void ReqDistributionReward(ulong userId, int itemId)
    {
        stReqGBRewAllot_CS msg = new stReqGBRewAllot_CS();
        msg.charid = userId;
        msg.item_type = (uint)itemId;
        ProtoManager.Send(msg);
    }

    /// <summary>
    /// Forwards the reward UI data to listeners as UPDATE_FINAL_REWARD without checking any result
    /// code.
    /// </summary>
    void RetFinalReward(BaseEvent be)
    {
        this.DispatchEvent(new GangWarEvent("UPDATE_FINAL_REWARD", ((ProtoEvent)be).GetData<stRetGBRewUI_SC>()));
    }

    /// <summary>
    /// Forwards the allotment result to listeners as UPDATE_DISTRIBUTION_REWARD. The view is not
    /// updated here.
    /// </summary>
    void RetDistributioneward(BaseEvent be)
    {
        this.DispatchEvent(new GangWarEvent("UPDATE_DISTRIBUTION_REWARD", ((ProtoEvent)be).GetData<stRetGBRewAllot_SC>()));
    }

	/// <summary>
	/// 战斗人数变化 添加战斗 服务器到客户端
	/// </summary>
    public void stGuildBattleUser_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stGuildBattleUser_SC resp = _e.GetData<stGuildBattleUser_SC>();
        // opt 0 adds the user to the group and refreshes the team view. opt 1 removes the user.
        // Any other opt changes nothing, and the view only refreshes its player info at the end.
        if (resp.opt == 0)
        {
			AddGroupPlayer((int)resp.group , resp.user_info);
            if (primary != null)
            {
                primary.ShowChangeTeam();
            }
        }
        else if (resp.opt == 1)
        {
			RemoveGroupPlayer((int)resp.group , resp.user_info );
            // The chioseId != 0 test makes sure an empty selection cannot match a user id of 0.
            if (chioseId == resp.user_info.charid && chioseId != 0)
            {
                primary.RemoveDragObject();
            }
        } 
        if (primary != null)
        {
            primary.UpdatePlayInfo();
        }
    }

	/// <summary>
	/// 门派战 进入调整 换位回包 服务器到客户端
	/// </summary>
    public void stRetGBEditPos_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBEditPos_SC resp = _e.GetData<stRetGBEditPos_SC>();
        // Only the error popup is handled here. A successful swap updates the view through other
        // messages.
        ShowTrips((int)resp.ret);
    }
	
	/// <summary>
	/// 门派战 进入调整 踢人投 服务器到客户端
	/// </summary>
    public void stRetGBEditKick_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBEditKick_SC resp = _e.GetData<stRetGBEditKick_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            // Only the kicked player closes the view and sees the popup. Other clients ignore a
            // successful kick here.
            if (resp.charid == Global.ActorInfo.UserID)
            {
                primary.Close();
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("掌门或长老将您请出了门派战"), 1.5f);
            }
        }
    }

	/// <summary>
	/// 调整阵容 客户端到服务器
	/// </summary>
    public void stRetGBEditPos_CS(GameObject e)
    {
        stReqGBEditPos_CS _e = new stReqGBEditPos_CS();
        // The destination comes from the earlier selection in chioseId and chioseIdGroup, which
        // must be set before this call. The source comes from the FactionPlayer on e.
        _e.dst_charid = chioseId;
        _e.dst_group = (uint)chioseIdGroup;
        _e.src_charid = e.GetComponent<FactionPlayer>().UserId;
        _e.src_group = (uint)e.GetComponent<FactionPlayer>().GroupId;
        ProtoManager.Send(_e);
    }

	/// <summary>
	/// 排除玩家 激活的界面编辑状态下,界面右侧成员显示状态下 客户端到服务器
	/// </summary>
    public void stReqGBEditKick_CS(GameObject e)
    {
        var _e = new stReqGBEditKick_CS();
        // Both the target id and the target group are read from the FactionPlayer on the clicked
        // object.
        _e.charid = e.GetComponent<FactionPlayer>().UserId;
        _e.group = (uint)e.GetComponent<FactionPlayer>().GroupId;
        ProtoManager.Send(_e);
    }

	/// <summary>
	/// 关闭玩家 门派战面板  客户端到服务器
	/// </summary>
    public void stReqGBCloseUI_CS(GameObject e)
    {
        var _e = new stReqGBCloseUI_CS();
        ProtoManager.Send(_e);
    }
	

	/// <summary>
	/// 门派战 进入调整通知 
	/// </summary>
    public void stRetGBPreInfo_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBPreInfo_SC resp = _e.GetData<stRetGBPreInfo_SC>();
        if (primary != null)
        {
            // States 0 to 2 are handled only while primary exists, and state 3 only while signUp
            // exists. On state 1, the timer is cleared and a new enter request is sent, whose
            // reply is handled by stRetGBPreEnter_SC.
            if (resp.state == 0) /*修整时间*/
            {
                primary.UpdateBattleOverXiuXi((int)resp.time);
            }
            else if (resp.state == 1) /*进入整备*/
            {
                primary.ClearOverTime();
                Instance.stRetGBPreEnter_CS(null);
            }
            else if (resp.state == 2)
            {
                primary.UpdateBattleOverAll();
            }
        }
        if (signUp != null)
        {
            if (resp.state == 3)
            {
                // Requests the battle layout, whose reply, stRetGuildBattle_SC, opens the battle
                // module.
                Instance.stReqGuildBattle_CS();
            }
        }
    }
	
	/// <summary>
	/// 调整阵容 排除玩家
	/// </summary>
    public void stRetGBPreInfoMgr_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBPreInfoMgr_SC resp = _e.GetData<stRetGBPreInfoMgr_SC>();
        // As in stRetGBPreEnter_SC, the roster is replaced before ret is checked. The view gets
        // the same ui_info object only on success.
        mgr = resp.ui_info;
        if (!ShowTrips((int)resp.ret))
        {
            if(primary != null)
            {
                primary.UpdateAllInformation(resp.ui_info);
            }
        }
    }
	//发送阵型信息
	public void stReqGBPreInfo_CS() 
	{
		var _e = new stReqGBPreInfo_CS();
        ProtoManager.Send(_e);	
	}


 	public void stRetGBCheer_SC(BaseEvent e)
    {
        ProtoEvent _e = (ProtoEvent)e;
        stRetGBCheer_SC resp = _e.GetData<stRetGBCheer_SC>();
        if (!ShowTrips((int)resp.ret))
        {
            // After a successful cheer, the button is set to state 1 and the reward popup is
            // shown.
            signUp.UpdateCheerButton(1);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已发送至邮件"), 1.5f);
        }
    }
	
 	/// <summary>
 	/// The clicked object is not used. An empty cheer request is sent, and the reply goes to
 	/// stRetGBCheer_SC.
 	/// </summary>
 	public void stReqGBCheer_CS(GameObject go)
    {
        var _e = new stReqGBCheer_CS();
        ProtoManager.Send(_e);
    }

}
