
/// <summary>
/// Reads one unsigned int from a _6196 message and passes it, with a null first argument, to
/// FastHelpManager.showUserItemHere.
/// </summary>
public class CmdListener_6196
{
    public CmdListener_6196()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6196, onCmd6196);
    }

    static void onCmd6196(BaseEvent be)
    {
        SocketEvent sEvent = (SocketEvent)be;
        ByteArray data = sEvent.Data;
        int num = (int)data.ReadUnsignedInt();
        FastHelpManager.Instance.showUserItemHere(null, num);
    }
}
