/*
 * Keeps the player's friend list, a most-recent-first list of chat partners and a per-user online
 * map, behind a lazily created singleton. The friend list stays null until a 40003 socket command
 * is handled. OnCmd_40003 then replaces and sorts the list, refreshes the relationship icons of
 * players from PlayerManager, copies each friend's online flag into the online map, and raises
 * GET_FRIEND_LIST through a static dispatcher. GetFriendList only sends command 40002, so callers
 * listen for GET_FRIEND_LIST to learn when the list has changed.
 */
using System;
using System.Collections.Generic;

public class RelationshipEvent : BaseEvent
{
    /// <summary>
    /// Event type raised after each accepted friend-list update.
    /// </summary>
    public static string GET_FRIEND_LIST = "getFriendList";
    public RelationshipEvent(string type) : base(type)
    {
    }
}

public class RelationshipManager
{
    private static RelationshipManager instance;

    private List<RelationInfo> friendList = null;
    private List<RelationInfo> recentList = null;
    private List<RelationInfo> paopaoList = null;
    /// <summary>
    /// Last known online flag per user ID, written from friend-list updates and by any caller of
    /// the public ChangeOnlineState.
    /// </summary>
    private Dictionary<ulong, bool> onlineDict = null;

    public RelationshipManager()
    {
        // Registered in the constructor, so the handler is in place as soon as Instance is first
        // read.
        SocketManager.AddCmdListener(40003, new Action<BaseEvent>(this.OnCmd_40003));
        recentList = new List<RelationInfo>();
        paopaoList = new List<RelationInfo>();
        onlineDict = new Dictionary<ulong, bool>();
    }

    public static RelationshipManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RelationshipManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Overwrites any earlier flag for uid; removing and then adding has the same effect as
    /// assigning through the indexer.
    /// </summary>
    public void ChangeOnlineState(ulong uid, bool online)
    {
        if (onlineDict.ContainsKey(uid))
        {
            onlineDict.Remove(uid);
        }
        onlineDict.Add(uid, online);
    }

    /// <summary>
    /// Users never passed to ChangeOnlineState count as offline.
    /// </summary>
    public bool IsOnline(ulong uid)
    {
        if (!onlineDict.ContainsKey(uid))
        {
            return false;
        }
        return onlineDict[uid];
    }

    /// <summary>
    /// Only sends command 40002; FriendList changes only when OnCmd_40003 handles a 40003 command.
    /// </summary>
    public void GetFriendList()
    {
        SocketManager.Send(40002u);
    }

    /// <summary>
    /// Null until the first accepted 40003 command, and after that the sorted list from the latest
    /// one.
    /// </summary>
    public List<RelationInfo> FriendList
    {
        get
        {
            return this.friendList;
        }
    }

    public List<RelationInfo> RecentList
    {
        get
        {
            return this.recentList;
        }
    }

    public List<RelationInfo> PaopaoList
    {
        get
        {
            return this.paopaoList;
        }
    }

    /// <summary>
    /// Moves the partner to the front of recentList, so [A, B, C] with a message from C gives [C,
    /// A, B]. For a listed user the existing object is kept and only a positive Level is copied
    /// onto it, so the passed info, marked online, is stored only for a new user.
    /// </summary>
    public void AddToRecent(RelationInfo info, string content)
    {
        PaopaoChatCountManager.Instance.Add(info.UserID, info.UserName, content);
        info.Online = true;
        bool isExist = false;
        RelationInfo infoExist = null;
        foreach (RelationInfo recentInfo in this.recentList)
        {
            if (recentInfo.UserID == info.UserID)
            {
                isExist = true;
                infoExist = recentInfo;
                if (info.Level > 0)
                {
                    recentInfo.Level = info.Level;
                }
                break;
            }
        }
        if (!isExist)
        {
            this.recentList.Insert(0, info);
        }
        else if (infoExist != null)
        {
            int index = this.recentList.IndexOf(infoExist);
            RelationInfo tmpInfo = this.recentList[index];
            this.recentList.RemoveAt(index);
            this.recentList.Insert(0, tmpInfo);
        }
    }

    public bool IsFriend(ulong ID)
    {
        if (this.friendList == null)
        {
            return false;
        }
        bool ret = false;
        foreach (RelationInfo info in this.friendList)
        {
            if (info.UserID == ID)
            {
                ret = true;
                break;
            }
        }
        return ret;
    }

    private void OnCmd_40003(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        Cmd_40003 cmd_40003 = new Cmd_40003(evt.Data);
        // Types other than 0, 1 and 2 leave every list and the online map untouched and raise no
        // event.
        if (cmd_40003.Type == 0 || cmd_40003.Type == 1 || cmd_40003.Type == 2)
        {
            this.friendList = cmd_40003.RelationList;
            // Sorting is in place, so friendList and cmd_40003.RelationList are the same sorted
            // object.
            this.friendList.Sort(new Comparison<RelationInfo>(this.SortFriend));
            // Must follow the assignment above, because UpdateFriendIcon decides through IsFriend,
            // which reads the friendList field.
            this.UpdateFriendIcon(cmd_40003.RelationList);
            for (int i = this.friendList.Count, t = 0; t < i; t++)
            {
                RelationInfo info = this.friendList[t];
                // Only users in the new list are written; users missing from it keep their earlier
                // flags.
                this.ChangeOnlineState(info.UserID, info.Online);
            }
            DispathcEvent(new RelationshipEvent(RelationshipEvent.GET_FRIEND_LIST));
        }
    }

    /// <summary>
    /// Gives each non-null player type 1 if they are a friend and resets type 1 to 0 otherwise,
    /// leaving other relationship types as they are. Each icon is refreshed even when its type did
    /// not change.
    /// </summary>
    private void UpdateFriendIcon(List<RelationInfo> list)
    {
        List<Role> roleList = PlayerManager.Instance.GetPlayerList();
        foreach (Role role in roleList)
        {
            if (role != null && role.Info != null)
            {
                if (this.IsFriend(role.Info.UserID))
                {
                    role.Info.RelationShipType = 1;
                }
                else
                {
                    // Clear the friend mark of a player who is no longer a friend
                    if (role.Info.RelationShipType == 1)
                    {
                        role.Info.RelationShipType = 0;
                    }
                }
                role.UpdateRelationShipIcon(role.Info.RelationShipType);
            }
        }
    }

    public RelationInfo GetFriendInfo(ulong id)
    {
        if (this.friendList == null)
        {
            return null;
        }
        RelationInfo ret = null;
        foreach (RelationInfo info in this.friendList)
        {
            if (info.UserID == id)
            {
                ret = info;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Puts online friends first, then higher Level, then lower UserID. Two online friends of
    /// levels 10 and 20 put the level-20 one first, and equal levels fall back to the smaller ID.
    /// Returns 0 only when flag, level and ID all match.
    /// </summary>
    private int SortFriend(RelationInfo info_1, RelationInfo info_2)
    {
        if (info_1.Online && !info_2.Online)
        {
            return -1;
        }
        if (!info_1.Online && info_2.Online)
        {
            return 1;
        }
        if (info_1.Level > info_2.Level)
        {
            return -1;
        }
        if (info_1.Level < info_2.Level)
        {
            return 1;
        }
        if (info_1.UserID < info_2.UserID)
        {
            return -1;
        }
        if (info_1.UserID > info_2.UserID)
        {
            return 1;
        }
        return 0;
    }

    //========================================= Event Dispatcher ==========================================
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    /// <summary>
    /// The dispatcher is static, so listeners can be added before Instance exists and are shared by
    /// every instance.
    /// </summary>
    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }
    
    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
