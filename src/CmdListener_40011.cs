/*
 * Confirms a sent friend request with a popup of duration 1.5; the message payload is never read.
 */
using UnityEngine;

public class CmdListener_40011{
	public CmdListener_40011() {
	}
	
	public static void Setup () {
        SocketManager.AddCmdListener((uint)CmdTypes.SC_FRIEND_REQ, onDate);
	}
	
	static void onDate(BaseEvent e)
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("好友申请已发送！"), 1.5f);
	}
}
