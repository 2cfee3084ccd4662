/*
 * Builds the team page, where a player sees their own two-slot team, reviews join requests, and
 * invites guild mates or friends. CreateTeamPage owns two MyTeamGrid slots and a list of
 * TeamApplyGrid rows. Show subscribes to TeamManager events and polls the apply list, and each
 * reply resizes and refills the rows from TeamManager.Instance.ApplyTeamList. Hide undoes all of
 * this, which is why Show begins by calling it. Clicking another member's avatar toggles that
 * slot's TeamOperate menu, and InviteOperate loads guild members or friends on demand and opens
 * the invite panel with those online. TeamInfoGrid and TeamInfo show a listed team and let the
 * player apply to it.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class CreateTeamPage
{
    /// <summary>
    /// Root of the page; the constructor and Show look up children by fixed path names, so those
    /// names must match the prefab.
    /// </summary>
    private Transform transform;

    private Transform listPanelTf;

    private GameObject inviteBtn;

    private GameObject flushBtn;

    private UIScrollView scrollView;

    /// <summary>
    /// Join-request rows in the same order as ApplyTeamList; CheckListNum keeps their count equal
    /// to that list's count.
    /// </summary>
    private List<TeamApplyGrid> teamList;

    /// <summary>
    /// Filled with exactly two slots by Show and emptied by Hide, so it is empty whenever the page
    /// is hidden.
    /// </summary>
    private List<MyTeamGrid> myTeamGridList;

    private InviteOperate inviteOperate;

    private bool isShow;

    /// <summary>
    /// Wires the buttons once and leaves the page inactive; the slot grids are built in Show, not
    /// here.
    /// </summary>
    public CreateTeamPage(Transform transform)
    {
        this.transform = transform;
        this.listPanelTf = transform.Find("listSprite/listPanel");
        this.scrollView = this.listPanelTf.gameObject.GetComponent<UIScrollView>();

        this.inviteBtn = transform.Find("inviteBtn").gameObject;
        this.flushBtn = transform.Find("flushBtn").gameObject;

        this.inviteOperate = new InviteOperate(transform.Find("inviteSprite"));

        this.myTeamGridList = new List<MyTeamGrid>();

        this.teamList = new List<TeamApplyGrid>();

        UIEventListener.Get(this.inviteBtn).onClick = this.InviteEnterTeam;
        UIEventListener.Get(this.flushBtn).onClick = this.FlushApplyList;

        transform.gameObject.SetActive(false);
    }

    public void Show()
    {
        // Hide first clears listeners, polling and grids from any earlier Show, so calling Show
        // twice neither registers handlers twice nor keeps stale slots.
        this.Hide();
        this.isShow = true;
        TeamManager.Instance.AddEventListener("UPDATE_APPLY_ENTER_TEAM_LIST", this.RetUpdateApplyEnterTeamList);
        TeamManager.Instance.AddEventListener("AGREE_ENTER_TEAM_SUC", this.RetAgreeEnterTeamSuc);
        TeamManager.Instance.AddEventListener("ADD_APPLY_ENTER_TEAM", this.RetApplyNotify);
        // The immediate request fills the list at once, and the SetInterval registration below
        // repeats the same request with a 5f interval while the page is shown.
        TeamManager.Instance.ReqApplyEnterTeamList();
        SetInterval.Start(TeamManager.Instance.ReqApplyEnterTeamList, 5f, true);
        // Builds slots from the children team0 and team1; UpdateMyTeamInfo reads exactly these two
        // indexes.
        for (int i = 0; i < 2; ++i)
        {
            MyTeamGrid myTeamGrid = new MyTeamGrid(this.transform.Find("team" + i));
            myTeamGrid.AddEventListener(SelectAvatarEvent.SELECT_AVATAR, this.SelectAvatar);
            myTeamGridList.Add(myTeamGrid);
        }
        
        this.transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.isShow = false;
        // Stops polling so no request runs for a hidden page; the same method reference passed to
        // Start identifies the interval.
        SetInterval.Clear(TeamManager.Instance.ReqApplyEnterTeamList);
        TeamManager.Instance.RemoveEventListener("UPDATE_APPLY_ENTER_TEAM_LIST", this.RetUpdateApplyEnterTeamList);
        TeamManager.Instance.RemoveEventListener("AGREE_ENTER_TEAM_SUC", this.RetAgreeEnterTeamSuc);
        TeamManager.Instance.RemoveEventListener("ADD_APPLY_ENTER_TEAM", this.RetApplyNotify);
        // Row objects are destroyed before the list is cleared, so no row outlives the page.
        foreach (TeamApplyGrid applyGrid in this.teamList)
        {
            UnityEngine.Object.Destroy(applyGrid.gameObject);
        }
        foreach (MyTeamGrid grid in this.myTeamGridList)
        {
            grid.Hide();
            grid.RemoveEventListener(SelectAvatarEvent.SELECT_AVATAR, this.SelectAvatar);
        }
        this.teamList.Clear();
        this.myTeamGridList.Clear();

        // Closes the invite menu so it is not already open on the next Show.
        this.inviteOperate.IsShow = false;

        this.transform.gameObject.SetActive(false);
    }

    public bool IsShow
    {
        get
        {
            return this.isShow;
        }
    }

    /// <summary>
    /// Must run after Show, because it indexes slots 0 and 1. Buttons are hidden first and
    /// re-enabled only when slot 0 holds the local player. Example: a one-member team led by the
    /// player shows slot 0, hides slot 1 and shows both buttons.
    /// </summary>
    public void UpdateMyTeamInfo()
    {
        this.SetBtnActive(false);
        // Without a team memberCount is 0, so both slots hide and the buttons stay off.
        int memberCount = TeamManager.Instance.IsHaveTeam ? TeamManager.Instance.MyTeamInfo.member_list.Count : 0;
        for (int i = 0; i < 2; ++i)
        {
            MyTeamGrid grid = this.myTeamGridList[i];
            if (i < memberCount)
            {
                grid.Show(TeamManager.Instance.MyTeamInfo, i);
                // Slot 0 is the leader slot (MyTeamGrid labels index 0 as leader), so invite and
                // refresh are available only to a leader viewing their own team.
                if (i == 0 && grid.TeamMember.userid == Global.ActorInfo.UserID)
                {
                    this.SetBtnActive(true);
                }
            }
            else
            {
                grid.Hide();
            }
        }
    }

    private void SetBtnActive(bool value)
    {
        this.inviteBtn.SetActive(value);
        this.flushBtn.SetActive(value);
    }

    /// <summary>
    /// Resizes the rows to the list size first, then assigns applicant i to row i; each assignment
    /// redraws that row through the TeamMember setter.
    /// </summary>
    private void RetUpdateApplyEnterTeamList(BaseEvent be)
    {
        int num = TeamManager.Instance.ApplyTeamList.Count;
        this.CheckListNum(num);
        num = this.teamList.Count;
        for (int i = 0; i < num; i++)
        {
            this.teamList[i].TeamMember = TeamManager.Instance.ApplyTeamList[i];
        }
    }

    /// <summary>
    /// Removes the accepted applicant from the shared list and redraws. The return right after
    /// Remove is required: continuing a foreach over a modified List throws
    /// InvalidOperationException.
    /// </summary>
    private void RetAgreeEnterTeamSuc(BaseEvent be)
    {
        foreach (TeamMember teamMember in TeamManager.Instance.ApplyTeamList)
        {
            if (TeamManager.Instance.AgreeUserId == teamMember.userid)
            {
                TeamManager.Instance.ApplyTeamList.Remove(teamMember);
                this.RetUpdateApplyEnterTeamList(null);
                return;
            }
        }
    }

    /// <summary>
    /// A new application triggers a full re-fetch instead of inserting one row; the reply arrives
    /// as UPDATE_APPLY_ENTER_TEAM_LIST.
    /// </summary>
    private void RetApplyNotify(BaseEvent be)
    {
        TeamManager.Instance.ReqApplyEnterTeamList();
    }

    /// <summary>
    /// Grows or shrinks teamList to count, then lays out every row. Example: one row and count 3
    /// give num 2, so two rows are created, and the rows sit at y 185, 5 and -175.
    /// </summary>
    private void CheckListNum(int count)
    {
        int num = count - this.teamList.Count;
        for (; num > 0; num--)
        {
            TeamApplyGrid applyGrid = TeamApplyGrid.GetTeamApplyGrid();
            applyGrid.transform.parent = this.listPanelTf;
			
            // The drag forwarder lets a drag that starts on a row scroll the panel.
            UIDragScrollView ss2 = applyGrid.gameObject.AddComponent<UIDragScrollView>();
            ss2.scrollView = this.scrollView;
            
            this.teamList.Add(applyGrid);
        }
        // Surplus rows are removed from the front; the caller then refills every remaining row, so
        // which ones are dropped doesn't matter.
        for (; num < 0; num++)
        {
            UnityEngine.Object.Destroy(this.teamList[0].gameObject);
            this.teamList.RemoveAt(0);
        }
        num = this.teamList.Count;
        if (num > 0)
        {
            for (int j = 0; j < num; j++)
            {
                // Rows stack downward from y 185 in steps of 180 at a fixed x of -116.
                this.teamList[j].transform.localPosition = new Vector3(-116f, (float)(-180 * j + 185), 0f);
            }
        }
    }

    private void SelectAvatar(BaseEvent be)
    {
        SelectAvatarEvent sae = (SelectAvatarEvent)be;
    }

    private void InviteEnterTeam(GameObject go)
    {
        // The invite button toggles the menu, so a second click closes it.
        this.inviteOperate.IsShow = !this.inviteOperate.IsShow;
    }

    private void FlushApplyList(GameObject go)
    {
        // Manual refresh sends the same request as the polling.
        TeamManager.Instance.ReqApplyEnterTeamList();
    }
}

/// <summary>
/// Small menu with guild and friend invite buttons; the IsShow setter also sets the menu's active
/// state.
/// </summary>
class InviteOperate
{
	private GameObject gameObject;

	private bool isShow;

	public InviteOperate(Transform transform)
	{
		this.gameObject = transform.gameObject;
		UIEventListener.Get(transform.Find("gangBtn").gameObject).onClick = this.GangInviteClick;
		UIEventListener.Get(transform.Find("friendBtn").gameObject).onClick = this.FriendInviteClick;

		// Going through the property, not the field, deactivates the menu at start.
		this.IsShow = false;
	}

	public bool IsShow
	{
		get
		{
			return this.isShow;
		}

		set
		{
			this.isShow = value;
			this.gameObject.SetActive(isShow);
		}
	}

	private void GangInviteClick(GameObject go)
	{
		// A GuildID of 0 is the no-guild case; the alert's confirm action opens the guild list.
		if (Global.ActorInfo.GuildID == 0)
		{
			// 没有门派
			Alert.Show(
				LanguageXml.GetLanguage("你当前没有门派，是否需要加入门派？"),
				() => {
					ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null, true, false, true);
				},
				null, string.Empty, LanguageXml.GetLanguage("加入门派")
			);
		}
		else
		{
			// The listener is added before Setup so the member update is caught;
			// OnUpdateMemberList removes it, making it one-shot per click.
			SingletonInstance<GangMemberProxy>.Instance.AddEventListener("UPDATE_MEMBER_LSIT", OnUpdateMemberList);
			SingletonInstance<GangMemberProxy>.Instance.Setup();
		}
	}

	private void OnUpdateMemberList(BaseEvent e)
	{
		// Removing itself first stops later member updates from the shared proxy from reopening
		// the invite panel.
		SingletonInstance<GangMemberProxy>.Instance.RemoveEventListener("UPDATE_MEMBER_LSIT", OnUpdateMemberList);

		List<stGuildMember> stGuildMembers = SingletonInstance<GangMemberProxy>.Instance.GangMemberList;
		List<InviteData> inviteDatas = new List<InviteData>();

		int i;
		for (i = 0; i < stGuildMembers.Count; i++)
		{
			stGuildMember stGuildMember = stGuildMembers[i];
			// Keeps members whose byonline is 1 and skips the local player; guild entries pass 0
			// as InviteData's first argument, friend entries pass 1.
			if (stGuildMember.byonline == 1 && stGuildMember.id != Global.ActorInfo.UserID)
			{
				inviteDatas.Add(new InviteData(0, stGuildMember.id, stGuildMember.membername, stGuildMember.level, 0));
			}
		}

		if (inviteDatas.Count == 0)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有同门在线，请稍后再试！"), 3f);
		}
		else
		{
			// The menu closes before the invite panel opens; with nobody online it stays open
			// behind the pop message.
			IsShow = false;
			ModuleManager.Show(ModuleEnum.UI_TEAM_INVITE_PANEL, inviteDatas, false, false, true);
		}
	}

	private void FriendInviteClick(GameObject go)
	{
		// Same one-shot listener pattern as the guild branch.
		RelationshipManager.AddEventListener(RelationshipEvent.GET_FRIEND_LIST, onGetFriendList);
		RelationshipManager.Instance.GetFriendList();
	}
	
	private void onGetFriendList(BaseEvent e)
	{
		RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, onGetFriendList);
		List<RelationInfo> friendList = RelationshipManager.Instance.FriendList;
		// An empty friend list offers to open the friend-add module, while a non-empty list with
		// nobody online only shows a three-second pop.
		if (friendList.Count == 0)
		{
			Alert.Show(
				LanguageXml.GetLanguage("你当前没有好友，是否需要添加好友？"),
				() =>{
					ModuleManager.Show(ModuleEnum.UI_FRIEND_ADD, null, true, false, true);
				},
				null, string.Empty, LanguageXml.GetLanguage("添 加")
				);
		}
		else
		{
			List<InviteData> inviteDatas = new List<InviteData>();
			foreach (RelationInfo friendInfo in friendList)
			{
				if (friendInfo.Online)
				{
					inviteDatas.Add(new InviteData(1, friendInfo.UserID, friendInfo.UserName, (uint)friendInfo.Level, 0));
				}
			}
			if (inviteDatas.Count == 0)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你当前没有好友在线，请稍后再试！"), 3);
			}
			else
			{
				IsShow = false;
				ModuleManager.Show(ModuleEnum.UI_TEAM_INVITE_PANEL, inviteDatas, false, false, true);
			}
		}
	}
}
/// <summary>
/// One slot of the player's team; it dispatches SELECT_AVATAR, carrying its TeamOperate, when
/// another member's avatar is clicked.
/// </summary>
public class MyTeamGrid : EventDispatcher
{
    private Transform transform;

    private Transform topLeftTF;
    private Transform bottomRightTF;

    private UILabel jobTxt;
    private UILabel levelTxt;
    private UILabel playerNameTxt;
    private UILabel fightingTxt;
    private UILabel gangNameTxt;
    private GameObject ergLogo;
    private GameObject wlmLogo;

    private Avatar avatar;
    private TeamOperate teamOperate;

    private stTeamInfo teamInfo;
    private TeamMember teamMember;

    private string TEAM_LEADER = LanguageXml.GetLanguage("队长");
    private string TEAM_MEMBER = LanguageXml.GetLanguage("队员");

    public MyTeamGrid(Transform transform)
    {
        this.transform = transform;
        UISprite ss = transform.Find("topContainer").gameObject.GetComponent<UISprite>();
        // Depth 101 keeps the top container above the avatar, which GetNewAvatar sets to depth
        // 100.
        ss.depth = 101;
        this.topLeftTF = transform.Find("heroAvatar/topLeft");
        this.bottomRightTF = transform.Find("heroAvatar/bottomRight");
        this.jobTxt = transform.Find("topContainer/jobTxt").gameObject.GetComponent<UILabel>();
        this.levelTxt = transform.Find("topContainer/levelTxt").gameObject.GetComponent<UILabel>();
        this.fightingTxt = transform.Find("fightingTxt").gameObject.GetComponent<UILabel>();
        this.playerNameTxt = transform.Find("playerNameTxt").gameObject.GetComponent<UILabel>();
        this.gangNameTxt = transform.Find("gangNameTxt").gameObject.GetComponent<UILabel>();
        this.ergLogo = transform.Find("ergLogo").gameObject;
        this.wlmLogo = transform.Find("wlmLogo").gameObject;
        this.ergLogo.SetActive(false);
        this.wlmLogo.SetActive(false);

        this.teamOperate = new TeamOperate(transform.Find("operate"));

        // Starts hidden and without an avatar, so a slot never shows before Show gives it a
        // member.
        this.Hide();
    }

    /// <summary>
    /// Index 0 is labelled leader, others member. Camp 2 shows ergLogo, camp 1 shows wlmLogo, any
    /// other value shows neither, and an empty guildname shows the no-guild text.
    /// </summary>
    public void Show(stTeamInfo teamInfo, int index)
    {
        this.teamInfo = teamInfo;
        this.teamMember = teamInfo.member_list[index];
        this.jobTxt.text = index == 0 ? TEAM_LEADER : TEAM_MEMBER;
        this.levelTxt.text = "Lv " + this.teamMember.level;
        this.fightingTxt.text = this.teamMember.ft.ToString();
        this.playerNameTxt.text = this.teamMember.username;
        this.gangNameTxt.text = this.teamMember.guildname == string.Empty ? LanguageXml.GetLanguage("暂无门派") : this.teamMember.guildname;
        this.ergLogo.SetActive(this.teamMember.camp == 2);
        this.wlmLogo.SetActive(this.teamMember.camp == 1);
        // The operate menu receives the same member, so its buttons act on the person in this
        // slot.
        this.teamOperate.TeamMember = this.teamMember;
        this.transform.gameObject.SetActive(true);
        int avatarID = Global.GetResIdBySex(this.teamMember.sex);
        // An avatar already built from the same resource id is kept; otherwise the old one is
        // destroyed and a new one arrives later through GetNewAvatar.
        if (this.avatar != null && this.avatar.ResID == avatarID)
        {
            return;
        }
        this.RemoveAvatar();
        Avatar.GetAvatar(avatarID, this.topLeftTF, this.bottomRightTF, this.GetNewAvatar, this.transform, 180f, true, true, 0f, 0, true);
    }

    public void Hide()
    {
        // Hide destroys the avatar as well, so the next Show loads a fresh one.
        this.RemoveAvatar();
        this.teamOperate.Hide();
        this.transform.gameObject.SetActive(false);
    }

    public TeamMember TeamMember
    {
        get
        {
            return this.teamMember;
        }
    }

    private void RemoveAvatar()
    {
        if (this.avatar != null && this.avatar.gameObject != null)
        {
            UnityEngine.Object.Destroy(this.avatar.gameObject);
        }
    }

    /// <summary>
    /// Load callback: stores the avatar, places it under the top container, positions it and hooks
    /// its click.
    /// </summary>
    private void GetNewAvatar(Avatar avatar)
    {
        this.avatar = avatar;
        this.avatar.Depth = 100;
        this.avatar.transform.localPosition = new Vector3(-690f, 30f);
        UIEventListener.Get(avatar.gameObject).onClick = this.ClickAvatar;
    }

    private void ClickAvatar(GameObject go)
    {
        // Clicking your own avatar does nothing; for another member it toggles the menu and
        // notifies listeners.
        if (this.teamMember.userid != Global.ActorInfo.UserID && this.teamMember != null)
        {
            teamOperate.Show();
            this.DispatchEvent(new SelectAvatarEvent(SelectAvatarEvent.SELECT_AVATAR, teamOperate));
        }
    }
}

/// <summary>
/// Action menu for one team member; every action hides the menu before it acts, and teamMember must
/// be set before any button is used.
/// </summary>
class TeamOperate
{
	private GameObject gameObject;

	private TeamMember teamMember;

	private bool isSHow;

	public TeamOperate(Transform transform)
	{
		this.gameObject = transform.gameObject;
		UIEventListener.Get(transform.Find("lookInfoBtn").gameObject).onClick = this.ReqLookInfo;
		UIEventListener.Get(transform.Find("addFriendBtn").gameObject).onClick = this.ReqAddFriend;
		UIEventListener.Get(transform.Find("privateChatBtn").gameObject).onClick = this.ReqPrivateChat;

		// The remove and transfer-leader buttons are optional in the prefab, and are wired only
		// when present.
		Transform removeTF = transform.Find("removeBtn");
		if (removeTF != null)
		{
			UIEventListener.Get(removeTF.gameObject).onClick = this.ReqRemoveFromTeam;
		}

		Transform turnTeamLeaderTF = transform.Find("turnTeamLeaderBtn");
		if (turnTeamLeaderTF != null)
		{
			UIEventListener.Get(turnTeamLeaderTF.gameObject).onClick = this.ReqTurnTeamLeader;
		}


		// Raises the menu above its siblings so it draws over the slot.
		NguiUtil.BringToTop(transform.parent.gameObject, this.gameObject);
	}

	public void Show()
	{
		// Show toggles, so a second click on the same avatar closes the menu.
		this.isSHow = !this.isSHow;
		this.gameObject.SetActive(this.isSHow);
	}

	public void Hide()
	{
		this.isSHow = false;
		this.gameObject.SetActive(this.isSHow);
	}

	public TeamMember TeamMember
	{
		get
		{
			return this.teamMember;
		}
		set
		{
			this.teamMember = value;
		}
	}

	private void ReqLookInfo(GameObject go)
	{
		this.Hide();
		ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(teamMember.userid, 0), false, false, true);
	}

	private void ReqAddFriend(GameObject go)
	{
		this.Hide();
		// Sends a socket message carrying the member's user id, with no reply handled here.
		SocketManager.Send(40004u, this.teamMember.userid, 0);
	}

	private void ReqPrivateChat(GameObject go)
	{
		this.Hide();
		ChatMessageInfo chatInfo = new ChatMessageInfo();
		chatInfo.userID = this.teamMember.userid;
		chatInfo.userName = this.teamMember.username;
		// The chat data takes the member's id, name and level, but its avatarID comes from
		// Global.ActorHeroID.
		chatInfo.avatarID = Global.ActorHeroID;
		chatInfo.level = this.teamMember.level;
		chatInfo.channel = 6;
		ModuleManager.Show(ModuleEnum.UI_CHAT, chatInfo, true, false, true);
	}

	private void ReqRemoveFromTeam(GameObject go)
	{
		this.Hide();
		TeamManager.Instance.ReqRemoveMember();
	}

	private void ReqTurnTeamLeader(GameObject go)
	{
		this.Hide();
		TeamManager.Instance.ReqTransferTeamLeader();
	}
}

/// <summary>
/// Event raised by MyTeamGrid; it carries the TeamOperate whose menu was just toggled.
/// </summary>
class SelectAvatarEvent : BaseEvent
{
	public const string SELECT_AVATAR = "SELECT_AVATAR";

	private TeamOperate teamOperate;

	public SelectAvatarEvent(string type, TeamOperate teamOperate) : base(type)
	{
		this.teamOperate = teamOperate;
	}

	public TeamOperate TeamOperate
	{
		get
		{
			return teamOperate;
		}
	}
}
/// <summary>
/// One join-request row; assigning TeamMember redraws it, and the agree button accepts that
/// applicant.
/// </summary>
public class TeamApplyGrid : MonoBehaviour
{
    private UILabel playerNameTxt;
    private UILabel fightingTxt;
    private UILabel levelTxt;
    private UILabel gangNameTxt;
    private GameObject ergLogo;
    private GameObject wlmLogo;

    private TeamMember teamMember;
    private HeroGrid heroGrid;

    public TeamApplyGrid()
    {
    }

    /// <summary>
    /// Loads the row prefab and attaches this component; the TeamMember setter depends on the child
    /// references Awake resolves.
    /// </summary>
    public static TeamApplyGrid GetTeamApplyGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("TeamApplyGrid");
        TeamApplyGrid tg = go.AddComponent<TeamApplyGrid>();
        return tg;
    }

    private void Awake()
    {
        this.playerNameTxt = transform.Find("playerNameTxt").gameObject.GetComponent<UILabel>();
        this.fightingTxt = transform.Find("fightingTxt").gameObject.GetComponent<UILabel>();
        this.levelTxt = transform.Find("levelTxt").gameObject.GetComponent<UILabel>();
        this.gangNameTxt = transform.Find("gangNameTxt").gameObject.GetComponent<UILabel>();
        this.ergLogo = transform.Find("ergLogo").gameObject;
        this.wlmLogo = transform.Find("wlmLogo").gameObject;
        this.ergLogo.SetActive(false);
        this.wlmLogo.SetActive(false);
        // Each row owns its own HeroGrid, scaled to 0.75 and placed at a fixed offset, then raised
        // above the row's widgets.
        this.heroGrid = HeroGrid.GetHeroGrid();
        this.heroGrid.transform.parent = transform;
        this.heroGrid.transform.localScale = Vector3.one * 0.75f;
        this.heroGrid.transform.localPosition = new Vector3(-150f, 80f, 0f);
        NguiUtil.BringToTop(this.gameObject, this.heroGrid.gameObject);
        UIEventListener.Get(transform.Find("agreeBtn").gameObject).onClick = this.AgreeEnterTeam;
    }

    private void AgreeEnterTeam(GameObject go)
    {
        // Only sends the request; CreateTeamPage drops the row when AGREE_ENTER_TEAM_SUC arrives.
        TeamManager.Instance.ReqAgreeEnterTeam(teamMember.userid);
    }

    public TeamMember TeamMember
    {
        set
        {
            this.teamMember = value;
            this.playerNameTxt.text = this.teamMember.username;
            this.fightingTxt.text = this.teamMember.ft.ToString();
            this.levelTxt.text = "Lv " + this.teamMember.level.ToString();
            // Same display rules as MyTeamGrid: empty guildname shows the no-guild text, and camp
            // 2 or 1 selects the logo.
            this.gangNameTxt.text = this.teamMember.guildname == string.Empty ? LanguageXml.GetLanguage("暂无门派") : this.teamMember.guildname;
            this.ergLogo.SetActive(this.teamMember.camp == 2);
            this.wlmLogo.SetActive(this.teamMember.camp == 1);
            HeroInfo info = new HeroInfo(null);
            // The hero portrait is chosen from the applicant's sex, with the applicant's name as
            // its label.
            info.HeroID = Global.GetHeroIdBySex(this.teamMember.sex);
            info.Name = this.teamMember.username;
            this.heroGrid.Info = info;
        }
    }
}
/// <summary>
/// Pairs a team with its activity type values; the getters return the same objects, not copies.
/// </summary>
public class TeamInfo
{
	private stTeam team;
	private List<int> teamTypeList;

	public TeamInfo(stTeam team, List<int> teamTypeList)
	{
		this.team = team;
		this.teamTypeList = teamTypeList;
	}

	public stTeam Team
	{
		get
		{
			return team;
		}
	}

	public List<int> TeamTypeList
	{
		get
		{
			return teamTypeList;
		}
	}
}
/// <summary>
/// Row for a listed team, showing its leader, activities and apply state.
/// </summary>
public class TeamInfoGrid : MonoBehaviour
{
	private UILabel teamLeaderTxt;
	private UILabel fightingTxt;
	private UILabel activeNameTxt;
	private UILabel levelTxt;
	private UILabel gangNameTxt;
	private UILabel applyStateTxt;
	private GameObject ergLogo;
	private GameObject wlmLogo;

	private GameObject applyBtn;

	private TeamInfo teamInfo;
	private HeroGrid heroGrid;

	private string APPLYING = LanguageXml.GetLanguage("申请");
	private string APPLIED = LanguageXml.GetLanguage("已申请");

	public TeamInfoGrid()
	{
	}

	static public TeamInfoGrid GetTeamInfoGrid()
	{
		GameObject go = Main.Instance.StartLoadGrid("TeamInfoGrid");
		TeamInfoGrid tg = go.AddComponent<TeamInfoGrid>();
		return tg;
	}

	private void Awake()
	{
		this.teamLeaderTxt = transform.Find("teamLeaderTxt").gameObject.GetComponent<UILabel>();
		this.fightingTxt = transform.Find("fightingTxt").gameObject.GetComponent<UILabel>();
		this.activeNameTxt = transform.Find("activeNameTxt").gameObject.GetComponent<UILabel>();
		this.levelTxt = transform.Find("levelTxt").gameObject.GetComponent<UILabel>();
		this.gangNameTxt = transform.Find("gangNameTxt").gameObject.GetComponent<UILabel>();
		this.applyStateTxt = transform.Find("applyBtn/applyStateTxt").gameObject.GetComponent<UILabel>();
		this.ergLogo = transform.Find("ergLogo").gameObject;
		this.wlmLogo = transform.Find("wlmLogo").gameObject;
		this.applyBtn = transform.Find("applyBtn").gameObject;

		this.ergLogo.SetActive(false);
		this.wlmLogo.SetActive(false);

		// Scaled to 0.57 and offset to the right of the row, then raised above the row's widgets.
		this.heroGrid = HeroGrid.GetHeroGrid();
		this.heroGrid.transform.parent = transform;
		this.heroGrid.transform.localScale = Vector3.one * 0.57f;
		this.heroGrid.transform.localPosition = new Vector3(658.5f, 126f, 0);
		NguiUtil.BringToTop(this.gameObject, this.heroGrid.gameObject);


		UIEventListener.Get(this.applyBtn).onClick = this.ApplyEnterTeam;
	}

	private void ApplyEnterTeam(GameObject go)
	{
		// Reads teamInfo, so the TeamInfo setter must have run before the button is clicked.
		TeamManager.Instance.ReqApplyEnterTeam(teamInfo.Team.teamid);
	}

	public TeamInfo TeamInfo
	{
		get
		{
			return teamInfo;
		}
		set
		{
			teamInfo = value;
			teamLeaderTxt.text = teamInfo.Team.leader.username;
			fightingTxt.text = teamInfo.Team.leader.ft.ToString();
			levelTxt.text = "Lv " + teamInfo.Team.leader.level;
			gangNameTxt.text = teamInfo.Team.leader.guildname == string.Empty ? LanguageXml.GetLanguage("暂无门派") : teamInfo.Team.leader.guildname;
			// An apply_flag of 0 shows the apply text; 1 shows the applied text and greys the
			// button through SetGreyAndBoxCollider.
			applyStateTxt.text = teamInfo.Team.apply_flag == 0 ? APPLYING : APPLIED;
			NguiUtil.SetGreyAndBoxCollider(this.applyBtn, teamInfo.Team.apply_flag == 1);
			ergLogo.SetActive(teamInfo.Team.leader.camp == 2);
			wlmLogo.SetActive(teamInfo.Team.leader.camp == 1);
            string typeName = string.Empty;
            int i, max, j;
            // Joins at most two activity names with the localized separator; a third entry appends
            // "..." and stops. Example: values a, b, c give "A、B...".
            for (max = teamInfo.TeamTypeList.Count, i = 0; i < max; i++)
            {
                if (i > 1)
                {
                    typeName += "...";
                    break;
                }
                else
                {
                    if (typeName != string.Empty)
                    {
                        typeName += LanguageXml.GetLanguage("、");
                    }
                    j = teamInfo.TeamTypeList[i];
                    // 2^n - 1 sets one bit for each configured activity, so with 3 activities a
                    // value of 7 shows the all-activities text instead of a single config name.
                    if (j == Math.Pow(2, SingletonInstance<ConfigManager>.Instance.teamActiveFunList.Count) - 1)
                    {
                        typeName += LanguageXml.GetLanguage("全部活动");
                    }
                    else
                    {
                        typeName += SingletonInstance<ConfigManager>.Instance.GetTeamActiveConf(j).name;
                    }
                }
            }
            this.activeNameTxt.text = typeName;
			HeroInfo info = new HeroInfo(null);
			info.HeroID = Global.GetHeroIdBySex(teamInfo.Team.leader.sex);
			info.Name = teamInfo.Team.leader.username;
			heroGrid.Info = info;
		}
	}

	/// <summary>
	/// Marks the team as applied on the shared stTeam and greys the button, so redrawing the same
	/// TeamInfo keeps the applied state.
	/// </summary>
	public void SetApplyState()
	{
		teamInfo.Team.apply_flag = 1;
		NguiUtil.SetGreyAndBoxCollider(applyBtn, true);
		applyStateTxt.text = APPLIED;
	}
}
