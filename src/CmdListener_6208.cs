
/// <summary>
/// Adds each fuben in a _6208 message that FubenManager does not yet hold to its list and marks it
/// as CurrentUnfinishedFuben. The last new fuben in the message therefore ends up current, and
/// already known fubens are skipped.
/// </summary>
public class CmdListener_6208
{
    public CmdListener_6208()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6208, onData);
    }

    static void  onData( BaseEvent e )
    {
        SocketEvent data = (SocketEvent) e;
        Cmd_6208	cmd = new Cmd_6208( data.Data );

        foreach(FubenInfo info in cmd.FubenList)
        {
            if( !FubenManager.Contains( info.ID ) )
            {
                FubenManager.GetList().Add( info );

                FubenManager.CurrentUnfinishedFuben = info.ID;
            }
        }
    }
}
