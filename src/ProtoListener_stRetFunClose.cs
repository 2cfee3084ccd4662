/*
 * Registers a listener for stRetFunClose and forwards the message id to
 * AppOpenManager.OnStRetFunClose.
 */
using ProtoMsg;

public class ProtoListener_stRetFunClose
{
    public ProtoListener_stRetFunClose() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stRetFunClose>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stRetFunClose data = evt.GetData<stRetFunClose>();
        AppOpenManager.OnStRetFunClose(data.id);
    }
}
