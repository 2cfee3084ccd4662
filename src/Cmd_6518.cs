/*
 * Parses a guild activity summary in this order: three turn and floor counters, convoy and wrest
 * counts, a 1-byte convoy-open flag, then guild level, gold and skill level. Every number is a
 * 4-byte unsigned value exposed through a read-only property.
 */
using UnityEngine;

public class Cmd_6518 {
    private uint curTurnCount;
    private uint maxTurnCount;
    private uint maxFloorToday;

    private uint convoyCount;
    private uint wrestCount;

    private uint gangLevel;
    private uint gangGold;

    private uint gangSkillLevel;

    private bool convoyIsOpen;

    public Cmd_6518(ByteArray data)
    {
        curTurnCount = data.ReadUnsignedInt();
        maxTurnCount = data.ReadUnsignedInt();
        maxFloorToday = data.ReadUnsignedInt();

        convoyCount = data.ReadUnsignedInt();
        wrestCount = data.ReadUnsignedInt();
        // The flag byte sits between 4-byte fields, so removing this read would shift every later
        // field. Only a value of exactly 1 counts as open.
        convoyIsOpen = data.ReadUnsignedByte() == 1;

        gangLevel = data.ReadUnsignedInt();
        gangGold = data.ReadUnsignedInt();
        gangSkillLevel = data.ReadUnsignedInt();
    }

    public uint GangSkillLevel
    {
        get
        {
            return gangSkillLevel;
        }
    }

    public uint CurTurnCount
    {
        get
        {
            return curTurnCount;
        }
    }

    public uint MaxTurnCount
    {
        get
        {
            return maxTurnCount;
        }
    }

    public uint MaxFloorToday
    {
        get
        {
            return maxFloorToday;
        }
    }

    public uint ConvoyCount
    {
        get
        {
            return convoyCount;
        }
    }

    /// <summary>
    /// WestCount exposes the wrestCount field.
    /// </summary>
    public uint WestCount
    {
        get
        {
            return wrestCount;
        }
    }

    public bool ConvoyIsOpen
    {
        get
        {
            return convoyIsOpen;
        }
    }

    public uint GangLevel
    {
        get { return gangLevel; }
    }

    public uint GangGold
    {
        get { return gangGold; }
    }
}
