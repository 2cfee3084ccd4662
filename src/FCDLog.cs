/*
 * Fetches the combat history and shows it: Setup registers ServerOpen for the reply, and
 * RequestOpen sends the request. ServerOpen keeps the reply in CurrentLog and then opens the
 * combat log UI, so Setup must run before any reply arrives.
 */
using ProtoBuf;


public class FCDLog : SingletonInstance<FCDLog>
{
    public ProtoMsg.stRetNewGBhistory_SC CurrentLog = null;

    public void Setup()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRetNewGBhistory_SC>(this.ServerOpen);
    }

    public void RequestOpen()
    {
        ProtoMsg.stReqNewGBhistory_CS info = new ProtoMsg.stReqNewGBhistory_CS();
        ProtoManager.Send(info);
    }

    void ServerOpen(BaseEvent obj)
    {
        ProtoEvent data = obj as ProtoEvent;
        this.CurrentLog = data.GetData<ProtoMsg.stRetNewGBhistory_SC>();
        ModuleManager.Show(ModuleEnum.UI_FACTION_COMBATLOG, null, false, false, true);
    }
}
