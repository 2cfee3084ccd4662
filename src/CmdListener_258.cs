/*
 * On each server-time message, parses a Cmd_258 and passes its ServerTime, converted to uint, to
 * TimeManager.SetTime.
 */
using UnityEngine;

public class CmdListener_258
{
    public CmdListener_258()
    {
    }
	
    public static void Setup()
    {
        SocketManager.AddCmdListener((uint)CmdTypes.SC_ServerTime, onData);
	}
	
	static void onData(BaseEvent evt)
    {
		SocketEvent e=(SocketEvent)evt;

		Cmd_258 data=new Cmd_258(e.Data);
        TimeManager.SetTime(System.Convert.ToUInt32(data.ServerTime));
	}
}
