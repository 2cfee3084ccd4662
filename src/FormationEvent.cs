/// <summary>
/// A SKILL_CHANGE event makes FormationCompare copy updated hero skills.
/// </summary>
public class FormationEvent : BaseEvent {
    public const string SKILL_CHANGE = "skillChange";

    public FormationEvent(string type) : base(type) { }
}
