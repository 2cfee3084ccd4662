
/// <summary>
/// Reads three bytes from a _6533 message into GangConvoyManager, in the order ConvoyResult,
/// TeamType, HavaAward. This read order must match the message layout.
/// </summary>
public class CmdListener_6533
{
    public CmdListener_6533()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6533, onData);
    }

    static void  onData( BaseEvent be )
    {
        var data = ((SocketEvent)be).Data;
        GangConvoyManager.Instance.ConvoyResult = data.ReadUnsignedByte();
        GangConvoyManager.Instance.TeamType = data.ReadUnsignedByte();
        GangConvoyManager.Instance.HavaAward = data.ReadUnsignedByte();
    }
}
