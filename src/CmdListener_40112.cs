/*
 * Parses each private-session chat message into a Cmd_40112 and hands it to
 * ChatMessageManager.OnPrivateMessage.
 */
using UnityEngine;

public class CmdListener_40112
{
    public CmdListener_40112()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener((uint)CmdTypes.SC_SUBJECT_SESSION, onDate);
    }
     


    static void onDate(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;

        Cmd_40112 cmd_40112 = new Cmd_40112(se.Data);

        ChatMessageManager.OnPrivateMessage(cmd_40112);
    }
}
