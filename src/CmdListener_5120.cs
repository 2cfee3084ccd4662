
/// <summary>
/// Shows each tip in a _5120 message on screen through FastHelpManager. Tips are skipped when the
/// actor exists and is below ItemManager.MIN_SHOW_LEVEL; with no actor yet, they still show.
/// </summary>
public class CmdListener_5120
{
    public CmdListener_5120()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._5120, onData);
    }

    static void  onData( BaseEvent e )
    {
        if (Global.ActorInfo != null && Global.ActorInfo.Level < ItemManager.MIN_SHOW_LEVEL)
        {
            return;
        }
        SocketEvent data = (SocketEvent) e;
        Cmd_5120	cmd = new Cmd_5120( data.Data );

        if( cmd.list.Count > 0 )
        {
            for( int k = 0; k < cmd.list.Count; k++ )
            {
                FastHelpManager.Instance.addTipOnScreen(cmd.list[k]);
            }
        }
    }
}
