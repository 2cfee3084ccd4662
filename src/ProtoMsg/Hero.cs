/*
 * Declares protobuf-net message contracts for hero data. Requests carry a hero id, and one of them
 * also carries an attribute type. Replies carry a list of numbers, reward items with a diamond
 * count, five numeric values, or a full attribute snapshot. Properties are identified on the wire
 * by their ProtoMember numbers, not by their property or contract names. Scalars left at zero are
 * not written, and they read back as zero, so a receiver cannot tell an absent value from an
 * explicit zero. Each class keeps an extension object so that unknown fields survive a read and a
 * rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Request with two optional scalars; when both attr_type and heroid are 0 it serializes to an
    /// empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHeroAttrDetail")]
    public class stReqHeroAttrDetail : IExtensible
    {
        private uint _attr_type;
        private ulong _heroid;
        private IExtension extensionObject;

        /// <summary>
        /// Field numbers 1 and 2 must match the peer's schema; changing the property or Name text
        /// does not alter the binary form, but changing a number does.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"attr_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint attr_type
        {
            get { return _attr_type; }
            set { _attr_type = value; }
        }

        /// <summary>
        /// TwosComplement on a ulong is a plain varint: a hero id of 300 takes two bytes (AC 02),
        /// while ids using the high bits take up to ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"heroid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        /// <summary>
        /// protobuf-net calls this explicit interface member; the extension holder is created
        /// lazily only when createIfMissing is true, and it keeps unknown fields read from the wire
        /// so they are written back.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has no fields, so it encodes to zero bytes and the message type alone carries the request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHeroAttrExtra_CS")]
    public class stReqHeroAttrExtra_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetHeroAttrExtra_SC")]
    public class stRetHeroAttrExtra_SC : IExtensible
    {
        /// <summary>
        /// Created once and exposed without a setter; protobuf-net adds decoded elements to this
        /// instance, so it is never null and an empty list writes nothing.
        /// </summary>
        private readonly List<uint> _value_list = new List<uint>();
        private IExtension extensionObject;

        /// <summary>
        /// Not marked packed, so each uint is written under its own tag-1 key, and zero elements
        /// are kept: the values 5, 0, 7 encode as the six bytes 08 05 08 00 08 07, in that order.
        /// </summary>
        [ProtoMember(1, Name = @"value_list", DataFormat = DataFormat.TwosComplement)]
        public List<uint> value_list
        {
            get { return _value_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply holding ret, item_list and diamond as independent optional fields, so any of them may
    /// be missing from a given message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetHeroRelifeRew_SC")]
    public class stRetHeroRelifeRew_SC : IExtensible
    {
        private uint _ret;
        private readonly List<stItemBaseInfo> _item_list = new List<stItemBaseInfo>();
        private uint _diamond;
        private IExtension extensionObject;

        /// <summary>
        /// A ret of 0 is omitted on the wire, so a receiver gets 0 both when 0 was sent and when
        /// nothing was.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Each stItemBaseInfo is written as its own length-delimited entry under field 2, and the
        /// receiver appends the entries in the order they were sent.
        /// </summary>
        [ProtoMember(2, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<stItemBaseInfo> item_list
        {
            get { return _item_list; }
        }

        /// <summary>
        /// Zero diamonds are not written; after reading, diamond is 0 whether the sender set 0 or
        /// left it unset.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"diamond", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Five optional uint values in fields 1 to 5; a reply whose values are all zero serializes to
    /// an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetHerroAttrDetail")]
    public class stRetHerroAttrDetail : IExtensible
    {
        private uint _value;
        private uint _value_1;
        private uint _value_2;
        private uint _value_3;
        private uint _value_4;
        private IExtension extensionObject;

        /// <summary>
        /// Field numbers 1 to 5 map to value, value_1, value_2, value_3 and value_4 in that order,
        /// so a receiver that reads by position must follow this mapping.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"value_1", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value_1
        {
            get { return _value_1; }
            set { _value_1 = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"value_2", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value_2
        {
            get { return _value_2; }
            set { _value_2 = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"value_3", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value_3
        {
            get { return _value_3; }
            set { _value_3 = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"value_4", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value_4
        {
            get { return _value_4; }
            set { _value_4 = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Attribute snapshot with sixteen uint fields numbered 1 to 16 in declaration order; every
    /// field is unsigned, so negative values cannot be held and each field tops out at 4294967295.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stHeroAttrInfo")]
    public class stHeroAttrInfo : IExtensible
    {
        private uint _level;
        private uint _star;
        private uint _qua;
        private uint _exp;
        private uint _max_exp;
        private uint _hp;
        private uint _max_hp;
        private uint _physic_dmg;
        private uint _magic_dmg;
        private uint _physic_def;
        private uint _magic_def;
        private uint _atk_speed;
        private uint _crit;
        private uint _crit_add;
        private uint _chase;
        private uint _captive;
        private IExtension extensionObject;

        /// <summary>
        /// Keys for field numbers 1 to 15 fit in one byte: a level of 10 encodes as the two bytes
        /// 08 0A.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"star", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint star
        {
            get { return _star; }
            set { _star = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"qua", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint qua
        {
            get { return _qua; }
            set { _qua = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"max_exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max_exp
        {
            get { return _max_exp; }
            set { _max_exp = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"hp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"max_hp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max_hp
        {
            get { return _max_hp; }
            set { _max_hp = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"physic_dmg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint physic_dmg
        {
            get { return _physic_dmg; }
            set { _physic_dmg = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"magic_dmg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magic_dmg
        {
            get { return _magic_dmg; }
            set { _magic_dmg = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"physic_def", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint physic_def
        {
            get { return _physic_def; }
            set { _physic_def = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"magic_def", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magic_def
        {
            get { return _magic_def; }
            set { _magic_def = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = @"atk_speed", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint atk_speed
        {
            get { return _atk_speed; }
            set { _atk_speed = value; }
        }

        [ProtoMember(13, IsRequired = false, Name = @"crit", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint crit
        {
            get { return _crit; }
            set { _crit = value; }
        }

        [ProtoMember(14, IsRequired = false, Name = @"crit_add", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint crit_add
        {
            get { return _crit_add; }
            set { _crit_add = value; }
        }

        [ProtoMember(15, IsRequired = false, Name = @"chase", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint chase
        {
            get { return _chase; }
            set { _chase = value; }
        }

        /// <summary>
        /// This is the first field whose key needs two bytes: (16 &lt;&lt; 3) | 0 = 128 is written
        /// as the varint 80 01, so captive = 1 takes three bytes in all.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"captive", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint captive
        {
            get { return _captive; }
            set { _captive = value; }
        }

        /// <summary>
        /// As in the other classes, this keeps fields a peer sent that are not declared here, so
        /// reserializing the object does not drop them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request carrying only a hero id; when heroid is left at 0, the message is empty on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHeroRelifeRew_CS")]
    public class stReqHeroRelifeRew_CS : IExtensible
    {
        private ulong _heroid;
        private IExtension extensionObject;

        /// <summary>
        /// Uses the same field number and varint encoding as heroid in stReqHeroAttrDetail, so both
        /// requests encode a given id identically under key 10 versus 08.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"heroid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
}
