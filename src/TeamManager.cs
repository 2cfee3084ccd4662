/*
 * Keeps the client's copy of the player's team state and exchanges team requests and replies with
 * the server. Req methods write their arguments into a ByteArray, or send an empty object array,
 * under a numeric command ID. The Ret handlers registered in Setup read a result byte or a decoded
 * protobuf message, update the cached fields and announce the change through DispatchEvent with
 * the string constants below, while failures show a short pop-up. The cached team keeps the leader
 * at member_list index 0 and the other member at index 1, and two members count as full. Setup
 * must run before any other member, because it creates the lists and registers every listener.
 */
using System.Collections.Generic;

/// <summary>
/// 组队管理
/// </summary>
public class TeamManager : EventDispatcher
{
    #region 全局事件
    /// <summary>
    /// Event names this manager dispatches to its own listeners; each value is the same text as its
    /// constant name.
    /// </summary>
    public const string UPDATE_MY_TEAM_INFO = "UPDATE_MY_TEAM_INFO"; //更新自己队伍信息
    public const string UPDATE_ALL_TEAM_LIST = "UPDATE_ALL_TEAM_LIST"; //更新队伍列表
    public const string UPDATE_APPLY_ENTER_TEAM_LIST = "UPDATE_APPLY_ENTER_TEAM_LIST"; //更新请求入队列表
    public const string ADD_ENTER_TEAM_INVITE = "ADD_ENTER_TEAM_INVITE"; //收到入队邀请
    public const string APPLY_ENTER_TEAM_SUC = "APPLY_ENTER_TEAM_SUC";
    public const string AGREE_ENTER_TEAM_SUC = "AGREE_ENTER_TEAM_SUC"; //同意玩家加入队伍
    public const string CREATE_TEAM_SUC = "CREATE_TEAM_SUC"; //创建队伍成功
    public const string QUIT_TEAM_SUC = "QUIT_TEAM_SUC"; //退出队伍成功
    public const string NOT_CAN_ENTER_TEAM = "NOT_CAN_ENTER_TEAM"; //不可加入队伍
    public const string FAST_APPLY_TEAM_SUC = "FAST_APPLY_TEAM_SUC"; //快速匹配队伍成功
    public const string CANCEL_FAST_APPLY_TEAM_SUC = "CANCEL_FAST_APPLY_TEAM_SUC"; //取消快速匹配队伍成功
    public const string RET_INVITE_SUC = "RET_INVITE_SUC"; //邀请队员成功
    public const string ADD_APPLY_ENTER_TEAM = "ADD_APPLY_ENTER_TEAM"; //添加请求入队数据
    public const string REQ_FAST_ENTER_TEAM = "REQ_FAST_ENTER_TEAM"; //快速入队
    public const string RET_TEAM_FUBEN_INFO = "RET_TEAM_FUBEN_INFO"; //返回组队副本信息
    public const string IS_AUTO_ENTER_TEAM = "IS_AUTO_ENTER_TEAM"; //自动入队
    #endregion

    /// <summary>
    /// 等级间距
    /// </summary>
    private const uint LEVEL_GAP = 5;

    /// <summary>
    /// 最大等级
    /// </summary>
    private const uint MAX_LEVEL = 100;

    /// <summary>
    /// Backing field for Instance, filled on first access.
    /// </summary>
    private static TeamManager instance;

    /// <summary>
    /// 自己队伍信息
    /// </summary>
    private ProtoMsg.stTeamInfo myTeamInfo;

    /// <summary>
    /// 队伍列表
    /// </summary>
    private List<TeamInfo> allTeamList;

    /// <summary>
    /// 请求加入队伍列表
    /// </summary>
    private List<ProtoMsg.TeamMember> applyTeamList;

    /// <summary>
    /// 收到入队邀请列表
    /// </summary>
    private List<ProtoMsg.stTeamInvite> teamInviteList;

    /// <summary>
    /// 收到入队申请列表
    /// </summary>
    private List<ProtoMsg.stTeamApplyNotify> teamApplyList;

    /// <summary>
    /// 入队条件
    /// </summary>
    private ApplyTeamCondition applyTeamCondition;

    /// <summary>
    /// 申请入队Id
    /// </summary>
    private ulong applyTeamId;

    /// <summary>
    /// 同意玩家Id
    /// </summary>
    private ulong agreeUserId;

    /// <summary>
    /// 是否正在匹配
    /// </summary>
    private bool isSearchTeam;

    /// <summary>
    /// 是否刚进游戏
    /// </summary>
    private bool isFirst;

    /// <summary>
    /// 组队副本普通数
    /// </summary>
    private uint teamFubenCommonCount;
    /// <summary>
    /// 组队副本好友数
    /// </summary>
    private uint teamFubenFriendCount;

    /// <summary>
    /// 入队状态 0：不入队，1：自动入队
    /// </summary>
    private uint enterState;
    /// <summary>
    /// 入队副本
    /// </summary>
    private int fubenId;

    public TeamManager() { }

    /// <summary>
    /// Creates the shared manager on the first read and returns the same object afterwards; Setup
    /// still has to be called on it once.
    /// </summary>
    public static TeamManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TeamManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Allocates every list and registers all socket, protobuf and scene listeners; Clear and the
    /// list getters depend on the lists created here.
    /// </summary>
    public void Setup()
    {
        //队伍、成员列表
        allTeamList = new List<TeamInfo>();
        applyTeamList = new List<ProtoMsg.TeamMember>();
        teamInviteList = new List<ProtoMsg.stTeamInvite>();
        teamApplyList = new List<ProtoMsg.stTeamApplyNotify>();

        applyTeamCondition = new ApplyTeamCondition();

        // Marks the next scene load as the first one, so OnLoadComplete skips its map check once.
        isFirst = true;

        #region Socket回调

        // Raw socket commands carry a result byte, sometimes after an ID, and each handler casts
        // the event to SocketEvent to read it.
        SocketManager.AddCmdListener(6746u, RetCreateTeam);
        SocketManager.AddCmdListener(6748u, RetFastEnterTeam);
        SocketManager.AddCmdListener(40509u, RetInviteTeam);
        SocketManager.AddCmdListener(40513u, RetQuitTeam);
        SocketManager.AddCmdListener(40517u, RetApplyTeam);
        SocketManager.AddCmdListener(40519u, RetAgreeEnterTeam);
        SocketManager.AddCmdListener(40520u, RetCancelFastApplyTeam);
        SocketManager.AddCmdListener(6749u, RetRemoveMember);
        SocketManager.AddCmdListener(6750u, RetIsCanTeamInScene);

        SocketManager.AddCmdListener(6652u, RetEnterTeamFuben);
        SocketManager.AddCmdListener(6653u, RetTeamFubenResult);
        SocketManager.AddCmdListener(6655u, RetTeamFubenInfo);

        SocketManager.AddCmdListener(6330u, RetTeamWantedBattle);
        #endregion

        #region 协议回调

        // Protobuf messages are routed by message type; each handler casts the event to ProtoEvent
        // and takes the decoded message.
        ProtoManager.AddMsgListener<ProtoMsg.stTeamInfo>(RetMyTeamInfo);
        //队伍列表
        ProtoManager.AddMsgListener<ProtoMsg.stTeamList>(RetTeamList);
        //收到请求入队列表
        ProtoManager.AddMsgListener<ProtoMsg.stTeamApply>(RetApplyEnterList);
        //收到入队邀请
        ProtoManager.AddMsgListener<ProtoMsg.stTeamInvite>(RetTeamInvite);
        //组队类型收到请求加入队伍信息
        ProtoManager.AddMsgListener<ProtoMsg.stTeamApplyNotify>(RetTeamApply);

        #endregion

        // Each player-list announcement makes RetPlayerList request this client's team again, so
        // the cache refills.
        PlayerManager.Instance.AddEventListener("addPlayerALL", RetPlayerList);

        SceneManager.Instance.AddEventListener("SceneEvent_InitComplete", OnLoadComplete);
    }

    /// <summary>
    /// 离开场景清理
    /// </summary>
    public void Clear()
    {
        // Lists are emptied in place, so a reference obtained earlier from TeamApplyList,
        // TeamInviteList, ApplyTeamList or AllTeamList also sees them empty.
        isFirst = true;

        teamInviteList.Clear();
        teamApplyList.Clear();
        applyTeamList.Clear();
        allTeamList.Clear();
        // With the team null, IsHaveTeam, IsTeamLeader, IsTeamMember, TeamLeader and TeamMember
        // all report no team.
        myTeamInfo = null;
    }

    /// <summary>
    /// 副本Id
    /// </summary>
    public int FubenId 
    { 
        get 
        { 
            return fubenId; 
        } 
        // Zero means no instance is chosen and makes ReqEnterTeamFuben send nothing.
        // RetTeamFubenResult resets it to zero, and so does OnLoadComplete when the team is full.
        set 
        { 
            fubenId = value; 
        } 
    }
    /// <summary>
    /// 副本状态
    /// </summary>
    public uint EnterState 
    { 
        // Holds the state last passed to ReqIsAutoEnterTeam (0 no auto-join, 1 auto-join). It is
        // set when the request is sent, not from a server reply.
        get 
        { 
            return enterState; 
        } 
    }

    /// <summary>
    /// 组队副本普通数
    /// </summary>
    public uint TeamFubenCommonCount 
    { 
        // Filled from the first byte of the RetTeamFubenInfo reply, so it ranges from 0 to 255.
        get 
        { 
            return teamFubenCommonCount; 
        } 
    }

    /// <summary>
    /// 组队副本好友数
    /// </summary>
    public uint TeamFubenFriendCount 
    { 
        // Filled from the second byte of the same reply as TeamFubenCommonCount.
        get 
        { 
            return teamFubenFriendCount; 
        } 
    }

    /// <summary>
    /// 自己队伍信息
    /// </summary>
    public ProtoMsg.stTeamInfo MyTeamInfo
    {
        // Null before the first team-info message, after Clear and after a successful quit.
        get
        {
            return myTeamInfo;
        }
    }

	/// <summary>
	/// 是否有队伍
	/// </summary>
	public bool IsHaveTeam
    {
        get 
        { 
            // A team object whose member list is empty is treated the same as having no team.
            if(myTeamInfo == null)
            {
                return false;
            }
            else 
            { 
                if(myTeamInfo.member_list.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            } 
        }
    }

    /// <summary>
    /// 是否队伍满员
    /// </summary>
    public bool TeamIsFull
    {
        get
        {
            // A team is full at exactly two members; a leader alone gives false.
            return IsHaveTeam && myTeamInfo.member_list.Count == 2;
        }
    }

    /// <summary>
    /// 队伍列表
    /// </summary>
    public List<TeamInfo> AllTeamList
    {
        get
        {
            // RetTeamList replaces this list with a new object on each update, so a reference kept
            // from an earlier read does not see later teams.
            return allTeamList;
        }
    }

    /// <summary>
    /// 请求加入队伍列表
    /// </summary>
    public List<ProtoMsg.TeamMember> ApplyTeamList
    {
        get
        {
            // RetApplyEnterList swaps in the message's own list, while Clear and a successful quit
            // empty the current list in place.
            return applyTeamList;
        }
    }

    /// <summary>
    /// 邀请入队列表
    /// 处理超时邀请
    /// </summary>
    public List<InviteData> InviteDataList
    {
        get
        {
            // Builds a new list on every read and, as a side effect, deletes expired invites from
            // teamInviteList. An invite counts as expired once its time_end is at or before
            // TimeManager.Time.
            List<InviteData> dataList = new List<InviteData>();

            for (int i = 0; i < teamInviteList.Count; ++i)
            {
                var team = teamInviteList[i];

                if (team.time_end <= TimeManager.Time)
                {
                    // Stepping i back after RemoveAt makes the loop revisit the same index, which
                    // now holds the next invite. For example, with A expired and B live, removing
                    // A moves B to index 0 and i returns to 0.
                    teamInviteList.RemoveAt(i);
                    --i;
                    continue;
                }
                else
                {
                    // Each live invite becomes an InviteData built from 2u and the inviter's id,
                    // name, level and end time.
                    var _data = new InviteData(2u, team.id, team.username, team.level, team.time_end);
                    dataList.Add(_data);
                }
            }

            return dataList;
        }
    }

    /// <summary>
    /// 申请入队Id
    /// </summary>
    public ulong ApplyTeamId
    {
        get
        {
            // Read from the reply before its result byte is checked, so it changes even when the
            // application failed.
            return applyTeamId;
        }
    }

    /// <summary>
    /// 同意玩家Id
    /// </summary>
    public ulong AgreeUserId
    {
        get
        {
            // Like ApplyTeamId, this is taken from the reply before the result byte, whatever the
            // outcome.
            return agreeUserId;
        }
    }

    /// <summary>
    /// 是否快速匹配中
    /// 匹配==true,取消匹配==false
    /// </summary>
    public bool IsSearchTeam
    {
        get
        {
            // ReqFastEnterTeam sets this to true when it sends. A successful cancel reply or any
            // team-info message sets it back to false.
            return isSearchTeam;
        }
    }

    /// <summary>
    /// 匹配队伍条件
    /// </summary>
    public ApplyTeamCondition ApplyTeamCondition
    {
        get
        {
            // Refreshed by ReqFastEnterTeam with the chosen activity config and level range before
            // the request goes out.
            return applyTeamCondition;
        }
    }
    /// <summary>
    /// 是否队长
    /// </summary>
    public bool IsTeamLeader
	{
		get
		{
            // Compares the first slot's userid with the local player's ID, so a team with only the
            // local player in it also counts.
            if(myTeamInfo != null && myTeamInfo.member_list.Count > 0 && myTeamInfo.member_list[0].userid == Global.ActorInfo.UserID)
            {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 是否队员
	/// </summary>
	public bool IsTeamMember
	{
		get
		{
            // Only the second slot is checked, so the local player in the leader slot gives false.
            if(myTeamInfo != null && myTeamInfo.member_list.Count > 1 && myTeamInfo.member_list[1].userid == Global.ActorInfo.UserID)
            {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 队长
	/// </summary>
	public ProtoMsg.TeamMember TeamLeader
	{
		get
		{
            if(myTeamInfo != null && myTeamInfo.member_list.Count > 0)
            {
                return myTeamInfo.member_list[0];
			}

			return null;
		}
	}

	/// <summary>
	/// 队员
	/// </summary>
	public ProtoMsg.TeamMember TeamMember
	{
		get
		{
            // Fewer than two members, or no team at all, gives null here.
            if (myTeamInfo != null && myTeamInfo.member_list.Count > 1)
            {
                return myTeamInfo.member_list[1];
			}
			return null;
		}
	}

    /// <summary>
    /// 收到入队请求玩家列表
    /// </summary>
    public List<ProtoMsg.stTeamApplyNotify> TeamApplyList
    {
        get
        {
            // Each incoming application adds one entry, and only Clear empties this list.
            return teamApplyList;
        }
    }
    /// <summary>
    /// 收到入队邀请列表
    /// </summary>
    public List<ProtoMsg.stTeamInvite> TeamInviteList
    {
        get
        {
            // Each incoming invite adds one entry, and entries are removed by Clear or by expiring
            // during a read of InviteDataList.
            return teamInviteList;
        }
    }
	/// <summary>
	/// 开始组队通缉任务
	/// </summary>
	public bool startTeamWantedTask()
	{
		// Returns true only when the hero model reports leadership. A plain member gets a pop-up
		// and false. A player in neither role is shown an Alert with becomeTeamLeader as its
		// callback, and the method returns false.
		if(PlayerManager.Instance.HeroModel.IsTeamLeader)
		{
			return true;
		}
		else if(PlayerManager.Instance.HeroModel.IsTeamMember)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不是队长"), 1.5f);

            return false;
		}
		Alert.Show(LanguageXml.GetLanguage("必须组队才能参与通缉活动，是否自动组队并成为队长？"), becomeTeamLeader, null, LanguageXml.GetLanguage("(组队成员越多，奖励越高)"));
		return false;
	}
	private void becomeTeamLeader()
	{
		// Creates a team of type 2 with the default level range of 0 to 100.
		Instance.ReqCreateTeam(2);
	}
	/// <summary>
	/// 申请入队
	/// </summary>
	public void ReqApplyEnterTeam(ulong teamId)
    {
		// Applying, accepting an invite, creating and transferring are refused locally during the
		// UnionBattle process with a two-second pop-up, and nothing is sent.
		if(SceneManager.Instance.ProcessType == Process.UnionBattle)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("处于东瀛入侵活动中，不能进行组队操作！"), 2f);
        }
        else
        {
            ByteArray ba = new ByteArray();

            // The team ID, written as an unsigned long, is the only payload.
            ba.WriteUnsignedLong(teamId);
            SocketManager.Send(40514u, ba);
        }
    }

    /// <summary>
    /// 根据邀请请求入队
    /// </summary>
    /// <param name="userId"></param>
    public void ReqEnterTeamFromInviting(ulong userId)
    {
		if(SceneManager.Instance.ProcessType == Process.UnionBattle)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("处于东瀛入侵活动中，不能进行组队操作！"), 2f);
        }
        else
        {
            ByteArray ba = new ByteArray();

            // The invite to accept is identified by the inviter's user ID.
            ba.WriteUnsignedLong(userId);
            SocketManager.Send(40510u, ba);
        }
    }

    /// <summary>
    /// 创建队伍
    /// </summary>
    public void ReqCreateTeam(uint type, uint minLevel = 0, uint maxLevel = 100)
    {
		if(SceneManager.Instance.ProcessType == Process.UnionBattle)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("处于东瀛入侵活动中，不能进行组队操作！"), 2f);
		}
       else
       {
			ByteArray ba = new ByteArray();
			// The write order is the wire order: type, then minimum level, then maximum level,
			// each as an unsigned int.
			ba.WriteUnsignedInt(type);
			ba.WriteUnsignedInt(minLevel);
			ba.WriteUnsignedInt(maxLevel);
			SocketManager.Send(6745u, ba);
        }
    }

    /// <summary>
    /// 邀请玩家组队
    /// </summary>
    /// <param name="userId"></param>
    public void ReqInviteEnterTeam(ulong userId)
    {
        // Unlike apply and create, inviting has no UnionBattle check and always sends.
        ByteArray ba = new ByteArray();

        ba.WriteUnsignedLong(userId);
        SocketManager.Send(40508u, ba);
    }

    /// <summary>
    /// 同意玩家加入队伍
    /// </summary>
    /// <param name="userId"></param>
    public void ReqAgreeEnterTeam(ulong userId)
    {
        ByteArray ba = new ByteArray();

        ba.WriteUnsignedLong(userId);
        SocketManager.Send(40518u, ba);
    }

    /// <summary>
    /// 请求退出队伍
    /// </summary>
    public void ReqQuitTeam()
    {
        // Quitting is blocked during UnionBattle, and the early return keeps any packet from going
        // out.
        if(SceneManager.Instance.ProcessType == Process.UnionBattle)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动进行中，不能退出队伍，请离开后再退出！"), 2f);
			return;
        }
		// Commands without a payload are sent with an empty object array.
		SocketManager.Send(40512u, new object[] { });
    }

    /// <summary>
    /// 请求队伍列表
    /// </summary>
    public void ReqAllTeamList()
    {
        SocketManager.Send(40506u, new object[] { });
    }

    /// <summary>
    /// 请求自己队伍信息
    /// </summary>
    public void ReqMyTeamInfo()
    {
        SocketManager.Send(40521u, new object[] { });
    }

    /// <summary>
    /// 请求入队状态
    /// </summary>
    /// <param name="state"></param>
    /// <param name="minLevel"></param>
    /// <param name="maxLevel"></param>
    public void ReqIsAutoEnterTeam(uint state = 0, uint minLevel = 0, uint maxLevel = 0)
    {
        //状态为0时清除匹配记录
        enterState = state;
        // State 0 also zeroes SearchTeamTime, the value that OnLoadComplete treats as a running
        // match when it is above zero.
        if(state == 0)
        {
            SettingManager.Instance.SearchTeamTime = 0;
        }

		//状态：0=不自动入队，1=自动入队
		ByteArray ba = new ByteArray();
        // The state is written as a single byte, followed by the two level bounds as unsigned
        // ints.
        ba.WriteUnsignedByte(enterState);
        ba.WriteUnsignedInt(minLevel);
        ba.WriteUnsignedInt(maxLevel);
        SocketManager.Send(40522u, ba);

        // The event fires right after sending, without waiting for a server reply.
        DispatchEvent(new BaseEvent(IS_AUTO_ENTER_TEAM));
    }

    /// <summary>
    /// 请求邀请加入队伍列表
    ///  暂时无请求入队列表
    /// </summary>
    public void ReqApplyEnterTeamList()
    {
        SocketManager.Send(40507u, new object[] { });
    }

    /// <summary>
    /// 请求快速加入队伍
    /// </summary>
    /// <param name="type"></param>
    /// <param name="minLevel"></param>
    /// <param name="maxLevel"></param>
    public void ReqFastEnterTeam(int type, uint minLevel = 0, uint maxLevel = 100)
    {
        // The search conditions are stored locally before sending, so they are readable through
        // ApplyTeamCondition while matching runs.
        applyTeamCondition.UpdateApplyTeamCondition(ConfigManager.Instance.GetTeamActiveConf(type), minLevel, maxLevel);

        isSearchTeam = true;

        ByteArray ba = new ByteArray();

        // The activity type is 1-based and becomes one bit of a mask: type 1 gives 1, and type 3
        // gives 1 << 2 = 4. RetTeamList reads team types with the same bit layout.
        int iteamType = 0; iteamType |= 1 << (type - 1);
        ba.WriteUnsignedInt((uint)iteamType);
        ba.WriteUnsignedInt(minLevel);
        ba.WriteUnsignedInt(maxLevel);
		SocketManager.Send(6747u, ba);

        // Like the auto-join request, this event fires immediately after sending.
        DispatchEvent(new BaseEvent(REQ_FAST_ENTER_TEAM));     
    }

    /// <summary>
    /// 撤销快速组队
    /// </summary>
    public void ReqCancelFastEnterTeam()
    {
        // The local search timer is zeroed at once, while isSearchTeam stays true until
        // RetCancelFastApplyTeam reports success.
        SettingManager.Instance.SearchTeamTime = 0;
        SocketManager.Send(40511u, new object[] { });
    }


    /// <summary>
    /// 队长踢队员
    /// </summary>
    public void ReqRemoveMember()
    {
		SocketManager.Send(40515u, new object[] { });
    }

    /// <summary>
    /// 转让队长
    /// </summary>
    public void ReqTransferTeamLeader()
    {
		if(SceneManager.Instance.ProcessType == Process.UnionBattle)
        {
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动进行中，不能转让队长，请离开后再操作！"), 2f);
        }
        else
        {
			SocketManager.Send(40516u, new object[] { });
        }
    }

    /// <summary>
    /// 请求副本信息
    /// </summary>
    public void ReqEnterTeamFuben()
    {
        // No packet is sent while fubenId is zero.
        if(fubenId != 0)
        {
            ByteArray ba = new ByteArray();

            ba.WriteUnsignedInt((uint)fubenId);
			SocketManager.Send(6651u, ba);
        }
    }

    /// <summary>
    /// 请求队伍副本信息
    /// </summary>
    public void ReqTeamFubenInfo()
    {
		SocketManager.Send(6654u, new object[] { });
    }

    /// <summary>
    /// 请求进入组队副本
    /// </summary>
    public void ReqEnterTeamWantedFuben(int fubenID)
    {
		UnityEngine.Debug.Log(LanguageXml.GetLanguage("进入战斗") + fubenID);
		// Unlike the other requests, the ID goes to Send directly as a uint rather than through a
		// ByteArray.
		SocketManager.Send(6329u, (uint)fubenID);
    }

    /// <summary>
    /// 返回创建队伍
    /// </summary>
    /// <param name="be"></param>
    private void RetCreateTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        // Result byte: 0 is success and dispatches CREATE_TEAM_SUC, while 1 and 2 select an error
        // message.
        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        if (intType == 0)
        {
            DispatchEvent(new BaseEvent(CREATE_TEAM_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("战斗场景中无法创建队伍！");
        }
        else if (intType == 2)
        {
            strContent = LanguageXml.GetLanguage("已有队伍，请勿重复创建！");
        }

        // The pop-up is called for every code; on success or an unlisted code its text is the
        // empty string.
        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

     /// <summary>
    /// 返回快速加入队伍
    /// </summary>
    /// <param name="be"></param>
    private void RetFastEnterTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        // Codes 1 and 2 reuse the create-team messages. Code 3 also dispatches NOT_CAN_ENTER_TEAM
        // in addition to its message.
        if (intType == 0)
        {
            DispatchEvent(new BaseEvent(FAST_APPLY_TEAM_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("战斗场景中无法创建队伍！");
        }
        else if (intType == 2)
        {
            strContent = LanguageXml.GetLanguage("已有队伍，请勿重复创建！");
        }
        else if (intType == 3)
        {
            strContent = LanguageXml.GetLanguage("暂无可加入的队伍！");
            DispatchEvent(new BaseEvent(NOT_CAN_ENTER_TEAM));
        }

        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

    /// <summary>
    /// 返回发起邀请
    /// </summary>
    /// <param name="be"></param>
    private void RetInviteTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        // Code 0 dispatches RET_INVITE_SUC, while 1 and 2 report an offline target or one already
        // in a team.
        if (intType == 0)
        {
            DispatchEvent(new BaseEvent(RET_INVITE_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("对方不在线！");
        }
        else if (intType == 2)
        {
            strContent = LanguageXml.GetLanguage("对方已有队伍，无法邀请！");
        }

        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

    /// <summary>
    /// 返回退出队伍
    /// </summary>
    /// <param name="be"></param>
    private void RetQuitTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        if (intType == 0)
        {
            // The team and the apply list are cleared before QUIT_TEAM_SUC fires, so listeners
            // reading MyTeamInfo or IsHaveTeam already see no team.
            applyTeamList.Clear();
            myTeamInfo = null;

            DispatchEvent(new BaseEvent(QUIT_TEAM_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("退出队伍失败！");
        }

        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

    /// <summary>
    /// 返回申请入队
    /// </summary>
    /// <param name="be"></param>
    private void RetApplyTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;
        // The reply holds the team ID as an unsigned long and then the result byte, and the reads
        // must stay in that order.
        applyTeamId = ba.ReadUnsignedLong();

        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        if (intType == 0)
        {
            DispatchEvent(new BaseEvent(APPLY_ENTER_TEAM_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("等级不符合条件！");
        }
        else if (intType == 2)
        {
            strContent = LanguageXml.GetLanguage("队伍已满！");
        }

        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

    /// <summary>
    /// 返回玩家加入队伍
    /// </summary>
    /// <param name="be"></param>
    private void RetAgreeEnterTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;
        // Same layout as the apply reply, user ID then result byte. Codes 1 to 4 cover no team,
        // offline player, expired application and a state that blocks teaming.
        agreeUserId = ba.ReadUnsignedLong();

        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        if (intType == 0)
        {
            DispatchEvent(new BaseEvent(AGREE_ENTER_TEAM_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("没有队伍！");
        }
        else if (intType == 2)
        {
            strContent = LanguageXml.GetLanguage("对方不在线！");
        }
        else if (intType == 3)
        {
            strContent = LanguageXml.GetLanguage("该玩家申请信息已超时！");
        }
        else if (intType == 4)
        {
            strContent = LanguageXml.GetLanguage("当前状态不能组队！");
        }

        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

    /// <summary>
    /// 返回取消快速匹配
    /// </summary>
    /// <param name="be"></param>
    private void RetCancelFastApplyTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        uint intType = ba.ReadUnsignedByte();

        string strContent = string.Empty;

        if (intType == 0)
        {
            // Only a successful cancel clears isSearchTeam.
            isSearchTeam = false;

            DispatchEvent(new BaseEvent(CANCEL_FAST_APPLY_TEAM_SUC));
        }
        else if (intType == 1)
        {
            strContent = LanguageXml.GetLanguage("取消失败！");
        }

        PopGetItem.ShowSimplePop(strContent, 1.5f);
    }

    /// <summary>
    /// 返回移除队员
    /// </summary>
    /// <param name="be"></param>
    private void RetRemoveMember(BaseEvent be)
    {
		// Only shows a notice; the cached team is left as it is until the next team-info message
		// replaces it.
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你已被队长移除队伍！"), 1.5f);
    }

    /// <summary>
    /// 返回是否可以加入队伍
    /// </summary>
    /// <param name="be"></param>
    private void RetIsCanTeamInScene(BaseEvent be)
    {
		// The payload is not read, because the arrival of the command alone triggers the notice.
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该场景不允许组队！"), 1.5f);
    }

    /// <summary>
    /// 返回申请入队
    /// </summary>
    /// <param name="be"></param>
    private void RetApplyEnterTeam(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        ulong userId = ba.ReadUnsignedLong();
    }

    /// <summary>
    /// 返回自己队伍信息
    /// </summary>
    /// <param name="be"></param>
    private void RetMyTeamInfo(BaseEvent be)
    {
        // Whether a leader existed has to be captured before myTeamInfo is replaced, because
        // TeamLeader reads the cached team; the value later decides the creation pop-up.
        bool isNewTeam = TeamLeader == null? true:false;

        isSearchTeam = false;
        // Any team-info message ends matching locally.
        myTeamInfo = (be as ProtoEvent).GetData<ProtoMsg.stTeamInfo>();

        if(PlayerManager.Instance.HeroPlayer != null && PlayerManager.Instance.HeroPlayer.Info != null)
        {
            // Pushes the leader and member IDs onto the hero's info, with 0 for an empty slot.
            // This step and the full-team check below are skipped while the hero or its info does
            // not exist.
            PlayerManager.Instance.HeroPlayer.Info.UpdateTeamInfo(TeamLeader == null ? 0 : TeamLeader.userid, 
                TeamMember == null ? 0 : TeamMember.userid);

            //队伍满后停止匹配
            if (TeamIsFull)
            {
                // A full team zeroes SearchTeamTime.
                SettingManager.Instance.SearchTeamTime = 0;
            }
        }

        // The creation pop-up appears only on the change from no leader to the local player as
        // leader. Joining another player's team, or a second update of the same team, shows
        // nothing.
        if(isNewTeam && TeamLeader != null && TeamLeader.userid == Global.ActorInfo.UserID)
        {
			PopGetItem.ShowSimplePop( LanguageXml.GetLanguage("队伍创建成功，当前队长：")+ TeamLeader.username, 1.5f);
        }

        DispatchEvent(new BaseEvent(UPDATE_MY_TEAM_INFO));
    }

    /// <summary>
    /// 返回队伍列表
    /// </summary>
    /// <param name="be"></param>
    private void RetTeamList(BaseEvent be)
    {
        // Each team's team_type is a bit mask turned into 1-based instance types by testing the
        // low bit and shifting right, at most ten times. For example, 5 (binary 101) gives [1, 3]
        // and stops once the shifted value reaches zero.
        List<ProtoMsg.stTeam> list = (be as ProtoEvent).GetData<ProtoMsg.stTeamList>().team_list;

        // A new list object replaces the old one rather than clearing it.
        allTeamList = new List<TeamInfo>();

        foreach (var item in list)
        {
            uint intType = item.team_type;
            List<int> fubenTypeList = new List<int>();

            for (int i = 0; i < 10; ++i)
            {
                if ((intType & 1) == 1)
                {
                    fubenTypeList.Add(i + 1);//副本类型1开始
                }

                intType = intType >> 1;

                if (intType == 0)
                {
                    // A team is added at the point where the remaining mask becomes zero; a type
                    // of 0 is added on the first pass with an empty type list.
                    allTeamList.Add(new TeamInfo(item, fubenTypeList));
                    break;
                }
            }
        }

        DispatchEvent(new BaseEvent(UPDATE_ALL_TEAM_LIST));
    }

    /// <summary>
    /// 请求加入队伍列表
    /// </summary>
    /// <param name="be"></param>
    private void RetApplyEnterList(BaseEvent be)
    {
        // The list object from the message becomes the cache itself and replaces the previous
        // list.
        applyTeamList = (be as ProtoEvent).GetData<ProtoMsg.stTeamApply>().member;
        DispatchEvent(new BaseEvent(UPDATE_APPLY_ENTER_TEAM_LIST));
    }

    /// <summary>
    /// 队伍邀请
    /// </summary>
    /// <param name="be"></param>
    private void RetTeamInvite(BaseEvent be)
    {
        // Each message appends one invite; expired entries are removed only when InviteDataList is
        // read.
        teamInviteList.Add((be as ProtoEvent).GetData<ProtoMsg.stTeamInvite>());

        DispatchEvent(new BaseEvent(ADD_ENTER_TEAM_INVITE));
    }

    /// <summary>
    /// 收到申请入队
    /// </summary>
    /// <param name="be"></param>
    private void RetTeamApply(BaseEvent be)
    {
        // Appends one application per message.
        teamApplyList.Add((be as ProtoEvent).GetData<ProtoMsg.stTeamApplyNotify>());

        DispatchEvent(new BaseEvent(ADD_APPLY_ENTER_TEAM));
    }


    /// <summary>
    /// 玩家信息
    /// </summary>
    void RetPlayerList(BaseEvent be)
    {
        // Each player-list announcement triggers a new team-info request, whose answer arrives in
        // RetMyTeamInfo.
        ReqMyTeamInfo();
    }

    void OnLoadComplete(BaseEvent e)
    {
        // When the team is full on a scene load, fubenId resets to zero, so ReqEnterTeamFuben
        // sends nothing until it is set again.
        if (TeamIsFull)
        {
            fubenId = 0;
        }
        
        // The first load after Setup or Clear only clears the flag; the map check runs from the
        // second load on.
        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            // On any of these three map IDs, a running match (SearchTeamTime above zero) is
            // stopped: a pop-up is shown, the search panel is cleared and the timer is zeroed.
            if (SceneManager.Instance.MapID == 137 
                    || SceneManager.Instance.MapID == 136 
                    || SceneManager.Instance.MapID == 138)
            {
                if (SettingManager.Instance.SearchTeamTime > 0)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("进入战斗地图，组队副本匹配中断！"), 2.5f);
                    //匹配中断
                    TeamSearchPanel.Instance.Clear();
                    SettingManager.Instance.SearchTeamTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// 返回副本信息
    /// </summary>
    /// <param name="be"></param>
    private void RetEnterTeamFuben(BaseEvent be)
    {
        ByteArray data = (be as SocketEvent).Data;

        uint type = data.ReadUnsignedByte();

        // Result codes 1 to 5 each map to a pop-up; 0 or any other code shows nothing.
        if(type == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不足，无法进入！"), 1.5f);
        }
        else if (type == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有队伍，无法进入！"), 1.5f);
        }
        else if (type == 3)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("队伍成员不在同一场景，无法进入！"), 1.5f);
        }
        else if (type == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("无效的副本，无法进入！"), 1.5f);
        }
        else if (type == 5)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动中，无法进入！"), 1.5f);
        }
    }

    /// <summary>
    /// 队伍副本结果
    /// </summary>
    /// <param name="be"></param>
    private void RetTeamFubenResult(BaseEvent be)
    {
        ByteArray ba = (be as SocketEvent).Data;

        uint result = ba.ReadUnsignedByte();

        // Whatever the result byte holds, the chosen fubenId and the search timer are reset.
        fubenId = 0;
        SettingManager.Instance.SearchTeamTime = 0;
    }

    /// <summary>
    /// 返回队伍副本信息
    /// </summary>
    /// <param name="be"></param>
    private void RetTeamFubenInfo(BaseEvent be)
    {
        ByteArray data = (be as SocketEvent).Data;

        // Two single bytes in order, the common count first and then the friend count.
        teamFubenCommonCount = data.ReadUnsignedByte();
        teamFubenFriendCount = data.ReadUnsignedByte();

        DispatchEvent(new BaseEvent(RET_TEAM_FUBEN_INFO));
    }

    void RetTeamWantedBattle(BaseEvent e)
    {
        ByteArray ba = (e as SocketEvent).Data;
        //UInt8:结果( 0 成功 1 不是队长 2 不能战斗)
        uint ret = ba.ReadUnsignedByte();
        // Only codes 1 and 2 show a pop-up; 0 and unlisted codes do nothing.
        switch(ret)
        {
            case 1:
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不是队长不能进入战斗"), 1.5f);
                break;
            case 2:
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能战斗"), 1.5f);
                break;
        }
    }
}
