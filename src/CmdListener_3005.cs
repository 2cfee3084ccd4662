/*
 * Applies an actor-attribute update to Global.ActorInfo, then refreshes the toolbar VIP display
 * and broadcasts a hero "update" event.
 */
using UnityEngine;

public class CmdListener_3005 {
	public CmdListener_3005() {
	}

	public static void Setup() {
		SocketManager.AddCmdListener((uint)CmdTypes.SC_UpdActorAttr, onData);
	}

	static void onData(BaseEvent e)
    {
        // Without actor info the message is dropped unread and no UI refresh happens.
        if (Global.ActorInfo != null)
        {
            SocketEvent se = (SocketEvent)e;
            Global.ActorInfo.Read(se.Data);

            Toolbar.Instance.UpdateVip();
            HeroManager.DispathcEvent(new HeroEvent("update", null));
        }

	}
}
