using ProtoBuf;

/// <summary>
/// The member's guild skills while the skill panel is open: learned levels, learning cooldown and
/// contribution from the server, learning and clearing the cooldown. Setup listens and asks for
/// the skills; Dispose stops listening.
/// </summary>
public class GangSkillManager : EventDispatcher
{
    public const string RET_SKILL_INFO_SC = "RET_SKILL_INFO_SC";
    public const string RET_CLEAR_CD_RESULT = "RET_CLEAR_CD_RESULT";

    static GangSkillManager instance;

    public static GangSkillManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GangSkillManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Null until the first skill reply; the panel counts cd_left down itself.
    /// </summary>
    public ProtoMsg.stGuildSkillInfo_SC StGuildSkillInfoSC = null;

    /// <summary>
    /// ret of the last clear request; 0 is success.
    /// </summary>
    public int ClearCdResult = 0;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stGuildSkillInfo_SC>(OnSkillInfo);
        ProtoManager.AddMsgListener<ProtoMsg.stRetClearGuildSkillCd_SC>(OnClearCd);
        ProtoManager.Send(new ProtoMsg.stReqGuildSkillInfo_CS());
    }

    public void Dispose()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stGuildSkillInfo_SC>(OnSkillInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetClearGuildSkillCd_SC>(OnClearCd);
        this.StGuildSkillInfoSC = null;
    }

    public void ReqStudyGangSkill(uint propIndex)
    {
        ProtoMsg.stReqStudyGuildSkill_CS msg = new ProtoMsg.stReqStudyGuildSkill_CS();
        msg.prop_index = propIndex;
        ProtoManager.Send(msg);
    }

    public void ReqClearCdTime()
    {
        ProtoManager.Send(new ProtoMsg.stReqClearGuildSkillCd_CS());
    }

    void OnSkillInfo(BaseEvent be)
    {
        this.StGuildSkillInfoSC = ((ProtoEvent)be).GetData<ProtoMsg.stGuildSkillInfo_SC>();
        this.DispatchEvent(new BaseEvent(RET_SKILL_INFO_SC));
    }

    void OnClearCd(BaseEvent be)
    {
        this.ClearCdResult = (int)((ProtoEvent)be).GetData<ProtoMsg.stRetClearGuildSkillCd_SC>().ret;
        this.DispatchEvent(new BaseEvent(RET_CLEAR_CD_RESULT));
    }
}
