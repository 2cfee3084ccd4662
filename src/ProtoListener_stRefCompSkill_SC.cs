/*
 * Keeps ReinforcementManager's skill list in step with stRefCompSkill_SC messages.
 * OP_COMPSKILL_ACT appends the received skill. Any other optype copies onfmt and qualv onto the
 * first entry with a matching skillid.
 */
using ProtoMsg;

public class ProtoListener_stRefCompSkill_SC
{
    public ProtoListener_stRefCompSkill_SC() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stRefCompSkill_SC>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stRefCompSkill_SC data = evt.GetData<stRefCompSkill_SC>();
        switch (data.optype)
        {
            case CompSkillOpType.OP_COMPSKILL_ACT:
                // No check for an existing entry with the same skillid is made, so repeating this
                // op adds another entry.
                ReinforcementManager.GetList().Add(data.skill);
                break;
            // If no entry matches, nothing changes. The break stops at the first match, so later
            // entries with the same skillid keep their old values.
            default:
                foreach (var item in ReinforcementManager.GetList())
                {
                    if (item.skillid == data.skill.skillid)
                    {
                        item.onfmt = data.skill.onfmt;
                        item.qualv = data.skill.qualv;
                        break;
                    }
                }
                break;
        }
    }
}
