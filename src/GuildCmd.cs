/*
 * Parses replies and state messages for guild operations from a ByteArray. Most reply types read a
 * one-byte code and offer GetError, which maps known codes to localized text through
 * LanguageXml.GetLanguage and returns an empty string otherwise. An empty string is therefore the
 * no-message case. Cmd_40617 differs: it builds part of its message while parsing and treats code
 * 0 as the failure. List messages read a four-byte count and delegate each record to
 * GuildDonateInfo or GuildApplyInfo, which consume their own bytes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cmd_40615
{
    public UInt64 UserID;
    public int Result = 0;

    public Cmd_40615(ByteArray data)
    {
        // The eight-byte user id comes before the result byte.
        UserID = data.ReadUnsignedLong();
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("你不是掌门！");
            case 2:
                return LanguageXml.GetLanguage("对方跟你不在同一个门派！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40617
{
    public UInt64 UserID;
    public int Job = 0;
    public int Result = 0;
    private string tip;

    public Cmd_40617(ByteArray data)
    {
        UserID = data.ReadUnsignedLong();
        // Job is read before Result, and the tip prefix is chosen from it right away. Job 2 and
        // Job 1 each get a role name; any other value leaves tip empty.
        Job = (int)data.ReadUnsignedByte();
        tip = string.Empty;
        if (Job == 2)
        {
            tip = LanguageXml.GetLanguage("门派长老");
        }
        else if (Job == 1)
        {
            tip = LanguageXml.GetLanguage("门派精英");
        }

        // The suffix is added only when a role name was chosen. An unknown Job therefore yields
        // just the generic failure text in GetError.
        if (tip != string.Empty)
        {
            tip += LanguageXml.GetLanguage("人数已满，");
        }
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Result)
        {
            // Unlike the other replies here, 0 is the failure code. For Job 2 and Result 0, the
            // message is the role name, the suffix and the failure text joined in that order. Any
            // nonzero Result gives empty text.
            case 0:
                return tip + LanguageXml.GetLanguage("操作失败！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40619
{
    public int Result = 0;

    public Cmd_40619(ByteArray data)
    {
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("你不是掌门！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40621
{
    public int Result = 0;

    public Cmd_40621(ByteArray data)
    {
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("货币不足！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40623
{
    public int Result = 0;

    public Cmd_40623(ByteArray data)
    {
        Result = (int)data.ReadUnsignedByte();
    }

    /// <summary>
    /// Codes 1 to 3 here use the same texts as Cmd_40641.
    /// </summary>
    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("门派等级不足！");
            case 2:
                return LanguageXml.GetLanguage("门派资金不足！");
            case 3:
                return LanguageXml.GetLanguage("无法继续升级！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40625
{
    public int Result = 0;

    public Cmd_40625(ByteArray data)
    {
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        // Codes 1 to 4 each name a different precondition; 0 and unknown codes give empty text.
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("门派转盘等级不足！");
            case 2:
                return LanguageXml.GetLanguage("门派技能等级不足！");
            case 3:
                return LanguageXml.GetLanguage("门派资金不足！");
            case 4:
                return LanguageXml.GetLanguage("只有长老或掌门可以升级！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40627
{
    /// <summary>
    /// count keeps the value read from the stream, and DonateList.Count equals it after the loop.
    /// </summary>
    public uint count;
    public List<GuildDonateInfo> DonateList = new List<GuildDonateInfo>();

    public Cmd_40627(ByteArray data)
    {
        count = data.ReadUnsignedInt();
        for(uint i=0;i<count;i++)
        {
            GuildDonateInfo info = new GuildDonateInfo(data);
            DonateList.Add(info);
        }
        // The list is sorted once, after all records are read, so its order can differ from the
        // stream order.
        DonateList.Sort(SortList);
    }

    /// <summary>
    /// Compares by subtraction: a positive result puts info1 after info2, which gives descending
    /// order. For histories 50 and 80 it returns 30, so the entry with 80 comes first.
    /// </summary>
    private int SortList(GuildDonateInfo info1, GuildDonateInfo info2)
    {
        return info2.ContributeHistroy - info1.ContributeHistroy;
    }
}

public class Cmd_40631
{
    public List<GuildApplyInfo> ApplyList = new List<GuildApplyInfo>();

    public Cmd_40631(ByteArray data)
    {
        // A count of 0 leaves ApplyList empty; it is never null because of its initializer.
        uint size = data.ReadUnsignedInt();
        for (uint i = 0; i < size ; ++i)
        {
            GuildApplyInfo info = new GuildApplyInfo(data);
            ApplyList.Add(info);
        }
    }
}

public class Cmd_40632
{
    public UInt64 UserID;
    public int Flag = 0;

    public Cmd_40632(ByteArray data)
    {
        UserID = data.ReadUnsignedLong();
        Flag = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        // Only Flag 1 maps to text; 0 and any other value give an empty string.
        switch(Flag)
        {
            case 1:
                return LanguageXml.GetLanguage("处理失败！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40634
{
    public UInt64 UserID;
    public int Flag = 0;

    public Cmd_40634(ByteArray data)
    {
        UserID = data.ReadUnsignedLong();
        Flag = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Flag)
        {
            case 1:
                return LanguageXml.GetLanguage("处理失败！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40636
{
    public string Post;
    public int Level = 0;
    public string CaptainName;
    public int Money = 0;
    public int Member = 0;
    public int MaxMember = 0;
    public uint menZhunOffLineTime;
    public bool isAccuse;
    public uint totalActivity;//总活力
    public uint threeDayActivity;//协助杀怪活力//
    public UInt64 qqNumber;

    public Cmd_40636(ByteArray data)
    {
        // Two strings have fixed lengths: the post text with 151 and the leader name with 33. The
        // other fields are four bytes each, except isAccuse, a byte where any nonzero value means
        // true, and qqNumber, which is eight bytes.
        Post = data.ReadUTFBytes(151);
        Level = (int)data.ReadUnsignedInt();
        CaptainName = data.ReadUTFBytes(33);
        Money = (int)data.ReadUnsignedInt();
        Member = (int)data.ReadUnsignedInt();
        MaxMember = (int)data.ReadUnsignedInt();
        menZhunOffLineTime = data.ReadUnsignedInt();
        isAccuse = data.ReadUnsignedByte() == 0 ? false : true;
        totalActivity = data.ReadUnsignedInt();
        threeDayActivity = data.ReadUnsignedInt();
        qqNumber = data.ReadUnsignedLong();
    }
}

public class Cmd_40638
{
    public int MyContribute = 0;
    public int GuildMoney = 0;
    public uint goldDonatCount;
    public uint goldMaxCount;
    public uint ybDonatCount;
    public uint ybMaxCount;

    public Cmd_40638(ByteArray data)
    {
        // Two four-byte totals come first, then four two-byte counters widened to uint.
        MyContribute = (int)data.ReadUnsignedInt();
        GuildMoney = (int)data.ReadUnsignedInt();
        goldDonatCount = data.ReadUnsignedShort();
        goldMaxCount = data.ReadUnsignedShort();
        ybDonatCount = data.ReadUnsignedShort();
        ybMaxCount = data.ReadUnsignedShort();
    }
}

public class Cmd_40639
{
    public int GuildLevel = 0;
    public int TurntableLevel = 0;
    public int SkillLevel = 0;
    public Cmd_40639(ByteArray data)
    {
        // Three four-byte levels are read in this fixed order.
        GuildLevel = (int)data.ReadUnsignedInt();
        TurntableLevel = (int)data.ReadUnsignedInt();
        SkillLevel = (int)data.ReadUnsignedInt();
    }
}

public class Cmd_40641
{
    public int Result = 0;

    public Cmd_40641(ByteArray data)
    {
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("门派等级不足！");
            case 2:
                return LanguageXml.GetLanguage("门派资金不足！");
            case 3:
                return LanguageXml.GetLanguage("无法继续升级！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40642
{
    public bool IsLock;
    public Cmd_40642(ByteArray data)
    {
        // Any nonzero byte means locked.
        IsLock = data.ReadUnsignedByte() == 0 ? false : true;
    }
}

public class Cmd_40673
{
    public int result;

    public Cmd_40673(ByteArray data)
    {
        result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        // Only codes 1 and 2 produce text.
        switch (result)
        {
            case 1:
                return LanguageXml.GetLanguage("对方不在线！");
            case 2:
                return LanguageXml.GetLanguage("对方目前不能进行切磋！");
            default:
                return string.Empty;
        }
    }
}

public class Cmd_40674
{
    public string userName;
    public int level;
    public int remainTime;

    public Cmd_40674(ByteArray data)
    {
        userName = data.ReadUTFBytes(33);
        level = (int)data.ReadUnsignedInt();
        // remainTime is not read from the stream; every instance starts with 60.
        remainTime = 60;
    }
}

public class Cmd_40675
{
    public int result;

    public Cmd_40675(ByteArray data)
    {
        // This message carries only a result byte and has no GetError.
        result = (int)data.ReadUnsignedByte();
    }
}
