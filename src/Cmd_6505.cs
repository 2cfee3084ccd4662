/*
 * Parses donation status: four 4-byte counters, then a count and that many ItemSimpleInfo entries
 * read from the same buffer, all exposed through read-only properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6505 
{
    private uint usedCount;
    private uint maxCount;
    private uint curContribute;
    private uint costContribute;
    private List<ItemSimpleInfo> itemList;

    public Cmd_6505(ByteArray data)
    {
        usedCount = data.ReadUnsignedInt();
        maxCount = data.ReadUnsignedInt();
        curContribute = data.ReadUnsignedInt();
        costContribute = data.ReadUnsignedInt();

        itemList = new List<ItemSimpleInfo>();
        ItemSimpleInfo itemInfo;

        // Unlike the 1-byte counts in neighbouring messages, this length is a full 4-byte unsigned
        // integer.
        uint listLen = data.ReadUnsignedInt();
        for (int i = 0; i < listLen; ++i)
        {
            itemInfo = new ItemSimpleInfo(data);
            itemList.Add(itemInfo);
        }
    }

    public uint UsedCount
    {
        get { return usedCount; }
    }

    public uint MaxCount
    {
        get { return maxCount; }
    }

    public uint CurContribute
    {
        get { return curContribute; }
    }

    public uint CostContribute
    {
        get { return costContribute; }
    }

    /// <summary>
    /// Returns the internal list itself, so any change a caller makes is visible through this
    /// object.
    /// </summary>
    public List<ItemSimpleInfo> ItemList
    {
        get { return itemList; }
    }
}
