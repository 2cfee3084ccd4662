/*
 * Declares protobuf-net message contracts. Each class maps its public properties through
 * ProtoMember attributes to numbered protobuf fields, so a ProtoBuf serializer can turn an
 * instance into bytes and back. Integer members are written as varints, strings as length-prefixed
 * UTF-8, and list members as repeated fields of nested contracts. Every class implements
 * IExtensible and keeps a private extensionObject where fields it does not declare are stored on
 * read, so they survive being written again. The classes hold no logic and share no state, and
 * several declare nothing but the extension slot, so a fresh instance of those encodes to an empty
 * payload.
 */
using System;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Declares no data members, so a new instance serializes to zero bytes and only its type
    /// carries meaning; any fields found when reading it go into extensionObject.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqGBReborn_CS")]
    [Serializable]
    public class stReqGBReborn_CS : IExtensible
    {
        /// <summary>
        /// Holds protobuf-net's extension buffer. It stays null until GetExtensionObject is called
        /// with createIfMissing true, which the library does when it reads a field number this
        /// contract does not declare.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference and not as a public member of the class.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passing the field by ref lets Extensible.GetExtensionObject create a buffer and
            // store it in place on first need, then return that same buffer on later calls; with
            // createIfMissing false it can return null.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    #region game battle

    #region battle info sync
    /// <summary>
    /// Carries eighteen optional members numbered 1 to 18. The numbers identify each value on the
    /// wire, not the property names or declaration order. Renumbering a member breaks compatibility
    /// with data already encoded, while renaming a property does not.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stAckGBInfo_SC")]
    [Serializable]
    public class stAckGBInfo_SC : IExtensible
    {
        /// <summary>
        /// Each backing field starts at the same value its DefaultValue attribute declares, so a
        /// member absent from incoming bytes reads back as 0. Keep the initializer and the
        /// attribute in step if a default ever changes.
        /// </summary>
        private uint _status = default(uint);
        /// <summary>
        /// IsRequired false together with DefaultValue 0 lets protobuf-net skip writing status when
        /// it is 0. An instance with every number at 0 and both strings empty therefore spends no
        /// bytes on its declared members.
        /// </summary>
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "status",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }
        private uint _left_time = default(uint);
        /// <summary>
        /// TwosComplement selects plain varint encoding. For example, left_time 300 is written as
        /// key byte 0x10, which is (2 &lt;&lt; 3) | 0, followed by the two bytes 0xAC 0x02.
        /// </summary>
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "left_time",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }
        private uint _lhs_score = default(uint);
        /// <summary>
        /// The lhs_ and rhs_ members come in pairs with separate field numbers, 3 and 4 here.
        /// Either side's value can be sent or omitted on its own.
        /// </summary>
        [ProtoBuf.ProtoMember(3, 
            IsRequired = false, 
            Name = "lhs_score", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint lhs_score
        {
            get { return _lhs_score; }
            set { _lhs_score = value; }
        }
        private uint _rhs_score = default(uint);
        [ProtoBuf.ProtoMember(4,
            IsRequired = false,
            Name = "rhs_score", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint rhs_score
        {
            get { return _rhs_score; }
            set { _rhs_score = value; }
        }
        private uint _score = default(uint);
        /// <summary>
        /// A uint field takes one to five varint bytes: values up to 127 take one byte, and
        /// 4294967295 takes five.
        /// </summary>
        [ProtoBuf.ProtoMember(5,
            IsRequired = false,
            Name = "score",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }
        private uint _win_match = default(uint);
        /// <summary>
        /// Because 0 is never written, a receiver cannot tell win_match set to 0 from win_match
        /// never set. Both decode to 0.
        /// </summary>
        [ProtoBuf.ProtoMember(6,
            IsRequired = false,
            Name = "win_match",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint win_match
        {
            get { return _win_match; }
            set { _win_match = value; }
        }
        private uint _morale = default(uint);
        [ProtoBuf.ProtoMember(7,
            IsRequired = false,
            Name = "morale",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint morale
        {
            get { return _morale; }
            set { _morale = value; }
        }
        private uint _play_st = default(uint);
        [ProtoBuf.ProtoMember(8,
            IsRequired = false,
            Name = "play_st",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint play_st
        {
            get { return _play_st; }
            set { _play_st = value; }
        }
        private uint _reborn_time_left = default(uint);
        [ProtoBuf.ProtoMember(9,
            IsRequired = false,
            Name = "reborn_time_left",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint reborn_time_left
        {
            get { return _reborn_time_left; }
            set { _reborn_time_left = value; }
        }
        /// <summary>
        /// Strings use wire type 2. Field 10 is keyed by byte 0x52, which is (10 &lt;&lt; 3) | 2,
        /// then the UTF-8 byte length as a varint, then the bytes. Starting at string.Empty means a
        /// message without field 10 yields an empty name, not null.
        /// </summary>
        private string _lhs_name = string.Empty;
        [ProtoBuf.ProtoMember(10, 
            IsRequired = false, 
            Name = "lhs_name", 
            DataFormat = ProtoBuf.DataFormat.Default)]        
        [System.ComponentModel.DefaultValue("")]
        public string lhs_name
        {
            get { return _lhs_name; }
            set { _lhs_name = value; }
        }
        private string _rhs_name = string.Empty;
        [ProtoBuf.ProtoMember(11, 
            IsRequired = false, 
            Name = "rhs_name", 
            DataFormat = ProtoBuf.DataFormat.Default)]        
        [System.ComponentModel.DefaultValue("")]
        public string rhs_name
        {
            get { return _rhs_name; }
            set { _rhs_name = value; }
        }
        private uint _group_end = default(uint);
        [ProtoBuf.ProtoMember(12,
            IsRequired = false,
            Name = "group_end",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint group_end
        {
            get { return _group_end; }
            set { _group_end = value; }
        }
        /// <summary>
        /// ulong members use the same varint form and take up to ten bytes once the top bit is set.
        /// All 64-bit values round-trip without truncation.
        /// </summary>
        private ulong _lhs_guild = default(ulong);
        [ProtoBuf.ProtoMember(13,
            IsRequired = false,
            Name = "lhs_guild",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong lhs_guild
        {
            get { return _lhs_guild; }
            set { _lhs_guild = value; }
        }
        private ulong _rhs_guild = default(ulong);
        [ProtoBuf.ProtoMember(14,
            IsRequired = false,
            Name = "rhs_guild",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong rhs_guild
        {
            get { return _rhs_guild; }
            set { _rhs_guild = value; }
        }
        private uint _lhs_score_max = default(uint);
        [ProtoBuf.ProtoMember(15,
            IsRequired = false,
            Name = "lhs_score_max",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint lhs_score_max
        {
            get { return _lhs_score_max; }
            set { _lhs_score_max = value; }
        }
        private ulong _rhs_score_max = default(ulong);
        /// <summary>
        /// Field 16 is the first number past 15, so its key (16 &lt;&lt; 3) | 0 = 128 no longer
        /// fits one varint byte and is written as 0x80 0x01. Fields 1 through 15 in this class each
        /// take a one-byte key.
        /// </summary>
        [ProtoBuf.ProtoMember(16,
            IsRequired = false,
            Name = "rhs_score_max",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong rhs_score_max
        {
            get { return _rhs_score_max; }
            set { _rhs_score_max = value; }
        }
        private string _lhs_logo = string.Empty;
        /// <summary>
        /// The DefaultValue of "" means an empty lhs_logo is not written, so an empty logo and an
        /// absent logo decode the same way.
        /// </summary>
        [ProtoBuf.ProtoMember(17, 
            IsRequired = false, 
            Name = "lhs_logo", 
            DataFormat = ProtoBuf.DataFormat.Default)]        
        [System.ComponentModel.DefaultValue("")]
        public string lhs_logo
        {
            get { return _lhs_logo; }
            set { _lhs_logo = value; }
        }
        private string _rhs_logo = string.Empty;
        [ProtoBuf.ProtoMember(18, 
            IsRequired = false, 
            Name = "rhs_logo", 
            DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string rhs_logo
        {
            get { return _rhs_logo; }
            set { _rhs_logo = value; }
        }
        /// <summary>
        /// Each contract has its own extension slot. Unknown fields read into this message are kept
        /// here and written back out when the instance is serialized again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Repeats only the two score members, but as fields 1 and 2 rather than the 3 and 4 used in
    /// stAckGBInfo_SC. Bytes of one contract cannot be read as the other: field 1 here would land
    /// in status there.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stNtyGBGuildInfo_SC")]
    [Serializable]
    public class stNtyGBGuildInfo_SC : IExtensible
    {
        private uint _lhs_score = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "lhs_score",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint lhs_score
        {
            get { return _lhs_score; }
            set { _lhs_score = value; }
        }
        private uint _rhs_score = default(uint);
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "rhs_score",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint rhs_score
        {
            get { return _rhs_score; }
            set { _rhs_score = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region challenge
    /// <summary>
    /// Carries one 64-bit user_id. Leaving it at 0 means nothing is written, so the receiver sees
    /// the same thing as an absent value.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqGBChallenge_CS")]
    [Serializable]
    public class stReqGBChallenge_CS : IExtensible
    {
        private ulong _user_id = default(ulong);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "user_id", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Merging bytes into an existing instance, as Serializer.Merge does, overwrites only the
    /// members present in the bytes. A reused instance can therefore keep an earlier oppo_id when
    /// the new data omits field 2.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stAckGBChallenge_SC")]
    [Serializable]
    public class stAckGBChallenge_SC : IExtensible
    {
        private uint _res = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "res",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }
        private ulong _oppo_id = default(ulong);
        [ProtoBuf.ProtoMember(2, 
            IsRequired = false, 
            Name = "oppo_id", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong oppo_id
        {
            get { return _oppo_id; }
            set { _oppo_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    /// <summary>
    /// No declared members. Like the other empty contracts here, its encoded form is empty, so the
    /// bytes alone do not say which of these classes they belong to.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqGBQuitBattle_CS")]
    [Serializable]
    public class stReqGBQuitBattle_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// res at 0 is not written, so an all-default reply also encodes to zero bytes and reads back
    /// like a new instance.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stAckGBQuitBattle_SC")]
    [Serializable]
    public class stAckGBQuitBattle_SC : IExtensible
    {
        private uint _res = default(uint);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "res", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// winner accepts any uint; the contract applies no range check and no set of allowed values.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stNtyGBLocalBattleEnd_SC")]
    [Serializable]
    public class stNtyGBLocalBattleEnd_SC : IExtensible
    {
        private uint _winner = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "winner",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint winner
        {
            get { return _winner; }
            set { _winner = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has the same layout as stAckGBQuitBattle_SC, with res as varint field 1, so the same bytes
    /// decode into either class.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stAckGBReborn_SC")]
    [Serializable]
    public class stAckGBReborn_SC : IExtensible
    {
        private uint _res = default(uint);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "res", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region map reward battle

    /// <summary>
    /// Empty request contract; only the extension slot can hold data, and only when unknown fields
    /// are read into it.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqGBRewUI_CS")]
    [Serializable]
    public class stReqGBRewUI_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of member_list in stRetGBRewUI_SC. Each entry is encoded as its own
    /// length-prefixed sub-message holding these four members, so an entry with every member at its
    /// default still appears as a zero-length element.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetGBMemberInfo")]
    [Serializable]
    public class stRetGBMemberInfo : IExtensible
    {
        private ulong _charid = default(ulong);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "charid", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        private string _name = string.Empty;
        /// <summary>
        /// An empty name is skipped on write and restored as string.Empty on read, matching the
        /// initializer.
        /// </summary>
        [ProtoBuf.ProtoMember(2, 
            IsRequired = false, 
            Name = "name", 
            DataFormat = ProtoBuf.DataFormat.Default)]       
        [System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private uint _position = default(uint);
        [ProtoBuf.ProtoMember(3,
            IsRequired = false,
            Name = "position",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }

        private uint _count = default(uint);
        [ProtoBuf.ProtoMember(4,
            IsRequired = false,
            Name = "count",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [ProtoBuf.ProtoContract(Name = "stRetGBRewUI_SC")]
    [Serializable]
    public class stRetGBRewUI_SC : IExtensible
    {
        /// <summary>
        /// The list is readonly and created with the object, so member_list never returns null.
        /// protobuf-net fills it through the getter, adding one element for each occurrence of
        /// field 1, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<stRetGBMemberInfo> _member_list = new global::System.Collections.Generic.List<stRetGBMemberInfo>();
        /// <summary>
        /// Repeated members carry no IsRequired or DefaultValue, since a list has no single
        /// default. Elements keep the order in which their occurrences appear in the bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, 
            Name = "member_list", 
            DataFormat = ProtoBuf.DataFormat.Default)]        
        public global::System.Collections.Generic.List<stRetGBMemberInfo> member_list
        {
            get { return _member_list; }
        }

        /// <summary>
        /// stItemBaseInfo entries are appended the same way under field 2. Because reading adds to
        /// the existing list, merging into a reused instance appends to any old items instead of
        /// replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<stItemBaseInfo> _item_list = new global::System.Collections.Generic.List<stItemBaseInfo>();
        [ProtoBuf.ProtoMember(2, 
            Name = "item_list", 
            DataFormat = ProtoBuf.DataFormat.Default)]        
        public global::System.Collections.Generic.List<stItemBaseInfo> item_list
        {
            get { return _item_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Pairs a 64-bit charid, field 1, with a uint item_type, field 2. Both are skipped on write
    /// when 0.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqGBRewAllot_CS")]
    [Serializable]
    public class stReqGBRewAllot_CS : IExtensible
    {
        private ulong _charid = default(ulong);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "charid", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        private uint _item_type = default(uint);
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "item_type",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint item_type
        {
            get { return _item_type; }
            set { _item_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds the same charid and item_type as stReqGBRewAllot_CS, but shifted to fields 2 and 3
    /// behind ret. The two layouts are not interchangeable: a request's charid read here would land
    /// in ret.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetGBRewAllot_SC")]
    [Serializable]
    public class stRetGBRewAllot_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "ret",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ulong _charid = default(ulong);
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "charid",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        private uint _item_type = default(uint);
        [ProtoBuf.ProtoMember(3,
            IsRequired = false,
            Name = "item_type",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint item_type
        {
            get { return _item_type; }
            set { _item_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region cheer
    /// <summary>
    /// Empty contract; it encodes to zero bytes unless captured extension fields are present.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqGBCheer_CS")]
    [Serializable]
    public class stReqGBCheer_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ret is the sole member, as varint field 1, and is omitted when 0.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetGBCheer_SC")]
    [Serializable]
    public class stRetGBCheer_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "ret", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion

    #region 精灵乱舞
    [ProtoBuf.ProtoContract(Name = "stReqJLActOpenTime_CS")]
    [Serializable]
    public class stReqJLActOpenTime_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// start_time and end_time are bare uint values. The contract fixes no unit and no order
    /// between them, so an end_time earlier than start_time still encodes and decodes unchanged.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetJLActOpenTime_SC")]
    [Serializable]
    public class stRetJLActOpenTime_SC : IExtensible
    {
        private uint _start_time = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "start_time",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        private uint _end_time = default(uint);
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "end_time",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion
    #region 派蔚莉亚
    [ProtoBuf.ProtoContract(Name = "stReqPaiWeiActOpenTime_CS")]
    [Serializable]
    public class stReqPaiWeiActOpenTime_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Extends the two-time layout of stRetJLActOpenTime_SC with state and close_time as fields 3
    /// and 4. Because fields 1 and 2 match, bytes of the shorter contract read into this one leave
    /// state and close_time at 0. In the other direction, fields 3 and 4 end up in extensionObject.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetPaiWeiActOpenTime_SC")]
    [Serializable]
    public class stRetPaiWeiActOpenTime_SC : IExtensible
    {
        private uint _start_time = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "start_time",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        private uint _end_time = default(uint);
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "end_time",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }   
        private uint _state = default(uint);
        /// <summary>
        /// state is an unconstrained uint field 3; any value passes through, and 0 is
        /// indistinguishable from absent.
        /// </summary>
        [ProtoBuf.ProtoMember(3, 
            IsRequired = false, 
            Name = "state", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]       
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
       
        private uint _close_time = default(uint);
        [ProtoBuf.ProtoMember(4,
            IsRequired = false,
            Name = "close_time",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint close_time
        {
            get { return _close_time; }
            set { _close_time = value; }
        } 
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }  
    /// <summary>
    /// Empty request contract with the same encoded form as the other empty contracts in this
    /// namespace.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqPaiWeiActGetRew_CS")]
    [Serializable]
    public class stReqPaiWeiActGetRew_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// A single ret at field 1. This is the same layout as stRetGBCheer_SC and stRetWBEnter_SC, so
    /// encoded instances decode into each other.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetPaiWeiActGetRew_SC")]
    [Serializable]
    public class stRetPaiWeiActGetRew_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "ret",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    [ProtoBuf.ProtoContract(Name = "stReqPaiWeiActRankInfo_CS")]
    [Serializable]
    public class stReqPaiWeiActRankInfo_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of rank_list. global::System.Serializable names the same attribute as the bare
    /// Serializable used on the other classes; the global:: prefix only resolves the name from the
    /// root namespace.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stPaiWeiRankInfo")]
    [global::System.Serializable]
    public class stPaiWeiRankInfo : IExtensible
    {
        private uint _rank = default(uint);
        [ProtoBuf.ProtoMember(1,
            IsRequired = false,
            Name = "rank",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// charid is a ulong at field 2, written only when nonzero, like the other 64-bit members.
        /// </summary>
        private ulong _charid = default(ulong);
        [ProtoBuf.ProtoMember(2,
            IsRequired = false,
            Name = "charid",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        private string _name = string.Empty;
        [ProtoBuf.ProtoMember(3,
            IsRequired = false,
            Name = "name",
            DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _ft = default(uint);
        [ProtoBuf.ProtoMember(4,
            IsRequired = false,
            Name = "ft",
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint ft
        {
            get { return _ft; }
            set { _ft = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Declares its extension slot before rank_list. Member order inside the class does not change
    /// the encoding, because each member is identified by its ProtoMember number.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stRetPaiWeiActRankInfo_SC")]
    [Serializable]
    public class stRetPaiWeiActRankInfo_SC : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// rank_list gets one stPaiWeiRankInfo per occurrence of field 1, in the order read. The
        /// rank member inside each entry is separate data, so list position and rank value need not
        /// agree.
        /// </summary>
        private readonly global::System.Collections.Generic.List<stPaiWeiRankInfo> _rank_list = new global::System.Collections.Generic.List<stPaiWeiRankInfo>();
        [ProtoBuf.ProtoMember(1,
            Name = "rank_list",
            DataFormat = ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<stPaiWeiRankInfo> rank_list
        {
            get { return _rank_list; }
        }
    }

    #endregion

    #region 世界boss

    /// <summary>
    /// Empty request contract; apart from its type it carries nothing unless extension fields were
    /// captured.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "stReqWBEnter_CS")]
    [Serializable]
    public class stReqWBEnter_CS : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    [ProtoBuf.ProtoContract(Name = "stRetWBEnter_SC")]
    [Serializable]
    public class stRetWBEnter_SC : IExtensible
    {
        /// <summary>
        /// ret is the only member, a varint at field 1 skipped when 0, so a zero result and a
        /// missing result read back the same.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoBuf.ProtoMember(1, 
            IsRequired = false, 
            Name = "ret", 
            DataFormat = ProtoBuf.DataFormat.TwosComplement)]        
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    #endregion
}
