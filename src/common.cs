/*
 * Decodes binary server messages from a ByteArray into plain data objects for heroes, equipment,
 * jewels, items, map objects and the ranked qualifying and reward screens. Each constructor reads
 * its fields in a fixed order from the same ByteArray cursor, and nested types such as YsInfo,
 * HeroInfo and QualifyEnomyInfo advance that same cursor. The order and width of every read must
 * therefore match the sender's layout exactly, or every later field is misread. Types that hold
 * lists read a count first (one byte in some messages, four bytes in others) and then that many
 * element records. MapObjectInfo is also a live model: most of its property setters dispatch a
 * named DataEvent only when the value actually changes, so listeners see updates but not repeated
 * assignments.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// Reads a hero id, then a 32-bit count, then that many YsInfo records, each of which consumes its
/// own bytes from the same buffer.
/// </summary>
public class HeroYS
{
    public ulong heroID;
    public int count;
    public List<YsInfo> yss;
    public HeroYS(ByteArray data = null)
    {
        heroID = data.ReadUnsignedLong();
        // The unsigned count is cast to int, so a value above int.MaxValue turns negative and the
        // loop below reads no records.
        count = (int)data.ReadUnsignedInt();
        yss = new List<YsInfo>();
        for (int i = 0; i < count; i++)
        {
            YsInfo y = new YsInfo(data);
            yss.Add(y);
        }

    }

}

public class EquipItemInfo : ItemInfo
{
    public int strengthen_level;
    public int upgrade_level;
    public List<int> jewel_slots;
    public uint refiningLevel;
    public ulong heroID;
    public bool canStrengthen;
    public bool canUpGrade;
    public bool canInset;

    /// <summary>
    /// The base ItemInfo constructor runs first with the same buffer, so the equipment fields are
    /// read from the bytes that follow the common item fields.
    /// </summary>
    public EquipItemInfo(ByteArray data = null) : base(data)
    {
        if (data != null)
        {
            strengthen_level = (int)data.ReadUnsignedInt();
            upgrade_level = (int)data.ReadUnsignedInt();
            // Exactly five slot ids are always read, whether or not all the slots are in use, so
            // the record has a fixed width.
            jewel_slots = new List<int>(5);
            for (int i = 0; i < 5; i++)
            {
                int gemID = (int)data.ReadUnsignedInt();
                jewel_slots.Add(gemID);
            }

            heroID = data.ReadUnsignedLong();
            // These flags are inverted: a byte of 0 gives true and any nonzero byte gives false.
            // For example, a byte of 1 gives canStrengthen = false.
            canStrengthen = data.ReadUnsignedByte() > 0 ? false : true;
            canUpGrade = data.ReadUnsignedByte() > 0 ? false : true;
            canInset = data.ReadUnsignedByte() > 0 ? false : true;
        }
    }
}

public class JewelItemInfo : ItemInfo
{
    public int jewel_inBag;
    public int exp;
    public int jewel_inEquip;
    public int temp_jewelInBag;

    /// <summary>
    /// Reads the common item fields through the base constructor, then the bag count and exp.
    /// </summary>
    public JewelItemInfo(ByteArray data = null) : base(data)
    {
        if (data != null)
        {
            jewel_inBag = (int)data.ReadUnsignedInt();
            exp = (int)data.ReadUnsignedInt();
            // Derived rather than read: the inherited Count minus the in-bag count. For example,
            // Count 10 with 4 in the bag gives 6. If the bag count exceeds Count, the result is
            // negative.
            jewel_inEquip = Count - jewel_inBag;
            // Starts equal to jewel_inBag. Nothing in this constructor changes it afterwards.
            temp_jewelInBag = jewel_inBag;
        }
    }
}

/// <summary>
/// Same wire layout as ItemSimpleInfo: a 32-bit item id followed by a 32-bit count.
/// </summary>
public class ItemBouns
{
    public int ItemId;
    public int Count;

    public ItemBouns(ByteArray data = null)
    {
        if (data != null)
        {
            ItemId = (int)data.ReadUnsignedInt();
            Count = (int)data.ReadUnsignedInt();
        }
    }
}

public class ItemSimpleInfo
{
    public int ID;
    public int Count;

    public ItemSimpleInfo(ByteArray data = null)
    {
        if (data != null)
        {
            ID = (int)data.ReadUnsignedInt();
            Count = (int)data.ReadUnsignedInt();
        }
    }

    /// <summary>
    /// Each access builds a new ItemInfo and looks up its config by ID in itemConfMap. Changes made
    /// to the returned object are not copied back to this instance.
    /// </summary>
    public ItemInfo Info
    {
        get
        {
            ItemInfo info = new ItemInfo(null);
            info.ID = this.ID;
            info.Count = this.Count;
            info.Conf = SingletonInstance<ConfigManager>.Instance.itemConfMap[ID];
            return info;
        }
    }
}

public class MapObjectInfo : GameObjectModel
{
    public ulong UserID;
    public uint prefabID;
    public uint lv;
    public uint hp;
    public uint maxHp;
    public uint cloth;
    public uint force;
    public bool isFriend;
    public bool isVip;
    public uint exp;
    public uint coins;
    public uint tickets;
    public uint golden;
    uint online;

    HeroConf heroConf;
    NpcConf npcConf;
    BuildConf buildConf;

    bool isDead;

    int usStatus;
    int gb_combo;

    bool quickFight;
    AuraFlagType auraFlagType;
    int gangSpawnPos;
    uint vipLevel;
    uint camp_battle_status;
    uint rebornTime;

    uint mapEntryType;
    public ulong teamMemberID;
    public ulong teamLeaderID;
    public ulong GuildID;

    string gangLogo;
    public string GangLogo
    {
        get { return gangLogo; }
        // All the notifying setters follow this pattern: compare first, then assign and dispatch,
        // so assigning the current value raises no event.
        set { if (gangLogo != value) { gangLogo = value; DispatchEvent(new DataEvent("updateUPDATE_GANG_LOGO")); } }
    }

    string gangName;
    public string GangName
    {
        get { return gangName; }
        set { if (gangName != value) { gangName = value; DispatchEvent(new DataEvent("updateUPDATE_GANG_NAME")); } }
    }

    public uint VipLevel
    {
        get { return vipLevel; }
        set { if (vipLevel != value) { vipLevel = value; DispatchEvent(new DataEvent("updateUPDATE_VIP")); } }
    }

    public int GangSpawnPos
    {
        get { return gangSpawnPos; }
        // Unlike most setters here, this one, MapEntryType, RebornTime and the three config
        // setters assign without dispatching any event, so listeners are not told of these
        // changes.
        set
        {
            gangSpawnPos = value;
        }
    }

    /// <summary>
    /// Both start at -1, so the first assignment of any other value, including 0, dispatches an
    /// event.
    /// </summary>
    int titleId = -1;
    int taskState = -1;
    public int TitleId
    {
        get { return titleId; }
        set { if (titleId != value) { titleId = value; DispatchEvent(new DataEvent("updateTitleId")); } }
    }
    public int TaskState
    {
        get { return taskState; }
        set { if (taskState != value) { taskState = value; DispatchEvent(new DataEvent("updateTaskState")); } }
    }
    public bool QuickFight
    {
        get { return quickFight; }
        set { if (quickFight != value) { quickFight = value; DispatchEvent(new DataEvent("updateQuickFightStatus")); } }
    }

    public AuraFlagType AuraFlagType
    {
        get { return auraFlagType; }
        set { if (auraFlagType != value) { auraFlagType = value; DispatchEvent(new DataEvent("updateauraFlagType")); } }
    }

    /// <summary>
    /// Leadership and membership are decided only by comparing the stored ids with UserID. If all
    /// three are left at their default 0, both IsTeamLeader and IsTeamMember return true.
    /// </summary>
    public bool IsTeamLeader
    {
        get { return teamLeaderID == this.UserID; }
    }
    public bool IsTeamMember
    {
        get { return teamMemberID == this.UserID; }
    }
    public bool IsInTeam
    {
        get { return IsTeamMember || IsTeamLeader; }
    }
    /// <summary>
    /// Replaces both ids together and raises a single updateTeam event, only when at least one of
    /// them differs from the stored value.
    /// </summary>
    public void UpdateTeamInfo(ulong teamLeaderID, ulong teamMemberID)
    {
        if (this.teamMemberID != teamMemberID || this.teamLeaderID != teamLeaderID)
        {
            this.teamLeaderID = teamLeaderID;
            this.teamMemberID = teamMemberID;
            DispatchEvent(new DataEvent("updateTeam"));
        }
    }

    public uint MapEntryType
    {
        get { return mapEntryType; }
        set
        {
            mapEntryType = value;
        }
    }

    public uint Online
    {
        get { return online; }
        set { if (online != value) { online = value; DispatchEvent(new DataEvent("updateOnline")); } }
    }

    public bool IsDead
    {
        get { return isDead; }
        set { if (isDead != value) { isDead = value; DispatchEvent(new DataEvent("updateIsDead")); } }
    }

    public uint Camp_battle_status
    {
        get { return camp_battle_status; }
        set { if (camp_battle_status != value) { camp_battle_status = value; DispatchEvent(new DataEvent("updateCampBattleStatus")); } }
    }

    public uint RebornTime
    {
        get { return rebornTime; }
        set
        {
            rebornTime = value;
        }
    }

    public override int ActionResId
    {
        get { return actionResId; }
        set { if (actionResId != value) { actionResId = value; DispatchEvent(new DataEvent("updateActionRes")); } }
    }

    public int UsStatus
    {
        get { return usStatus; }
        set { if (usStatus != value) { usStatus = value; DispatchEvent(new DataEvent("updateUsStatus")); } }
    }

    public int Gb_combo
    {
        get { return gb_combo; }
        set { if (gb_combo != value) { gb_combo = value; DispatchEvent(new DataEvent("updateGB_COMBO")); } }
    }

    public NpcConf NpcConf
    {
        get { return npcConf; }
        set
        {
            npcConf = value;
        }
    }
    public HeroConf HeroConf
    {
        get { return heroConf; }
        set
        {
            heroConf = value;
        }
    }
    public BuildConf BuildConf
    {
        get { return buildConf; }
        set
        {
            buildConf = value;
        }
    }

    /// <summary>
    /// Name starts as an empty string rather than null, so it has a value before any Read call.
    /// </summary>
    public MapObjectInfo()
    {
        Name = string.Empty;
    }

    /// <summary>
    /// Layout: a 32-bit id, a fixed 32-byte name field, seven 32-bit values, then two booleans.
    /// </summary>
    public void ReadSample(ByteArray data)
    {
        id = data.ReadUnsignedInt();
        Name = data.ReadUTFBytes(32);
        prefabID = data.ReadUnsignedInt();
        lv = data.ReadUnsignedInt();
        hp = data.ReadUnsignedInt();
        maxHp = data.ReadUnsignedInt();
        cloth = data.ReadUnsignedInt();
        force = data.ReadUnsignedInt();
        isFriend = data.ReadBoolean();
        isVip = data.ReadBoolean();
    }

    /// <summary>
    /// Calls ReadSample first because the detail record begins with the sample layout; the four
    /// currency values follow it. Calling ReadSample and then ReadDetail on one buffer would
    /// consume two records.
    /// </summary>
    public void ReadDetail(ByteArray data)
    {
        this.ReadSample(data);
        exp = data.ReadUnsignedInt();
        coins = data.ReadUnsignedInt();
        tickets = data.ReadUnsignedInt();
        golden = data.ReadUnsignedInt();
    }

    public override int CampType
    {
        get { return campType; }
        set { if (campType != value) { campType = value; DispatchEvent(new DataEvent("updateCampType")); } }
    }
}

public class QualifyingInfo
{
    public uint pos;
    public uint score;
    public uint cost_diamond;
    public uint diamond;
    public uint challenge_count_left;
    public uint fight_point;
    public uint buy_changgleTimes;
    public uint get_score_reward;
    public uint rest_challenge_buy;

    public QualifyingInfo(ByteArray data = null)
    {
        if (data != null)
        {
            pos = data.ReadUnsignedInt();
            score = data.ReadUnsignedInt();
            cost_diamond = data.ReadUnsignedInt();
            diamond = data.ReadUnsignedInt();
            challenge_count_left = data.ReadUnsignedInt();
            fight_point = data.ReadUnsignedInt();
            buy_changgleTimes = data.ReadUnsignedInt();
            // This field is a single byte, while every other field in this record is 32 bits wide.
            get_score_reward = data.ReadUnsignedByte();
            rest_challenge_buy = data.ReadUnsignedInt();
        }
    }
}

public class QualifyEnomyInfo
{
    public uint type;
    public uint pos;
    public ulong playerid;

    public QualifyEnomyInfo(ByteArray data = null)
    {
        if (data != null)
        {
            type = data.ReadUnsignedByte();
            pos = data.ReadUnsignedInt();
            playerid = data.ReadUnsignedLong();
        }
    }
}

/// <summary>
/// ret, res_type and the count are each one byte, so a list holds at most 255 entries.
/// </summary>
public class QualifyEnomyInfoList
{
    public uint ret;
    public uint res_type;
    public uint len;
    public List<QualifyEnomyInfo> list;

    public QualifyEnomyInfoList(ByteArray data = null)
    {
        if (data != null)
        {
            ret = data.ReadUnsignedByte();
            res_type = data.ReadUnsignedByte();
            len = data.ReadUnsignedByte();
            list = new List<QualifyEnomyInfo>();

            for (int i = 0; i < len; i++)
            {
                QualifyEnomyInfo info = new QualifyEnomyInfo(data);
                list.Add(info);
            }
        }
    }
}

public class QualifyScoreRewardInfo
{
    public uint itemid;
    public uint itemnum;

    public QualifyScoreRewardInfo(ByteArray data = null)
    {
        if (data != null)
        {
            // The item id here is read from a single byte, so only ids from 0 to 255 can arrive in
            // this record.
            itemid = data.ReadUnsignedByte();
            itemnum = data.ReadUnsignedInt();
        }
    }
}

public class QualifyScoreReward
{
    public uint exp;
    public uint gold;
    public uint gem;
    public uint len;
    public List<QualifyScoreRewardInfo> list;
    public QualifyScoreReward(ByteArray data = null)
    {
        if (data != null)
        {
            exp = data.ReadUnsignedInt();
            gold = data.ReadUnsignedInt();
            gem = data.ReadUnsignedInt();
            // The reward count is one byte, which limits the list to 255 entries.
            len = data.ReadUnsignedByte();
            list = new List<QualifyScoreRewardInfo>();

            for (int i = 0; i < len; i++)
            {
                QualifyScoreRewardInfo info = new QualifyScoreRewardInfo(data);
                list.Add(info);
            }
        }
    }
}

public class QualifyReportInfo
{
    public uint win;
    public ulong userid;
    public uint lv;
    public uint fight_point;
    public string name;
    public uint robotPos;
    public int sex;
    public int rank_change;
    public ulong time_stamp;

    public QualifyReportInfo(ByteArray data = null)
    {
        if (data != null)
        {
            win = data.ReadUnsignedByte();
            userid = data.ReadUnsignedLong();
            lv = data.ReadUnsignedInt();
            fight_point = data.ReadUnsignedInt();
            // The name occupies a fixed 33-byte field whatever its text length.
            name = data.ReadUTFBytes(33);
            robotPos = data.ReadUnsignedInt();
            sex = (int)data.ReadUnsignedByte();
            // Read as unsigned and cast to int, so a negative change can arrive. For example,
            // 0xFFFFFFFF becomes -1.
            rank_change = (int)data.ReadUnsignedInt();
            time_stamp = data.ReadUnsignedLong();
        }
    }
}

public class QualifyReport
{
    public uint len;
    public List<QualifyReportInfo> list;

    public QualifyReport(ByteArray data = null)
    {
        if (data != null)
        {
            len = data.ReadUnsignedByte();
            list = new List<QualifyReportInfo>();

            for (int i = 0; i < len; i++)
            {
                QualifyReportInfo info = new QualifyReportInfo(data);
                list.Add(info);
            }

            // Orders the reports by time_stamp in ascending order, oldest first.
            this.list.Sort(SortInfoList);
        }
    }

    /// <summary>
    /// Returns 1 when a's stamp is greater than or equal to b's, otherwise -1. If either argument
    /// is not a QualifyReportInfo, it falls back to 1.
    /// </summary>
    int SortInfoList(object obj_1, object obj_2)
    {
        if (obj_1 is QualifyReportInfo && obj_2 is QualifyReportInfo)
        {
            QualifyReportInfo a = obj_1 as QualifyReportInfo;
            QualifyReportInfo b = obj_2 as QualifyReportInfo;

            if (a.time_stamp >= b.time_stamp)
                return 1;
            else
                return -1;
        }

        return 1;
    }
}

public class stSimpleUserInfov
{
    public ulong userID;
    public uint level;
    public string userName;
    public uint sex;
    public uint force;
    public ulong guideID;
    public string guideName;

    /// <summary>
    /// Level is read as a 16-bit value; both names are fixed 33-byte fields.
    /// </summary>
    public stSimpleUserInfov(ByteArray data = null)
    {
        if (data != null)
        {
            userID = data.ReadUnsignedLong();
            level = data.ReadUnsignedShort();
            userName = data.ReadUTFBytes(33);
            sex = data.ReadUnsignedByte();
            force = data.ReadUnsignedInt();
            guideID = data.ReadUnsignedLong();
            guideName = data.ReadUTFBytes(33);
        }
    }
}

public class QualifyEnd
{
    public uint res;
    public uint changgleRank;
    public uint BeChanggleRank;
    public uint exp;
    public uint gold;
    public uint gem;
    public uint new_top_rank;
    public uint rank_up;
    public string myname;
    public string othername;
    public uint isRobit;
    public uint len;
    public List<QualifyScoreRewardInfo> list;
    /// <summary>
    /// res, isRobit and the reward count are single bytes; the rewards reuse the
    /// QualifyScoreRewardInfo element layout.
    /// </summary>
    public QualifyEnd(ByteArray data = null)
    {
        if (data != null)
        {
            res = data.ReadUnsignedByte();
            changgleRank = data.ReadUnsignedInt();
            BeChanggleRank = data.ReadUnsignedInt();
            exp = data.ReadUnsignedInt();
            gold = data.ReadUnsignedInt();
            gem = data.ReadUnsignedInt();
            new_top_rank = data.ReadUnsignedInt();
            rank_up = data.ReadUnsignedInt();
            myname = data.ReadUTFBytes(33);
            othername = data.ReadUTFBytes(33);
            isRobit = data.ReadUnsignedByte();
            len = data.ReadUnsignedByte();
            list = new List<QualifyScoreRewardInfo>();

            for (int i = 0; i < len; i++)
            {
                QualifyScoreRewardInfo info = new QualifyScoreRewardInfo(data);
                list.Add(info);
            }

        }
    }
}
public class QualifyHero
{
    public uint reinforcementID;
    public uint reinforcementQuality;
    public uint size;
    public List<HeroInfo> list;
    /// <summary>
    /// After two 32-bit ids comes a one-byte count, followed by that many full HeroInfo records
    /// read from the same buffer.
    /// </summary>
    public QualifyHero(ByteArray data = null)
    {
        if (data != null)
        {
            reinforcementID = data.ReadUnsignedInt();
            reinforcementQuality = data.ReadUnsignedInt();
            size = data.ReadUnsignedByte();
            list = new List<HeroInfo>();

            for (int i = 0; i < size; i++)
            {
                HeroInfo info = new HeroInfo(data);
                list.Add(info);
            }

        }
    }
}

public class _stPwInfo
{
    public uint type;
    public uint rank;
    public ulong userID;
    /// <summary>
    /// Same byte layout as QualifyEnomyInfo: a one-byte type, a 32-bit rank and a 64-bit user id.
    /// </summary>
    public _stPwInfo(ByteArray data = null)
    {
        if (data != null)
        {
            type = data.ReadUnsignedByte();
            rank = data.ReadUnsignedInt();
            userID = data.ReadUnsignedLong();
        }
    }
}
public class C_40503
{
    public uint size;
    public List<_stPwInfo> list;
    public C_40503(ByteArray data = null)
    {
        if (data != null)
        {
            // Unlike the qualifying lists, this count is 32 bits wide.
            size = data.ReadUnsignedInt();
            list = new List<_stPwInfo>();

            // The int index is compared with the uint size by widening both to long, so the
            // comparison itself cannot overflow.
            for (int i = 0; i < size; i++)
            {
                _stPwInfo info = new _stPwInfo(data);
                list.Add(info);
            }

        }
    }
}

public class C_6240
{
    public uint size;
    public List<uint> list;
    /// <summary>
    /// A 32-bit count followed by that many single-byte values, each widened to uint.
    /// </summary>
    public C_6240(ByteArray data = null)
    {
        if (data != null)
        {
            size = data.ReadUnsignedInt();
            list = new List<uint>();

            for (int i = 0; i < size; i++)
            {
                uint info = data.ReadUnsignedByte();
                list.Add(info);
            }

        }
    }
}

public class JifenRes
{
    public uint score;
    public uint size;
    public List<uint> list;
    /// <summary>
    /// A 32-bit score, then the same shape as C_6240: a 32-bit count and that many single-byte
    /// values.
    /// </summary>
    public JifenRes(ByteArray data = null)
    {
        if (data != null)
        {
            score = data.ReadUnsignedInt();
            size = data.ReadUnsignedInt();
            list = new List<uint>();

            for (int i = 0; i < size; i++)
            {
                uint info = data.ReadUnsignedByte();
                list.Add(info);
            }
        }
    }
}

public class Cmd_5019
{
    public uint module;
    public uint fmt;
    public uint size;
    public List<HeroInfo> list;
    public Cmd_5019(ByteArray data = null)
    {
        if (data != null)
        {
            module = data.ReadUnsignedInt();
            // fmt is only 16 bits wide and sits between two 32-bit fields; the 32-bit size then
            // gives the number of HeroInfo records that follow.
            fmt = data.ReadUnsignedShort();
            size = data.ReadUnsignedInt();
            list = new List<HeroInfo>();

            for (int i = 0; i < size; i++)
            {
                HeroInfo info = new HeroInfo(data);
                list.Add(info);
            }
        }
    }
}
