/*
 * Carries a changed hero list, reinforcement skill or force for one formation type on
 * FormationCompare's dispatcher; handlers ignore events whose formationType differs from their
 * panel's type.
 */
using System.Collections.Generic;
using ProtoMsg;

public class FormationCompareEvent : BaseEvent
{
    public const string HERO_CHANGE = "heroChange";
    public const string REINFORCEMENT_CHANGE = "reinforcementChange";
    public const string UPDATE_FORCE = "updateForce";

    public FormationType formationType;
    public List<HeroInfo> heroList;
    public stCompSkillMsg reinforcementInfo;
    public uint Force;

    public FormationCompareEvent(string type, FormationType formationType, List<HeroInfo> heroList, stCompSkillMsg reinforcementInfo,uint force = 0) : base(type)
    {
        this.formationType = formationType;
        this.heroList = heroList;
        this.reinforcementInfo = reinforcementInfo;
        this.Force = force;
    }
}
