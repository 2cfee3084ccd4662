using System.Collections.Generic;
using ProtoBuf;
using ProtoMsg;

/// <summary>
/// State of the guild convoy (escort) and robbery: today's counts (6527 asks, 6528 answers), the
/// running escort (6529 asks, 6530 answers and opens the escort info panel), escort teams (protobuf
/// team lists) and the results that CmdListener_6525/6533 store here. The panels call Setup and
/// Dispose around their life.
/// </summary>
public class GangConvoyManager : EventDispatcher
{
    public const string RET_CONVOY_INFO = "RET_CONVOY_INFO";
    public const string RET_OTHER_GUILD_TEAM = "RET_OTHER_GUILD_TEAM";
    public const string RET_SELF_GUILD_TEAM = "RET_SELF_GUILD_TEAM";

    static GangConvoyManager instance;

    public static GangConvoyManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GangConvoyManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Today's escort and robbery counts; null until 6528 arrives.
    /// </summary>
    public Cmd_6528 Cmd6528 = null;

    /// <summary>
    /// The running escort's time left and count; null until 6530 arrives.
    /// </summary>
    public Cmd_6530 Cmd6530 = null;

    public List<stGuildSelfTeam> SelfTeamList = new List<stGuildSelfTeam>();
    public List<stGuildTeam> OtherTeamList = new List<stGuildTeam>();

    /// <summary>
    /// Guild level from 40636, for the reward tables; 0 until known.
    /// </summary>
    public int GangLevel = 0;

    /// <summary>
    /// 0 escorting alone, 1 as a team.
    /// </summary>
    public uint TeamType = 0;

    /// <summary>
    /// 1 when the escort earns nothing (no escorts left today).
    /// </summary>
    public uint HavaAward = 0;

    /// <summary>
    /// 0 escort succeeded, 1 failed, 2 robbed (half reward).
    /// </summary>
    public uint ConvoyResult = 0;

    /// <summary>
    /// 1 while an escort of the player is running.
    /// </summary>
    public int ConvoyCode = 0;

    /// <summary>
    /// Result of the last robbery from 6525; 2 after a lost robbery battle.
    /// </summary>
    public uint WrestResult = 0;

    public void Setup()
    {
        SocketManager.AddCmdListener(6528u, OnCmd_6528);
        ProtoManager.AddMsgListener<stRetGuildTeamList_SC>(OnRetTeamList);
    }

    public void Dispose()
    {
        SocketManager.RemoveCmdListener(6528u, OnCmd_6528);
        ProtoManager.RemoveMsgListener<stRetGuildTeamList_SC>(OnRetTeamList);
    }

    /// <summary>
    /// The own team is pushed by the server on every change, also during the escort run.
    /// </summary>
    public void AddSelfGuildTeamListListender()
    {
        ProtoManager.AddMsgListener<stGuildSelfTeamList_SC>(OnRetSelfTeam);
    }

    public void RemoveSelfGuildTeamListListender()
    {
        ProtoManager.RemoveMsgListener<stGuildSelfTeamList_SC>(OnRetSelfTeam);
    }

    /// <summary>
    /// Starts a new escort alone: no team, no result yet.
    /// </summary>
    public void Clear()
    {
        this.SelfTeamList = new List<stGuildSelfTeam>();
        this.TeamType = 0;
        this.ConvoyResult = 0;
    }

    public void ReqConvoyInfo()
    {
        SocketManager.Send(6527u);
    }

    /// <summary>
    /// Sent when the escort map is ready, where no convoy panel is open; the answer 6530 opens the
    /// escort info panel.
    /// </summary>
    public void ReqConvoyReady()
    {
        SocketManager.AddCmdListener(6530u, OnCmd_6530);
        SocketManager.Send(6529u);
    }

    /// <summary>
    /// The server moves the player (and the team) to the escort map.
    /// </summary>
    public void ReqStartConvoy()
    {
        SocketManager.Send(6531u, (byte)this.TeamType);
    }

    public void ReqStartWrest()
    {
        SocketManager.Send(6520u);
    }

    public void ReqCancleWrest()
    {
        SocketManager.Send(6522u);
    }

    /// <summary>
    /// Reports a robbery battle against a cart's guards: 0 won, 1 lost. The server answers 6525.
    /// </summary>
    public void ReqPveWrestResult(int result)
    {
        SocketManager.Send(6524u, (byte)result);
    }

    public void ReqGangTeamList()
    {
        ProtoManager.Send(new stReqGuildTeamList_CS());
    }

    public void ReqCreateTeam()
    {
        ProtoManager.Send(new stReqCreateGuildTeam_CS());
    }

    public void ReqEnterTeam(uint teamId)
    {
        stReqEnterGuildTeam_CS msg = new stReqEnterGuildTeam_CS();
        msg.team_id = teamId;
        ProtoManager.Send(msg);
    }

    public void ReqQuitTeam()
    {
        ProtoManager.Send(new stReqQuitGuildTeam_CS());
    }

    public void ReqDismissTeam()
    {
        ProtoManager.Send(new stReqDismissGuildTeam_CS());
    }

    /// <summary>
    /// A won robbery shows the robbery reward.
    /// </summary>
    public void ShowWinResult()
    {
        ModuleManager.Show(ModuleEnum.UI_CONVOY_RESULT_PANEL, new ResultType(1, 0), true, false, true);
    }

    /// <summary>
    /// A lost robbery shows the failure reward, halved when WrestResult is 2.
    /// </summary>
    public void ShowFailResult()
    {
        ModuleManager.Show(ModuleEnum.UI_CONVOY_RESULT_PANEL, new ResultType(1, this.WrestResult == 0 ? 1u : this.WrestResult), true, false, true);
    }

    void OnCmd_6528(BaseEvent be)
    {
        this.Cmd6528 = new Cmd_6528(((SocketEvent)be).Data);
        this.DispatchEvent(new BaseEvent(RET_CONVOY_INFO));
    }

    void OnCmd_6530(BaseEvent be)
    {
        SocketManager.RemoveCmdListener(6530u, OnCmd_6530);
        this.Cmd6530 = new Cmd_6530(((SocketEvent)be).Data);
        this.ConvoyCode = this.Cmd6530.IsComvoying ? 1 : 0;
        ModuleManager.Show(ModuleEnum.UI_CONVOY_INFO_PANEL, null, false, false, true);
    }

    void OnRetTeamList(BaseEvent be)
    {
        this.OtherTeamList = ((ProtoEvent)be).GetData<stRetGuildTeamList_SC>().team_list;
        this.DispatchEvent(new BaseEvent(RET_OTHER_GUILD_TEAM));
    }

    void OnRetSelfTeam(BaseEvent be)
    {
        this.SelfTeamList = ((ProtoEvent)be).GetData<stGuildSelfTeamList_SC>().self_team;
        this.DispatchEvent(new BaseEvent(RET_SELF_GUILD_TEAM));
    }
}
