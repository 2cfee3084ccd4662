/*
 * Declares the protobuf-net message contracts for the camp messages; each class only holds values,
 * and its ProtoMember tag numbers fix the binary layout. Field names never reach the wire, so
 * renaming a property is harmless, while changing a tag or a DataFormat breaks compatibility with
 * the other end. Several messages nest others: userUnitInfo fills the channel lists of
 * stAckCBRInfo_SC and stAckSyncChannel_SC, stCLPosInfo feeds the registration replies, stNpcInfo
 * carries stNpcAttr, and InspireInfo, CBRRankInfo and the two board records are embedded likewise.
 * Every class implements IExtensible, so tags it does not declare are kept per instance and
 * written back out. Collections are created with each instance and have no setter, so the
 * serializer fills them by adding items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Two optional scalars, tag 1 as a uint varint and tag 2 as a bool. With both at their
    /// defaults (0 and false) nothing is written and the message encodes to zero bytes; with
    /// daily_add_camp_coin = 300 and quick_fight = true it encodes as 08 AC 02 10 01, five bytes in
    /// all.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCampCoin_SC")]
    public class ackCampCoin_SC : IExtensible
    {
        /// <summary>
        /// Starts at 0, which is also the declared default, so a payload without tag 1 reads back
        /// as 0, and a set value of 0 is never written.
        /// </summary>
        private uint _daily_add_camp_coin;
        private bool _quick_fight;
        /// <summary>
        /// Stays null until Extensible.GetExtensionObject creates a store, which happens when the
        /// reader meets a tag this class does not declare or when a caller passes createIfMissing
        /// true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement on a uint writes a plain varint: values under 128 take one byte, up to
        /// 16383 take two, and the top of the uint range takes five.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"daily_add_camp_coin", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint daily_add_camp_coin
        {
            get { return _daily_add_camp_coin; }
            set { _daily_add_camp_coin = value; }
        }

        /// <summary>
        /// A bool is written as a one-byte varint 0 or 1 under key 0x10; false equals the default
        /// and is left out.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"quick_fight", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool quick_fight
        {
            get { return _quick_fight; }
            set { _quick_fight = value; }
        }

        /// <summary>
        /// Explicit IExtensible member, so it is only reachable through the interface. The
        /// serializer calls it to stash unknown fields while reading and to replay them while
        /// writing; passing the field by ref lets the helper store a newly created extension back
        /// into this instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three scalar headers followed by a repeated stSelectGroupInfo at tag 4. Each list entry
    /// travels as its own length-prefixed submessage under key 0x22, so three entries put that key
    /// on the wire three times.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCLSelectCraft_SC")]
    public class ackCLSelectCraft_SC : IExtensible
    {
        private uint _type;
        private uint _st;
        private uint _time_left;
        /// <summary>
        /// Readonly and created with the instance, so group_info never returns null. Reading
        /// appends entries in wire order; merging a second payload into the same object with
        /// Serializer.Merge adds to the existing entries rather than replacing them.
        /// </summary>
        private readonly List<stSelectGroupInfo> _group_info = new List<stSelectGroupInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"st", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint st
        {
            get { return _st; }
            set { _st = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"time_left", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_left
        {
            get { return _time_left; }
            set { _time_left = value; }
        }

        /// <summary>
        /// No IsRequired or DefaultValue on a list: an empty list writes no tag-4 entries, and the
        /// receiver sees an empty list, not null.
        /// </summary>
        [ProtoMember(4, Name = @"group_info", DataFormat = DataFormat.Default)]
        public List<stSelectGroupInfo> group_info
        {
            // Getter-only: callers change the contents through the returned list (Add, Clear),
            // never by swapping the list itself.
            get { return _group_info; }
        }

        /// <summary>
        /// Same extension hook as every other contract here; any unknown tags read into an
        /// ackCLSelectCraft_SC are written back when it is serialized again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no members, so a fresh instance serializes to zero bytes; its only possible content
    /// is whatever unknown fields the extension store picked up while reading.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCampCoin_CS")]
    public class reqCampCoin_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Mixes two repeated int lists (tags 2 and 3) with scalars and three names. The lists are not
    /// marked packed, so each element gets its own key: camp_rewards [5, 7] writes 10 05 10 07. A
    /// negative element such as -1 costs a key byte plus a ten-byte varint, because TwosComplement
    /// sign-extends an int to 64 bits.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyCBRFinalRes_SC")]
    public class stNtyCBRFinalRes_SC : IExtensible
    {
        /// <summary>
        /// Signed int: 0 matches the default and is left out, small positive values take one byte
        /// after the key, and any negative value takes ten.
        /// </summary>
        private int _winner;
        /// <summary>
        /// Created once per instance and never reassigned; each tag-2 element read from the wire is
        /// appended here.
        /// </summary>
        private readonly List<int> _camp_rewards = new List<int>();
        private readonly List<int> _rank_rewards = new List<int>();
        private uint _camp_score;
        /// <summary>
        /// Initialised to the empty string so the getter returns "" rather than null when tag 5 is
        /// absent; this also matches DefaultValue(""), so an empty name is never written.
        /// </summary>
        private string _rank_no1_name = "";
        private string _rank_no2_name = "";
        private string _rank_no3_name = "";
        private uint _score_rank;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"winner", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int winner
        {
            get { return _winner; }
            set { _winner = value; }
        }

        /// <summary>
        /// Unpacked repeated field: the writer emits key 0x10 before every element, and the order
        /// of the list is kept on the wire.
        /// </summary>
        [ProtoMember(2, Name = @"camp_rewards", DataFormat = DataFormat.TwosComplement)]
        public List<int> camp_rewards
        {
            get { return _camp_rewards; }
        }

        /// <summary>
        /// Same layout as camp_rewards but under key 0x18; the two lists are independent and may
        /// differ in length.
        /// </summary>
        [ProtoMember(3, Name = @"rank_rewards", DataFormat = DataFormat.TwosComplement)]
        public List<int> rank_rewards
        {
            get { return _rank_rewards; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"camp_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_score
        {
            get { return _camp_score; }
            set { _camp_score = value; }
        }

        /// <summary>
        /// Written as a length prefix and UTF-8 bytes under key 0x2A. If null is assigned,
        /// protobuf-net skips the member, so a receiver reads the initial "" instead.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"rank_no1_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rank_no1_name
        {
            get { return _rank_no1_name; }
            set { _rank_no1_name = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"rank_no2_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rank_no2_name
        {
            get { return _rank_no2_name; }
            set { _rank_no2_name = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"rank_no3_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rank_no3_name
        {
            get { return _rank_no3_name; }
            set { _rank_no3_name = value; }
        }

        /// <summary>
        /// Tag 8, key byte 0x40; because every tag in this class is below 16, every key fits in a
        /// single byte.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"score_rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score_rank
        {
            get { return _score_rank; }
            set { _score_rank = value; }
        }

        /// <summary>
        /// Extension store lookup shared by all contracts; the ref argument is this instance's own
        /// extensionObject field.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Per-unit record reused by several messages: the three channel lists of stAckCBRInfo_SC and
    /// stAckSyncChannel_SC, stAckCBRPlace_SC.info and stAckCBRPopQueue_SC.pop_info. When embedded
    /// it is written as a length-delimited submessage, so its encoded size precedes its own fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"userUnitInfo")]
    public class userUnitInfo : IExtensible
    {
        /// <summary>
        /// A ulong varint carries seven bits per byte, so values at or above 2^63 need ten bytes
        /// while small values need one.
        /// </summary>
        private ulong _charid;
        private uint _channel;
        /// <summary>
        /// Signed int, so a negative step is sign-extended and costs ten varint bytes; 0 is omitted
        /// as the default.
        /// </summary>
        private int _step;
        private uint _campid;
        private string _name = "";
        private uint _killnum;
        private uint _hp;
        /// <summary>
        /// Declared int here, whereas stCLPosInfo and stSelectGroupInfo declare their sex fields as
        /// uint; both encode as varints, so non-negative values read the same either way.
        /// </summary>
        private int _sex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"channel", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"step", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int step
        {
            get { return _step; }
            set { _step = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"campid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint campid
        {
            get { return _campid; }
            set { _campid = value; }
        }

        /// <summary>
        /// Starts as "" and is written only when non-empty; a null assignment is skipped on write
        /// as well.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"killnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint killnum
        {
            get { return _killnum; }
            set { _killnum = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"hp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        /// <summary>
        /// Keeps unknown tags of each nested userUnitInfo separately, since every list entry is its
        /// own instance with its own store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds one nested stCLPosInfo and a type code. pos_info starts null and DefaultValue(null)
    /// means a null reference writes no tag 1, so a reader must check pos_info for null before
    /// using it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCLRegisBattleRes_SC")]
    public class ackCLRegisBattleRes_SC : IExtensible
    {
        private stCLPosInfo _pos_info;
        private uint _type;
        private IExtension extensionObject;

        /// <summary>
        /// Nested message at tag 1, wire type 2 (key 0x0A); when present its bytes are a complete
        /// stCLPosInfo encoding prefixed by their length.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"pos_info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stCLPosInfo pos_info
        {
            get { return _pos_info; }
            set { _pos_info = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two scalar timers followed by a repeated stCLPosInfo at tag 3; protobuf-net writes members
    /// in tag order, so the list bytes always come after cd_time and time_left.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCLRegisInfo_SC")]
    public class ackCLRegisInfo_SC : IExtensible
    {
        private uint _cd_time;
        private uint _time_left;
        /// <summary>
        /// Readonly list filled by appending during reading; an empty list produces no bytes at all
        /// for tag 3.
        /// </summary>
        private readonly List<stCLPosInfo> _pos_info = new List<stCLPosInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"cd_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cd_time
        {
            get { return _cd_time; }
            set { _cd_time = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"time_left", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_left
        {
            get { return _time_left; }
            set { _time_left = value; }
        }

        [ProtoMember(3, Name = @"pos_info", DataFormat = DataFormat.Default)]
        public List<stCLPosInfo> pos_info
        {
            get { return _pos_info; }
        }

        /// <summary>
        /// Unknown tags read here are kept alongside the list and written back after the declared
        /// members.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three uint scalars. charid is a uint here, while userUnitInfo and others use ulong for a
    /// field of the same name; assigning one of those values into this property needs an explicit
    /// cast, which drops the high 32 bits in unchecked code.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckBroadcastFin_SC")]
    public class stAckBroadcastFin_SC : IExtensible
    {
        private uint _charid;
        private uint _erg_score;
        private uint _wlm_score;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 varint; 0 is the default and is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"erg_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_score
        {
            get { return _erg_score; }
            set { _erg_score = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"wlm_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_score
        {
            get { return _wlm_score; }
            set { _wlm_score = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Seven optional scalars at tags 1 to 7; only win is signed. With every field left at 0 the
    /// whole message encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckBroadcastPK_SC")]
    public class stAckBroadcastPK_SC : IExtensible
    {
        private int _win;
        private uint _win_hp;
        private uint _win_kill;
        private uint _erg_score;
        private uint _wlm_score;
        private uint _erg_charid;
        private uint _wlm_charid;
        private IExtension extensionObject;

        /// <summary>
        /// Signed int at tag 1: a value of -1 encodes as key 08 followed by ten bytes, while 1
        /// encodes as 08 01.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"win", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"win_hp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint win_hp
        {
            get { return _win_hp; }
            set { _win_hp = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"win_kill", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint win_kill
        {
            get { return _win_kill; }
            set { _win_kill = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"erg_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_score
        {
            get { return _erg_score; }
            set { _erg_score = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"wlm_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_score
        {
            get { return _wlm_score; }
            set { _wlm_score = value; }
        }

        /// <summary>
        /// erg_charid and wlm_charid are uint, so they hold 32-bit values only.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"erg_charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_charid
        {
            get { return _erg_charid; }
            set { _erg_charid = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"wlm_charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_charid
        {
            get { return _wlm_charid; }
            set { _wlm_charid = value; }
        }

        /// <summary>
        /// Extension hook; unknown tags between or after the seven declared ones are preserved in
        /// arrival order by the extension store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed result code. Since 0 is the default and is omitted, a reply carrying res = 0 is
    /// byte-for-byte the same as one that never set res: both are empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBAutoEnter_SC")]
    public class stAckCBAutoEnter_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        /// <summary>
        /// Key 0x08; a negative res is sign-extended and takes ten bytes after the key.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Ten optional scalars at tags 1 to 10; the key for tag 10 is 0x50, still a single byte
    /// because the tag is below 16. morale and play_st are signed, the rest unsigned or bool.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBInfo_SC")]
    public class stAckCBInfo_SC : IExtensible
    {
        private uint _erg_score;
        private uint _wlm_score;
        private int _morale;
        private uint _score;
        private uint _win_match;
        private bool _group_end;
        private uint _status;
        private uint _left_time;
        private int _play_st;
        private uint _reborn_time_left;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"erg_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_score
        {
            get { return _erg_score; }
            set { _erg_score = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"wlm_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_score
        {
            get { return _wlm_score; }
            set { _wlm_score = value; }
        }

        /// <summary>
        /// Signed int, so negative morale values are legal in the contract and cost ten varint
        /// bytes each.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"morale", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int morale
        {
            get { return _morale; }
            set { _morale = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"win_match", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint win_match
        {
            get { return _win_match; }
            set { _win_match = value; }
        }

        /// <summary>
        /// bool under key 0x30; true writes 30 01, false writes nothing.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"group_end", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool group_end
        {
            get { return _group_end; }
            set { _group_end = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// left_time here is a uint varint, unlike the float left_time of stAckCBRInfo_SC; each
        /// class must be read with its own layout.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// Signed int at tag 9, key 0x48.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"play_st", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int play_st
        {
            get { return _play_st; }
            set { _play_st = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"reborn_time_left", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint reborn_time_left
        {
            get { return _reborn_time_left; }
            set { _reborn_time_left = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Five scalars, three userUnitInfo lists (tags 6 to 8), a nested InspireInfo and a position.
    /// left_time is a FixedSize float, so it always takes a key and four bytes however small the
    /// value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBRInfo_SC")]
    public class stAckCBRInfo_SC : IExtensible
    {
        private uint _erg_score;
        private uint _wlm_score;
        private uint _reborn_time_left;
        private uint _status;
        /// <summary>
        /// Float with FixedSize uses wire type 5: key 0x2D then four little-endian bytes, e.g. 1.5f
        /// writes 2D 00 00 C0 3F. 0.0f matches the default and is omitted.
        /// </summary>
        private float _left_time;
        /// <summary>
        /// The three lists are declared in the order 1, 2, 0 but get tags 6, 7 and 8 in that same
        /// order, so channel_info0 comes last on the wire.
        /// </summary>
        private readonly List<userUnitInfo> _channel_info1 = new List<userUnitInfo>();
        private readonly List<userUnitInfo> _channel_info2 = new List<userUnitInfo>();
        private readonly List<userUnitInfo> _channel_info0 = new List<userUnitInfo>();
        private uint _score;
        /// <summary>
        /// Starts null; when it stays null, tag 10 is skipped and a receiver sees inspire_info as
        /// null.
        /// </summary>
        private InspireInfo _inspire_info;
        private uint _pos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"erg_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_score
        {
            get { return _erg_score; }
            set { _erg_score = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"wlm_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_score
        {
            get { return _wlm_score; }
            set { _wlm_score = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"reborn_time_left", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint reborn_time_left
        {
            get { return _reborn_time_left; }
            set { _reborn_time_left = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.FixedSize), DefaultValue(default(float))]
        public float left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// Each userUnitInfo entry is written as a separate key 0x32 plus length prefix.
        /// </summary>
        [ProtoMember(6, Name = @"channel_info1", DataFormat = DataFormat.Default)]
        public List<userUnitInfo> channel_info1
        {
            get { return _channel_info1; }
        }

        [ProtoMember(7, Name = @"channel_info2", DataFormat = DataFormat.Default)]
        public List<userUnitInfo> channel_info2
        {
            get { return _channel_info2; }
        }

        /// <summary>
        /// Tag 8, key 0x42; an entry written here is read back into channel_info0 only, never into
        /// the other two lists.
        /// </summary>
        [ProtoMember(8, Name = @"channel_info0", DataFormat = DataFormat.Default)]
        public List<userUnitInfo> channel_info0
        {
            get { return _channel_info0; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        /// <summary>
        /// Nested InspireInfo at tag 10, key 0x52; the same InspireInfo type appears in
        /// stAckInspirCBR_SC at tag 2.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"inspire_info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public InspireInfo inspire_info
        {
            get { return _inspire_info; }
            set { _inspire_info = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Unknown tags above 11 or between declared ones are kept here and re-emitted after the
        /// declared fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A repeated CBRRankInfo at tag 1 plus one optional CBRRankInfo at tag 2; the two are separate
    /// objects even when they describe the same entry.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBRRank_SC")]
    public class stAckCBRRank_SC : IExtensible
    {
        /// <summary>
        /// Appended to in wire order; the code does not sort or deduplicate entries, so an entry
        /// repeated on the wire appears twice.
        /// </summary>
        private readonly List<CBRRankInfo> _rank_info = new List<CBRRankInfo>();
        /// <summary>
        /// Null unless tag 2 was present in the payload or a caller assigns it.
        /// </summary>
        private CBRRankInfo _self_info;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"rank_info", DataFormat = DataFormat.Default)]
        public List<CBRRankInfo> rank_info
        {
            get { return _rank_info; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"self_info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public CBRRankInfo self_info
        {
            get { return _self_info; }
            set { _self_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two signed ints and a ulong. server_time is a varint, so its size grows with the value:
    /// 1,000,000,000 needs five bytes, and 0 writes nothing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBUIInfo_SC")]
    public class stAckCBUIInfo_SC : IExtensible
    {
        private int _status;
        private int _auto_enter;
        private ulong _server_time;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Same type and name as auto_enter in stReqCBAutoEnter_CS, also at tag 1 there, so the
        /// value can be copied across without conversion.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"auto_enter", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int auto_enter
        {
            get { return _auto_enter; }
            set { _auto_enter = value; }
        }

        /// <summary>
        /// ulong varint at tag 3, key 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"server_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong server_time
        {
            get { return _server_time; }
            set { _server_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One unsigned result code at tag 1; ret = 0 encodes to an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCLGCampChief_SC")]
    public class stAckCLGCampChief_SC : IExtensible
    {
        private uint _ret;
        private IExtension extensionObject;

        /// <summary>
        /// Unsigned, unlike ret in stAckCLRCampChiefCD_SC, which is int; copying between them needs
        /// a cast.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// baseid, name, charid and leftcd at tags 1 to 4. stUpdateCampChief_SC holds the same four
    /// members in a different tag order, so bytes of one cannot be parsed as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCampChiefUI_SC")]
    public class stAckCampChiefUI_SC : IExtensible
    {
        private int _baseid;
        private string _name = "";
        private ulong _charid;
        private uint _leftcd;
        private IExtension extensionObject;

        /// <summary>
        /// Signed int at tag 1; negative values cost ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"baseid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int baseid
        {
            get { return _baseid; }
            set { _baseid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// ulong at tag 3 here, but charid sits at tag 2 in stUpdateCampChief_SC.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three unsigned scalars; all-zero values encode to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckEntryCampParty_SC")]
    public class stAckEntryCampParty_SC : IExtensible
    {
        private uint _curPhyPower;
        private uint _ret;
        private uint _leftcd;
        private IExtension extensionObject;

        /// <summary>
        /// curPhyPower also appears at tag 1 of stAckAddPhyOnCPT_SC and tag 2 of
        /// stAckCampPartyInfo_SC, always as a uint varint.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"curPhyPower", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint curPhyPower
        {
            get { return _curPhyPower; }
            set { _curPhyPower = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Map id, three coordinates and a result. mapid and ret are signed, while posx, posy and posz
    /// are uint, so negative coordinates cannot be stored here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckHuntPlayer_SC")]
    public class stAckHuntPlayer_SC : IExtensible
    {
        private int _mapid;
        private uint _posx;
        private uint _posy;
        private uint _posz;
        private int _ret;
        private IExtension extensionObject;

        /// <summary>
        /// Signed int at tag 1, whereas stXSBoardInfo declares mapid as uint at tag 6.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mapid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mapid
        {
            get { return _mapid; }
            set { _mapid = value; }
        }

        /// <summary>
        /// Coordinates are whole-number uint varints, not floats; 1000 encodes as E8 07 after key
        /// 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"posx", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint posx
        {
            get { return _posx; }
            set { _posx = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"posy", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint posy
        {
            get { return _posy; }
            set { _posy = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"posz", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint posz
        {
            get { return _posz; }
            set { _posz = value; }
        }

        /// <summary>
        /// Signed result at tag 5, key 0x28.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Single signed result; layout identical to stAckCBAutoEnter_SC, stAckBuyReborn_SC and the
    /// other one-int res replies, so the bytes alone do not tell these messages apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckRegisCBRes_SC")]
    public class stAckRegisCBRes_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        /// <summary>
        /// 0 is the default and is omitted, so only non-zero results take up space.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The same three userUnitInfo lists as stAckCBRInfo_SC but at tags 1 to 3 instead of 6 to 8,
    /// so the two messages are not interchangeable on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckSyncChannel_SC")]
    public class stAckSyncChannel_SC : IExtensible
    {
        /// <summary>
        /// Readonly; reading appends to it and never clears it first.
        /// </summary>
        private readonly List<userUnitInfo> _channel_info1 = new List<userUnitInfo>();
        private readonly List<userUnitInfo> _channel_info2 = new List<userUnitInfo>();
        private readonly List<userUnitInfo> _channel_info0 = new List<userUnitInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// Key 0x0A, one per entry; an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = @"channel_info1", DataFormat = DataFormat.Default)]
        public List<userUnitInfo> channel_info1
        {
            get { return _channel_info1; }
        }

        [ProtoMember(2, Name = @"channel_info2", DataFormat = DataFormat.Default)]
        public List<userUnitInfo> channel_info2
        {
            get { return _channel_info2; }
        }

        [ProtoMember(3, Name = @"channel_info0", DataFormat = DataFormat.Default)]
        public List<userUnitInfo> channel_info0
        {
            get { return _channel_info0; }
        }

        /// <summary>
        /// Extension hook; unknown tags survive a read and re-serialize cycle.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; a new instance encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyCBChallengeRes_SC")]
    public class stNtyCBChallengeRes_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two lists of stSimpleItemInfo submessages at tags 1 and 2, then seven scalars and three
    /// names. rank_rewards here is a list of messages (wire type 2), while stNtyCBRFinalRes_SC's
    /// rank_rewards is a list of ints (wire type 0), so the same name means different wire types.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyCBFinalRes_SC")]
    public class stNtyCBFinalRes_SC : IExtensible
    {
        /// <summary>
        /// Each stSimpleItemInfo is written as key 0x0A, a length, and that item's own encoding.
        /// </summary>
        private readonly List<stSimpleItemInfo> _score_personal_rewards = new List<stSimpleItemInfo>();
        private readonly List<stSimpleItemInfo> _rank_rewards = new List<stSimpleItemInfo>();
        /// <summary>
        /// Signed int at tag 3 here, but tag 1 in stNtyCBRFinalRes_SC.
        /// </summary>
        private int _winner;
        private uint _camp_score;
        private uint _personal_score;
        private uint _win_match;
        /// <summary>
        /// Unsigned varint at tag 7; a value of 0 is not written.
        /// </summary>
        private uint _max_win_streak;
        private uint _score_rank;
        private string _rank_no1_name = "";
        private string _rank_no2_name = "";
        private string _rank_no3_name = "";
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"score_personal_rewards", DataFormat = DataFormat.Default)]
        public List<stSimpleItemInfo> score_personal_rewards
        {
            get { return _score_personal_rewards; }
        }

        [ProtoMember(2, Name = @"rank_rewards", DataFormat = DataFormat.Default)]
        public List<stSimpleItemInfo> rank_rewards
        {
            get { return _rank_rewards; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"winner", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int winner
        {
            get { return _winner; }
            set { _winner = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"camp_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_score
        {
            get { return _camp_score; }
            set { _camp_score = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"personal_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint personal_score
        {
            get { return _personal_score; }
            set { _personal_score = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"win_match", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint win_match
        {
            get { return _win_match; }
            set { _win_match = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"max_win_streak", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max_win_streak
        {
            get { return _max_win_streak; }
            set { _max_win_streak = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"score_rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score_rank
        {
            get { return _score_rank; }
            set { _score_rank = value; }
        }

        /// <summary>
        /// Tags 9 to 11 hold three names; each starts as "" and is written only when non-empty.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"rank_no1_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rank_no1_name
        {
            get { return _rank_no1_name; }
            set { _rank_no1_name = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"rank_no2_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rank_no2_name
        {
            get { return _rank_no2_name; }
            set { _rank_no2_name = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"rank_no3_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rank_no3_name
        {
            get { return _rank_no3_name; }
            set { _rank_no3_name = value; }
        }

        /// <summary>
        /// Extension hook; unknown tags are kept per instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two unsigned request parameters at tags 1 and 2; with both 0 the request encodes to zero
    /// bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCampKillRank_CS")]
    public class stReqCampKillRank_CS : IExtensible
    {
        private uint _rtype;
        private uint _camp_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"rtype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rtype
        {
            get { return _rtype; }
            set { _rtype = value; }
        }

        /// <summary>
        /// camp_id is uint at tag 2 here and likewise uint in the other contracts that carry
        /// camp_id.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"camp_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One ulong target at tag 1; 0 is omitted, so an unset target writes an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChallengePlayer_CS")]
    public class stReqChallengePlayer_CS : IExtensible
    {
        private ulong _target_user_id;
        private IExtension extensionObject;

        /// <summary>
        /// A ulong varint takes one byte for values below 128 and up to ten for the largest values.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"target_user_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong target_user_id
        {
            get { return _target_user_id; }
            set { _target_user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One row of a board: rank, camp, character, name, kill count, map and an online flag at tags
    /// 1 to 7. It is carried as a list in stAckXSBoard_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stXSBoardInfo")]
    public class stXSBoardInfo : IExtensible
    {
        /// <summary>
        /// Unsigned; a rank of 0 matches the default and is not written.
        /// </summary>
        private uint _rank;
        private uint _camp_id;
        private ulong _charid;
        private string _name = "";
        private uint _kill_num;
        private uint _mapid;
        private bool _online;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"camp_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        /// <summary>
        /// ulong, so it can hold the same value as userUnitInfo.charid without a cast.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"kill_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint kill_num
        {
            get { return _kill_num; }
            set { _kill_num = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"mapid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mapid
        {
            get { return _mapid; }
            set { _mapid = value; }
        }

        /// <summary>
        /// bool at tag 7 (key 0x38); false, the default, is left out.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"online", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool online
        {
            get { return _online; }
            set { _online = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three fields: ulong charid, signed level and name. Used as the list entry of
    /// stAckZSBoard_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stZSBoardInfo")]
    public class stZSBoardInfo : IExtensible
    {
        private ulong _charid;
        private int _level;
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        /// <summary>
        /// Signed int at tag 2; a negative level would cost ten varint bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two bool flags and four uint amounts, embedded in stAckCBRInfo_SC at tag 10 and
    /// stAckInspirCBR_SC at tag 2. An all-default instance encodes to zero bytes, and an embedded
    /// empty instance still writes its key and a zero length.
    /// </summary>
    [Serializable, ProtoContract(Name = @"InspireInfo")]
    public class InspireInfo : IExtensible
    {
        private bool _g_max;
        private bool _d_max;
        private uint _inspire_need_gold;
        private uint _inspire_need_diamond;
        private uint _gold_ft_add;
        private uint _diamond_ft_add;
        private IExtension extensionObject;

        /// <summary>
        /// bool at tag 1; only true is written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"g_max", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool g_max
        {
            get { return _g_max; }
            set { _g_max = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"d_max", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool d_max
        {
            get { return _d_max; }
            set { _d_max = value; }
        }

        /// <summary>
        /// uint varint at tag 3; 0 is omitted.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"inspire_need_gold", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint inspire_need_gold
        {
            get { return _inspire_need_gold; }
            set { _inspire_need_gold = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"inspire_need_diamond", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint inspire_need_diamond
        {
            get { return _inspire_need_diamond; }
            set { _inspire_need_diamond = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"gold_ft_add", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gold_ft_add
        {
            get { return _gold_ft_add; }
            set { _gold_ft_add = value; }
        }

        /// <summary>
        /// Tag 6, key 0x30; like the other three amounts, it cannot hold a negative value.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"diamond_ft_add", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint diamond_ft_add
        {
            get { return _diamond_ft_add; }
            set { _diamond_ft_add = value; }
        }

        /// <summary>
        /// Extension hook for InspireInfo; each embedding message holds its own InspireInfo
        /// instance with its own store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes unless the extension store holds fields read
    /// earlier.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCLSCEnd_SC")]
    public class ackCLSCEnd_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed result code at tag 1; 0 is omitted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCLSZhuWei_SC")]
    public class ackCLSZhuWei_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; any fields read in are only kept in the extension store.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCLDebug_CS")]
    public class reqCLDebug_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint at tag 1; setting pos_chall to 0 writes nothing, so the receiver cannot tell 0 from
    /// unset.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCLRegis_CS")]
    public class reqCLRegis_CS : IExtensible
    {
        private uint _pos_chall;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"pos_chall", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos_chall
        {
            get { return _pos_chall; }
            set { _pos_chall = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint at tag 1 (key 0x08).
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCLSCZhuWei_CS")]
    public class reqCLSCZhuWei_CS : IExtensible
    {
        private uint _zhuwei_no;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"zhuwei_no", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint zhuwei_no
        {
            get { return _zhuwei_no; }
            set { _zhuwei_no = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Single uint curPhyPower at tag 1; a value of 0 produces an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckAddPhyOnCPT_SC")]
    public class stAckAddPhyOnCPT_SC : IExtensible
    {
        private uint _curPhyPower;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"curPhyPower", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint curPhyPower
        {
            get { return _curPhyPower; }
            set { _curPhyPower = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single bool at tag 1. stReqAutoQueue_CS has the identical layout, so true encodes as 08 01
    /// in both and false as zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckAutoQueue_SC")]
    public class stAckAutoQueue_SC : IExtensible
    {
        private bool _type;
        private IExtension extensionObject;

        /// <summary>
        /// Named type but declared bool; only false and true are representable.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed result at tag 1; same wire layout as the other single-res replies.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckBuyReborn_SC")]
    public class stAckBuyReborn_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Signed res at tag 1, key 0x08.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBChallenge_SC")]
    public class stAckCBChallenge_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBQuitBattle_SC")]
    public class stAckCBQuitBattle_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single FixedSize float at tag 1: key 0x0D then four bytes whenever the value is not 0.0f.
    /// stAckCBRInfo_SC carries reborn_time_left as a uint varint instead, so the two are read
    /// differently.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBRDie_SC")]
    public class stAckCBRDie_SC : IExtensible
    {
        private float _reborn_time_left;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"reborn_time_left", DataFormat = DataFormat.FixedSize), DefaultValue(default(float))]
        public float reborn_time_left
        {
            get { return _reborn_time_left; }
            set { _reborn_time_left = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A signed result, a uint position and one nested userUnitInfo. When info is null its tag 3 is
    /// skipped, so a reader must null-check info.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBRPlace_SC")]
    public class stAckCBRPlace_SC : IExtensible
    {
        private int _res;
        private uint _pos;
        private userUnitInfo _info;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Nested userUnitInfo at tag 3, key 0x1A, length-prefixed.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public userUnitInfo info
        {
            get { return _info; }
            set { _info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One nested userUnitInfo at tag 1; null is not written, so an instance without pop_info
    /// encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBRPopQueue_SC")]
    public class stAckCBRPopQueue_SC : IExtensible
    {
        private userUnitInfo _pop_info;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"pop_info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public userUnitInfo pop_info
        {
            get { return _pop_info; }
            set { _pop_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Signed res at tag 1; stAckCBReborn_SC below has exactly the same layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBRReborn_SC")]
    public class stAckCBRReborn_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same single-res layout as stAckCBRReborn_SC; only the contract name tells them apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCBReborn_SC")]
    public class stAckCBReborn_SC : IExtensible
    {
        private int _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A signed ret at tag 1 and a uint leftcd at tag 2; ret is int here but uint in
    /// stAckCLGCampChief_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCLRCampChiefCD_SC")]
    public class stAckCLRCampChiefCD_SC : IExtensible
    {
        private int _ret;
        private uint _leftcd;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// uint at tag 2, key 0x10; leftcd is a uint in every contract here that declares it.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Eleven fields covering the camp id, two names with their sex values, coin and guild counts,
    /// guanwei, zhangong, a signed timer and a flag. Strings start as "" and scalars at 0, so a
    /// reader sees those values for every tag that was left out.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCampMainInfo_SC")]
    public class stAckCampMainInfo_SC : IExtensible
    {
        private uint _camp_id;
        /// <summary>
        /// Initialised to "" so an absent tag 2 reads back as "" instead of null.
        /// </summary>
        private string _wlm_master_name = "";
        private uint _wlm_master_sex;
        private string _erg_master_name = "";
        private uint _erg_master_sex;
        private uint _camp_coins;
        private uint _guild_num;
        private uint _guanwei;
        private uint _zhangong;
        /// <summary>
        /// Signed int at tag 10 (key 0x50); a negative value is sign-extended and takes ten bytes.
        /// </summary>
        private int _left_change_camp_time;
        private bool _is_campbattle_time;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"camp_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"wlm_master_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string wlm_master_name
        {
            get { return _wlm_master_name; }
            set { _wlm_master_name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"wlm_master_sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_master_sex
        {
            get { return _wlm_master_sex; }
            set { _wlm_master_sex = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"erg_master_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string erg_master_name
        {
            get { return _erg_master_name; }
            set { _erg_master_name = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"erg_master_sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_master_sex
        {
            get { return _erg_master_sex; }
            set { _erg_master_sex = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"camp_coins", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_coins
        {
            get { return _camp_coins; }
            set { _camp_coins = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"guild_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guild_num
        {
            get { return _guild_num; }
            set { _guild_num = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"guanwei", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guanwei
        {
            get { return _guanwei; }
            set { _guanwei = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"zhangong", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint zhangong
        {
            get { return _zhangong; }
            set { _zhangong = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"left_change_camp_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int left_change_camp_time
        {
            get { return _left_change_camp_time; }
            set { _left_change_camp_time = value; }
        }

        /// <summary>
        /// bool at tag 11, key 0x58; false is left out.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"is_campbattle_time", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool is_campbattle_time
        {
            get { return _is_campbattle_time; }
            set { _is_campbattle_time = value; }
        }

        /// <summary>
        /// Extension hook; a newer peer's extra fields past tag 11 land in the extension store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Four uint values and one bool at tags 1 to 5; all-zero and false values give an empty
    /// encoding.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCampPartyInfo_SC")]
    public class stAckCampPartyInfo_SC : IExtensible
    {
        private uint _maxHangTime;
        private uint _curPhyPower;
        private uint _leftcd;
        private uint _perLose;
        private bool _hasrwd;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"maxHangTime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint maxHangTime
        {
            get { return _maxHangTime; }
            set { _maxHangTime = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"curPhyPower", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint curPhyPower
        {
            get { return _curPhyPower; }
            set { _curPhyPower = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"perLose", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint perLose
        {
            get { return _perLose; }
            set { _perLose = value; }
        }

        /// <summary>
        /// bool at tag 5; only true writes bytes (28 01).
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"hasrwd", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool hasrwd
        {
            get { return _hasrwd; }
            set { _hasrwd = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckCampPartyRwd_SC")]
    public class stAckCampPartyRwd_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint creep_id at tag 1; stReqChallengeCreep_CS has the same layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckChallengeCreep_SC")]
    public class stAckChallengeCreep_SC : IExtensible
    {
        private uint _creep_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"creep_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint creep_id
        {
            get { return _creep_id; }
            set { _creep_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A list of stNpcInfo at tag 1 and a uint npc_id at tag 2. Each list entry can itself hold a
    /// nested stNpcAttr, so one entry encodes as a submessage containing another submessage.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckChallengeNpc_SC")]
    public class stAckChallengeNpc_SC : IExtensible
    {
        /// <summary>
        /// Created with the instance and appended to while reading; entries keep their wire order.
        /// </summary>
        private readonly List<stNpcInfo> _npc_infos = new List<stNpcInfo>();
        private uint _npc_id;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"npc_infos", DataFormat = DataFormat.Default)]
        public List<stNpcInfo> npc_infos
        {
            get { return _npc_infos; }
        }

        /// <summary>
        /// uint at tag 2; whether it matches an npc_id inside npc_infos is not checked here.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"npc_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint npc_id
        {
            get { return _npc_id; }
            set { _npc_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// res is unsigned here, while most other replies declare res as int; copying between them
    /// needs a cast.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckChallengePlayer_SC")]
    public class stAckChallengePlayer_SC : IExtensible
    {
        private uint _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint ret at tag 1; 0 encodes to an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckChangeCamp_SC")]
    public class stAckChangeCamp_SC : IExtensible
    {
        private uint _ret;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Signed res at tag 1 and uint pos at tag 2; with res = 3 and pos = 2 it encodes as 08 03 10
    /// 02.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckEnterCB_SC")]
    public class stAckEnterCB_SC : IExtensible
    {
        private int _res;
        private uint _pos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Signed res and a nested InspireInfo; when inspire_info is null, tag 2 is not written, so
    /// readers must null-check it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckInspirCBR_SC")]
    public class stAckInspirCBR_SC : IExtensible
    {
        private int _res;
        private InspireInfo _inspire_info;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"inspire_info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public InspireInfo inspire_info
        {
            get { return _inspire_info; }
            set { _inspire_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckLeaveCampParty_SC")]
    public class stAckLeaveCampParty_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckMapUserStatus_SC")]
    public class stAckMapUserStatus_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// bool pk_flag at tag 1 and two uint counters at tags 2 and 3; pk_flag = false with kill = 5
    /// encodes as 10 05 only.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckScoreChange_SC")]
    public class stAckScoreChange_SC : IExtensible
    {
        private bool _pk_flag;
        private uint _kill;
        private uint _score;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"pk_flag", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool pk_flag
        {
            get { return _pk_flag; }
            set { _pk_flag = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"kill", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint kill
        {
            get { return _kill; }
            set { _kill = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Signed res at tag 1 and uint camp_id at tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckSelectCamp_SC")]
    public class stAckSelectCamp_SC : IExtensible
    {
        private int _res;
        private uint _camp_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"camp_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// camp_id at tag 1, a list of stXSBoardInfo at tag 2, then self_kill, camp_coins and
    /// self_rank. protobuf-net writes members in tag order, so the list bytes come between camp_id
    /// and self_kill.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckXSBoard_SC")]
    public class stAckXSBoard_SC : IExtensible
    {
        private uint _camp_id;
        /// <summary>
        /// Readonly list of board rows; reading appends, and an empty list writes no tag-2 entries.
        /// </summary>
        private readonly List<stXSBoardInfo> _info = new List<stXSBoardInfo>();
        private uint _self_kill;
        private uint _camp_coins;
        private uint _self_rank;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"camp_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        [ProtoMember(2, Name = @"info", DataFormat = DataFormat.Default)]
        public List<stXSBoardInfo> info
        {
            get { return _info; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"self_kill", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint self_kill
        {
            get { return _self_kill; }
            set { _self_kill = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"camp_coins", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_coins
        {
            get { return _camp_coins; }
            set { _camp_coins = value; }
        }

        /// <summary>
        /// Unsigned at tag 5; a self_rank of 0 is not written.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"self_rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint self_rank
        {
            get { return _self_rank; }
            set { _self_rank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Only a list of stZSBoardInfo at tag 1; an empty list encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckZSBoard_SC")]
    public class stAckZSBoard_SC : IExtensible
    {
        /// <summary>
        /// Entries are appended in the order they arrive on the wire.
        /// </summary>
        private readonly List<stZSBoardInfo> _info = new List<stZSBoardInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<stZSBoardInfo> info
        {
            get { return _info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// name at tag 1, then no, sex and st as uint varints at tags 2 to 4. Used as the nested item
    /// of ackCLRegisInfo_SC and ackCLRegisBattleRes_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stCLPosInfo")]
    public class stCLPosInfo : IExtensible
    {
        /// <summary>
        /// Starts as "" and is written only when non-empty.
        /// </summary>
        private string _name = "";
        private uint _no;
        private uint _sex;
        private uint _st;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"no", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint no
        {
            get { return _no; }
            set { _no = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"st", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint st
        {
            get { return _st; }
            set { _st = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stCampPartyOnEnd_SC")]
    public class stCampPartyOnEnd_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A uint at tag 1 and a repeated string at tag 2. Each list element gets its own key 0x12 and
    /// length, so an empty string in the list still writes two bytes, 12 00.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stCampPartyRwd_SC")]
    public class stCampPartyRwd_SC : IExtensible
    {
        private uint _phyPower;
        /// <summary>
        /// Readonly list of names, appended to in wire order during reading.
        /// </summary>
        private readonly List<string> _atkNames = new List<string>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"phyPower", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint phyPower
        {
            get { return _phyPower; }
            set { _phyPower = value; }
        }

        [ProtoMember(2, Name = @"atkNames", DataFormat = DataFormat.Default)]
        public List<string> atkNames
        {
            get { return _atkNames; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ulong charid at tag 1 and uint result at tag 2; both zero means an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNotifyCampChief_CS")]
    public class stNotifyCampChief_CS : IExtensible
    {
        private ulong _charid;
        private uint _result;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A nested stNpcAttr at tag 1 plus two uints. attr starts null and is skipped when null, so an
    /// entry read without tag 1 has attr == null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNpcInfo")]
    public class stNpcInfo : IExtensible
    {
        private stNpcAttr _attr;
        private uint _npc_id;
        private uint _pos;
        private IExtension extensionObject;

        /// <summary>
        /// Nested message at tag 1 (key 0x0A); its length prefix covers the whole stNpcAttr
        /// encoding.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"attr", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stNpcAttr attr
        {
            get { return _attr; }
            set { _attr = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"npc_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint npc_id
        {
            get { return _npc_id; }
            set { _npc_id = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A camp NPC's fighting attributes, as CampManager copies them onto the NPC's AIHeroInfo.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNpcAttr")]
    public class stNpcAttr : IExtensible
    {
        /// <summary>
        /// All eleven stat fields are uint varints at tags 1 to 11, so none can be negative; each
        /// starts at 0 and is left off the wire while it stays 0.
        /// </summary>
        private uint _Hp;
        private uint _maxHp;
        private uint _physicDmg;
        private uint _magicDmg;
        private uint _physicDef;
        private uint _magicDef;
        private uint _atkSpeed;
        private uint _crit;
        private uint _critAdd;
        private uint _chase;
        private uint _captive;
        private IExtension extensionObject;

        /// <summary>
        /// Field and wire name are Hp with a capital H, while the next is maxHp; the wire uses only
        /// tag 1, so the casing has no effect on encoding.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"Hp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint Hp
        {
            get { return _Hp; }
            set { _Hp = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"maxHp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint maxHp
        {
            get { return _maxHp; }
            set { _maxHp = value; }
        }

        /// <summary>
        /// uint at tag 3; a value such as 150 encodes as 18 96 01.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"physicDmg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint physicDmg
        {
            get { return _physicDmg; }
            set { _physicDmg = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"magicDmg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magicDmg
        {
            get { return _magicDmg; }
            set { _magicDmg = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"physicDef", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint physicDef
        {
            get { return _physicDef; }
            set { _physicDef = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"magicDef", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magicDef
        {
            get { return _magicDef; }
            set { _magicDef = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"atkSpeed", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint atkSpeed
        {
            get { return _atkSpeed; }
            set { _atkSpeed = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"crit", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint crit
        {
            get { return _crit; }
            set { _crit = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"critAdd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint critAdd
        {
            get { return _critAdd; }
            set { _critAdd = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"chase", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint chase
        {
            get { return _chase; }
            set { _chase = value; }
        }

        /// <summary>
        /// Tag 11, key 0x58; still a single-byte key.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"captive", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint captive
        {
            get { return _captive; }
            set { _captive = value; }
        }

        /// <summary>
        /// Extension hook for the stat block; each stNpcInfo holds its own stNpcAttr with its own
        /// store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two uint scores at tags 1 and 2, the same names and tags as the first two fields of
    /// stAckCBInfo_SC and stAckCBRInfo_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyCBCampInfo_SC")]
    public class stNtyCBCampInfo_SC : IExtensible
    {
        private uint _erg_score;
        private uint _wlm_score;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"erg_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint erg_score
        {
            get { return _erg_score; }
            set { _erg_score = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"wlm_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint wlm_score
        {
            get { return _wlm_score; }
            set { _wlm_score = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyCBChallengeBegin_SC")]
    public class stNtyCBChallengeBegin_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyCBLocalBattleEnd_SC")]
    public class stNtyCBLocalBattleEnd_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One bool at tag 1, the same layout as stAckAutoQueue_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqAutoQueue_CS")]
    public class stReqAutoQueue_CS : IExtensible
    {
        private bool _type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqBuyReborn_CS")]
    public class stReqBuyReborn_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed int at tag 1; a negative auto_enter would take ten varint bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBAutoEnter_CS")]
    public class stReqCBAutoEnter_CS : IExtensible
    {
        private int _auto_enter;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"auto_enter", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int auto_enter
        {
            get { return _auto_enter; }
            set { _auto_enter = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One ulong user_id at tag 1; 0 writes nothing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBChallenge_CS")]
    public class stReqCBChallenge_CS : IExtensible
    {
        private ulong _user_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"user_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint op at tag 1; 0 produces an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBDebug_CS")]
    public class stReqCBDebug_CS : IExtensible
    {
        private uint _op;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"op", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBInfo_CS")]
    public class stReqCBInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBQuitBattle_CS")]
    public class stReqCBQuitBattle_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBRInfo_CS")]
    public class stReqCBRInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint channel at tag 1. Channel 0 is the default and is not written, so asking for
    /// channel 0 sends an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBRPlace_CS")]
    public class stReqCBRPlace_CS : IExtensible
    {
        private uint _channel;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"channel", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBRRank_CS")]
    public class stReqCBRRank_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBRReborn_CS")]
    public class stReqCBRReborn_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBReborn_CS")]
    public class stReqCBReborn_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCBUIInfo_CS")]
    public class stReqCBUIInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One ulong charid at tag 1 (key 0x08).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCLGCampChief_CS")]
    public class stReqCLGCampChief_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCLRCampChiefCD_CS")]
    public class stReqCLRCampChiefCD_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCampChiefInfo_CS")]
    public class stReqCampChiefInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint campid at tag 1; stReqCampPartyInfo_CS has the identical layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCampChiefUI_CS")]
    public class stReqCampChiefUI_CS : IExtensible
    {
        private uint _campid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"campid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint campid
        {
            get { return _campid; }
            set { _campid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCampMainInfo_CS")]
    public class stReqCampMainInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint campid at tag 1; campid 0 writes nothing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCampPartyInfo_CS")]
    public class stReqCampPartyInfo_CS : IExtensible
    {
        private uint _campid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"campid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint campid
        {
            get { return _campid; }
            set { _campid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCampPartyRwd_CS")]
    public class stReqCampPartyRwd_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint creep_id at tag 1, the same layout as stAckChallengeCreep_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChallengeCreep_CS")]
    public class stReqChallengeCreep_CS : IExtensible
    {
        private uint _creep_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"creep_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint creep_id
        {
            get { return _creep_id; }
            set { _creep_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint npc_id at tag 1, matching the uint npc_id at tag 2 of stAckChallengeNpc_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChallengeNpc_CS")]
    public class stReqChallengeNpc_CS : IExtensible
    {
        private uint _npc_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"npc_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint npc_id
        {
            get { return _npc_id; }
            set { _npc_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChangeCamp_CS")]
    public class stReqChangeCamp_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed int type at tag 1; 0 is omitted and a negative value costs ten bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqEnterCB_CSC")]
    public class stReqEnterCB_CSC : IExtensible
    {
        private int _type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqEntryCampParty_CS")]
    public class stReqEntryCampParty_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqFreshZSBoard_CS")]
    public class stReqFreshZSBoard_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One ulong charid at tag 1; stReqXuanShangHunt_CS has the same layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHuntPlayer_CS")]
    public class stReqHuntPlayer_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed int type at tag 1 (key 0x08).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqInspirCBR_CS")]
    public class stReqInspirCBR_CS : IExtensible
    {
        private int _type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqLeaveCampParty_CS")]
    public class stReqLeaveCampParty_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqMapUserStatus_CS")]
    public class stReqMapUserStatus_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRegisCB_CS")]
    public class stReqRegisCB_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One uint camp_id at tag 1; camp_id 0 is omitted, so selecting 0 sends an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqSelectCamp_CS")]
    public class stReqSelectCamp_CS : IExtensible
    {
        private uint _camp_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"camp_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No declared members; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqSyncChannel_CS")]
    public class stReqSyncChannel_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One ulong charid at tag 1, the same layout as stReqHuntPlayer_CS.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqXuanShangHunt_CS")]
    public class stReqXuanShangHunt_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// st at tag 1, then the b-side name and sex at tags 2 and 4 and the a-side at tags 3 and 5.
    /// Wire order follows tag numbers, so name_b is written before name_a even though a sorts
    /// first.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stSelectGroupInfo")]
    public class stSelectGroupInfo : IExtensible
    {
        private uint _st;
        /// <summary>
        /// Starts as "" so an absent tag 2 reads back as an empty name rather than null.
        /// </summary>
        private string _name_b = "";
        private string _name_a = "";
        private uint _sex_b;
        private uint _sex_a;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"st", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint st
        {
            get { return _st; }
            set { _st = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name_b", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name_b
        {
            get { return _name_b; }
            set { _name_b = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"name_a", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name_a
        {
            get { return _name_a; }
            set { _name_a = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"sex_b", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sex_b
        {
            get { return _sex_b; }
            set { _sex_b = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"sex_a", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sex_a
        {
            get { return _sex_a; }
            set { _sex_a = value; }
        }

        /// <summary>
        /// Extension hook; each list entry in ackCLSelectCraft_SC has its own store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The same four members as stAckCampChiefUI_SC, but charid is at tag 2, leftcd at tag 3 and
    /// name at tag 4, so the two encodings differ even when the values match.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stUpdateCampChief_SC")]
    public class stUpdateCampChief_SC : IExtensible
    {
        private int _baseid;
        private ulong _charid;
        private uint _leftcd;
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"baseid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int baseid
        {
            get { return _baseid; }
            set { _baseid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
        }

        /// <summary>
        /// String at tag 4 (key 0x22), written only when non-empty.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// rank, name, score and campid at tags 1 to 4; used both as the list entry and as self_info in
    /// stAckCBRRank_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CBRRankInfo")]
    public class CBRRankInfo : IExtensible
    {
        /// <summary>
        /// Unsigned rank; 0 is the default and is not written, so a rank-0 entry reads back the
        /// same as one without a rank.
        /// </summary>
        private uint _rank;
        private string _name = "";
        private uint _score;
        private uint _campid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"campid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint campid
        {
            get { return _campid; }
            set { _campid = value; }
        }

        /// <summary>
        /// Extension hook; list entries and self_info each keep their own unknown fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
