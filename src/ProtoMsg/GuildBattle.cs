/*
 * Guild battle message contracts, all read and written by protobuf-net through their numbered
 * fields. Nesting runs several levels deep: stRetGBFinal_SC and stRetGBRepeat_SC carry lists of
 * stGBTreeInfo, each holding two lists of stGBGroupInfo, which in turn list stGBGuildInfo entries.
 * stRoomUserInfo lists stHeroInfo, and the rank, history and room wrappers list their own element
 * types. The memberless _CS classes encode to an empty body. Defaults are skipped on write, lists
 * are appended to on read, and unknown fields are kept in each class's extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Per-user entry with nine fields numbered 1 to 9 in declaration order, one of them a nested
    /// list: hero_list entries are stHeroInfo messages written length-delimited in list order. room
    /// is signed, while room_state and pos are unsigned.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRoomUserInfo")]
    public class stRoomUserInfo : IExtensible
    {
        private ulong _charid;
        private string _user_name = "";
        private uint _pos;
        private uint _ft;
        private uint _level;
        private uint _reinf_skill;
        /// <summary>
        /// Getter-only and readonly, so hero_list is never null; reading into an instance that
        /// already holds heroes leaves the old entries ahead of the newly read ones.
        /// </summary>
        private readonly List<stHeroInfo> _hero_list = new List<stHeroInfo>();
        private uint _room_state;
        /// <summary>
        /// Signed int, unlike the uint room in stNewGBInfo; a negative value costs 10 bytes on the
        /// wire, and 0 is not sent.
        /// </summary>
        private int _room;
        private IExtension extensionObject;

        /// <summary>
        /// Field 1 with tag 0x08; charid is a ulong, so a value at the top of its range takes 10
        /// varint bytes and the whole field 11.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        /// <summary>
        /// String at field 2: tag 0x12, a length varint, then UTF-8, so a three-letter ASCII name
        /// costs 5 bytes, and an empty one is omitted.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"user_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"ft", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ft
        {
            get { return _ft; }
            set { _ft = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"reinf_skill", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint reinf_skill
        {
            get { return _reinf_skill; }
            set { _reinf_skill = value; }
        }

        /// <summary>
        /// Field 7 sub-messages use wire type 2, tag (7 &lt;&lt; 3) | 2 = 0x3A, repeated once per
        /// hero.
        /// </summary>
        [ProtoMember(7, Name = @"hero_list", DataFormat = DataFormat.Default)]
        public List<stHeroInfo> hero_list
        {
            get { return _hero_list; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"room_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room_state
        {
            get { return _room_state; }
            set { _room_state = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int room
        {
            get { return _room; }
            set { _room = value; }
        }

        /// <summary>
        /// protobuf-net calls this with createIfMissing true when it meets a field number it
        /// doesn't recognize during reading, and with false while writing to look for stored
        /// extras; Extensible.GetExtensionObject creates the store only when the ref field is still
        /// null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Group of users with a uint group number and a signed state; user_list is repeated field 1 of
    /// stGPreBUserInfo, the same element type that stRetGBPreRank_SC.rank_list uses.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGPreBGroupInfo")]
    public class stGPreBGroupInfo : IExtensible
    {
        private readonly List<stGPreBUserInfo> _user_list = new List<stGPreBUserInfo>();
        private uint _group;
        private int _state;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"user_list", DataFormat = DataFormat.Default)]
        public List<stGPreBUserInfo> user_list
        {
            get { return _user_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint group
        {
            get { return _group; }
            set { _group = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Hero record with a nested attr message, scalar identifiers and a repeated uint skill list;
    /// heroid is a ulong, while baseid and pos are uint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stHeroInfo")]
    public class stHeroInfo : IExtensible
    {
        /// <summary>
        /// The only reference-type member here without an initializer: it starts null,
        /// DefaultValue(null) keeps a null out of the output, and a reader that finds no field 1
        /// leaves it null, so code reading attr has to handle null.
        /// </summary>
        private stHeroAttrInfo _attr;
        private uint _pos;
        private uint _baseid;
        private string _name = "";
        private readonly List<uint> _skill = new List<uint>();
        private ulong _heroid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"attr", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stHeroAttrInfo attr
        {
            get { return _attr; }
            set { _attr = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"baseid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint baseid
        {
            get { return _baseid; }
            set { _baseid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Repeated uint without IsPacked, so each value carries its own tag (5 &lt;&lt; 3) | 0 =
        /// 0x28; skills 1, 2 and 3 encode as 28 01 28 02 28 03, six bytes. Order is kept and
        /// duplicates are written as given.
        /// </summary>
        [ProtoMember(5, Name = @"skill", DataFormat = DataFormat.TwosComplement)]
        public List<uint> skill
        {
            get { return _skill; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"heroid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Fifteen optional fields numbered 1 to 15, so every tag fits in one byte; field 16 would need
    /// two. The name, logo and lev members come in lhs and rhs pairs whose numbers are interleaved
    /// (rhs_name 5, lhs_name 6, rhs_logo 7, rhs_lev 8, lhs_logo 9, lhs_lev 10), so each number has
    /// to be read off its own attribute rather than inferred from position.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGuildBattle_SC")]
    public class stRetGuildBattle_SC : IExtensible
    {
        private int _battle_state;
        /// <summary>
        /// float sent as FixedSize wire type 5: four bytes after tag (2 &lt;&lt; 3) | 5 = 0x15,
        /// carrying fractions exactly as the float holds them; 0.0f is skipped.
        /// </summary>
        private float _left_time;
        private int _state;
        private uint _round;
        private string _rhs_name = "";
        private string _lhs_name = "";
        private string _rhs_logo = "";
        private uint _rhs_lev;
        private string _lhs_logo = "";
        private uint _lhs_lev;
        private uint _open_ui;
        /// <summary>
        /// reg, join_state and cheer are signed ints, while open_ui and is_cheer are uint; a
        /// negative value in any of the signed three costs 10 bytes.
        /// </summary>
        private int _reg;
        private int _join_state;
        private int _cheer;
        private uint _is_cheer;
        private IExtension extensionObject;

        /// <summary>
        /// battle_state (1) and state (3) are both signed ints, with the float left_time between
        /// them at 2; their tags are 0x08, 0x15 and 0x18.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"battle_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int battle_state
        {
            get { return _battle_state; }
            set { _battle_state = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.FixedSize), DefaultValue(default(float))]
        public float left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"round", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint round
        {
            get { return _round; }
            set { _round = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"rhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_name
        {
            get { return _rhs_name; }
            set { _rhs_name = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"lhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_name
        {
            get { return _lhs_name; }
            set { _lhs_name = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"rhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_logo
        {
            get { return _rhs_logo; }
            set { _rhs_logo = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"rhs_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_lev
        {
            get { return _rhs_lev; }
            set { _rhs_lev = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"lhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_logo
        {
            get { return _lhs_logo; }
            set { _lhs_logo = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"lhs_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_lev
        {
            get { return _lhs_lev; }
            set { _lhs_lev = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"open_ui", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint open_ui
        {
            get { return _open_ui; }
            set { _open_ui = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = @"reg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int reg
        {
            get { return _reg; }
            set { _reg = value; }
        }

        [ProtoMember(13, IsRequired = false, Name = @"join_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int join_state
        {
            get { return _join_state; }
            set { _join_state = value; }
        }

        [ProtoMember(14, IsRequired = false, Name = @"cheer", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int cheer
        {
            get { return _cheer; }
            set { _cheer = value; }
        }

        [ProtoMember(15, IsRequired = false, Name = @"is_cheer", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_cheer
        {
            get { return _is_cheer; }
            set { _is_cheer = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One group within a side of stGBTreeInfo: a list of stGBGuildInfo entries plus the uint group
    /// number.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGBGroupInfo")]
    public class stGBGroupInfo : IExtensible
    {
        private readonly List<stGBGuildInfo> _guild_list = new List<stGBGuildInfo>();
        private uint _group;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"guild_list", DataFormat = DataFormat.Default)]
        public List<stGBGuildInfo> guild_list
        {
            get { return _guild_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint group
        {
            get { return _group; }
            set { _group = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Smallest element of the tree messages: a uint win and a name. When win is 0 and name is
    /// empty, the entry still appears in its parent list, but as a tag with a zero length and no
    /// body.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGBGuildInfo")]
    public class stGBGuildInfo : IExtensible
    {
        private uint _win;
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"win", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint win
        {
            get { return _win; }
            set { _win = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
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
    /// Element of stRetGBFinal_SC.history_list; four optional fields, one string and three uints,
    /// any of which is omitted at its default.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGBRewHistoryInfo")]
    public class stGBRewHistoryInfo : IExtensible
    {
        private string _name = "";
        private uint _position;
        private uint _count;
        private uint _item_type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"position", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"item_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint item_type
        {
            get { return _item_type; }
            set { _item_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two repeated fields of the same element type, stGBGroupInfo, told apart only by field number
    /// 1 versus 2, plus a uint root. Swapping the numbers on left_group_list and right_group_list
    /// would make peers read each side as the other without any error.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGBTreeInfo")]
    public class stGBTreeInfo : IExtensible
    {
        private readonly List<stGBGroupInfo> _left_group_list = new List<stGBGroupInfo>();
        private readonly List<stGBGroupInfo> _right_group_list = new List<stGBGroupInfo>();
        /// <summary>
        /// Because 0 isn't written, a reader can't tell a root of 0 from a message that has no root
        /// field at all.
        /// </summary>
        private uint _root;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"left_group_list", DataFormat = DataFormat.Default)]
        public List<stGBGroupInfo> left_group_list
        {
            get { return _left_group_list; }
        }

        [ProtoMember(2, Name = @"right_group_list", DataFormat = DataFormat.Default)]
        public List<stGBGroupInfo> right_group_list
        {
            get { return _right_group_list; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"root", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint root
        {
            get { return _root; }
            set { _root = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds repeated stNewGBRoomUserInfo entries with a uint state and room; here room is
    /// unsigned, whereas stRoomUserInfo.room and stNewGBUserScore.room are int.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBInfo")]
    public class stNewGBInfo : IExtensible
    {
        private readonly List<stNewGBRoomUserInfo> _user_list = new List<stNewGBRoomUserInfo>();
        private uint _state;
        private uint _room;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"user_list", DataFormat = DataFormat.Default)]
        public List<stNewGBRoomUserInfo> user_list
        {
            get { return _user_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element of stRetNewGBRankList_SC.rank_list: strings name and logo plus three uints rank,
    /// score and lev, each omitted at its default.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBRankInfo")]
    public class stNewGBRankInfo : IExtensible
    {
        private string _name = "";
        private uint _rank;
        private uint _score;
        private uint _lev;
        private string _logo = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lev
        {
            get { return _lev; }
            set { _lev = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three fields: uint score, signed room and string name; only room can carry a negative value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBUserScore")]
    public class stNewGBUserScore : IExtensible
    {
        private uint _score;
        private int _room;
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        /// <summary>
        /// Signed, like stRoomUserInfo.room and unlike stNewGBInfo.room; a negative room is sent as
        /// 10 varint bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int room
        {
            get { return _room; }
            set { _room = value; }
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
    /// Element of stRetNewGBhistory_SC.log_list, with seven optional fields numbered 1 to 7. is_win
    /// is a uint rather than a bool, so any varint value round-trips, not just 0 and 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBattleLog")]
    public class stNewGBattleLog : IExtensible
    {
        private uint _is_win;
        private string _rhs_name = "";
        private uint _lhs_score;
        private uint _rhs_score;
        private uint _lhs_destory;
        private uint _rhs_destory;
        private uint _lhs_round_score;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"is_win", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"rhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_name
        {
            get { return _rhs_name; }
            set { _rhs_name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"lhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_score
        {
            get { return _lhs_score; }
            set { _lhs_score = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"rhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_score
        {
            get { return _rhs_score; }
            set { _rhs_score = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"lhs_destory", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_destory
        {
            get { return _lhs_destory; }
            set { _lhs_destory = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"rhs_destory", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_destory
        {
            get { return _rhs_destory; }
            set { _rhs_destory = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"lhs_round_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_round_score
        {
            get { return _lhs_round_score; }
            set { _lhs_round_score = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries a uint ret, a win_logo string, a list of stGBRewHistoryInfo and a list of
    /// stGBTreeInfo; tree_info is repeated, so one message can hold several trees, which arrive in
    /// list order.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBFinal_SC")]
    public class stRetGBFinal_SC : IExtensible
    {
        private string _win_logo = "";
        private uint _ret;
        /// <summary>
        /// Both lists are readonly and created with the instance, so history_list and tree_info
        /// never return null; entries are added to them rather than assigning new lists.
        /// </summary>
        private readonly List<stGBRewHistoryInfo> _history_list = new List<stGBRewHistoryInfo>();
        private readonly List<stGBTreeInfo> _tree_info = new List<stGBTreeInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"win_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string win_logo
        {
            get { return _win_logo; }
            set { _win_logo = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(3, Name = @"history_list", DataFormat = DataFormat.Default)]
        public List<stGBRewHistoryInfo> history_list
        {
            get { return _history_list; }
        }

        /// <summary>
        /// tree_info is field 4 with tag 0x22; each tree is one length-prefixed record, and inside
        /// it the group and guild lists nest two more levels.
        /// </summary>
        [ProtoMember(4, Name = @"tree_info", DataFormat = DataFormat.Default)]
        public List<stGBTreeInfo> tree_info
        {
            get { return _tree_info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// rank_list (1) of stGPreBUserInfo and uint ret (2); the list comes first by number, but
    /// protobuf-net accepts the fields in any order when reading.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBPreRank_SC")]
    public class stRetGBPreRank_SC : IExtensible
    {
        private readonly List<stGPreBUserInfo> _rank_list = new List<stGPreBUserInfo>();
        private uint _ret;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"rank_list", DataFormat = DataFormat.Default)]
        public List<stGPreBUserInfo> rank_list
        {
            get { return _rank_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// The only _CS class here with members: res, a stBattleResultHero list, the ulong charid and
    /// flag. flag is a uint, unlike the signed flag in stGuildMember, so its range is 0 to
    /// 4294967295.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBBattleResult_CS")]
    public class stNewGBBattleResult_CS : IExtensible
    {
        private uint _res;
        private readonly List<stBattleResultHero> _hero_list = new List<stBattleResultHero>();
        /// <summary>
        /// ulong, the same type as stRoomUserInfo.charid and stNewGBRoomUserInfo.charid, so values
        /// move between them without conversion.
        /// </summary>
        private ulong _charid;
        private uint _flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        /// <summary>
        /// Field 2 sub-messages, tag (2 &lt;&lt; 3) | 2 = 0x12, one record per stBattleResultHero
        /// in list order.
        /// </summary>
        [ProtoMember(2, Name = @"hero_list", DataFormat = DataFormat.Default)]
        public List<stBattleResultHero> hero_list
        {
            get { return _hero_list; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Ten fields: both sides' names, logos, scores and destory counts, plus is_win and a single
    /// score. The pairs don't share one order: lhs_name is 2 and rhs_name 3, but rhs_logo is 4 and
    /// lhs_logo 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBEndMsgNotify_SC")]
    public class stNewGBEndMsgNotify_SC : IExtensible
    {
        private uint _is_win;
        private string _lhs_name = "";
        private string _rhs_name = "";
        private string _rhs_logo = "";
        private string _lhs_logo = "";
        private uint _lhs_score;
        private uint _rhs_score;
        private uint _lhs_destory;
        private uint _rhs_destory;
        private uint _score;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"is_win", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"lhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_name
        {
            get { return _lhs_name; }
            set { _lhs_name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"rhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_name
        {
            get { return _rhs_name; }
            set { _rhs_name = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"rhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_logo
        {
            get { return _rhs_logo; }
            set { _rhs_logo = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"lhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_logo
        {
            get { return _lhs_logo; }
            set { _lhs_logo = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"lhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_score
        {
            get { return _lhs_score; }
            set { _lhs_score = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"rhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_score
        {
            get { return _rhs_score; }
            set { _rhs_score = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"lhs_destory", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_destory
        {
            get { return _lhs_destory; }
            set { _lhs_destory = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"rhs_destory", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_destory
        {
            get { return _rhs_destory; }
            set { _rhs_destory = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// Element of stNewGBInfo.user_list: a ulong charid that can take up to 10 bytes, plus uint pos
    /// and state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNewGBRoomUserInfo")]
    public class stNewGBRoomUserInfo : IExtensible
    {
        private ulong _charid;
        private uint _pos;
        private uint _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so an instance encodes to zero bytes unless its extension object holds
    /// kept fields. The other memberless _CS classes below behave the same, so their bodies are
    /// identical and nothing in the bytes tells which one was sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBFinal_CS")]
    public class stReqGBFinal_CS : IExtensible
    {
        /// <summary>
        /// The only state in this class; it becomes non-null only after protobuf-net reads a field
        /// number the class doesn't declare, and that field is written back out on the next
        /// serialization, so the body is then no longer empty.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGBPreEnter_CS")]
    public class stReqGBPreEnter_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGBPreRank_CS")]
    public class stReqGBPreRank_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGBReg_CS")]
    public class stReqGBReg_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGBRepeat_CS")]
    public class stReqGBRepeat_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGuildBattle_CS")]
    public class stReqGuildBattle_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqNewGBRankList_CS")]
    public class stReqNewGBRankList_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqNewGBhistory_CS")]
    public class stReqNewGBhistory_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Single uint ret; a ret of 0 produces an empty body, the same bytes as any memberless
    /// message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBReg_SC")]
    public class stRetGBReg_SC : IExtensible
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

    [Serializable, ProtoContract(Name = @"stRetGBRepeat_SC")]
    public class stRetGBRepeat_SC : IExtensible
    {
        private uint _ret;
        /// <summary>
        /// Readonly and handed out by tree_info, so it is never null; reading appends to it, and an
        /// empty list writes nothing for field 2.
        /// </summary>
        private readonly List<stGBTreeInfo> _tree_info = new List<stGBTreeInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        // The rematch's brackets, as the final's (GangRematchWarPage reads them as a list of stGBTreeInfo).
        [ProtoMember(2, Name = @"tree_info", DataFormat = DataFormat.Default)]
        public List<stGBTreeInfo> tree_info
        {
            get { return _tree_info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// left_time is a FixedSize float at field 1, tag (1 &lt;&lt; 3) | 5 = 0x0D, followed by
    /// repeated stNewGBRankInfo at 2 and a uint my_rank at 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBRankList_SC")]
    public class stRetNewGBRankList_SC : IExtensible
    {
        private float _left_time;
        private readonly List<stNewGBRankInfo> _rank_list = new List<stNewGBRankInfo>();
        private uint _my_rank;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.FixedSize), DefaultValue(default(float))]
        public float left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        [ProtoMember(2, Name = @"rank_list", DataFormat = DataFormat.Default)]
        public List<stNewGBRankInfo> rank_list
        {
            get { return _rank_list; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"my_rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint my_rank
        {
            get { return _my_rank; }
            set { _my_rank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wrapper for repeated stNewGBattleLog at field 1; entries keep their list order on write and
    /// read, and an empty log encodes the whole message to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBhistory_SC")]
    public class stRetNewGBhistory_SC : IExtensible
    {
        private readonly List<stNewGBattleLog> _log_list = new List<stNewGBattleLog>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"log_list", DataFormat = DataFormat.Default)]
        public List<stNewGBattleLog> log_list
        {
            get { return _log_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
