using System;
using System.Collections.Generic;

/// <summary>
/// The player's bag, one list per source (ItemEnum: bag items, hero pieces, equipment pieces),
/// each keyed by the item's server id (hero pieces by their item id). UpdateList asks the server
/// for one list (6150 with the type); the whole list comes back in 6151 and ITEM_UPDATE is
/// dispatched. Changes come in 6154 (CmdListener_6154 → OnItemChange): each record is an item's
/// new state, a count of 0 removes it; ITEM_CHANGE and ITEM_CHANGE_TO_HELP are dispatched after it.
/// </summary>
public class ItemManager
{
    /// <summary>
    /// Below this player level the server's item tips (5120) are not shown.
    /// </summary>
    public const uint MIN_SHOW_LEVEL = 10;

    static private EventDispatcher _eventDispatcher = new EventDispatcher();

    static private Dictionary<ItemEnum, Dictionary<int, ItemInfo>> itemDictMap = new Dictionary<ItemEnum, Dictionary<int, ItemInfo>>();

    static private bool hasListen = false;

    static public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    static public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    static public void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    static private void Listen()
    {
        if (!hasListen)
        {
            hasListen = true;
            SocketManager.AddCmdListener(6151u, OnCmd_6151);
        }
    }

    /// <summary>
    /// Asks the server for the whole list of one type; ITEM_UPDATE follows when it arrives.
    /// </summary>
    static public void UpdateList(ItemEnum type)
    {
        Listen();
        SocketManager.Send(6150u, (uint)type);
    }

    static private void OnCmd_6151(BaseEvent e)
    {
        Cmd_6151 cmd = new Cmd_6151(((SocketEvent)e).Data);
        ItemEnum type = (ItemEnum)cmd.type;
        Dictionary<int, ItemInfo> dict = GetItemDict(type);
        dict.Clear();
        foreach (ItemInfo info in cmd.itemList)
        {
            if (info.Count > 0)
            {
                dict[Key(type, info)] = info;
            }
        }
        DispathcEvent(new ItemEvent(ItemEvent.ITEM_UPDATE, type, cmd.itemList));
    }

    /// <summary>
    /// A change of some items (6154): each record replaces the item of its key, a count of 0
    /// removes it.
    /// </summary>
    static public void OnItemChange(Cmd_6154 cmd)
    {
        ItemEnum type = (ItemEnum)cmd.type;
        Dictionary<int, ItemInfo> dict = GetItemDict(type);
        foreach (ItemInfo info in cmd.itemList)
        {
            if (info.Count <= 0)
            {
                dict.Remove(Key(type, info));
            }
            else
            {
                dict[Key(type, info)] = info;
            }
        }
        DispathcEvent(new ItemEvent(ItemEvent.ITEM_CHANGE, type, cmd.itemList));
        DispathcEvent(new ItemEvent(ItemEvent.ITEM_CHANGE_TO_HELP, type, cmd.itemList));
    }

    /// <summary>
    /// A bag's stacks are told apart by server id; a hero's pieces are one stack, looked up by the
    /// hero's chip item id (HeroHandbookPanel).
    /// </summary>
    static private int Key(ItemEnum type, ItemInfo info)
    {
        return type == ItemEnum.HERO_PART ? info.ID : info.ServerID;
    }

    /// <summary>
    /// The items of one type by key (empty, never null, before the server sent any).
    /// </summary>
    static public Dictionary<int, ItemInfo> GetItemDict(ItemEnum type)
    {
        Dictionary<int, ItemInfo> dict;
        if (!itemDictMap.TryGetValue(type, out dict))
        {
            dict = new Dictionary<int, ItemInfo>();
            itemDictMap.Add(type, dict);
        }
        return dict;
    }

    /// <summary>
    /// How many of an item (by its item table id) the player holds, over all stacks and types.
    /// </summary>
    static public int GetItemCnt(int id)
    {
        int count = 0;
        foreach (Dictionary<int, ItemInfo> dict in itemDictMap.Values)
        {
            foreach (ItemInfo info in dict.Values)
            {
                if (info.ID == id)
                {
                    count += info.Count;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// The first held stack of an item (by its item table id), or null.
    /// </summary>
    static public ItemInfo GetItemInfo(int id)
    {
        foreach (Dictionary<int, ItemInfo> dict in itemDictMap.Values)
        {
            foreach (ItemInfo info in dict.Values)
            {
                if (info.ID == id)
                {
                    return info;
                }
            }
        }
        return null;
    }

    static public bool Contains(int id, int count)
    {
        return GetItemCnt(id) >= count;
    }

    /// <summary>
    /// Whether the bag holds any item whose item table Type is itemType.
    /// </summary>
    static public bool IsHaveItemFormType(int itemType)
    {
        foreach (ItemInfo info in GetItemDict(ItemEnum.BAG).Values)
        {
            if (info.Count > 0 && info.Conf != null && info.Conf.Type == itemType)
            {
                return true;
            }
        }
        return false;
    }

    static public ItemConf GetItemConf(int id)
    {
        return SingletonInstance<ConfigManager>.Instance.getItemByID(id);
    }

    /// <summary>
    /// Uses count of the stack serverID (6153); the new count comes back in 6154.
    /// </summary>
    static public void UseItem(ItemEnum type, int serverID, uint count)
    {
        SocketManager.Send(6153u, (int)type, serverID, (int)count);
    }

    static public void UseItem(ItemEnum type, int serverID, int count)
    {
        UseItem(type, serverID, (uint)count);
    }

    /// <summary>
    /// A gem by its server id, from the gem list the equipment screens keep (EquipManager).
    /// </summary>
    static public JewelItemInfo getJewelInfoByServerID(int serverID)
    {
        Dictionary<int, JewelItemInfo> jewelDict = EquipManager.JewelDict;
        JewelItemInfo info;
        if (jewelDict != null && jewelDict.TryGetValue(serverID, out info))
        {
            return info;
        }
        return null;
    }

    static public void Clear()
    {
        itemDictMap.Clear();
    }
}
