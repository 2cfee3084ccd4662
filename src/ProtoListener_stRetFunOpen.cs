/*
 * Registers a listener for stRetFunOpen and forwards the message id to
 * AppOpenManager.OnStRetFunOpen.
 */
using ProtoMsg;

public class ProtoListener_stRetFunOpen
{
    public ProtoListener_stRetFunOpen() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stRetFunOpen>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stRetFunOpen data = evt.GetData<stRetFunOpen>();
        AppOpenManager.OnStRetFunOpen(data.id);
    }
}
