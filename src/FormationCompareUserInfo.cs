/*
 * One side of the comparison: name, level, force, guide, placed heroes and reinforcement skill; a
 * guideID of 0 means none.
 */
using ProtoMsg;
using System.Collections.Generic;

public class FormationCompareUserInfo {
    public ulong userID;
    public string userName;
    public int level;
    public int force;
    public ulong guideID;
    public string guideName;
    public List<HeroInfo> heroList;
    public stCompSkillMsg reinforcementInfo;
}
