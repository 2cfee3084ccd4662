/*
 * Parses item and currency messages from a ByteArray. Item lists read a four-byte type, a
 * four-byte count and then that many ItemInfo records. Cmd_6155 reads six four-byte values in a
 * fixed order. Cmd_6166 reads two positions, six slot states and a JewelItemInfo. Cmd_6159 offers
 * the same GetError code table as Cmd_5006.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cmd_6151
{
    public uint type;
    public List<ItemInfo> itemList;

    public Cmd_6151(ByteArray data)
    {
        type = data.ReadUnsignedInt();
        // A count of 0 leaves itemList empty but non-null.
        uint size = data.ReadUnsignedInt();
        itemList = new List<ItemInfo>();
        for (uint i = 0; i < size; ++i)
        {
            ItemInfo item = new ItemInfo(data);
            itemList.Add(item);
        }
    }

}

public class Cmd_6154
{
    public uint type;
    public List<ItemInfo> itemList;

    public Cmd_6154(ByteArray data)
    {
        // Same layout as Cmd_6151.
        type = data.ReadUnsignedInt();
        uint size = data.ReadUnsignedInt();
        itemList = new List<ItemInfo>();
        for (uint i = 0; i < size; ++i)
        {
            ItemInfo item = new ItemInfo(data);
            itemList.Add(item);
        }
    }

}

public class Cmd_6155
{
    public uint Gold;
    public uint Diamand;
    public uint Power;
    public uint RechargeNum;
    public uint VipLevel;
    public uint LastGetPowerTime;

    public Cmd_6155(ByteArray data)
    {
        // Six four-byte values are read in this exact order; swapping any two reads would swap
        // their values.
        Gold = data.ReadUnsignedInt();
        Diamand = data.ReadUnsignedInt();
        Power = data.ReadUnsignedInt();
        RechargeNum = data.ReadUnsignedInt();
        VipLevel = data.ReadUnsignedInt();
        LastGetPowerTime = data.ReadUnsignedInt();
    }
}

public class Cmd_6159
{
    public uint Type;
    public uint Result;

    public Cmd_6159(ByteArray data)
    {
        // Both fields are two-byte values widened to uint.
        Type = data.ReadUnsignedShort();
        Result = data.ReadUnsignedShort();

    }

    public string GetError()
    {
        // Codes 1 to 10 repeat the texts of Cmd_5006, so a change to one table does not reach the
        // other.
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("参数错误！");
            case 2:
                return LanguageXml.GetLanguage("其他错误！");
            case 3:
                return LanguageXml.GetLanguage("碎片不足！");
            case 4:
                return LanguageXml.GetLanguage("材料不足！");
            case 5:
                return LanguageXml.GetLanguage("经验已满(英雄等级不可超过主角等级)！");
            case 6:
                return LanguageXml.GetLanguage("等级已达上限(最高100级)！");
            case 7:
                return LanguageXml.GetLanguage("星级已达上限(最高5星)！");
            case 8:
                return LanguageXml.GetLanguage("品质已达上限！");
            case 9:
                return LanguageXml.GetLanguage("等级不足！");
            case 10:
                return LanguageXml.GetLanguage("铜币不足！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_6166
{
    public UInt32 suitPos;
    public UInt32 equipPos;
    public List<UInt32> slotlist;
    public JewelItemInfo jewelItem;

    public Cmd_6166(ByteArray data)
    {
        suitPos = data.ReadUnsignedInt();
        equipPos = data.ReadUnsignedInt();
        // Capacity 6 matches the fixed six slot reads below; the JewelItemInfo follows them in the
        // stream.
        slotlist = new List<UInt32>(6);
        for (int i = 0; i < 6; i++)
        {
            UInt32 slotstate = data.ReadUnsignedInt();
            slotlist.Add(slotstate);
        }
        jewelItem = new JewelItemInfo(data);
    }
}
