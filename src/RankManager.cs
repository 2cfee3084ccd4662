/*
 * Bridges server rank list replies to the rest of the client. The singleton subscribes to the
 * proto message and re-sends each reply as a RankEvent through a static dispatcher that any code
 * can listen on.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class RankManager : SingletonInstance<RankManager> {
	/// <summary>
	/// Static, so every listener shares one dispatcher no matter which instance subscribed to the
	/// proto message.
	/// </summary>
	private static EventDispatcher _eventDispatcher = new EventDispatcher();
	public void AddCmdEventListener() {
		// Must be called before RequestRankInfo, or the reply will not be turned into a RankEvent.
		ProtoManager.AddMsgListener<stRetRankList_SC>(OnGetRankListInfo);
	}

	public void RemoveCmdEventListener() {
		ProtoManager.RemoveMsgListener<stRetRankList_SC>(OnGetRankListInfo);
	}
	
	private void OnGetRankListInfo(BaseEvent e) {
		ProtoEvent evt = e as ProtoEvent;
		stRetRankList_SC data = evt.GetData<stRetRankList_SC>();
		// Delivers the reply object as RankEvent.data; listeners cast it back to stRetRankList_SC.
		DispathcEvent(new RankEvent(RankEvent.RANK_MODEL, data));
	}
	
	public void RequestRankInfo(uint rankType) {
		ProtoMsg.stReqRankList_CS info = new ProtoMsg.stReqRankList_CS();
		info.rank_type = rankType;
		ProtoManager.Send(info);
	}
	
	public static bool HasEventListener(string type) {
		return _eventDispatcher.HasEventListener(type);
	}
	
	public static void AddEventListener(string type, System.Action<BaseEvent> listener) {
		_eventDispatcher.AddEventListener(type, listener);
	}
	
	public static void RemoveEventListener(string type, System.Action<BaseEvent> listener) {
		_eventDispatcher.RemoveEventListener(type, listener);
	}
	
	public static void DispathcEvent(BaseEvent evt) {
		_eventDispatcher.DispatchEvent(evt);
	}
}
