/*
 * Defines protobuf-net message classes that a ProtoBuf Serializer turns into protobuf bytes and
 * back, each field keyed by the number in its ProtoMember attribute. Some classes embed others as
 * nested messages: stAckStrongerInfo_SC carries stStrongerInfo items, stRetNpcConf_SC carries
 * stNpcConfInfo items and stFuncNotifyListEx_SC carries stFuncInfo items. Every class implements
 * IExtensible, so fields the reader does not recognise are held in a per-instance extension object
 * and written back out when the same instance is serialized again. Scalar fields whose value
 * equals their DefaultValue are left off the wire, which makes zero, false and an absent field
 * read back the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// A message with three optional fields; when all three are zero and the extension object holds
    /// nothing, the serialized message is zero bytes long.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCurPosition_CS")]
    public class stReqCurPosition_CS : IExtensible
    {
        /// <summary>
        /// Backing fields start at default(T), which equals each DefaultValue, so a field absent
        /// from the input stays zero after deserialization.
        /// </summary>
        private uint _id;
        private float _latitude;
        private float _longitude;
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject and stays null until unknown data
        /// arrives or a caller asks for it with createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement on a uint is an ordinary varint: id = 300 is written as tag byte 0x08
        /// (field 1, wire type 0) followed by 0xAC 0x02, three bytes in all, and id = 0 is not
        /// written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// FixedSize stores the float as four little-endian bytes after tag byte 0x15 (field 2,
        /// wire type 5), so each non-zero coordinate costs five bytes whatever its value; 0.0f
        /// matches the default and is skipped.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"latitude", DataFormat = DataFormat.FixedSize), DefaultValue(default(float))]
        public float latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"longitude", DataFormat = DataFormat.FixedSize), DefaultValue(default(float))]
        public float longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference;
        /// protobuf-net calls it with createIfMissing true while reading unknown fields and false
        /// while writing.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passing the field by ref lets the helper assign a new extension into it on first
            // use, so later calls return that same store.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A message with no fields; it serializes to zero bytes unless unknown fields were kept from
    /// an earlier read, which are then written back.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqXiuLianUI_CS")]
    public class stReqXiuLianUI_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckChallengeRes_SC")]
    public class stAckChallengeRes_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply whose only content is a repeated nested message; each stStrongerInfo is written as its
    /// own length-delimited entry under field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckStrongerInfo_SC")]
    public class stAckStrongerInfo_SC : IExtensible
    {
        /// <summary>
        /// Readonly and created up front so the property never returns null; the deserializer fills
        /// it by adding items rather than by replacing the list.
        /// </summary>
        private readonly List<stStrongerInfo> _infos = new List<stStrongerInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// With no setter, reading bytes into an instance that already holds items appends the new
        /// entries after them, so reuse an instance only after clearing the list.
        /// </summary>
        [ProtoMember(1, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<stStrongerInfo> infos
        {
            get { return _infos; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// heroid is a ulong varint, so values at or above 2^63 take ten bytes; hp and state are uint
    /// varints of one to five bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stBattleResultHero")]
    public class stBattleResultHero : IExtensible
    {
        private ulong _heroid;
        private uint _hp;
        private uint _state;
        private IExtension extensionObject;

        /// <summary>
        /// A heroid of 0 is indistinguishable from a missing heroid once read back, because zero is
        /// never written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"heroid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"hp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint hp
        {
            get { return _hp; }
            set { _hp = value; }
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
    /// Carries one signed result; stChallengeNpcRes_CS has the same field number and type, so bytes
    /// from either class decode into the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stChallengeCreepRes_CS")]
    public class stChallengeCreepRes_CS : IExtensible
    {
        private int _battle_res;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement on an int writes negatives sign-extended to 64 bits: battle_res = -1
        /// becomes ten varint bytes, while 1 is one byte; ZigZag would keep small negatives short
        /// but would change the wire format.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"battle_res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int battle_res
        {
            get { return _battle_res; }
            set { _battle_res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as stChallengeCreepRes_CS: a single int varint at field 1, omitted when zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stChallengeNpcRes_CS")]
    public class stChallengeNpcRes_CS : IExtensible
    {
        private int _battle_res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"battle_res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int battle_res
        {
            get { return _battle_res; }
            set { _battle_res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds a repeated list of uint ids; an empty list writes nothing, so an empty message and an
    /// empty list give the same bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFunOpenList")]
    public class stFunOpenList : IExtensible
    {
        private readonly List<uint> _funcid = new List<uint>();
        private IExtension extensionObject;

        /// <summary>
        /// Without IsPacked each element is written with its own tag: three ids 1, 2, 3 become 08
        /// 01 08 02 08 03, six bytes.
        /// </summary>
        [ProtoMember(1, Name = @"funcid", DataFormat = DataFormat.TwosComplement)]
        public List<uint> funcid
        {
            get { return _funcid; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A nested item of stFuncNotifyListEx_SC pairing a signed funcid with an unsigned param; a
    /// negative funcid costs ten bytes for the same reason as battle_res.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFuncInfo")]
    public class stFuncInfo : IExtensible
    {
        private int _funcid;
        private uint _param;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"funcid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int funcid
        {
            get { return _funcid; }
            set { _funcid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"param", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint param
        {
            get { return _param; }
            set { _param = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Field 2 holds embedded stFuncInfo messages, not bare uint values as in stFuncNotifyList_SC,
    /// so the two classes do not decode each other's field 2 even though their field 1 matches.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFuncNotifyListEx_SC")]
    public class stFuncNotifyListEx_SC : IExtensible
    {
        private uint _atype;
        private readonly List<stFuncInfo> _funcids = new List<stFuncInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"atype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint atype
        {
            get { return _atype; }
            set { _atype = value; }
        }

        /// <summary>
        /// Each stFuncInfo is written length-prefixed; an item whose funcid and param are both zero
        /// is still listed, as a zero-length entry, so the list count survives the round trip.
        /// </summary>
        [ProtoMember(2, Name = @"funcids", DataFormat = DataFormat.Default)]
        public List<stFuncInfo> funcids
        {
            get { return _funcids; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same field numbers as stFuncNotifyListEx_SC, but field 2 is a repeated uint varint here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFuncNotifyList_SC")]
    public class stFuncNotifyList_SC : IExtensible
    {
        private uint _atype;
        private readonly List<uint> _funcids = new List<uint>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"atype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint atype
        {
            get { return _atype; }
            set { _atype = value; }
        }

        /// <summary>
        /// Deserializing appends to the existing list, as with the other getter-only lists in this
        /// file.
        /// </summary>
        [ProtoMember(2, Name = @"funcids", DataFormat = DataFormat.TwosComplement)]
        public List<uint> funcids
        {
            get { return _funcids; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same field numbers, types and formats as stSetUserLoadState_CS, so the bytes of one read
    /// cleanly as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGetUserLoadState_CSC")]
    public class stGetUserLoadState_CSC : IExtensible
    {
        private ulong _charid;
        private bool _loadflag;
        private uint _mapid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        /// <summary>
        /// A bool with DataFormat.Default is written as varint 1 for true; false equals the
        /// DefaultValue and is not written.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"loadflag", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool loadflag
        {
            get { return _loadflag; }
            set { _loadflag = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"mapid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mapid
        {
            get { return _mapid; }
            set { _mapid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs an unsigned type_id with an unsigned add_num; both are unsigned varints, so add_num
    /// cannot carry a negative amount.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNotifyItem")]
    public class stNotifyItem : IExtensible
    {
        private uint _type_id;
        private uint _add_num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"add_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint add_num
        {
            get { return _add_num; }
            set { _add_num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Thirteen unsigned varint fields numbered 1 to 13 in declaration order; only the non-zero
    /// ones appear on the wire, each costing one tag byte plus one to five value bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNpcConfInfo")]
    public class stNpcConfInfo : IExtensible
    {
        private uint _npc;
        private uint _atk;
        private uint _magic_atk;
        private uint _def;
        private uint _magic_def;
        private uint _blood;
        private uint _speed;
        private uint _round_cure;
        private uint _multipue;
        private uint _buff_probalility;
        private uint _critical;
        private uint _critiacal_add;
        private uint _blood_current;
        private IExtension extensionObject;

        /// <summary>
        /// Field numbers 1 to 13 are all below 16, so every tag here fits in one byte; adding
        /// fields numbered 16 or higher makes their tags two bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"npc", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint npc
        {
            get { return _npc; }
            set { _npc = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"atk", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint atk
        {
            get { return _atk; }
            set { _atk = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"magic_atk", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magic_atk
        {
            get { return _magic_atk; }
            set { _magic_atk = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"def", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint def
        {
            get { return _def; }
            set { _def = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"magic_def", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magic_def
        {
            get { return _magic_def; }
            set { _magic_def = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"blood", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint blood
        {
            get { return _blood; }
            set { _blood = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"speed", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"round_cure", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint round_cure
        {
            get { return _round_cure; }
            set { _round_cure = value; }
        }

        /// <summary>
        /// Property names are used as they stand: the wire carries only field numbers, so renaming
        /// a property keeps compatibility while renumbering a field breaks it.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"multipue", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint multipue
        {
            get { return _multipue; }
            set { _multipue = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"buff_probalility", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint buff_probalility
        {
            get { return _buff_probalility; }
            set { _buff_probalility = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"critical", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint critical
        {
            get { return _critical; }
            set { _critical = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = @"critiacal_add", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint critiacal_add
        {
            get { return _critiacal_add; }
            set { _critiacal_add = value; }
        }

        /// <summary>
        /// blood_current sits at field 13; after blood at field 6 it adds one more unsigned value
        /// read the same way, with 0 treated as absent.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = @"blood_current", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint blood_current
        {
            get { return _blood_current; }
            set { _blood_current = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A uint res at field 1 and a ulong charid at field 2, both varints omitted when zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyRevengeBattleRet_CS")]
    public class stNtyRevengeBattleRet_CS : IExtensible
    {
        private uint _res;
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// Carries no declared fields; any data it receives ends up in the extension object and is
    /// written back unchanged.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stPetInfo")]
    public class stPetInfo : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqAddTMCount_CS")]
    public class stReqAddTMCount_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGetCurPos_CS")]
    public class stReqGetCurPos_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request holding a repeated list of uint npc_id values, written one tag per element.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqNpcConf_CS")]
    public class stReqNpcConf_CS : IExtensible
    {
        private readonly List<uint> _npc_id = new List<uint>();
        private IExtension extensionObject;

        /// <summary>
        /// Duplicates are kept: adding the same id twice writes it twice and reads it back twice.
        /// </summary>
        [ProtoMember(1, Name = @"npc_id", DataFormat = DataFormat.TwosComplement)]
        public List<uint> npc_id
        {
            get { return _npc_id; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqRefushXiuLian_CS")]
    public class stReqRefushXiuLian_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The single bool decides the whole body: true gives the two bytes 08 01 and false gives an
    /// empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqSetQuickFlag_CSC")]
    public class stReqSetQuickFlag_CSC : IExtensible
    {
        private bool _quick_fight;
        private IExtension extensionObject;

        /// <summary>
        /// Because false is omitted, a reader cannot tell an explicit false from a message sent
        /// without the field.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"quick_fight", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool quick_fight
        {
            get { return _quick_fight; }
            set { _quick_fight = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqStrongerInfo_CS")]
    public class stReqStrongerInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as stRetFunOpen: one uint at field 1, so their bytes are interchangeable.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetFunClose")]
    public class stRetFunClose : IExtensible
    {
        private uint _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetFunOpen")]
    public class stRetFunOpen : IExtensible
    {
        private uint _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Unlike stRetFunOpen and stRetFunClose, id is a signed int here; a negative id is written
    /// sign-extended to ten bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGetCurPos_SC")]
    public class stRetGetCurPos_SC : IExtensible
    {
        private int _id;
        private IExtension extensionObject;

        /// <summary>
        /// A uint reader given these bytes would see a negative id as a large unsigned value, so
        /// the sender and the receiver must agree on the type.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply whose only content is a repeated list of stNpcConfInfo, each embedded as a
    /// length-delimited nested message under field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetNpcConf_SC")]
    public class stRetNpcConf_SC : IExtensible
    {
        private readonly List<stNpcConfInfo> _npc_list = new List<stNpcConfInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// Returns the same list instance every time; reading into it appends, so a fresh instance
        /// gives exactly the entries in the input.
        /// </summary>
        [ProtoMember(1, Name = @"npc_list", DataFormat = DataFormat.Default)]
        public List<stNpcConfInfo> npc_list
        {
            get { return _npc_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Fields 1 to 9 match stRetXiuLianUI_SC in number, type and format, so bytes from either
    /// decode into the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetRefushXiuLian_SC")]
    public class stRetRefushXiuLian_SC : IExtensible
    {
        private uint _res;
        private uint _status;
        private uint _cur_guanka;
        private uint _guanka_num;
        private uint _reset_count;
        private uint _zhuanpan_num;
        private uint _saoDang_top;
        private uint _lastPassNum;
        /// <summary>
        /// The only repeated field in this class; it is created eagerly like the other lists so
        /// callers can add to it without a null check.
        /// </summary>
        private readonly List<uint> _heroSignTypeList = new List<uint>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"cur_guanka", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cur_guanka
        {
            get { return _cur_guanka; }
            set { _cur_guanka = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"guanka_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guanka_num
        {
            get { return _guanka_num; }
            set { _guanka_num = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"reset_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint reset_count
        {
            get { return _reset_count; }
            set { _reset_count = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"zhuanpan_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint zhuanpan_num
        {
            get { return _zhuanpan_num; }
            set { _zhuanpan_num = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"saoDang_top", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint saoDang_top
        {
            get { return _saoDang_top; }
            set { _saoDang_top = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"lastPassNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lastPassNum
        {
            get { return _lastPassNum; }
            set { _lastPassNum = value; }
        }

        /// <summary>
        /// Written without packing, one tag per value, after the eight scalar fields.
        /// </summary>
        [ProtoMember(9, Name = @"heroSignTypeList", DataFormat = DataFormat.TwosComplement)]
        public List<uint> heroSignTypeList
        {
            get { return _heroSignTypeList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as stRetRefushXiuLian_SC; a change to the field numbers or types of one class
    /// leaves the two no longer interchangeable.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetXiuLianUI_SC")]
    public class stRetXiuLianUI_SC : IExtensible
    {
        private uint _res;
        private uint _status;
        private uint _cur_guanka;
        private uint _guanka_num;
        private uint _reset_count;
        private uint _zhuanpan_num;
        private uint _saoDang_top;
        private uint _lastPassNum;
        private readonly List<uint> _heroSignTypeList = new List<uint>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"cur_guanka", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cur_guanka
        {
            get { return _cur_guanka; }
            set { _cur_guanka = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"guanka_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guanka_num
        {
            get { return _guanka_num; }
            set { _guanka_num = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"reset_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint reset_count
        {
            get { return _reset_count; }
            set { _reset_count = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"zhuanpan_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint zhuanpan_num
        {
            get { return _zhuanpan_num; }
            set { _zhuanpan_num = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"saoDang_top", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint saoDang_top
        {
            get { return _saoDang_top; }
            set { _saoDang_top = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"lastPassNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lastPassNum
        {
            get { return _lastPassNum; }
            set { _lastPassNum = value; }
        }

        [ProtoMember(9, Name = @"heroSignTypeList", DataFormat = DataFormat.TwosComplement)]
        public List<uint> heroSignTypeList
        {
            get { return _heroSignTypeList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as stGetUserLoadState_CSC: charid as a ulong varint, loadflag as a bool and
    /// mapid as a uint, each omitted when zero or false.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stSetUserLoadState_CS")]
    public class stSetUserLoadState_CS : IExtensible
    {
        private ulong _charid;
        private bool _loadflag;
        private uint _mapid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"loadflag", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool loadflag
        {
            get { return _loadflag; }
            set { _loadflag = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"mapid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mapid
        {
            get { return _mapid; }
            set { _mapid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A nested item of stAckStrongerInfo_SC; an item whose three fields are all zero serializes to
    /// an empty body but still counts as one list entry.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stStrongerInfo")]
    public class stStrongerInfo : IExtensible
    {
        private uint _groupid;
        private uint _showcnt;
        private uint _param;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"groupid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint groupid
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"showcnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint showcnt
        {
            get { return _showcnt; }
            set { _showcnt = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"param", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint param
        {
            get { return _param; }
            set { _param = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
