/*
 * Defines protobuf-net message contracts. stWBRankInfo is the shared row type: it appears in the
 * rank_list of stWBIsDie_SC, stRetWBMainInfo_SC and stSyncWBInfo_SC, and as the killer of
 * stWBIsDie_SC. The other classes are flat messages of scalar fields or have no fields at all.
 * Each class maps its properties to fixed tag numbers through ProtoMember and keeps values in
 * private backing fields. It implements IExtensible so that fields with undeclared tags are kept
 * per instance and written back out on re-serialization. All encoding and decoding happens in the
 * protobuf-net serializer that reads these attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    [Serializable, ProtoContract(Name = @"stWBRankInfo")]
    public class stWBRankInfo : IExtensible
    {
        /// <summary>
        /// Backing fields start at the same values the DefaultValue attributes name, so a newly
        /// constructed instance matches one decoded from a message that lacks these tags.
        /// </summary>
        private uint _rank;
        /// <summary>
        /// Starts as empty rather than null to match DefaultValue(""). An empty name is left off
        /// the wire, and decoding a message without tag 2 still yields an empty string.
        /// </summary>
        private string _name = "";
        private uint _sum_damage;
        private uint _dps;
        /// <summary>
        /// As a varint, a ulong takes from one to ten bytes depending on its magnitude.
        /// </summary>
        private ulong _charid;
        /// <summary>
        /// Extensible.GetExtensionObject fills this lazily with any tags this contract does not
        /// declare; it belongs to this instance only.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire, so renumbering breaks
        /// compatibility with data already encoded. With IsRequired false and a DefaultValue,
        /// protobuf-net skips writing rank when it is 0, so a zero rank and an absent rank decode
        /// identically.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        /// <summary>
        /// DataFormat.Default for a string writes a length prefix followed by the UTF-8 bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"sum_damage", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sum_damage
        {
            get { return _sum_damage; }
            set { _sum_damage = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"dps", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dps
        {
            get { return _dps; }
            set { _dps = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        /// <summary>
        /// protobuf-net calls this while reading, with createIfMissing true, to store unknown
        /// fields, and while writing to emit them again. When nothing is stored and createIfMissing
        /// is false, it returns null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stWBIsDie_SC")]
    public class stWBIsDie_SC : IExtensible
    {
        /// <summary>
        /// Repeated fields are readonly and get-only. protobuf-net adds decoded elements to the
        /// existing list, so deserializing into an instance that already holds rows appends rather
        /// than replaces, and callers change it with Add or Clear instead of assigning.
        /// </summary>
        private readonly List<stWBRankInfo> _rank_list = new List<stWBRankInfo>();
        private int _win;
        /// <summary>
        /// A null killer is not written, and a message without tag 3 leaves it null, so readers
        /// must check it before use.
        /// </summary>
        private stWBRankInfo _killer;
        /// <summary>
        /// Two separate lists of the same item type at tags 4 and 5. They are encoded
        /// independently, so entries never move between them.
        /// </summary>
        private readonly List<stItemBaseInfo> _rank_rew_list = new List<stItemBaseInfo>();
        private readonly List<stItemBaseInfo> _kill_rew_list = new List<stItemBaseInfo>();
        private uint _gold;
        private uint _exp;
        private uint _gold_add;
        private uint _exp_add;
        private IExtension extensionObject;

        /// <summary>
        /// No DefaultValue applies to a list. An empty list writes nothing, and each element is
        /// written as its own length-delimited tag 1 entry, in list order.
        /// </summary>
        [ProtoMember(1, Name = @"rank_list", DataFormat = DataFormat.Default)]
        public List<stWBRankInfo> rank_list
        {
            get { return _rank_list; }
        }

        /// <summary>
        /// For a signed int with TwosComplement, a negative value is sign-extended to 64 bits
        /// before varint encoding. So -1 costs ten bytes, 1 costs one byte, and 0 is omitted
        /// entirely.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"win", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }

        /// <summary>
        /// Written as a nested length-delimited message holding whichever of the five stWBRankInfo
        /// fields are non-default.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"killer", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stWBRankInfo killer
        {
            get { return _killer; }
            set { _killer = value; }
        }

        [ProtoMember(4, Name = @"rank_rew_list", DataFormat = DataFormat.Default)]
        public List<stItemBaseInfo> rank_rew_list
        {
            get { return _rank_rew_list; }
        }

        [ProtoMember(5, Name = @"kill_rew_list", DataFormat = DataFormat.Default)]
        public List<stItemBaseInfo> kill_rew_list
        {
            get { return _kill_rew_list; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"gold", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"gold_add", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gold_add
        {
            get { return _gold_add; }
            set { _gold_add = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"exp_add", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint exp_add
        {
            get { return _exp_add; }
            set { _exp_add = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetWBBufCount_SC")]
    public class stRetWBBufCount_SC : IExtensible
    {
        /// <summary>
        /// gc and dc use tags 1 and 2, as in stRetWBBuf_SC. Bytes of either type therefore decode
        /// these two fields into the other, and stRetWBBuf_SC's tag 3 would land in this class's
        /// extension object.
        /// </summary>
        private uint _gc;
        private uint _dc;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"gc", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gc
        {
            get { return _gc; }
            set { _gc = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"dc", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dc
        {
            get { return _dc; }
            set { _dc = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetWBBuf_SC")]
    public class stRetWBBuf_SC : IExtensible
    {
        private uint _gc;
        private uint _dc;
        /// <summary>
        /// Unlike the uint counters beside it, ret is a signed int, so negative codes can be
        /// carried; each negative value is written as a ten-byte varint.
        /// </summary>
        private int _ret;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"gc", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gc
        {
            get { return _gc; }
            set { _gc = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"dc", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dc
        {
            get { return _dc; }
            set { _dc = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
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

    [Serializable, ProtoContract(Name = @"stRetWBMainInfo_SC")]
    public class stRetWBMainInfo_SC : IExtensible
    {
        private int _state;
        /// <summary>
        /// left_time is signed, so negative values are encodable. Like every scalar here it is
        /// omitted when 0, so a reader cannot tell a zero time from a missing one.
        /// </summary>
        private int _left_time;
        private uint _fb;
        private uint _blood;
        /// <summary>
        /// The row list sits at tag 5 here, at tag 1 in stWBIsDie_SC and at tag 3 in
        /// stSyncWBInfo_SC. Bytes of one message decoded with another's contract would not place
        /// rows in rank_list.
        /// </summary>
        private readonly List<stWBRankInfo> _rank_list = new List<stWBRankInfo>();
        private int _battle_state;
        private uint _blood_max;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"fb", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint fb
        {
            get { return _fb; }
            set { _fb = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"blood", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint blood
        {
            get { return _blood; }
            set { _blood = value; }
        }

        [ProtoMember(5, Name = @"rank_list", DataFormat = DataFormat.Default)]
        public List<stWBRankInfo> rank_list
        {
            get { return _rank_list; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"battle_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int battle_state
        {
            get { return _battle_state; }
            set { _battle_state = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"blood_max", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint blood_max
        {
            get { return _blood_max; }
            set { _blood_max = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stSyncWBInfo_SC")]
    public class stSyncWBInfo_SC : IExtensible
    {
        /// <summary>
        /// Nothing in this class ties blood to blood_max or keeps blood at or below it. blood_max
        /// reads as 0 when absent, so any ratio built from the two must allow for a zero divisor.
        /// </summary>
        private uint _blood;
        private uint _blood_max;
        private readonly List<stWBRankInfo> _rank_list = new List<stWBRankInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"blood", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint blood
        {
            get { return _blood; }
            set { _blood = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"blood_max", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint blood_max
        {
            get { return _blood_max; }
            set { _blood_max = value; }
        }

        [ProtoMember(3, Name = @"rank_list", DataFormat = DataFormat.Default)]
        public List<stWBRankInfo> rank_list
        {
            get { return _rank_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqWBBufCount_CS")]
    public class stReqWBBufCount_CS : IExtensible
    {
        /// <summary>
        /// With no declared fields, an instance serializes to zero bytes unless its extension
        /// object holds unknown fields. Only the type chosen when decoding tells these empty
        /// messages apart.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqWBBuf_CS")]
    public class stReqWBBuf_CS : IExtensible
    {
        /// <summary>
        /// Any uint is accepted, since this class has no range check. A value of 0 is left off the
        /// wire and reads back as 0.
        /// </summary>
        private uint _type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    [Serializable, ProtoContract(Name = @"stReqWBChallenge_CS")]
    public class stReqWBChallenge_CS : IExtensible
    {
        /// <summary>
        /// A field-less contract like stReqWBBufCount_CS; its encoding is identical to that of the
        /// other empty messages here.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqWBMainInfo_CS")]
    public class stReqWBMainInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqWBQuit_CS")]
    public class stReqWBQuit_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetWBChallenge_SC")]
    public class stRetWBChallenge_SC : IExtensible
    {
        /// <summary>
        /// ret is encoded exactly like stRetWBQuit_SC's ret at tag 1, so the two types share one
        /// wire layout.
        /// </summary>
        private int _ret;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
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

    [Serializable, ProtoContract(Name = @"stRetWBQuit_SC")]
    public class stRetWBQuit_SC : IExtensible
    {
        private int _ret;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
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

    [Serializable, ProtoContract(Name = @"stWBRobotInfo")]
    public class stWBRobotInfo : IExtensible
    {
        /// <summary>
        /// No fields are declared, so any data read into this contract lands only in the extension
        /// object.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
