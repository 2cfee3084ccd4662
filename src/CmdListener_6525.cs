
/// <summary>
/// Stores the byte from a _6525 message as GangConvoyManager's WrestResult.
/// </summary>
public class CmdListener_6525
{
    public CmdListener_6525()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6525, onData);
    }

    static void onData(BaseEvent be)
    {
        GangConvoyManager.Instance.WrestResult = ((SocketEvent)be).Data.ReadUnsignedByte();
    }
}
