/*
 * Parses each actor error-code message into a Cmd_40006 and shows its GetError text in a simple
 * popup, passing 3 as the duration.
 */
using UnityEngine;

public class CmdListener_40006
{
    public CmdListener_40006()
    {
    }
	
    public static void Setup()
    {
        SocketManager.AddCmdListener((uint)CmdTypes.SC_ActorErrCode, onData);
	}
	
	static void onData(BaseEvent e)
    {
		SocketEvent se=(SocketEvent)e;

		Cmd_40006 data=new Cmd_40006(se.Data);

        PopGetItem.ShowSimplePop(data.GetError(), 3);
	}
}
