/*
 * Exchanges title data with the server and republishes it as TitleEvents on a static dispatcher.
 * Setup registers socket handlers for the list reply (6421) and the operate reply (6423), and
 * Clear removes them; TitlePanel calls these on show and hide. The list reply is merged with every
 * configured title into a sorted list that marks which titles the player owns. A successful
 * operate reply is forwarded as an operateResult event carrying the title id.
 */
using System.Collections.Generic;

public class TitleManager : SingletonInstance<TitleManager> {
    /// <summary>
    /// Static, so listeners stay registered across panel openings until they are removed
    /// explicitly.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();
    private List<TitleItemInfo> _titleInfoList;

    public TitleManager() {

    }

    public void Setup() {
        SocketManager.AddCmdListener(6421u, OnGetTitleListInfo);
        SocketManager.AddCmdListener(6423u, OnGetTitleOperateInfo);
    }

    public void Clear() {
        SocketManager.RemoveCmdListener(6421u, OnGetTitleListInfo);
        SocketManager.RemoveCmdListener(6423u, OnGetTitleOperateInfo);
    }

    private void OnGetTitleListInfo(BaseEvent e) {
        // Reply layout: a count, then that many unsigned ints holding the owned title ids.
        ByteArray byteArray = (e as SocketEvent).Data;
        int titleNum = (int)byteArray.ReadUnsignedInt();
        List<int> titleIdList = new List<int>();
        for (int i = 0; i < titleNum; i++) {
            titleIdList.Add((int)byteArray.ReadUnsignedInt());
        }

        // Rows come from the configuration keys, not from the reply, so every configured title
        // gets a row whether owned or not.
        _titleInfoList = new List<TitleItemInfo>();
        foreach (int titleId in SingletonInstance<ConfigManager>.Instance.titleConfDictionary.Keys) {
            TitleItemInfo info = new TitleItemInfo();
            info.titleId = titleId;
            if (titleIdList.Contains(titleId)) {
                info.IsHadGet = true;
                // index serves as a sort key: 1 for owned, -1 for not owned.
                info.index = 1;
            } else {
                info.IsHadGet = false;
                info.index = -1;
            }
            _titleInfoList.Add(info);
        }

        _titleInfoList.Sort(SortTitleItemInfo);
        DispathcEvent(new TitleEvent("TitleEvent_titleListInfo", _titleInfoList));
    }

    /// <summary>
    /// Sorts by index descending, so owned titles come first, then by quality descending. Ties on
    /// both keys return 1.
    /// </summary>
    private int SortTitleItemInfo(object obj_1, object obj_2) {
        TitleItemInfo info1 = (TitleItemInfo)obj_1;
        TitleItemInfo info2 = (TitleItemInfo)obj_2;

        if (info1.index > info2.index) {
            return -1;
        } else if (info1.index < info2.index) {
            return 1;
        }

        if (info1.titleConf.quality > info2.titleConf.quality) {
            return -1;
        }

        return 1;
    }

    private void OnGetTitleOperateInfo(BaseEvent e) {
        // Reply layout: the title id as an unsigned int, then a result byte. Only result 0
        // produces an event; other results are dropped without notice.
        ByteArray byteArray = (e as SocketEvent).Data;
        int titleId = (int)byteArray.ReadUnsignedInt();
        int result = (int)byteArray.ReadUnsignedByte();
        if (result == 0) {
            DispathcEvent(new TitleEvent("TitleEvent_operateResult", titleId));
        }
    }

    public void RequestOperateTitle(int titleId) {
        // Sends the id under command 6422; TitlePanel passes 0 to hide the shown title.
        SocketManager.Send(6422u, titleId);
    }

    public void RequestTitleListInfo() {
        SocketManager.Send(6420u);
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
