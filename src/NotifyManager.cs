/*
 * Keeps a row of notification icons under the toolbar, at most one per NotifyType code, and drives
 * them from team events, match-invite updates and challenge (PK) protocol messages. Setup must run
 * before the other methods: it creates the icon dictionary, registers every listener and starts a
 * one-second timer that runs CheckNotify. AddNotifyGrid loads icons asynchronously and
 * RemoveNotifyGrid destroys them. CheckNotify expires the entries behind each icon and drops the
 * icon once nothing is left to show. The class also sends challenge requests and shows short
 * popups for the server's reply codes.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class NotifyManager : EventDispatcher 
{
	private static NotifyManager instance;
	
	/// <summary>
	/// Icons currently shown, keyed by NotifyType code; its enumeration order sets their left/right
	/// placement in UpdateNotifyGridPos.
	/// </summary>
	private Dictionary<uint, NotifyGrid> notifyList;
	/// <summary>
	/// Match invites from the last UPDATE_PI_PEI_INVITE event; CheckNotify counts their remainTime
	/// down once per second.
	/// </summary>
	private List<Cmd_40674> piPeiInviteList;
	/// <summary>
	/// Challenge requests from the latest list reply; stays null until RetPkApplyList has run.
	/// </summary>
	private List<UserInviteInfo> pkApplyList;
	
	/// <summary>
	/// Created on first access; Setup still has to be called separately before the instance is
	/// usable.
	/// </summary>
	public static NotifyManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new NotifyManager();	
			}
			return instance;
		}
	}
	
	public void Setup()
	{
		notifyList = new Dictionary<uint, NotifyGrid>();
		TeamManager.Instance.AddEventListener("ADD_ENTER_TEAM_INVITE", RetInviteNotify);
		TeamManager.Instance.AddEventListener("ADD_APPLY_ENTER_TEAM", RetApplyNotify);
		SceneManager.Instance.AddEventListener("SceneEvent_LoadComplete", OnLoadComplete);
		ModuleManager.AddEventListener("show", OnModuleShow);
		ModuleManager.AddEventListener("hide", OnModuleHide);
		ProtoManager.AddMsgListener<stRetChallengeOther_SC>(RetPkSomeone);
		ProtoManager.AddMsgListener<stNotifyChallengeInvite_SC>(RetSomeonePkme);
		ProtoManager.AddMsgListener<stRetRspOtherChallenge_SC>(RetReplyPk);
		ProtoManager.AddMsgListener<stRetChallengeInvitation_SC>(RetPkApplyList);
		
		
		AddEventListener("UPDATE_PI_PEI_INVITE", OnUpdatePipeiInviteList);
		AddEventListener("REMOVE_APPLY_ENTER_TEAM_NOTIFY", OnRemoveApplyEnterTeamNotify);
		AddEventListener("REMOVE_INVITE_ENTER_TEAM_NOTIFY", OnRemoveInviteEnterTeamNotify);
		SetInterval.Start(CheckNotify, 1f);
	}

    /// <summary>
    /// Needs Setup to have run, since notifyList is only created there; the two lists are checked
    /// because no event may have set them yet.
    /// </summary>
    public void Clear()
    {
        notifyList.Clear();
        if (piPeiInviteList != null)
        {
            piPeiInviteList.Clear();
        }
        if (pkApplyList != null)
        {
            pkApplyList.Clear();
        }
    }

	public void ReqPkApplyList()
	{
		stReqChallengeInvitation_CS cmd = new stReqChallengeInvitation_CS();
		ProtoManager.Send(cmd);
	}

	public void ReqPkSomeone(ulong userId)
	{
		stReqChallengeOther_CS cmd = new stReqChallengeOther_CS();
		cmd.targetid = userId;
		ProtoManager.Send(cmd);
	}

    /// <summary>
    /// Sends the answer, then drops the first entry for that user from pkApplyList; returning right
    /// after Remove keeps the foreach from continuing over a list it just changed. agree defaults
    /// to 0, and is_pk carries the fight type's numeric value.
    /// </summary>
    public void ReqReplyPk(ulong userId, uint agree = 0, FightWithOtherType fightWithOtherType = FightWithOtherType.pinzhan)
    {
        stRspOtherChallenge_CS cmd = new stRspOtherChallenge_CS();
        cmd.userid = userId;
        cmd.ret = agree;
        cmd.is_pk = (uint)fightWithOtherType;
        ProtoManager.Send(cmd);
        foreach (UserInviteInfo info in pkApplyList)
        {
            if (info.userid == userId)
            {
                pkApplyList.Remove(info);
                return;
            }
        }
    }

    void OnLoadComplete(BaseEvent be)
	{
		foreach(KeyValuePair<uint, NotifyGrid> vp in notifyList)
		{
			AddNotifyGrid(vp.Key);
		}
		// The flag is set before scheduling, so the system notice is shown only once, 0.3 seconds
		// after the first completed scene load.
		if(!SingletonInstance<SettingManager>.Instance.IsShowNotify)
		{
			SingletonInstance<SettingManager>.Instance.IsShowNotify = true;
			SetTimeout.Start(FastHelpManager.Instance.ShowSystemNotify, 0.3f);
		}
		CheckNet();
	}

    void OnModuleShow(BaseEvent obj)
    {
        ModuleEvent evt = obj as ModuleEvent;
        // Entering the fight UI schedules a connection check five seconds later.
        if (evt.moduleType == ModuleEnum.UI_Fight)
        {
			SetTimeout.Start(CheckNet, 5);
        }
    }

    void OnModuleHide(BaseEvent obj)
    {
        if (ModuleManager.GetModuleByType(ModuleEnum.UI_SKILL_INFO_PANEL) != null)
        {
            ModuleManager.Hide(ModuleEnum.UI_SKILL_INFO_PANEL);
        }
		
		if(ModuleManager.GetModuleByType(ModuleEnum.UI_TASK_ITEM_TIPS) != null)
		{
			ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
		}
    }
	
	/// <summary>
	/// Does nothing while the VS panel object is active. Otherwise it shows the network alarm,
	/// whose callback returns to login, unless a reconnect is under way or the current map is the
	/// default guide map.
	/// </summary>
	void CheckNet()
	{
		GameObject fightPanelGo = GameObject.Find("UI_FIGHT_VS_PANEL(Clone)");
		if(fightPanelGo != null && fightPanelGo.activeSelf)
		{
			return;	
		}
        if (!SocketManager.IsReconnect && BattleAIManager.fubenID != Global.defaultGuideMap)
        {
            Alarm.Show(Alarm.CHECK_NET, SocketManager.BackToLoginPanel, string.Empty, string.Empty, false, true);
        }
	}
	
	/// <summary>
	/// Result codes 0 to 5 each pick a localized message; any other code pops an empty string.
	/// </summary>
	void RetPkSomeone(BaseEvent be)
	{
		uint ret = (be as ProtoEvent).GetData<stRetChallengeOther_SC>().ret;
		string str = string.Empty;
		if(ret == 0)
		{
			str = LanguageXml.GetLanguage("发起成功，等待对方应答！");
		}
		else if(ret == 1)
		{
			str = LanguageXml.GetLanguage("自身状态不可发起切磋！");
		}
		else if(ret == 2)
		{
			str = LanguageXml.GetLanguage("目标状态不可发起切磋！");
		}
		else if(ret == 3)
		{
			str = LanguageXml.GetLanguage("发起切磋过于频繁！");
		}
		else if(ret == 4)
		{
			str = LanguageXml.GetLanguage("不在同一地图，无法切磋！");
		}
		else if(ret == 5)
		{
			str = LanguageXml.GetLanguage("当前地图不可切磋！");
		}
		PopGetItem.ShowSimplePop(str, 2f);
	}
	
	void RetReplyPk(BaseEvent be)
	{
		uint ret = (be as ProtoEvent).GetData<stRetRspOtherChallenge_SC>().ret;
		string str = string.Empty;
		// Code 0 has no branch here, so success pops an empty string.
		if(ret == 1)
		{
			str = LanguageXml.GetLanguage("对方已离开！");
		}
		else if(ret == 2)
		{
			str = LanguageXml.GetLanguage("自身状态不可应战！");
		}
		else if(ret == 3)
		{
			str = LanguageXml.GetLanguage("对方状态不可战斗！");
		}
		else if(ret == 4)
		{
			str = LanguageXml.GetLanguage("响应超时！");
		}
		PopGetItem.ShowSimplePop(str, 2f);
	}
	
	/// <summary>
	/// Flag 0 adds the challenge icon, flag 1 removes it, and other values are ignored.
	/// </summary>
	void RetSomeonePkme(BaseEvent be)
	{
		uint flag = (be as ProtoEvent).GetData<stNotifyChallengeInvite_SC>().flag;
		if(flag == 0)
		{
			AddNotifyGrid(NotifyType.PK_APPLY);
		}
		else if(flag == 1)
		{
			RemoveNotifyGrid(NotifyType.PK_APPLY);
		}
	}
	
	void RetPkApplyList(BaseEvent be)
	{
		// Replaces the stored list with the server's and forwards the same list to listeners of
		// UPDATE_PK_APPLY_LIST.
		pkApplyList = (be as ProtoEvent).GetData<stRetChallengeInvitation_SC>().users;
		DispatchEvent(new NotifyEvent("UPDATE_PK_APPLY_LIST", pkApplyList));
	}
	
	void RetInviteNotify(BaseEvent be)
	{
		// Invite and apply icons appear only while the team has room.
		if(!TeamManager.Instance.TeamIsFull)
		AddNotifyGrid(NotifyType.INVITE_TEAM);
	}
	
	void RetApplyNotify(BaseEvent be)
	{
		if(!TeamManager.Instance.TeamIsFull)
		AddNotifyGrid(NotifyType.APPLY_TEAM);
	}

	void OnUpdatePipeiInviteList(BaseEvent be)
	{
		// The event data must be a List<Cmd_40674>; it is kept by reference, so CheckNotify's
		// removals change the sender's list as well. An empty list removes the match icon, whose
		// code is 0.
		piPeiInviteList = (be as NotifyEvent).data as List<Cmd_40674>;
		if(piPeiInviteList.Count > 0)
		{
			AddNotifyGrid(NotifyType.PI_PEI);
		}
		else
		{
			RemoveNotifyGrid(0);	
		}
	}
	
	void OnRemoveApplyEnterTeamNotify(BaseEvent be)
	{
		// Clearing ApplyTeamList makes RemoveApplyEnterTemaNotify see an empty list and remove the
		// apply icon.
		if(notifyList.ContainsKey(NotifyType.APPLY_TEAM))
		{
			TeamManager.Instance.ApplyTeamList.Clear();
			RemoveApplyEnterTemaNotify();
		}
	}
	
	void OnRemoveInviteEnterTeamNotify(BaseEvent be)
	{
		if(notifyList.ContainsKey(NotifyType.INVITE_TEAM))
		{
			// The event data must box a ulong user id. Only the first matching invite is removed,
			// and break ends the foreach at once because the list was just modified.
			ulong userId = (ulong)(be as NotifyEvent).data;
			foreach(stTeamInvite invite in TeamManager.Instance.TeamInviteList)
			{
				if(invite.id == userId)
				{
					TeamManager.Instance.TeamInviteList.Remove(invite);
					RemoveIniviteNotify();
					break;	
				}	
			}
		}
		
	}
	
	/// <summary>
	/// Loading is asynchronous, so the key is checked again in the callback. If another load for
	/// the same type finished first, the new object is destroyed, which keeps one icon per type.
	/// After the new icon is parented to the toolbar and added, every icon is repositioned.
	/// </summary>
	void AddNotifyGrid(uint type)
	{
		if(!notifyList.ContainsKey(type))
		{
			Main.Instance.StartLoad(NotifyGrid.GetNotifyGrid(type), delegate(GameObject go, string name){
				if(notifyList.ContainsKey(type))
				{
					GameObject.Destroy(go);
					return;
				}
				NotifyGrid notifyGrid = go.AddComponent<NotifyGrid>();
				notifyGrid.GridType = type;
				notifyGrid.transform.parent = Toolbar.Instance.transform;
				notifyGrid.transform.localPosition = new Vector3(notifyList.Count * 128, -305, 0);
				notifyList.Add(type, notifyGrid);
				UpdateNotifyGridPos();
			});	
		}
	}
	
	/// <summary>
	/// Only destroys and forgets the icon; the remaining icons keep their positions until the next
	/// add.
	/// </summary>
	void RemoveNotifyGrid(uint type)
	{
		if(notifyList.ContainsKey(type))
		{
			GameObject.Destroy(notifyList[type].gameObject);
			notifyList.Remove(type);
		}
	}
	
	/// <summary>
	/// Returns null for a type with no icon.
	/// </summary>
	NotifyGrid GetNotifyGrid(uint type)
	{
		if(notifyList.ContainsKey(type))
		{
			return notifyList[type];	
		}
		return null;
	}
		
	/// <summary>
	/// Fans icons out from the centre. For i = 0, 1, 2, 3, 4 the index is 0, -1, 1, -2, 2, giving x
	/// = 0, -105, 105, -210, 210 at y = -280.
	/// </summary>
	void UpdateNotifyGridPos()
	{
		int len = notifyList.Count;
		int index;
		int i = 0;
		foreach(KeyValuePair<uint, NotifyGrid> vp in notifyList)
		{
			index = i % 2 != 0 ? -(i + 1) / 2 : i / 2;
			vp.Value.transform.localPosition = new Vector3(index * 105, -280);
			i++;
		}
	}
	
	/// <summary>
	/// Runs once a second from the timer set up in Setup. Each match invite with positive
	/// remainTime loses one second, and one that reaches zero is removed; the icon goes once the
	/// list is empty. For team applies and invites only the head entry is compared with
	/// TimeManager.Time, so each list expires at most one entry per tick.
	/// </summary>
	void CheckNotify()
	{
		if(notifyList.ContainsKey(NotifyType.PI_PEI))
		{
			for(int i = 0; i < piPeiInviteList.Count; i++)
			{
				Cmd_40674 cmd = piPeiInviteList[i];
				if(cmd.remainTime > 0)
				{
					cmd.remainTime--;
					if(cmd.remainTime <= 0)
					{
						piPeiInviteList.RemoveAt(i);
						if(piPeiInviteList.Count == 0)
						{
							RemoveNotifyGrid(NotifyType.PI_PEI);
							break;
						}
						else
						{
							i = 0;
						}	
					}
				}
			}
		}
		
		if(notifyList.ContainsKey(NotifyType.APPLY_TEAM))
		{
			if(TeamManager.Instance.TeamApplyList.Count > 0)
			{
				stTeamApplyNotify info = TeamManager.Instance.TeamApplyList[0];
				if(info.time_end <= TimeManager.Time)
				{
					TeamManager.Instance.TeamApplyList.RemoveAt(0);
					RemoveApplyEnterTemaNotify();
				}	
			}	
		}
		
		if(notifyList.ContainsKey(NotifyType.INVITE_TEAM))
		{
			if(TeamManager.Instance.TeamInviteList.Count > 0)
			{
				stTeamInvite invite = TeamManager.Instance.TeamInviteList[0];
				if(invite.time_end <= TimeManager.Time)
				{
					TeamManager.Instance.TeamInviteList.RemoveAt(0);
					RemoveIniviteNotify();
				}	
			}
		}
	}
	
	/// <summary>
	/// The apply icon goes once its list is empty or the team is full; the invite variant below
	/// follows the same rule for TeamInviteList.
	/// </summary>
	void RemoveApplyEnterTemaNotify()
	{
		if(TeamManager.Instance.ApplyTeamList.Count == 0 || TeamManager.Instance.TeamIsFull)
		{
			RemoveNotifyGrid(NotifyType.APPLY_TEAM);
		}	
	}
	
	void RemoveIniviteNotify()
	{
		if(TeamManager.Instance.TeamInviteList.Count == 0 || TeamManager.Instance.TeamIsFull)
		{
			RemoveNotifyGrid(NotifyType.INVITE_TEAM);
		}	
	}
}
