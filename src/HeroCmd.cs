/*
 * Parses hero-related messages from a ByteArray: hero lists, reply codes with GetError tables,
 * lineup layouts, and per-hero attribute and engrave data. Several layouts have a fixed size, with
 * loops of exactly 3, 4, 5 or 9 reads, so their byte length does not depend on any count in the
 * stream. Others read a count first and delegate each record to HeroInfo or HeroEngraveInfo.
 * Cmd_5061 and Cmd_5063 break the constructor pattern: they are built empty and filled later by
 * ReadData, which must run before their properties hold anything but defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cmd_5002
{
    public int reinforcementSkillID;
    public List<HeroInfo> heroList;

    public Cmd_5002(ByteArray data)
    {
        // The skill id comes before the hero count; each HeroInfo then consumes its own bytes.
        reinforcementSkillID = (int)data.ReadUnsignedInt();
        uint Size = data.ReadUnsignedInt();
        heroList = new List<HeroInfo>();
        for (uint i = 0; i < Size; ++i)
        {
            HeroInfo hero = new HeroInfo(data);
            heroList.Add(hero);
        }
    }
}

public class Cmd_5004
{
    public List<HeroInfo> heroList;

    public Cmd_5004(ByteArray data)
    {
        // Same layout as Cmd_5002, without the leading skill id.
        uint Size = data.ReadUnsignedInt();
        heroList = new List<HeroInfo>();
        for (uint i = 0; i < Size; ++i)
        {
            HeroInfo hero = new HeroInfo(data);
            heroList.Add(hero);
        }
    }
}

public class Cmd_5006
{
    public uint Type;
    public uint Result;

    public Cmd_5006(ByteArray data)
    {
        // Both fields are two-byte values widened to uint.
        Type = data.ReadUnsignedShort();
        Result = data.ReadUnsignedShort();
    }

    //Result(0表示成功 1参数错误 2其他错误 3碎片不足 4材料不足 5经验已满(英雄等级不可超过主角等级) 6等级已达上限(最高100级) 7星级已达上限(最高5星) 8品质已达上限)
    public string GetError()
    {
        // Covers codes 1 to 10, two more than the list above; 0 and unknown codes give empty text.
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

public class Cmd_5010
{
    public uint Type;
    public HeroInfo Info;

    public Cmd_5010(ByteArray data)
    {
        Type = data.ReadUnsignedShort();
        // HeroInfo reads from the same buffer directly after Type.
        Info = new HeroInfo(data);
    }
}

public class Cmd_5012
{
    public uint Index;
    public List<uint> ReinforcementList;
    public List<List<UInt64>> HeroList;

    public Cmd_5012(ByteArray data)
    {
        // After Index the size is fixed: 3 four-byte values, then 3 groups of 9 eight-byte ids,
        // for 12 + 216 = 228 bytes.
        Index = data.ReadUnsignedShort();

        ReinforcementList = new List<uint>();
        HeroList = new List<List<ulong>>();

        for(int i=0;i<3;++i)
        {
            ReinforcementList.Add(data.ReadUnsignedInt());
        }

        // HeroList[i] holds group i, filled in stream order, so HeroList[1][0] is the tenth id
        // read.
        for (int i = 0; i < 3; ++i)
        {
            List<UInt64> heroList = new List<UInt64>();
            HeroList.Add(heroList);

            for (int j = 0; j < 9; ++j)
            {
                heroList.Add(data.ReadUnsignedLong());
            }
        }
    }

}

public class Cmd_5013
{
    public uint Type;
    public uint FromPos;
    public UInt64 FromID;
    public uint ToPos;
    public UInt64 ToID;
    public int scrOrder;
    public int desOrder;
    public List<UInt64> orderList;

    public Cmd_5013(ByteArray data)
    {
        Type = data.ReadUnsignedShort();
        FromPos = data.ReadUnsignedShort();
        FromID = data.ReadUnsignedLong();
        ToPos = data.ReadUnsignedShort();
        ToID = data.ReadUnsignedLong();
        // Both order fields are single bytes; the ids for orderList follow them.
        scrOrder = (int)data.ReadUnsignedByte();
        desOrder = (int) data.ReadUnsignedByte();

        orderList = new List<UInt64>();
        // orderList always gets exactly four ids, whatever positions were read above.
        for(int i=0; i< 4; ++i)
        {
            orderList.Add(data.ReadUnsignedLong());
        }


    }
}

public class Cmd_5015
{
    public uint Type;
    public uint Result;

    public Cmd_5015(ByteArray data)
    {
        Type = data.ReadUnsignedShort();
        Result = data.ReadUnsignedShort();
    }

    public string GetError()
    {
        // Only codes 1 to 6 produce text.
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("参数错误！");
            case 2:
                return LanguageXml.GetLanguage("主角不可下阵！");
            case 3:
                return LanguageXml.GetLanguage("系统错误！");
            case 4:
                return LanguageXml.GetLanguage("上阵英雄数量已满！");
            case 5:
                return LanguageXml.GetLanguage("英雄不可重复上阵！");
            case 6:
                return LanguageXml.GetLanguage("血量0不可上阵！");

            default:
                return string.Empty;
        }
    }
}

public class Cmd_5022
{
    public uint Result;
    public uint Row;
    public uint SkillID;

    public Cmd_5022(ByteArray data)
    {
        Result = data.ReadUnsignedShort();
        Row = data.ReadUnsignedShort();
        SkillID = data.ReadUnsignedInt();
    }
}

public class Cmd_5026
{
    public UInt64 Point;
    public Dictionary<UInt64, List<int>> HeroDict;

	public Cmd_5026(ByteArray data)
	{
        Point = data.ReadUnsignedLong();

        // Each hero record is an eight-byte id followed by exactly five two-byte attribute values,
        // stored in stream order.
        uint heroCount = data.ReadUnsignedInt();
        HeroDict = new Dictionary<ulong, List<int>>();
        for (uint i = 0; i < heroCount; ++i)
        {
            UInt64 heroID = data.ReadUnsignedLong();
            List<int> attrList = new List<int>();
            for (uint j = 0; j < 5; ++j)
            {
                attrList.Add((int) data.ReadUnsignedShort());
            }
            // Dictionary.Add throws ArgumentException if a hero id repeats in the stream.
            HeroDict.Add(heroID, attrList);
        }
	}
}

public class Cmd_5027
{
     public UInt64 ID;
     public int AttributeType;
     public int AttributeLevel;
     public UInt64 Point;
     public int Result;

     public Cmd_5027(ByteArray data)
	{
        ID = data.ReadUnsignedLong();
        AttributeType = (int)data.ReadUnsignedShort();
        // One byte between AttributeType and AttributeLevel is read and dropped. Removing this
        // read would shift AttributeLevel, Point and Result.
        data.ReadUnsignedByte();
        AttributeLevel = (int)data.ReadUnsignedInt();
        Point = data.ReadUnsignedLong();
        Result = (int)data.ReadUnsignedShort();		
	}

     public string GetError()
     {
         switch (Result)
         {
             case 1:
                 return LanguageXml.GetLanguage("参数错误！");
             case 2:
                 return LanguageXml.GetLanguage("英雄等级不足！");
             case 3:
                 return LanguageXml.GetLanguage("修炼点不足！");
             case 4:
                 return LanguageXml.GetLanguage("材料不足！");
             case 5:
                 return LanguageXml.GetLanguage("修炼等级已达上限！");
             default:
                 return string.Empty;
         }
     }

}

public class Cmd_5052
{
    public Dictionary<UInt64, List<HeroEngraveInfo>> engraveDict;

    public Cmd_5052(ByteArray data)
	{
        uint heroNum = data.ReadUnsignedInt();
        engraveDict = new Dictionary<ulong, List<HeroEngraveInfo>>();
        for (uint i = 0; i < heroNum; ++i)
        {
            UInt64 heroID = data.ReadUnsignedLong();
            List<HeroEngraveInfo> engraveList = new List<HeroEngraveInfo>();
            // Each hero gets exactly four HeroEngraveInfo records, and each must consume precisely
            // its own bytes.
            for (uint j = 0; j < 4; ++j)
            {
                engraveList.Add(new HeroEngraveInfo(data));
            }
            // As in Cmd_5026, a repeated hero id makes Add throw.
            engraveDict.Add(heroID, engraveList);
        }
	}
}

public class Cmd_5054
{
     public int Result;
     public UInt64 ID;
     public int Index;
     public int Level;
     public int Exp;

     public Cmd_5054(ByteArray data)
	{
        // Here Result leads the message as a two-byte value, unlike Cmd_5027, where the code comes
        // last.
        Result = (int)data.ReadUnsignedShort();
        ID = data.ReadUnsignedLong();
        Index = (int)data.ReadUnsignedShort();
        Level = (int)data.ReadUnsignedShort();
        Exp = (int)data.ReadUnsignedInt();
		
	}
     public string GetError()
     {
         switch (Result)
         {
             case 1:
                 return LanguageXml.GetLanguage("参数错误！");
             case 2:
                 return LanguageXml.GetLanguage("材料不足！");
             case 3:
                 return LanguageXml.GetLanguage("槽位等级已达上限！");
             case 4:
                 return LanguageXml.GetLanguage("铭刻等级已达上限！");
             case 5:
                 return LanguageXml.GetLanguage("槽位未解锁！");
             case 6:
                 return LanguageXml.GetLanguage("服务器内部错误！");

             default:
                 return string.Empty;
         }
     }

}

public class Cmd_5061
{
    private UInt64 heroId;
    private bool isNew;

    /// <summary>
    /// Creates an empty instance; heroId is 0 and isNew is false until ReadData runs.
    /// </summary>
    public Cmd_5061()
    {
    }

    public void ReadData(ByteArray data)
    {
        heroId = data.ReadUnsignedLong();
        // This message reads its flag with ReadBoolean, while Cmd_5063 reads a byte and compares
        // it with 1.
        isNew = data.ReadBoolean();
    }

    public UInt64 HeroId
    {
        get { return heroId; }
    }

    public bool IsNew
    {
        get { return isNew; }
        // IsNew can be changed after parsing; HeroId cannot.
        set { isNew = value;  }
    }
}

public class Cmd_5063
{
    private uint changeType;
    private int heroId;
    private uint cdTime;
    private bool isHide;

    public Cmd_5063()
    {
    }

    public void ReadData(ByteArray data)
    {
        changeType = data.ReadUnsignedByte();
        heroId = (int)data.ReadUnsignedInt();
        cdTime = data.ReadUnsignedInt();
        // Only a byte equal to 1 sets isHide; any other value, including 2, leaves it false.
        isHide = data.ReadUnsignedByte() == 1;
    }

    public uint ChangeType
    {
        get { return changeType; }
    }

    public int HeroId
    {
        get { return heroId; }
        set { heroId = value; }
    }

    public uint CdTime
    {
        get { return cdTime; }
    }

    public bool IsHide
    {
        get { return isHide; }
    }

}

public class Cmd_5115
{
    public uint Type;
    public uint Force;

    public Cmd_5115(ByteArray data)
    {
        Type = data.ReadUnsignedShort();
        Force = data.ReadUnsignedInt();
    }
}

public class Cmd_5120
{
    public List<FastHelpData> list;

    public Cmd_5120(ByteArray data)
    {
        // The count is a single byte, so there are at most 255 entries.
        int len = (int) data.ReadUnsignedByte();
        list = new List<FastHelpData>();

        for( int i = 0; i < len; i++ )
        {
            int type = (int)data.ReadUnsignedInt();
            int id = (int)data.ReadUnsignedInt();
            // The second value becomes FastHelpData.heroID, because the constructor takes (type,
            // heroID) in that order.
            FastHelpData helpType = new FastHelpData(type, id);

            list.Add(helpType);
        }
    }
}

public class FastHelpData
{
    public int type;
    public Action<int> CloseFun;
    /// <summary>
    /// The default 1 is always replaced by the constructor argument. CloseFun is not set by the
    /// constructor and starts null.
    /// </summary>
    public int heroID = 1;
    public FastHelpData(int type,int heroID)
    {
        this.type = type;
        this.heroID = heroID;
    }
}
