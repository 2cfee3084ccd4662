/*
 * Declares protobuf-net contracts as request classes (stReq*_CS) and reply classes (stRet*_SC)
 * with no behaviour; callers fill properties and hand objects to the serializer. Most replies put
 * ret on tag 1 and move the fields they echo up by one tag, so in those pairs room, state, charid
 * and pos sit on different tags in request and reply, while stRetNewGBUserScore_SC keeps flag on
 * tag 1 like its request. Every scalar field starts at the same value as its DefaultValue, and
 * every list is a readonly instance created with the object, so nothing on a fresh object reads as
 * null. Undeclared tags met while decoding are kept in each class's extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Messages of the new guild battle (FCDArea, FCDEmbattle, FCDInfo, FCDLeaderDefence). No file of src/ named
// them, so their names and tags follow the neighbouring stNewGB* messages of GuildBattle.cs.
namespace ProtoMsg
{
    /// <summary>
    /// Asks for the new guild battle's area: phase, both guilds and their ten rooms.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBInfo_CS")]
    public class stReqNewGBInfo_CS : IExtensible
    {
        /// <summary>
        /// The only member, so a fresh request encodes to an empty body.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The area: state is the phase (0 none, 1 ready day, 2 battle day), left_time the seconds left in it;
    /// lhs is the player's guild, rhs the opponent; lhs_list and rhs_list are their rooms.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBInfo_SC")]
    public class stRetNewGBInfo_SC : IExtensible
    {
        /// <summary>
        /// Field initializer and DefaultValue must agree: protobuf-net leaves an absent field at
        /// whatever the constructor set, so if they differed an omitted state would decode to the
        /// initializer while an explicit zero would not be sent at all.
        /// </summary>
        private uint _state = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Unsigned varint on tag 2; 0 is left out, and 3600 for instance is written as 0x10 0x90
        /// 0x1C.
        /// </summary>
        private uint _left_time = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }
        /// <summary>
        /// Strings go out as length-delimited UTF-8; lhs_name on tag 3 starts with key 0x1A, then
        /// the byte length, then the bytes.
        /// </summary>
        private string _lhs_name = "";
        [ProtoMember(3, IsRequired = false, Name = @"lhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_name
        {
            get { return _lhs_name; }
            set { _lhs_name = value; }
        }
        /// <summary>
        /// Throughout this message the rhs_* fields take the even tags and the lhs_* fields the odd
        /// ones, so rhs_name has key 0x22.
        /// </summary>
        private string _rhs_name = "";
        [ProtoMember(4, IsRequired = false, Name = @"rhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_name
        {
            get { return _rhs_name; }
            set { _rhs_name = value; }
        }
        /// <summary>
        /// Carried as an ordinary string; the class does nothing with its content.
        /// </summary>
        private string _lhs_logo = "";
        [ProtoMember(5, IsRequired = false, Name = @"lhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_logo
        {
            get { return _lhs_logo; }
            set { _lhs_logo = value; }
        }
        /// <summary>
        /// The class neither checks nor transforms the logo text, so whatever the sender set is
        /// what the receiver reads.
        /// </summary>
        private string _rhs_logo = "";
        [ProtoMember(6, IsRequired = false, Name = @"rhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_logo
        {
            get { return _rhs_logo; }
            set { _rhs_logo = value; }
        }
        /// <summary>
        /// Scores are unsigned, so a value below zero cannot be represented; lhs_score on tag 7
        /// uses key 0x38.
        /// </summary>
        private uint _lhs_score = default(uint);
        [ProtoMember(7, IsRequired = false, Name = @"lhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_score
        {
            get { return _lhs_score; }
            set { _lhs_score = value; }
        }
        /// <summary>
        /// rhs_score on tag 8 is independent of lhs_score; no total or difference is derived in
        /// this class.
        /// </summary>
        private uint _rhs_score = default(uint);
        [ProtoMember(8, IsRequired = false, Name = @"rhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_score
        {
            get { return _rhs_score; }
            set { _rhs_score = value; }
        }
        /// <summary>
        /// Readonly and created with the object, so it is never null; protobuf-net adds each
        /// decoded stNewGBInfo through the getter, one length-delimited entry per element under tag
        /// 9 (key 0x4A), keeping list order and appending to any items already present.
        /// </summary>
        private readonly List<stNewGBInfo> _lhs_list = new List<stNewGBInfo>();
        [ProtoMember(9, Name = @"lhs_list", DataFormat = DataFormat.Default)]
        public List<stNewGBInfo> lhs_list
        {
            get { return _lhs_list; }
        }
        /// <summary>
        /// Filled independently of lhs_list under tag 10 (key 0x52); nothing here requires the two
        /// lists to have equal or fixed lengths.
        /// </summary>
        private readonly List<stNewGBInfo> _rhs_list = new List<stNewGBInfo>();
        [ProtoMember(10, Name = @"rhs_list", DataFormat = DataFormat.Default)]
        public List<stNewGBInfo> rhs_list
        {
            get { return _rhs_list; }
        }
        /// <summary>
        /// Holds fields with tags above 10, or any other undeclared tag, read while decoding, so
        /// they are written back on re-encode.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Asks for one room's three defenders; flag 0 is the player's guild, 1 the opponent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBRoom_CS")]
    public class stReqNewGBRoom_CS : IExtensible
    {
        /// <summary>
        /// room is tag 1 and flag tag 2; a request for room 0 with flag 0 has an empty body.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        /// <summary>
        /// Any uint can be encoded; nothing in this class limits flag to particular values.
        /// </summary>
        private uint _flag = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        /// <summary>
        /// Null until decoding meets an undeclared tag; created lazily, so most instances carry no
        /// extension storage.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One room's defenders (pos 1 to 3, charid 0 for an empty slot); also the answer to a defence change.
    /// ret 0 is success.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBRoom_SC")]
    public class stRetNewGBRoom_SC : IExtensible
    {
        /// <summary>
        /// Unsigned, so ret codes are never negative and take at most five bytes; a ret of 0 is
        /// left out, so such a reply holds only room, flag and users.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// room and flag sit one tag higher than in stReqNewGBRoom_CS (2 and 3 against 1 and 2),
        /// since ret takes tag 1.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        /// <summary>
        /// The reply's flag is decoded on its own; nothing here checks that it echoes the value
        /// asked for.
        /// </summary>
        private uint _flag = default(uint);
        [ProtoMember(3, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        /// <summary>
        /// Repeated stRoomUserInfo under tag 4; decoding appends to the existing list, and nothing
        /// here bounds its length.
        /// </summary>
        private readonly List<stRoomUserInfo> _user_list = new List<stRoomUserInfo>();
        [ProtoMember(4, Name = @"user_list", DataFormat = DataFormat.Default)]
        public List<stRoomUserInfo> user_list
        {
            get { return _user_list; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Takes (opt 0) or leaves (opt 1) a defence slot of the player's own room; the answer is stRetNewGBRoom_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBDefence_CS")]
    public class stReqNewGBDefence_CS : IExtensible
    {
        /// <summary>
        /// Worked example: room 3, pos 1, opt 0 encodes as 0x08 0x03 0x10 0x01; opt is dropped
        /// because 0 is its default.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        /// <summary>
        /// pos on tag 2; a value of 0 is left out, so a receiver sees pos 0 whether it was set to 0
        /// or never set.
        /// </summary>
        private uint _pos = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// Nothing in the class rejects values other than 0 and 1.
        /// </summary>
        private uint _opt = default(uint);
        [ProtoMember(3, IsRequired = false, Name = @"opt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint opt
        {
            get { return _opt; }
            set { _opt = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Asks to attack an opponent room.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBAttack_CS")]
    public class stReqNewGBAttack_CS : IExtensible
    {
        /// <summary>
        /// Sole field, tag 1; room 0 is not written, leaving an empty body.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// ret 0 allows the attack on room.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBAttack_SC")]
    public class stRetNewGBAttack_SC : IExtensible
    {
        /// <summary>
        /// ret on tag 1 pushes the echoed room to tag 2, unlike the request's tag 1.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Nothing here checks that this room matches the one in the request.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Asks for one side's battle info; flag 0 is the player's guild, 1 the opponent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBUserScore_CS")]
    public class stReqNewGBUserScore_CS : IExtensible
    {
        /// <summary>
        /// flag 0 is the default and is omitted, so asking with flag 0 sends an empty body.
        /// </summary>
        private uint _flag = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One guild's battle info and its members' scores.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBUserScore_SC")]
    public class stRetNewGBUserScore_SC : IExtensible
    {
        /// <summary>
        /// Unlike most replies here there is no ret, so flag keeps tag 1, the same tag as in
        /// stReqNewGBUserScore_CS.
        /// </summary>
        private uint _flag = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        /// <summary>
        /// Name and logo are strings on tags 2 and 3, starting out non-null like every string
        /// member in this file.
        /// </summary>
        private string _guild_name = "";
        [ProtoMember(2, IsRequired = false, Name = @"guild_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        private string _guild_logo = "";
        [ProtoMember(3, IsRequired = false, Name = @"guild_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string guild_logo
        {
            get { return _guild_logo; }
            set { _guild_logo = value; }
        }
        /// <summary>
        /// Rank, score, ft and level are independent unsigned varints; the class computes none of
        /// them from the others or from user_list.
        /// </summary>
        private uint _guild_rank = default(uint);
        [ProtoMember(4, IsRequired = false, Name = @"guild_rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guild_rank
        {
            get { return _guild_rank; }
            set { _guild_rank = value; }
        }
        /// <summary>
        /// guild_score on tag 5; like every count in this message it is unsigned and omitted at 0.
        /// </summary>
        private uint _guild_score = default(uint);
        [ProtoMember(5, IsRequired = false, Name = @"guild_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guild_score
        {
            get { return _guild_score; }
            set { _guild_score = value; }
        }
        /// <summary>
        /// guild_ft on tag 6, an unsigned number passed through unchanged.
        /// </summary>
        private uint _guild_ft = default(uint);
        [ProtoMember(6, IsRequired = false, Name = @"guild_ft", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guild_ft
        {
            get { return _guild_ft; }
            set { _guild_ft = value; }
        }
        /// <summary>
        /// A string on tag 7, key 0x3A; when absent it reads as its initial value.
        /// </summary>
        private string _leader_name = "";
        [ProtoMember(7, IsRequired = false, Name = @"leader_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string leader_name
        {
            get { return _leader_name; }
            set { _leader_name = value; }
        }
        /// <summary>
        /// guild_lev on tag 8 and cur_num on tag 9 keep one-byte keys; user_list on tag 10 is the
        /// last declared member.
        /// </summary>
        private uint _guild_lev = default(uint);
        [ProtoMember(8, IsRequired = false, Name = @"guild_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guild_lev
        {
            get { return _guild_lev; }
            set { _guild_lev = value; }
        }
        /// <summary>
        /// cur_num is sent on its own; nothing ties it to user_list.Count, so the two can disagree.
        /// </summary>
        private uint _cur_num = default(uint);
        [ProtoMember(9, IsRequired = false, Name = @"cur_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cur_num
        {
            get { return _cur_num; }
            set { _cur_num = value; }
        }
        /// <summary>
        /// Repeated stNewGBUserScore under tag 10 (key 0x52); elements keep their order, and
        /// decoding appends to any already present.
        /// </summary>
        private readonly List<stNewGBUserScore> _user_list = new List<stNewGBUserScore>();
        [ProtoMember(10, Name = @"user_list", DataFormat = DataFormat.Default)]
        public List<stNewGBUserScore> user_list
        {
            get { return _user_list; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Asks for the statistics of both sides.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBTotal_CS")]
    public class stReqNewGBTotal_CS : IExtensible
    {
        /// <summary>
        /// No fields, so the request body is empty.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Statistics of both sides (lhs the player's guild): scores, destruction in percent, attacks.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBTotal_SC")]
    public class stRetNewGBTotal_SC : IExtensible
    {
        /// <summary>
        /// Names and logos are strings with the lhs_* member on the odd tag and its rhs_* twin on
        /// the next even tag, a pattern kept through tag 16.
        /// </summary>
        private string _lhs_name = "";
        [ProtoMember(1, IsRequired = false, Name = @"lhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_name
        {
            get { return _lhs_name; }
            set { _lhs_name = value; }
        }
        private string _rhs_name = "";
        [ProtoMember(2, IsRequired = false, Name = @"rhs_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_name
        {
            get { return _rhs_name; }
            set { _rhs_name = value; }
        }
        private string _lhs_logo = "";
        [ProtoMember(3, IsRequired = false, Name = @"lhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string lhs_logo
        {
            get { return _lhs_logo; }
            set { _lhs_logo = value; }
        }
        private string _rhs_logo = "";
        [ProtoMember(4, IsRequired = false, Name = @"rhs_logo", DataFormat = DataFormat.Default), DefaultValue("")]
        public string rhs_logo
        {
            get { return _rhs_logo; }
            set { _rhs_logo = value; }
        }
        /// <summary>
        /// Scores on tags 5 and 6, as unsigned varints omitted at 0.
        /// </summary>
        private uint _lhs_score = default(uint);
        [ProtoMember(5, IsRequired = false, Name = @"lhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_score
        {
            get { return _lhs_score; }
            set { _lhs_score = value; }
        }
        private uint _rhs_score = default(uint);
        [ProtoMember(6, IsRequired = false, Name = @"rhs_score", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_score
        {
            get { return _rhs_score; }
            set { _rhs_score = value; }
        }
        /// <summary>
        /// Unsigned, with no upper bound enforced by the class; a sender has to keep it in whatever
        /// range the receiver expects.
        /// </summary>
        private uint _lhs_destory = default(uint);
        [ProtoMember(7, IsRequired = false, Name = @"lhs_destory", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_destory
        {
            get { return _lhs_destory; }
            set { _lhs_destory = value; }
        }
        /// <summary>
        /// The Name in ProtoMember repeats the property name and matters only for schema output,
        /// not for the encoded bytes.
        /// </summary>
        private uint _rhs_destory = default(uint);
        [ProtoMember(8, IsRequired = false, Name = @"rhs_destory", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_destory
        {
            get { return _rhs_destory; }
            set { _rhs_destory = value; }
        }
        /// <summary>
        /// The total_atk_num pair (tags 9 and 10) and the atk_num pair (11 and 12) are separate
        /// values; the class neither sums nor compares them.
        /// </summary>
        private uint _lhs_total_atk_num = default(uint);
        [ProtoMember(9, IsRequired = false, Name = @"lhs_total_atk_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_total_atk_num
        {
            get { return _lhs_total_atk_num; }
            set { _lhs_total_atk_num = value; }
        }
        private uint _rhs_total_atk_num = default(uint);
        [ProtoMember(10, IsRequired = false, Name = @"rhs_total_atk_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_total_atk_num
        {
            get { return _rhs_total_atk_num; }
            set { _rhs_total_atk_num = value; }
        }
        private uint _lhs_atk_num = default(uint);
        [ProtoMember(11, IsRequired = false, Name = @"lhs_atk_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_atk_num
        {
            get { return _lhs_atk_num; }
            set { _lhs_atk_num = value; }
        }
        private uint _rhs_atk_num = default(uint);
        [ProtoMember(12, IsRequired = false, Name = @"rhs_atk_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_atk_num
        {
            get { return _rhs_atk_num; }
            set { _rhs_atk_num = value; }
        }
        /// <summary>
        /// Win counts on tags 13 and 14, also unchecked against the attack counts.
        /// </summary>
        private uint _lhs_win_num = default(uint);
        [ProtoMember(13, IsRequired = false, Name = @"lhs_win_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_win_num
        {
            get { return _lhs_win_num; }
            set { _lhs_win_num = value; }
        }
        private uint _rhs_win_num = default(uint);
        [ProtoMember(14, IsRequired = false, Name = @"rhs_win_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_win_num
        {
            get { return _rhs_win_num; }
            set { _rhs_win_num = value; }
        }
        /// <summary>
        /// Tag 15 is the last with a one-byte key (0x78); from tag 16 on, the key needs two bytes.
        /// </summary>
        private uint _lhs_left_num = default(uint);
        [ProtoMember(15, IsRequired = false, Name = @"lhs_left_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lhs_left_num
        {
            get { return _lhs_left_num; }
            set { _lhs_left_num = value; }
        }
        /// <summary>
        /// Tag 16 gives key 128, written as the varint 0x80 0x01.
        /// </summary>
        private uint _rhs_left_num = default(uint);
        [ProtoMember(16, IsRequired = false, Name = @"rhs_left_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rhs_left_num
        {
            get { return _rhs_left_num; }
            set { _rhs_left_num = value; }
        }
        /// <summary>
        /// Keeps any tags above 16, or otherwise undeclared, across a decode and re-encode.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Asks for the guild's defence formation (who defends which room).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBLeaderDef_CS")]
    public class stReqNewGBLeaderDef_CS : IExtensible
    {
        /// <summary>
        /// Only the extension store; the request body is empty.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The defence formation: position is the asking member's guild job (2 and up may edit), edit_state and
    /// lock_state 0 off / 1 on, user_list the members with their room (0 for none).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBLeaderDef_SC")]
    public class stRetNewGBLeaderDef_SC : IExtensible
    {
        /// <summary>
        /// ret on tag 1, then position, edit_state and lock_state as unsigned varints on tags 2 to
        /// 4; each is omitted at 0.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// A plain number; the class applies no rule based on it.
        /// </summary>
        private uint _position = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"position", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// Any uint is accepted; the class does not restrict edit_state or lock_state to 0 and 1.
        /// </summary>
        private uint _edit_state = default(uint);
        [ProtoMember(3, IsRequired = false, Name = @"edit_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint edit_state
        {
            get { return _edit_state; }
            set { _edit_state = value; }
        }
        private uint _lock_state = default(uint);
        [ProtoMember(4, IsRequired = false, Name = @"lock_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lock_state
        {
            get { return _lock_state; }
            set { _lock_state = value; }
        }
        /// <summary>
        /// Same stRoomUserInfo element type as stRetNewGBRoom_SC.user_list, but on tag 5 (key 0x2A)
        /// instead of 4.
        /// </summary>
        private readonly List<stRoomUserInfo> _user_list = new List<stRoomUserInfo>();
        [ProtoMember(5, Name = @"user_list", DataFormat = DataFormat.Default)]
        public List<stRoomUserInfo> user_list
        {
            get { return _user_list; }
        }
        /// <summary>
        /// Null on every fresh reply; set only when protobuf-net decodes an undeclared tag into
        /// this instance.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Turns formation editing on (1) or off (0).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBLeaderEdit_CS")]
    public class stReqNewGBLeaderEdit_CS : IExtensible
    {
        /// <summary>
        /// A request with state 0 has an empty body, since 0 is the default.
        /// </summary>
        private uint _state = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// ret 0: editing is now state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBLeaderEdit_SC")]
    public class stRetNewGBLeaderEdit_SC : IExtensible
    {
        /// <summary>
        /// ret on tag 1 moves state to tag 2, one above its tag in stReqNewGBLeaderEdit_CS.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// state is sent only when non-zero, so a reply with state 0 and ret 0 has an empty body.
        /// </summary>
        private uint _state = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Locks (1) or unlocks (0) the formation.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBLeaderLock_CS")]
    public class stReqNewGBLeaderLock_CS : IExtensible
    {
        /// <summary>
        /// Same layout as stReqNewGBLeaderEdit_CS, one unsigned state on tag 1, so the two requests
        /// encode to identical bytes and the bytes alone do not say which was sent.
        /// </summary>
        private uint _state = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// ret 0: the lock is now state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBLeaderLock_SC")]
    public class stRetNewGBLeaderLock_SC : IExtensible
    {
        /// <summary>
        /// Mirrors stRetNewGBLeaderEdit_SC tag for tag: ret on 1, state on 2.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// As in the edit reply, a state of 0 is not written.
        /// </summary>
        private uint _state = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Places member charid in room's slot pos; room 0 takes the member off.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBLeaderFormat_CS")]
    public class stReqNewGBLeaderFormat_CS : IExtensible
    {
        /// <summary>
        /// 64-bit unsigned varint on tag 1: 300 is written as 0x08 0xAC 0x02, and large ids take up
        /// to ten bytes; charid 0 is not sent.
        /// </summary>
        private ulong _charid = default(ulong);
        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        /// <summary>
        /// room on tag 2 and pos on tag 3; with both at 0 the request carries only charid.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        /// <summary>
        /// pos is read without any range check; 0 is the default and is dropped from the bytes.
        /// </summary>
        private uint _pos = default(uint);
        [ProtoMember(3, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// ret 0: the member is placed as asked.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNewGBLeaderFormat_SC")]
    public class stRetNewGBLeaderFormat_SC : IExtensible
    {
        /// <summary>
        /// ret takes tag 1, so charid, room and pos each sit one tag higher than in
        /// stReqNewGBLeaderFormat_CS (2, 3, 4 against 1, 2, 3).
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// A charid of 0 is omitted here too, so a reply whose charid and ret are 0 carries only
        /// room and pos.
        /// </summary>
        private ulong _charid = default(ulong);
        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        /// <summary>
        /// room and pos use keys 0x18 and 0x20 on tags 3 and 4.
        /// </summary>
        private uint _room = default(uint);
        [ProtoMember(3, IsRequired = false, Name = @"room", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint room
        {
            get { return _room; }
            set { _room = value; }
        }
        private uint _pos = default(uint);
        [ProtoMember(4, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Asks the server to place the members itself; it answers with stRetNewGBLeaderDef_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNewGBLeaderAuto_CS")]
    public class stReqNewGBLeaderAuto_CS : IExtensible
    {
        /// <summary>
        /// No fields; the encoded request is empty.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
