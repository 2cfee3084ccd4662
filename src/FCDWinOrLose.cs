/*
 * After Setup registers ServerOpen, each end-of-combat notification is stored in CurrentWinOrLose
 * and then the win-or-lose UI is shown.
 */
using System.Collections.Generic;
using ProtoBuf;

public class FCDWinOrLose : SingletonInstance<FCDWinOrLose>
{
    public ProtoMsg.stNewGBEndMsgNotify_SC CurrentWinOrLose;

    public List<BonusItem> CurrentBonus;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stNewGBEndMsgNotify_SC>(this.ServerOpen);
    }

    public void ServerOpen(BaseEvent obj)
    {
        ProtoEvent protoEvent = (ProtoEvent)obj;
        this.CurrentWinOrLose = protoEvent.GetData<ProtoMsg.stNewGBEndMsgNotify_SC>();
        ModuleManager.Show(ModuleEnum.UI_FACTION_COMBATWINORLOSE, null, false, false, true);
    }
}
