/// <summary>
/// Task command ids: CL_CS_ are requests, LC_SC_ the replies (see the regions of TaskManager).
/// </summary>
public class CmdConfig
{
    public const uint CL_CS_ALL_TASK_MSG = 6300;
    public const uint LC_SC_ALL_TASK_MSG = 6301;
    public const uint CL_CS_TASK_RECEIVE = 6302;
    public const uint LC_SC_TASK_RECEIVE = 6303;
    public const uint CL_CS_TASK_REWARD = 6305;
    public const uint LC_SC_TASK_REWARD = 6306;
    public const uint CL_CS_TASK_NPC_COMPTED = 6307;
    public const uint CL_CS_TASK_MONSTER_MSG = 6309;
    public const uint CL_CS_ACCESS_TASK = 6310;
    public const uint LC_SC_ACCESS_TASK = 6311;
    public const uint CL_CS_XUANSHANG_FLUSH = 6312;
    public const uint LC_SC_XUANSHANG_FLUSH = 6313;
    public const uint CL_CS_FLUSH_XUANSHANG = 6314;
    public const uint LC_SC_FLUSH_XUANSHANG = 6315;
    public const uint CL_CS_USE_YUANBAO = 6316;
    public const uint LC_SC_USE_YUANBAO = 6317;
    public const uint CL_CS_CAMP_TASK = 6322;
    public const uint LC_SC_CAMP_TASK = 6323;
    public const uint CL_CS_CAMP_TASK_FLUSH = 6324;
    public const uint LC_SC_CAMP_TASK_FLUSH = 6325;
    public const uint CL_CS_TASK_TEAM_WANTED_FLUSH = 6326;
    public const uint CL_CS_ACCESS_TEAM_WANTED = 6328;
    /// <summary>
    /// Both the treasure task request and the key of its reply listener (read as Cmd_6331).
    /// </summary>
    public const uint CL_CS_YELLOW_BREAK = 6331;
}
