
/// <summary>
/// Passes each incoming chat message to ChatMessageManager unless its sender's UserID is on the
/// player's blacklist.
/// </summary>
public class CmdListener_6102
{
    public CmdListener_6102()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6102, onData);
    }

    static void  onData( BaseEvent e )
    {
        SocketEvent data =  (SocketEvent)e;
        Cmd_6102 cmd = new Cmd_6102( data.Data );
        if( !RelationManager.IsInBlackList( cmd.UserID ) )
        {
            ChatMessageManager.OnChatMessage( cmd );
        }
    }
}
