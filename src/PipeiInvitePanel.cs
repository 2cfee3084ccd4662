/*
 * Runs a challenge-invite panel. The player picks guild members (type 1) or friends (type 2),
 * which asks the server for that list; the reply fills userGrid with PipeiInviteUserGrid rows
 * sorted online-first and preselects the top row. Clicking a row moves selectUserID, and
 * RefreshSelect enables the invite button only when the selected user is online. Invite sends
 * 40672 with the target's name; a 40673 reply with result 0 opens the waiting view, whose
 * one-second RefreshTime tick gives up after 60 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class PipeiInvitePanel : AppModule
{
	/// <summary>
	/// 0 means no category chosen yet, 1 means guild members and 2 means friends; OnInvitelick,
	/// OnGridClick and RefreshSelect branch on it to decide which list to read.
	/// </summary>
	private int type;

	/// <summary>
	/// 0 means nothing selected; the list handlers fill it from the first sorted entry only while
	/// it is still 0.
	/// </summary>
	private ulong selectUserID;

	private List<stGuildMember> guildMemberList;

	private Cmd_40003 cmd_40003;

	private Transform choice;
	private Transform userList;
	private Transform yuezhanWaiting;
	private UILabel yuezhanWaitingLabel;

	private UIButton guildSprite;
	private UIButton friendSprite;
	private UIGrid userGrid;
	private UIButton inviteSprite;

	/// <summary>
	/// Seconds counted by RefreshTime since the server accepted the invite.
	/// </summary>
	private int waitingTime;

	// Use this for initialization
	protected override void OnAwake ()
	{
		CloseButton.AddCloseButton (transform, OnClose);

		this.choice = transform.Find ("choice");
		this.userList = transform.Find ("userList");

		this.yuezhanWaiting = transform.Find ("yuezhanWaiting");
		this.yuezhanWaitingLabel = CommonUtil.GetComponent<UILabel> (transform, "yuezhanWaiting/waitingLabel");

		this.guildSprite = CommonUtil.GetComponent<UIButton> (transform, "choice/guildSprite");
		this.friendSprite = CommonUtil.GetComponent<UIButton> (transform, "choice/friendSprite");
		this.userGrid = CommonUtil.GetComponent<UIGrid> (transform, "userList/userPanel/userGrid");
		this.inviteSprite = CommonUtil.GetComponent<UIButton> (transform, "userList/inviteSprite");

		UIEventListener.Get (this.guildSprite.gameObject).onClick = OnGuildClick;
		UIEventListener.Get (this.friendSprite.gameObject).onClick = OnFriendClick;
		UIEventListener.Get (this.inviteSprite.gameObject).onClick = OnInvitelick;
		UIEventListener.Get (transform.Find ("yuezhanWaiting/quitSprite").gameObject).onClick = OnYuezhanQuitClick;

		// 写上语言
		transform.Find("userList/inviteSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("切磋邀请");
		transform.Find("choice/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择切磋分类");
		transform.Find("userList/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择切磋对象");
		transform.Find("yuezhanWaiting/quitSprite/UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");
	}
	
	protected override void OnShow ()
	{
		PipeisaiController.AddListener ();

		// The state is reset on every show, so a reopened panel starts back at the category choice
		// with no rows and no selection.
		this.type = 0;
		this.selectUserID = 0L;

		NguiUtil.RemoveGridAllChildren (this.userGrid);

		this.choice.gameObject.SetActive (true);
		this.userList.gameObject.SetActive (false);
		this.yuezhanWaiting.gameObject.SetActive (false);

		// The guild button is only greyed, not disabled; OnGuildClick still shows an alarm for a
		// player without a guild.
		NguiUtil.SetGrey (this.guildSprite.gameObject, Global.ActorInfo.GuildID == 0L);
		// Only the 40673 listener is added here; the 40003 and guild-list listeners are added on a
		// category click, and OnHide removes all three.
		SocketManager.AddCmdListener (40673u, OnCmd_40673);
	}

	protected override void OnHide ()
	{
		SocketManager.RemoveCmdListener (40673u, OnCmd_40673);
		SocketManager.RemoveCmdListener (40003u, OnCmd_40003);
		ProtoManager.RemoveMsgListener<stGuildMemberList>(UpdateMemberList);
	}

	void OnCmd_40673 (BaseEvent e)
	{
		SocketEvent ev = e as SocketEvent;
		Cmd_40673 cmd = new Cmd_40673 (ev.Data);

		// A zero delay makes the first RefreshTime call immediate, so the label shows 0 s right
		// away and then counts once a second.
		if (cmd.result == 0) 
		{
			this.yuezhanWaiting.gameObject.SetActive (true);
			this.waitingTime = 0;
			InvokeRepeating("RefreshTime", 0f, 1f);
		} 
		else 
		{
			Alarm.Show (cmd.GetError ());
		}
	}

	void OnCmd_6723 (BaseEvent e)
	{
		SocketEvent ev = e as SocketEvent;
		Cmd_6723 cmd = new Cmd_6723 (ev.Data);

		// Messages carrying the player's own userID are ignored. Otherwise the message is stored
		// for PipeisaiEnterPanel, which reads its userName and guideName, and the select module
		// replaces this panel.
		if (cmd.userID != Global.ActorInfo.UserID) 
		{
			PipeisaiController.cmd_6723 = cmd;
			Hide();
			ModuleManager.Show (ModuleEnum.UI_PIPEI_SELECT, null);
		}
	}

	void OnGuildClick (GameObject go)
	{
		if (Global.ActorInfo.GuildID == 0L) 
		{
			Alarm.Show (LanguageXml.GetLanguage ("你还没有加入任何门派！"));
			return;
		}

		this.type = 1;
		// The reply is handled by UpdateMemberList.
		ProtoManager.AddMsgListener<stGuildMemberList>(UpdateMemberList);
		SocketManager.Send (40604);
	}

	void OnFriendClick (GameObject go)
	{
		this.type = 2;
		SocketManager.AddCmdListener (40003u, OnCmd_40003);

		SocketManager.Send (40002u);
	}

	void UpdateMemberList (BaseEvent e)
	{
		ProtoEvent ev = e as ProtoEvent;
		guildMemberList = ev.GetData<stGuildMemberList>().memberlist;

		// Sorting happens before the player is removed, and removal keeps the order of the others.
		guildMemberList.Sort (Sort_1);

		foreach (stGuildMember info in guildMemberList) 
		{
			if (info.id == Global.ActorInfo.UserID)
			{
				// Removing during a foreach breaks the enumerator, so the break right after Remove
				// is required; only the first match is removed.
				guildMemberList.Remove(info);
				break;
			}
		}

		// The row building is deferred to the next frame; the closure reads guildMemberList and
		// selectUserID as they are when it runs.
		Main.RunInNextFrame (() => {
			this.choice.gameObject.SetActive (false);
			this.userList.gameObject.SetActive (true);

			foreach (stGuildMember info in guildMemberList) 
			{
				// After the reset in OnShow, the first sorted member is selected. Example: members
				// 7 (offline), 5 (online) and 3 (online) sort to 3, 5, 7, so selectUserID becomes
				// 3.
				if (selectUserID == 0L)
				{
					selectUserID = info.id;
				}

				GameObject go = Main.Instance.StartLoadGrid("PipeiInvateGrid");
				PipeiInviteUserGrid grid = go.AddComponent<PipeiInviteUserGrid>();
				grid.Select = false;
				grid.GuildMemberInfo = info;
				grid.transform.localScale = Vector3.one;
				this.userGrid.AddChild (grid.transform);
				UIEventListener.Get (grid.gameObject).onClick = OnGridClick;
			}

			CommonUtil.GetComponent<UIScrollView> (transform, "userList/userPanel").ResetPosition();
			RefreshSelect();
		});
	}

	/// <summary>
	/// The reply is kept in cmd_40003 because OnInvitelick and RefreshSelect read RelationList
	/// later. Unlike the guild path, nothing is removed from it and the rows are built at once.
	/// </summary>
	void OnCmd_40003 (BaseEvent e)
	{
		SocketEvent ev = e as SocketEvent;
		cmd_40003 = new Cmd_40003 (ev.Data);
		
		cmd_40003.RelationList.Sort (Sort_2);
		
		this.choice.gameObject.SetActive (false);
		this.userList.gameObject.SetActive (true);
		
		foreach (RelationInfo info in cmd_40003.RelationList) 
		{
			if (selectUserID == 0L)
			{
				selectUserID = info.UserID;
			}
			
			GameObject go = Main.Instance.StartLoadGrid("PipeiInvateGrid");
			PipeiInviteUserGrid grid = go.AddComponent<PipeiInviteUserGrid>();
			grid.Select = false;
			grid.RelationInfo = info;
			grid.transform.localScale = Vector3.one;
			this.userGrid.AddChild (grid.transform);
			UIEventListener.Get (grid.gameObject).onClick = OnGridClick;
		}
		
		CommonUtil.GetComponent<UIScrollView> (transform, "userList/userPanel").ResetPosition();
		RefreshSelect();
	}

	/// <summary>
	/// Finds the selected entry in the active list and sends 40672 only if that user is online,
	/// writing the name with a length argument of 33. The collider is already off for offline
	/// users, but the check is repeated here.
	/// </summary>
	void OnInvitelick (GameObject go)
	{
		if (this.type == 1) 
		{
			foreach (stGuildMember info in guildMemberList) 
			{
				if (info.id == this.selectUserID && info.byonline != 0)
				{
					ByteArray bytes = new ByteArray();
					bytes.WriteUTFBytes(info.membername, 33);
					SocketManager.Send (40672, bytes);
				}
			}
		} 
		else if (this.type == 2) 
		{
			foreach (RelationInfo info in cmd_40003.RelationList) 
			{
				if (info.UserID == this.selectUserID && info.Online)
				{
					ByteArray bytes = new ByteArray();
					bytes.WriteUTFBytes(info.UserName, 33);
					SocketManager.Send (40672, bytes);
				}
			}
		}
	}

	/// <summary>
	/// Also called by RefreshTime with a null argument when the wait runs out; it hides the waiting
	/// view, stops the timer and sends 40678.
	/// </summary>
	void OnYuezhanQuitClick (GameObject go)
	{
		this.yuezhanWaiting.gameObject.SetActive (false);
		CancelInvoke ("RefreshTime");
		SocketManager.Send(40678);
	}

	void OnGridClick (GameObject go)
	{
		PipeiInviteUserGrid grid = go.GetComponent<PipeiInviteUserGrid>();
		if (this.type == 1) 
		{
			this.selectUserID = grid.GuildMemberInfo.id;
		} 
		else if (this.type == 2) 
		{
			this.selectUserID = grid.RelationInfo.UserID;
		}
		RefreshSelect ();
	}

	/// <summary>
	/// Marks only the matching row as selected, then works out online status from the data list. If
	/// the list is empty, selectUserID stays 0, no entry matches and the button ends up grey with
	/// its collider off.
	/// </summary>
	void RefreshSelect ()
	{
		foreach (Transform child in this.userGrid.GetChildList()) 
		{
			PipeiInviteUserGrid grid = CommonUtil.GetComponent<PipeiInviteUserGrid>(child, string.Empty);
			if (type == 1)
			{
				grid.Select = (grid.GuildMemberInfo.id == this.selectUserID);
			}
			else if (type == 2)
			{
				grid.Select = (grid.RelationInfo.UserID == this.selectUserID);
			}
		}

		bool isOnline = false;
		if (this.type == 1) 
		{
			foreach (stGuildMember info in this.guildMemberList) 
			{
				if (info.id == this.selectUserID && info.byonline != 0)
				{
					isOnline = true;
				}
			}
		} 
		else if (this.type == 2) 
		{
			foreach (RelationInfo info in cmd_40003.RelationList) 
			{
				if (info.UserID == this.selectUserID && info.Online)
				{
					isOnline = true;
				}
			}
		}

		NguiUtil.SetGrey (this.inviteSprite.gameObject, !isOnline);
		CommonUtil.GetComponent<BoxCollider> (this.inviteSprite.transform, string.Empty).enabled = (isOnline);
	}

	/// <summary>
	/// Online members come ahead of offline ones, and within each group lower ids come first.
	/// </summary>
	int Sort_1 (stGuildMember info_1, stGuildMember info_2)
	{
		if (info_1.byonline != 0 && info_2.byonline == 0)
		{
			return -1;
		}
		else if (info_1.byonline == 0 && info_2.byonline != 0)
		{
			return 1;
		}
		else if (info_1.id < info_2.id)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}

	/// <summary>
	/// Same order as Sort_1 for friends; equal UserIDs compare as 0.
	/// </summary>
	int Sort_2 (RelationInfo info_1, RelationInfo info_2)
	{
		if (info_1.Online && !info_2.Online)
		{
			return -1;
		}
		else if (!info_1.Online && info_2.Online)
		{
			return 1;
		}
		else if (info_1.UserID < info_2.UserID)
		{
			return -1;
		}
		else if (info_1.UserID > info_2.UserID)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// On the tick where waitingTime reaches 60 it cancels the wait, but this tick still writes the
	/// label with 60 before incrementing.
	/// </summary>
	void RefreshTime ()
	{
		if (this.waitingTime >= 60)
		{
			OnYuezhanQuitClick(null);
		}
		this.yuezhanWaitingLabel.text = LanguageXml.GetLanguage("正在等待对手应战（") + this.waitingTime + LanguageXml.GetLanguage("s）");
		this.waitingTime++;
	}
}
