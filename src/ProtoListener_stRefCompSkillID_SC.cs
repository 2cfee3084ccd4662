/*
 * On each stRefCompSkillID_SC message, stores bt_skillid in HeroManager.ReinforcementSkillID and
 * comp_cout in BattleSetInfoFromService.CompCount, both cast to int and overwriting earlier
 * values.
 */
using ProtoMsg;

public class ProtoListener_stRefCompSkillID_SC
{
    public ProtoListener_stRefCompSkillID_SC() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stRefCompSkillID_SC>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stRefCompSkillID_SC data = evt.GetData<stRefCompSkillID_SC>();
        HeroManager.ReinforcementSkillID = (int)data.bt_skillid;
        BattleSetInfoFromService.CompCount = (int)data.comp_cout;
    }
}
