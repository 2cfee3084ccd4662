/*
 * Parses messages about fuben progress, results and rewards from a ByteArray. Repeated records are
 * delegated to the FubenInfo, FubenChapterInfo, ItemSimpleInfo and FubenSaodangItemInfo
 * constructors, which consume their own bytes from the same buffer. Lists are length-prefixed: a
 * count comes first, then that many records, so each nested constructor must read exactly its
 * record's bytes for the next record to line up. Count widths differ by message: four bytes in
 * Cmd_6201, Cmd_6208 and Cmd_6209, and one byte in Cmd_6205 and Cmd_6207.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cmd_6201
{
    public List<FubenInfo> FubenList;

    public Cmd_6201(ByteArray data)
    {
        // The count is read before the list is built; a count of 0 yields an empty, non-null list.
        uint size = data.ReadUnsignedInt();
        FubenList = new List<FubenInfo>();
        for (uint i = 0; i < size; ++i)
        {
            FubenInfo info = new FubenInfo(data);
            FubenList.Add(info);
        }
    }
}

public class Cmd_6203
{
    public uint Result;
    public uint FubenID;

    public Cmd_6203(ByteArray data)
    {
        Result = data.ReadUnsignedByte();
        FubenID = data.ReadUnsignedInt();
    }
}

public class Cmd_6205
{
    public uint FubenID;
    public uint Star;
    public uint Exp;
    public uint ActorExp;
    public uint Coin;
    public bool isFirstPassJy;//是否首次触发奇遇

    public bool isBoxReward;
    public int boxNum;

    public int fubenCoins;

    public List<ItemSimpleInfo> BonusList;
    public Dictionary<uint, bool> heroLvFlag = new Dictionary<uint, bool>();

    public Cmd_6205(ByteArray data)
    {
        // With null data, heroLvFlag is still an empty dictionary from its initializer, but
        // BonusList stays null.
        if (data == null)
            return;

        FubenID = data.ReadUnsignedInt();
        Star = data.ReadUnsignedInt();
        Exp = data.ReadUnsignedInt();
        ActorExp = data.ReadUnsignedInt();
        Coin = data.ReadUnsignedInt();
        isFirstPassJy = data.ReadUnsignedByte() == 1;
        // This one-byte count belongs to the bonus items. Those items come after the fixed block
        // of four hero entries below, so the count is held until that block has been read.
        uint size = data.ReadUnsignedByte();

        BonusList = new List<ItemSimpleInfo>();
        // There are always exactly four hero entries. Each is a four-byte id followed by a flag
        // byte, where any nonzero value means true.
        for (int i = 0; i < 4; i++)
        {
            uint heroID = data.ReadUnsignedInt();
            bool lvFlag = data.ReadUnsignedByte() != 0;
            // A repeated hero id keeps its first flag. Its bytes are still consumed, so the items
            // after the block stay aligned.
            if (!heroLvFlag.ContainsKey(heroID))
                heroLvFlag.Add(heroID, lvFlag);
        }

        for (uint i = 0; i < size; ++i)
        {
            ItemSimpleInfo item = new ItemSimpleInfo(data);
            BonusList.Add(item);
        }
    }
}

public class Cmd_6207
{
    public uint FubenID;
    public uint Time;
    public uint Result;
    public uint Exp;
    public uint HeroExp;
    public uint Money;
    public List<FubenSaodangItemInfo> BonusList;

    public Cmd_6207(ByteArray data)
    {
        if (data == null)
            return;

        FubenID = data.ReadUnsignedInt();
        Time = data.ReadUnsignedInt();
        Exp = data.ReadUnsignedInt();
        HeroExp = data.ReadUnsignedInt();
        Money = data.ReadUnsignedInt();
        // Result comes after Money in the stream even though it is declared earlier. The item
        // count that follows is one byte, so at most 255 items.
        Result = data.ReadUnsignedByte();
        uint size = data.ReadUnsignedByte();

        BonusList = new List<FubenSaodangItemInfo>();
        for (uint i = 0; i < size; ++i)
        {
            BonusList.Add(new FubenSaodangItemInfo(data));
        }

    }
}

public class FubenSaodangItemInfo
{
    public int ID = 0;
    public int Count = 0;
    public int Index = 0;

    /// <summary>
    /// Optional data allows an empty record; when data is null, ID, Count and Index stay 0.
    /// </summary>
    public FubenSaodangItemInfo(ByteArray data = null)
    {
        if (data != null)
        {
            ID = (int)data.ReadUnsignedInt();
            Count = (int)data.ReadUnsignedInt();
            // Index is a single byte while ID and Count are four bytes each, so each record is
            // nine bytes.
            Index = (int)data.ReadUnsignedByte();
        }
    }
}

public class Cmd_6208
{
    public List<FubenInfo> FubenList;

    public Cmd_6208(ByteArray data)
    {
        // Uses the same layout as Cmd_6201: a four-byte count, then that many FubenInfo records.
        uint size = data.ReadUnsignedInt();
        FubenList = new List<FubenInfo>();
        for (uint i = 0; i < size; ++i)
        {
            FubenInfo info = new FubenInfo(data);
            FubenList.Add(info);
        }
    }

}

public class Cmd_6209
{
    public List<FubenChapterInfo> ChapterList;

    public Cmd_6209(ByteArray data)
    {
        uint size = data.ReadUnsignedInt();
        ChapterList = new List<FubenChapterInfo>();
        for (uint i = 0; i < size; ++i)
        {
            FubenChapterInfo info = new FubenChapterInfo(data);
            ChapterList.Add(info);
        }
    }
}

public class Cmd_6211
{
    public uint id;
    public uint index;
    public uint result;

    public Cmd_6211(ByteArray data)
    {
        id = data.ReadUnsignedInt();
        // index and result are single bytes following the four-byte id.
        index = data.ReadUnsignedByte();
        result = data.ReadUnsignedByte();
    }
}

public class Cmd_6213
{
    public FubenInfo info;
    public int result = 0;

    public Cmd_6213(ByteArray data)
    {
        // FubenInfo consumes its bytes first, so the trailing result byte can only be read after
        // it.
        info = new FubenInfo(data);
        result = (int)data.ReadUnsignedByte();
    }
}
