/*
 * Applies a stReqEquipCompSkill_CSC reply to ReinforcementManager's list so that at most the named
 * skill stays marked onfmt.
 */
using ProtoMsg;

public class ProtoListener_stReqEquipCompSkill_CSC
{
    public ProtoListener_stReqEquipCompSkill_CSC() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stReqEquipCompSkill_CSC>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stReqEquipCompSkill_CSC data = evt.GetData<stReqEquipCompSkill_CSC>();
        // Only fmt 1 is handled. Example: for list A, B, C with skillid B and op 1, B becomes true
        // and A and C false. With any other op, B keeps its value while A and C are still cleared.
        if (data.fmt ==  1)
        {
            foreach (var item in ReinforcementManager.GetList())
            {
                if (item.skillid == data.skillid)
                {
                    if (data.op == 1)
                    {
                        item.onfmt = true;
                    }
                }
                else
                {
                    item.onfmt = false;
                }
            }
        }
    }
}
