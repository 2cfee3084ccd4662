/*
 * Drives the guild faction war preparation screen: five battlefield groups with ten player slots
 * each, a countdown to the battle, an intermission countdown, and officer-only edit and hide
 * toggles. OnAwake caches labels and buttons, registers itself as FactionBattleManager.primary and
 * builds the slot list from FactionBattleManager.mgr. OnShow either asks the server for data or
 * stores the message in mgr and refreshes everything through UpdateAllInformation. Both countdowns
 * tick once a second through SetInterval, and Close stops them and empties the lists.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class FactionPrimary : AppModule
{
	public GameObject onDargOver;
	public GameObject dragObject;
	public FactionMask factionMask;
	/// <summary>
	/// Battlefields in child order, so index i is group i; callers index this list by a message's
	/// group number, which must be 0 to 4.
	/// </summary>
	public List<FactionBattleField> fbf = new List<FactionBattleField>();
	/// <summary>
	/// Filled ten slots per group in group_list order; UpdatePlayInfo indexes it as group * 10 +
	/// slot, which only matches when group_list runs in ascending group order.
	/// </summary>
	public List<FactionPlayer> player = new List<FactionPlayer>();
	private UILabel label_BattleType;
	private UILabel label_HuiHe;
	private UILabel label_MyTeam;
	private UITexture sprite_MyLogo;
	private UILabel label_EnemyTeam;
	private UITexture sprite_EnemyLogo;
	private UILabel label_Time;
	private UILabel label_TimeOver;
	private UILabel tripsBianJi;
	private UILabel tripsStatePuTong;
	private UILabel tripsPingBi;
	private UILabel tripsBattleOver;
	private UILabel tripsChangeTeam;
	private UILabel tripsAllOver;
	private Transform bianji;
	private Transform pingbi;
	private float battle_Time;
	private float battleOver_Time;
	private int chatDepth;
	private int chatPanelDepth;
	private Vector3 chatPosition;
	private ChatInToolBar chatInTooBar;
	private Transform top;
	private Transform bottom;
	private Transform btn_Chat;
	/// <summary>
	/// Localized template whose "$num" placeholder UpdateTimeOver replaces with the remaining
	/// intermission time.
	/// </summary>
	private string TIME = LanguageXml.GetLanguage("门派战中场休息$num后再来参加");

	/// <summary>
	/// Type of factionMask, a one-shot deferred action stored by SetFactionChangeTeam and run and
	/// cleared by ShowChangeTeam.
	/// </summary>
	public delegate void FactionMask();

	protected override void OnAwake()
	{
		// Lets the manager, and RemoveDragObject, reach this screen through the static field.
		FactionBattleManager.primary = this;
		label_BattleType = CommonUtil.GetComponent<UILabel>(base.transform, "top/UILabel_BattleType");
		label_HuiHe = CommonUtil.GetComponent<UILabel>(base.transform, "top/UILabel_BattleCount");
		label_MyTeam = CommonUtil.GetComponent<UILabel>(base.transform, "top/MyTeam/UILabel_MyTeamName");
		label_EnemyTeam = CommonUtil.GetComponent<UILabel>(base.transform, "top/EnemyTeam/UILabel_MyTeamName");
		sprite_MyLogo = CommonUtil.GetComponent<UITexture>(base.transform, "top/MyTeam/Sprite_TeamIcon");
		sprite_EnemyLogo = CommonUtil.GetComponent<UITexture>(base.transform, "top/EnemyTeam/Sprite_TeamIcon");
		label_Time = CommonUtil.GetComponent<UILabel>(base.transform, "top/UILabel_Time");
		// Same path as tripsBattleOver below, so both fields refer to one label and whichever
		// enabled assignment runs last wins.
		label_TimeOver = CommonUtil.GetComponent<UILabel>(base.transform, "bottom/UILabel_BattleOver");
		tripsBianJi = CommonUtil.GetComponent<UILabel>(base.transform, "bottom/UILabel_bianji");
		tripsPingBi = CommonUtil.GetComponent<UILabel>(base.transform, "bottom/UILabel_pingbi");
		tripsBattleOver = CommonUtil.GetComponent<UILabel>(base.transform, "bottom/UILabel_BattleOver");
		tripsChangeTeam = CommonUtil.GetComponent<UILabel>(base.transform, "bottom/UILabel_changeTeam");
		tripsStatePuTong = CommonUtil.GetComponent<UILabel>(base.transform, "bottom/UILabel_BianJiPuTong");
		tripsAllOver = CommonUtil.GetComponent<UILabel>(base.transform, "top/UILabel_AllBattleOver");
		// Order matters: index 0 to 4 must line up with group numbers 0 to 4.
		fbf.Add(base.transform.Find("BattleField/battleField1").GetComponent<FactionBattleField>());
		fbf.Add(base.transform.Find("BattleField/battleField2").GetComponent<FactionBattleField>());
		fbf.Add(base.transform.Find("BattleField/battleField3").GetComponent<FactionBattleField>());
		fbf.Add(base.transform.Find("BattleField/battleField4").GetComponent<FactionBattleField>());
		fbf.Add(base.transform.Find("BattleField/battleField5").GetComponent<FactionBattleField>());
		pingbi = base.transform.Find("bottom/Button/button_PingBi");
		bianji = base.transform.Find("bottom/Button/button_BianJi");
		top = base.transform.Find("top");
		bottom = base.transform.Find("bottom");
		btn_Chat = base.transform.Find("bottom/Button/button_liaotian");
		Transform transform = base.transform.Find("bottom/Button/button_ZhenXing");
		// Nudges the formation button up 16 units every time the module awakes.
		transform.localPosition += new Vector3(0f, 16f, 0f);
		UIEventListener.Get(pingbi.gameObject).onClick = FactionBattleManager.Instance.stReqGBpb_CS;
		UIEventListener.Get(bianji.gameObject).onClick = FactionBattleManager.Instance.stReqGBEdit_CS;
		UIEventListener.Get(transform.gameObject).onClick = OnZhenXingClick;
		UIEventListener.Get(btn_Chat.gameObject).onClick = ChatRefrush;
		// Reads FactionBattleManager.mgr, so mgr must already hold a message before this module
		// awakes; slots beyond a group's user count are initialised with charid 0.
		for (int i = 0; i < FactionBattleManager.mgr.group_list.Count; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				int group = (int)FactionBattleManager.mgr.group_list[i].group;
				player.Add(fbf[group].transform.Find("player/player" + (j + 1) + "/").GetComponent<FactionPlayer>());
				if (j < FactionBattleManager.mgr.group_list[i].user_list.Count)
				{
					player[player.Count - 1].Init(group, FactionBattleManager.mgr.group_list[i].user_list[j].charid);
				}
				else
				{
					player[player.Count - 1].Init(group, 0uL);
				}
			}
		}
		isStopTracking = true;
		base.transform.Find("BattleField/battleField1/Sprite-mask/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击切换组别");
		base.transform.Find("BattleField/battleField2/Sprite-mask/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击切换组别");
		base.transform.Find("BattleField/battleField3/Sprite-mask/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击切换组别");
		base.transform.Find("BattleField/battleField4/Sprite-mask/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击切换组别");
		base.transform.Find("BattleField/battleField5/Sprite-mask/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击切换组别");
		base.transform.Find("top/UILabel_BattleType").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战:");
		base.transform.Find("top/UILabel_AllBattleOver").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派战");
		base.transform.Find("bottom/Button/button_liaotian/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("聊天");
		base.transform.Find("bottom/UILabel_pingbi").GetComponent<UILabel>().text = LanguageXml.GetLanguage("屏蔽：开启屏蔽，除了掌门和长老外，其他门徒只能看到自己");
		base.transform.Find("bottom/UILabel_bianji").GetComponent<UILabel>().text = LanguageXml.GetLanguage("编辑：可拖拽门徒，进行组别变动");
		base.transform.Find("bottom/UILabel_changeTeam").GetComponent<UILabel>().text = LanguageXml.GetLanguage("可点击切换组别，不同组别的积分奖励不同");
		base.transform.Find("bottom/UILabel_BianJiPuTong").GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前战斗已结束，可离开改页面");
	}

	protected override void OnShow()
	{
		CloseButton.AddCloseButton(base.transform, CloseDeleget, null);
		// Without a message nothing is drawn and the screen is not aligned; only a server info
		// request is sent.
		stGuildPreBattleMgr val = (stGuildPreBattleMgr)data;
		if (val == null)
		{
			FactionBattleManager.Instance.stReqGBPreInfo_CS();
			return;
		}
		FactionBattleManager.mgr = val;
		UpdateAllInformation(val);
		ResizeUtil.AlignToBottom(bottom.gameObject);
		ResizeUtil.AlignToTop(top.gameObject);
	}

	protected override void OnHide()
	{
		// Puts the chat toolbar back if ChatRefrush had moved it.
		ChatCloseGetDate();
	}

	public void UpdateAllInformation(stGuildPreBattleMgr msg)
	{
		// UpdatePanel starts the battle countdown; UpdatePingBiState runs after UpdateBianJiState
		// and can overwrite the tips it set; UpdateAllLabel runs last so end-of-battle states hide
		// the edit and change-team tips.
		UpdatePanel(msg);
		UpdateBattleFileInfo(msg.group_list);
		UpdateOverBattle(msg.group_list);
		UpdateButton(msg);
		UpdateBianJiState();
		UpdatePingBiState();
		UpdatePlayInfo();
		UpdateCloseChangeTeam(msg);
		UpdateAllLabel(msg);
	}

	public void ClearTime()
	{
		SetInterval.Clear(UpdateTime);
		battle_Time = 0f;
	}

	private void CloseDeleget()
	{
		// Asks for confirmation only while the countdown is still running, battle_state is 0 and
		// xx_state is 0; otherwise closes at once.
		if (FactionBattleManager.mgr.battle_state == 0 && battle_Time != 0f && FactionBattleManager.mgr.xx_state == 0)
		{
			Alert.Show(LanguageXml.GetLanguage("门派战即将开始，确定离开？"), delegate
			{
				Close();
			}, null, string.Empty, string.Empty, string.Empty);
		}
		else
		{
			Close();
		}
	}

	public void Close()
	{
		// Stops both timers, empties the battlefield and slot lists, notifies the server and hides
		// the module.
		SetInterval.Clear(UpdateTime);
		SetInterval.Clear(UpdateTimeOver);
		battle_Time = 0f;
		fbf.Clear();
		player.Clear();
		FactionBattleManager.Instance.stReqGBCloseUI_CS(base.gameObject);
		Hide();
	}

	private void UpdateButton(stGuildPreBattleMgr msg)
	{
		// GuildJob 2 or higher counts as an officer here; any non-zero xx_state then hides both
		// the edit and the hide buttons.
		bool isOfficer = Global.ActorInfo.GuildJob >= 2;
		bianji.gameObject.SetActive(isOfficer);
		if (msg.xx_state != 0)
		{
			bianji.gameObject.SetActive(false);
			pingbi.gameObject.SetActive(false);
		}
	}

	public void UpdateBattleFileInfo(List<stGPreBGroupInfo> msg)
	{
		// Runs fbf.Count times, so msg needs at least five entries; each entry goes to the
		// battlefield named by its group, not by its position.
		for (int i = 0; i < fbf.Count; i++)
		{
			fbf[(int)msg[i].group].UpdateInformation((int)msg[i].group);
		}
	}

	public void UpdateOverBattle(List<stGPreBGroupInfo> msg)
	{
		for (int i = 0; i < fbf.Count; i++)
		{
			fbf[(int)msg[i].group].UpdateBattleOver(msg[i]);
		}
	}

	public void UpdateBattleOverXiuXi(int time)
	{
		// Shows the intermission tip, then starts a one-second tick; because label_TimeOver is the
		// same label, the first tick replaces this text with the TIME template.
		tripsBattleOver.text = LanguageXml.GetLanguage("门派战中场休息") + "         " + LanguageXml.GetLanguage("后再来参加");
		tripsBattleOver.enabled = true;
		battleOver_Time = time;
		label_TimeOver.enabled = true;
		label_Time.enabled = false;
		tripsChangeTeam.enabled = false;
		tripsBianJi.enabled = false;
		tripsAllOver.text = LanguageXml.GetLanguage("本轮门派战结束");
		SetInterval.Start(UpdateTimeOver, 1f);
	}

	public void UpdateBattleOverAll()
	{
		tripsBattleOver.text = LanguageXml.GetLanguage("今日所有门派战已结束，可离开当前页面");
		label_Time.enabled = false;
		tripsChangeTeam.enabled = false;
		tripsBianJi.enabled = false;
		tripsPingBi.enabled = false;
		label_TimeOver.enabled = false;
		tripsBattleOver.enabled = true;
		tripsAllOver.text = string.Empty;
	}

	public void UpdateAllLabel(stGuildPreBattleMgr msg)
	{
		// xx_state 1 shows the battle-ended tip, 2 starts the intermission countdown from
		// left_time, 3 shows the all-battles-over state, and any other value hides the shared
		// bottom label.
		if (msg.xx_state == 1)
		{
			tripsBattleOver.text = LanguageXml.GetLanguage("当前战斗已结束，可离开本页面");
			label_TimeOver.enabled = false;
			tripsBattleOver.enabled = true;
			tripsBianJi.enabled = false;
			tripsChangeTeam.enabled = false;
			tripsAllOver.text = LanguageXml.GetLanguage("即将结束");
		}
		else if (msg.xx_state == 2)
		{
			UpdateBattleOverXiuXi((int)msg.left_time);
		}
		else if (msg.xx_state == 3)
		{
			UpdateBattleOverAll();
		}
		else
		{
			tripsBattleOver.enabled = false;
			label_TimeOver.enabled = false;
			tripsAllOver.text = LanguageXml.GetLanguage("即将开战");
		}
	}

	private void UpdatePanel(stGuildPreBattleMgr preBattleMgr)
	{
		// Values other than 1 to 3 leave the label unchanged; round 3 and unknown rounds likewise
		// keep the previous round text.
		switch (preBattleMgr.type)
		{
		case 1u:
			label_BattleType.text = LanguageXml.GetLanguage("预选赛");
			break;
		case 2u:
			label_BattleType.text = LanguageXml.GetLanguage("复赛");
			break;
		case 3u:
			label_BattleType.text = LanguageXml.GetLanguage("决赛");
			break;
		}
		switch (preBattleMgr.round)
		{
		case 1u:
			label_HuiHe.text = LanguageXml.GetLanguage("第一轮");
			break;
		case 2u:
			label_HuiHe.text = LanguageXml.GetLanguage("第二轮");
			break;
		case 3u:
			break;
		}
		label_MyTeam.text = Global.ActorInfo.GuildName + "(" + preBattleMgr.score + ")";
		GangLogo.DrawLogoWithTexture(sprite_MyLogo, Global.ActorInfo.GuildFlag, 0.7f);
		// An empty opponent name shows a localized placeholder instead of a name and score.
		if (preBattleMgr.name != string.Empty)
		{
			label_EnemyTeam.text = preBattleMgr.name + "(" + preBattleMgr.score_other + ")";
		}
		else
		{
			label_EnemyTeam.text = LanguageXml.GetLanguage("轮空");
		}
		GangLogo.DrawLogoWithTexture(sprite_EnemyLogo, preBattleMgr.logo, 0.7f);
		// left_time is taken as seconds; unlike UpdateLeftTime this starts the tick without
		// clearing a running one first.
		battle_Time = preBattleMgr.left_time;
		SetInterval.Start(UpdateTime, 1f);
	}

	public void UpdateLeftTime(float time)
	{
		SetInterval.Clear(UpdateTime);
		battle_Time = time;
		SetInterval.Start(UpdateTime, 1f);
	}

	private void UpdateTime()
	{
		if (label_Time == null)
		{
			return;
		}
		// Stops the timer once the count reaches zero; with left_time 3 the label shows 00:02,
		// 00:01, 00:00 style values over three ticks and the fourth tick clears the interval.
		if (battle_Time == 0f)
		{
			SetInterval.Clear(UpdateTime);
			return;
		}
		battle_Time -= 1f;
		label_Time.text = StringUtil.WatchFormat((uint)battle_Time, false);
	}

	private void UpdateTimeOver()
	{
		if (label_TimeOver == null)
		{
			return;
		}
		if (battleOver_Time == 0f)
		{
			SetInterval.Clear(UpdateTimeOver);
			return;
		}
		battleOver_Time -= 1f;
		// Same countdown scheme as UpdateTime, but the formatted time is spliced into the TIME
		// template.
		label_TimeOver.text = TIME.Replace("$num", StringUtil.WatchFormat((uint)battleOver_Time, false));
	}

	public void ClearOverTime()
	{
		SetInterval.Clear(UpdateTimeOver);
	}

	private void OnZhenXingClick(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_FORMATION, null, false, false, true);
	}

	public void UpdatePlayInfo()
	{
		for (int i = 0; i < FactionBattleManager.mgr.group_list.Count; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				// Group 3 slot 4 maps to index 34; an index past the list end is only logged.
				int playerIndex = (int)FactionBattleManager.mgr.group_list[i].group * 10 + j;
				if (playerIndex < player.Count)
				{
					if (j < FactionBattleManager.mgr.group_list[i].user_list.Count)
					{
						player[playerIndex].Init((int)FactionBattleManager.mgr.group_list[i].group, FactionBattleManager.mgr.group_list[i].user_list[j].charid);
					}
					else
					{
						player[playerIndex].Init((int)FactionBattleManager.mgr.group_list[i].group, 0L);
					}
					// Init resets which character the slot holds before the slot refreshes its
					// display.
					player[playerIndex].UpdatePlayerInro();
				}
				else
				{
					Debug.Log("group:" + FactionBattleManager.mgr.group_list[i].group);
					Debug.Log("index:" + playerIndex);
				}
			}
		}
	}

	public void UpdateBianJi()
	{
		foreach (FactionPlayer item in player)
		{
			item.UpdateBianJi();
		}
		// Each slot updates first, then the button and tips reflect the new edit_state.
		UpdateBianJiState();
	}

	public void UpdatePingBi()
	{
		foreach (FactionPlayer item in player)
		{
			item.UpdatePingBi();
		}
		UpdatePingBiState();
	}

	public void UpdateBianJiState()
	{
		if (Global.ActorInfo.GuildJob >= 2)
		{
			// For officers edit_state 1 swaps the button sprite, reveals the hide button and its
			// tip, and hides the change-team tip; MakePixelPerfect resizes the button to the new
			// sprite.
			if (FactionBattleManager.mgr.edit_state == 1)
			{
				bianji.GetComponent<UISprite>().spriteName = "bianji1";
				bianji.GetComponent<UIButton>().normalSprite = "bianji1";
				pingbi.gameObject.SetActive(true);
				tripsPingBi.enabled = true;
				tripsChangeTeam.enabled = false;
				tripsBianJi.text = LanguageXml.GetLanguage("关闭编辑：无法对门徒进行编辑");
			}
			else
			{
				bianji.GetComponent<UISprite>().spriteName = "bianji2";
				bianji.GetComponent<UIButton>().normalSprite = "bianji2";
				pingbi.gameObject.SetActive(false);
				tripsPingBi.enabled = false;
				tripsChangeTeam.enabled = true;
				tripsBianJi.text = LanguageXml.GetLanguage("开启编辑：可对门徒进行换组和踢出");
			}
			tripsStatePuTong.enabled = false;
			this.bianji.GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			// Non-officers get no buttons, only a tip saying the group cannot be changed while
			// editing is on.
			if (FactionBattleManager.mgr.edit_state == 1)
			{
				tripsStatePuTong.text = LanguageXml.GetLanguage("当前处于被编辑状态，无法进行切换组别");
				tripsStatePuTong.enabled = true;
				tripsChangeTeam.enabled = false;
			}
			else
			{
				tripsChangeTeam.enabled = true;
				tripsStatePuTong.enabled = false;
			}
			tripsPingBi.enabled = false;
			tripsBianJi.enabled = false;
		}
	}

	public void UpdatePingBiState()
	{
		if (Global.ActorInfo.GuildJob >= 2)
		{
			if (FactionBattleManager.mgr.pb_state == 1)
			{
				pingbi.GetComponent<UISprite>().spriteName = "pingbi2";
				pingbi.GetComponent<UIButton>().normalSprite = "pingbi2";
				tripsPingBi.text = LanguageXml.GetLanguage("关闭屏蔽：所有人可见其他玩家");
			}
			else
			{
				pingbi.GetComponent<UISprite>().spriteName = "pingbi1";
				pingbi.GetComponent<UIButton>().normalSprite = "pingbi1";
				tripsPingBi.text = LanguageXml.GetLanguage("开启屏蔽：除掌门和长老外，所有人将不可见其他玩家");
			}
			pingbi.GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			// For non-officers pb_state 1 replaces the edit tip text on the same label, while
			// pb_state 0 re-enables the change-team tip whatever UpdateBianJiState left.
			if (FactionBattleManager.mgr.pb_state == 1)
			{
				tripsStatePuTong.text = LanguageXml.GetLanguage("提示：“当前处于被屏蔽状态，无法进行切换组别”");
				tripsStatePuTong.enabled = true;
				tripsChangeTeam.enabled = false;
			}
			else
			{
				tripsChangeTeam.enabled = true;
			}
			pingbi.gameObject.SetActive(false);
		}
	}

	public void UpdateBianJiMask(bool isTrue)
	{
		for (int i = 0; i < fbf.Count; i++)
		{
			fbf[i].UpdateMask(isTrue);
		}
	}

	public void UpdateChangeTeam()
	{
		// -1 means the user is in no group, and the masks are then left as they are.
		int stGPreBUserGroup = FactionBattleManager.Instance.GetStGPreBUserGroup(Global.ActorInfo.UserID);
		if (stGPreBUserGroup == -1)
		{
			return;
		}
		// While editing is on, every battlefield mask is turned off.
		if (FactionBattleManager.mgr.edit_state == 1)
		{
			for (int i = 0; i < fbf.Count; i++)
			{
				fbf[i].UpdateMask(false);
			}
			return;
		}
		for (int j = 0; j < fbf.Count; j++)
		{
			// Masks every battlefield except the user's own; compares the group with the list
			// index, so a user in group 2 leaves field 2 unmasked and masks 0, 1, 3 and 4.
			if (stGPreBUserGroup == j)
			{
				fbf[j].UpdateMask(false);
			}
			else
			{
				fbf[j].UpdateMask(true);
			}
		}
	}

	public void UpdateCloseChangeTeam(stGuildPreBattleMgr msg)
	{
		// Any non-zero xx_state removes all masks instead of computing them from the user's group.
		if (msg.xx_state != 0)
		{
			for (int i = 0; i < fbf.Count; i++)
			{
				fbf[i].UpdateMask(false);
			}
		}
		else
		{
			UpdateChangeTeam();
		}
	}

	public void SetFactionChangeTeam()
	{
		// Defers UpdateChangeTeam until ShowChangeTeam is called, which runs it at most once.
		factionMask = UpdateChangeTeam;
	}

	public void ShowChangeTeam()
	{
		if (factionMask != null)
		{
			factionMask();
		}
		factionMask = null;
	}

	public void ChatRefrush(GameObject go)
	{
		// The button's name doubles as the open/closed flag for the chat overlay.
		if (btn_Chat.name == "button_liaotian")
		{
			btn_Chat.name = "button_liaotian1";
			// Saves the toolbar's panel depth, position and inner panel depth so ChatCloseGetDate
			// can restore them.
			chatInTooBar = GameObject.Find("UI_CHAT_TOOLBAR(Clone)").GetComponentInChildren<ChatInToolBar>();
			chatDepth = chatInTooBar.transform.GetComponent<UIPanel>().depth;
			chatPosition = chatInTooBar.GetComponent<UIPanel>().transform.localPosition;
			chatPanelDepth = CommonUtil.GetComponent<UIPanel>(chatInTooBar.transform, "liaotianPanel").depth;
			// Puts the toolbar one and two depth levels above this screen's panel so it draws on
			// top.
			chatInTooBar.transform.GetComponent<UIPanel>().depth = CommonUtil.GetComponent<UIPanel>(base.transform, string.Empty).depth + 1;
			CommonUtil.GetComponent<UIPanel>(chatInTooBar.transform, "liaotianPanel").depth = CommonUtil.GetComponent<UIPanel>(base.transform, string.Empty).depth + 2;
			chatInTooBar.transform.localPosition = new Vector3(chatInTooBar.transform.localPosition.x, 4464f, 0f);
			chatInTooBar.GetComponentInChildren<UIGrid>().repositionNow = true;
			chatInTooBar.GetComponentInChildren<UIGrid>().Reposition();
			ResizeUtil.AlignToBottom(chatInTooBar.gameObject);
			// Moves the chat button to the open-state x position; ChatCloseGetDate moves it back
			// to -1823.
			btn_Chat.localPosition = new Vector3(-1150f, btn_Chat.localPosition.y, 0f);
		}
		else
		{
			ChatCloseGetDate();
		}
	}

	public void ChatCloseGetDate()
	{
		// Does nothing before the first open; chatInTooBar is never cleared, so later calls
		// reapply the same saved values.
		if (chatInTooBar != null)
		{
			chatInTooBar.transform.GetComponent<UIPanel>().depth = chatDepth;
			chatInTooBar.GetComponent<UIPanel>().transform.localPosition = chatPosition;
			CommonUtil.GetComponent<UIPanel>(chatInTooBar.transform, "liaotianPanel").depth = chatPanelDepth;
			chatInTooBar.GetComponentInChildren<UIGrid>().repositionNow = true;
			chatInTooBar.GetComponentInChildren<UIGrid>().Reposition();
			btn_Chat.name = "button_liaotian";
			btn_Chat.localPosition = new Vector3(-1823f, btn_Chat.localPosition.y, 0f);
		}
	}

	public void RemoveDragObject()
	{
		// Destroys the dragged copy if one exists, then clears the highlight on the slot under the
		// pointer; onDargOver must be set on primary at that point.
		if (dragObject != null)
		{
			UnityEngine.Object.Destroy(dragObject);
		}
		FactionBattleManager.primary.onDargOver.GetComponent<FactionPlayer>().SetChioseKuang(false);
		// Zero means no player is selected for dragging.
		FactionBattleManager.ChioseId = 0uL;
	}
}
