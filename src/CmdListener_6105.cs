
/// <summary>
/// Routes a server notice by MsgType. Type 1 goes to the system message panel and 2 to a simple
/// popup. Type 0 goes to the scrolling banner and also to chat channel 1. Types 3, 4 and 5 go into
/// chat channels 8, 4 and 1. Other types are ignored.
/// </summary>
public class CmdListener_6105
{
    public CmdListener_6105()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6105, OnData);
    }

    static void OnData( BaseEvent be )
    {
        SocketEvent data = (SocketEvent) be;
        Cmd_6105 cmd = new Cmd_6105( data.Data );
        
        switch( cmd.MsgType )
        {
            case 1:
                SystemMsgPanel.Instance.Show( cmd.Msg );
            break;
            case 0:
            {
                ScrollMsgPanel.Instance.Show( cmd.Msg );
                // A Cmd_6102 built from null data is filled in by hand, so the notice text travels
                // the same chat path as player messages.
                var msg = new Cmd_6102( null );
                msg.Channel = 1;
                msg.Content = cmd.Msg;
                ChatMessageManager.OnChatMessage( msg );
                break;
            }
		case 3:
			{
				var msg = new Cmd_6102( null );
				msg.Channel = 8;
				msg.Content = cmd.Msg;
				ChatMessageManager.OnChatMessage( msg );
				break;
			}
            case 2u:
                PopGetItem.ShowSimplePop(cmd.Msg, 3);
                break;
            case 4:
                var msgW = new Cmd_6102(null);
                msgW.Channel = 4;
                msgW.Content = cmd.Msg;
                ChatMessageManager.OnChatMessage(msgW);
                break;
            case 5:
                var msgL = new Cmd_6102(null);
                msgL.Channel = 1;
                msgL.Content = cmd.Msg;
                ChatMessageManager.OnChatMessage(msgL);
                break;
        }
    }
}
