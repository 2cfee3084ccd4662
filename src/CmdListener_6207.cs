/*
 * Subtracts the Time value of a _6207 message from the PassTime of the matching known fuben.
 * Unknown fuben IDs are ignored.
 */
using System;

public class CmdListener_6207
{
    public CmdListener_6207()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6207, onData);
    }

    static void  onData( BaseEvent e )
    {
        SocketEvent data = (SocketEvent) e;
        Cmd_6207	cmd = new Cmd_6207( data.Data );
        if( FubenManager.Contains( Convert.ToInt32( cmd.FubenID ) ) )
        {
            FubenInfo fuben = FubenManager.GetInfo( Convert.ToInt32( cmd.FubenID ) );
            fuben.PassTime -= (int)cmd.Time;
        }
    }
}
