using System;

/// <summary>
/// One item the player holds (or a reward entry built from config). On the wire a record is the
/// server's instance id, the item type id, the count and the expiry time, each 32 bits;
/// EquipItemInfo and JewelItemInfo read their own fields right after these.
/// </summary>
public class ItemInfo
{
    public int ServerID;
    public int ID;
    public int Count;
    public uint ExpiredTime;

    private ItemConf conf;

    public ItemInfo(ByteArray data = null)
    {
        if (data != null)
        {
            ServerID = (int)data.ReadUnsignedInt();
            ID = (int)data.ReadUnsignedInt();
            Count = (int)data.ReadUnsignedInt();
            ExpiredTime = data.ReadUnsignedInt();
        }
    }

    /// <summary>
    /// An item of the given type and count, as shown in reward lists.
    /// </summary>
    public ItemInfo(int id, int count)
    {
        ID = id;
        Count = count;
    }

    /// <summary>
    /// The item's row of the item table. Unless set explicitly it is looked up by ID (null while
    /// the table has no such row).
    /// </summary>
    public ItemConf Conf
    {
        get
        {
            if ((conf == null || conf.ID != ID) && SingletonInstance<ConfigManager>.Instance.itemConfMap != null)
            {
                conf = SingletonInstance<ConfigManager>.Instance.getItemByID(ID);
            }
            return conf;
        }
        set { conf = value; }
    }
}
