/*
 * Declares protobuf-net request and reply contracts keyed by a uint equ_id. stReqJLInfo_CS and
 * stReqXLInfo_CS carry only equ_id. stRetJLInfo_SC and stRetXLInfo_SC carry level, experience and
 * list data. stReqHelpBubble_CS and stReqHelpBubble_SC share an int type as field 1, and
 * stEquipAttrError_SC pairs an op with an EQUIP_ATTR_OP_ERR. stReqJLoptOnekey_CS and stReqJLopt_CS
 * have identical layouts, equ_id as field 1 and auto_buy as field 2, so their bytes are
 * interchangeable. stReqXLopt_CS puts its att list first and shifts equ_id to field 2 and auto_buy
 * to field 3, so its layout does not match them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    [Serializable, ProtoContract(Name = @"stEquipAttrError_SC")]
    public class stEquipAttrError_SC : IExtensible
    {
        /// <summary>
        /// op is a plain uint, while err is an enum type. Both are written as varints, and a zero
        /// op is skipped on the wire.
        /// </summary>
        private uint _op;
        private EQUIP_ATTR_OP_ERR _err;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"op", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint op
        {
            get { return _op; }
            set { _op = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"err", DataFormat = DataFormat.TwosComplement)]
        public EQUIP_ATTR_OP_ERR err
        {
            get { return _err; }
            set { _err = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqHelpBubble_CS")]
    public class stReqHelpBubble_CS : IExtensible
    {
        /// <summary>
        /// type is a signed int, so a negative value takes ten bytes. The reply class repeats it as
        /// field 1, which lets a receiver match the reply to the request.
        /// </summary>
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

    [Serializable, ProtoContract(Name = @"stReqHelpBubble_SC")]
    public class stReqHelpBubble_SC : IExtensible
    {
        private int _type;
        /// <summary>
        /// left_help_count and left_cd_time are skipped when zero. A reply with type 0 and both
        /// counts 0 therefore encodes to no bytes.
        /// </summary>
        private uint _left_help_count;
        private uint _left_cd_time;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"left_help_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_help_count
        {
            get { return _left_help_count; }
            set { _left_help_count = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"left_cd_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_cd_time
        {
            get { return _left_cd_time; }
            set { _left_cd_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqJLInfo_CS")]
    public class stReqJLInfo_CS : IExtensible
    {
        private uint _equ_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"equ_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint equ_id
        {
            get { return _equ_id; }
            set { _equ_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqJLoptOnekey_CS")]
    public class stReqJLoptOnekey_CS : IExtensible
    {
        private uint _equ_id;
        /// <summary>
        /// auto_buy is an ordinary uint with a zero default. Nothing here limits it to 0 or 1; any
        /// uint set is sent as is.
        /// </summary>
        private uint _auto_buy;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"equ_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint equ_id
        {
            get { return _equ_id; }
            set { _equ_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"auto_buy", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint auto_buy
        {
            get { return _auto_buy; }
            set { _auto_buy = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqJLopt_CS")]
    public class stReqJLopt_CS : IExtensible
    {
        private uint _equ_id;
        private uint _auto_buy;
        private IExtension extensionObject;

        /// <summary>
        /// Field numbers and types match stReqJLoptOnekey_CS exactly, so a decoder accepts either
        /// message's bytes as this type.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"equ_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint equ_id
        {
            get { return _equ_id; }
            set { _equ_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"auto_buy", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint auto_buy
        {
            get { return _auto_buy; }
            set { _auto_buy = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqXLInfo_CS")]
    public class stReqXLInfo_CS : IExtensible
    {
        private uint _equ_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"equ_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint equ_id
        {
            get { return _equ_id; }
            set { _equ_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqXLopt_CS")]
    public class stReqXLopt_CS : IExtensible
    {
        /// <summary>
        /// att is a repeated uint written unpacked, so each element gets its own tag. For example,
        /// [1, 2, 300] encodes as 08 01, 08 02, 08 AC 02, which is seven bytes. An empty list
        /// writes nothing, and decoding into an existing instance appends to its current items.
        /// </summary>
        private readonly List<uint> _att = new List<uint>();
        private uint _equ_id;
        private uint _auto_buy;
        /// <summary>
        /// one_key follows the same zero-skipping rule as auto_buy, so 0 and absent cannot be told
        /// apart.
        /// </summary>
        private uint _one_key;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"att", DataFormat = DataFormat.TwosComplement)]
        public List<uint> att
        {
            get { return _att; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"equ_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint equ_id
        {
            get { return _equ_id; }
            set { _equ_id = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"auto_buy", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint auto_buy
        {
            get { return _auto_buy; }
            set { _auto_buy = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"one_key", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint one_key
        {
            get { return _one_key; }
            set { _one_key = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetJLInfo_SC")]
    public class stRetJLInfo_SC : IExtensible
    {
        /// <summary>
        /// The class does not relate exp, max_exp and exp_extra to each other or to lev. It stores
        /// and transmits whatever values are set, including exp greater than max_exp.
        /// </summary>
        private uint _lev;
        private uint _exp;
        private uint _max_exp;
        /// <summary>
        /// act_state is the only signed field here, so a negative state costs ten bytes where a
        /// non-negative one costs one to five.
        /// </summary>
        private int _act_state;
        private uint _exp_extra;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lev
        {
            get { return _lev; }
            set { _lev = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"max_exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max_exp
        {
            get { return _max_exp; }
            set { _max_exp = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"act_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int act_state
        {
            get { return _act_state; }
            set { _act_state = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"exp_extra", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint exp_extra
        {
            get { return _exp_extra; }
            set { _exp_extra = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetXLInfo_SC")]
    public class stRetXLInfo_SC : IExtensible
    {
        /// <summary>
        /// xl_value and att are independent repeated fields, 1 and 2. Nothing keeps their lengths
        /// equal, so code that pairs them by index must check both counts.
        /// </summary>
        private readonly List<uint> _xl_value = new List<uint>();
        private readonly List<uint> _att = new List<uint>();
        /// <summary>
        /// cfg_id_1 and cfg_id_2 are zero-skipping uints written after both lists. On the receiver,
        /// zero cannot be told from absent.
        /// </summary>
        private uint _cfg_id_1;
        private uint _cfg_id_2;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"xl_value", DataFormat = DataFormat.TwosComplement)]
        public List<uint> xl_value
        {
            get { return _xl_value; }
        }

        [ProtoMember(2, Name = @"att", DataFormat = DataFormat.TwosComplement)]
        public List<uint> att
        {
            get { return _att; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"cfg_id_1", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cfg_id_1
        {
            get { return _cfg_id_1; }
            set { _cfg_id_1 = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"cfg_id_2", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cfg_id_2
        {
            get { return _cfg_id_2; }
            set { _cfg_id_2 = value; }
        }

        /// <summary>
        /// As in every class here, unknown field numbers from a newer peer are kept in the
        /// extension store and written back out on re-serialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
