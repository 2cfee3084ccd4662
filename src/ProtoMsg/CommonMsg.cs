/*
 * Declares protobuf-net message contracts that only hold data. Each class maps private backing
 * fields to numbered protocol buffer fields through ProtoMember tags, and the serializer works
 * from those tag numbers, not from the C# names or the order of declaration. Messages nest by
 * reference: stRespDailySignInfo_SC carries lists of stDailySignData and stTotalSignData, each of
 * which carries a list of stSimpleItemInfo, and the rank and opening-event replies wrap lists of
 * small entry messages in the same way. Every class implements IExtensible and keeps an extension
 * object, so fields with tags it does not declare are kept rather than dropped. No class holds
 * logic or shared state; callers fill properties and pass the object to the serializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
	/// <summary>
	/// Carries an OP_PET_TYPE value, a uint fightpoint and an optional nested stPetInfo. None of
	/// the three is required, so protobuf-net writes only the fields whose values differ from their
	/// DefaultValue.
	/// </summary>
	[Serializable, ProtoContract(Name="stRefreshPetProp_SC")]
	public class stRefreshPetProp_SC : IExtensible
	{
        /// <summary>
        /// Enum backing field written under tag 1 as a varint of its numeric value; a value equal
        /// to the declared default OP_PET_TYPE_UPDATE is left off the wire.
        /// </summary>
        private OP_PET_TYPE _type;
        private uint _fightpoint;
        private stPetInfo _attr;
		/// <summary>
		/// Holder for fields whose tags this contract does not declare. It stays null until
		/// GetExtensionObject is called with createIfMissing true, so messages with no unknown
		/// fields never allocate it.
		/// </summary>
		private IExtension extensionObject;
		public stRefreshPetProp_SC() {}

		/// <summary>
		/// Implemented explicitly, so the accessor stays off the public surface. protobuf-net calls
		/// it while reading to store unknown fields and while writing to emit them again, which
		/// lets a message pass through this code without losing data it does not understand.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(OP_PET_TYPE.OP_PET_TYPE_UPDATE)]
		public OP_PET_TYPE type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Example: fightpoint 300 is written as key byte 0x10 (tag 2 shifted left three bits, wire
		/// type 0 for varint) followed by 0xAC 0x02. The low seven bits come first, with the high
		/// bit marking that another byte follows. A fightpoint of 0 is skipped entirely and reads
		/// back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightpoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint fightpoint
		{
			get { return _fightpoint; }
			set { _fightpoint = value; }
		}
		/// <summary>
		/// With DataFormat.Default the nested object is written as a length-prefixed sub-message
		/// under tag 3. A null attr is omitted, and because _attr has no initializer, an absent
		/// field reads back as null, so readers must check it before use.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public stPetInfo attr
		{
			get { return _attr; }
			set { _attr = value; }
		}
	}

    /// <summary>
    /// Declares no fields, so an instance encodes to an empty body unless extension data was
    /// captured; only the choice of this type carries meaning.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqDailySignInfo_CS")]
    public class stReqDailySignInfo_CS : IExtensible
    {
        private IExtension extensionObject;
        public stReqDailySignInfo_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }


    /// <summary>
    /// A pair of varint uints used as the element type of the vitems lists below. Example: item
    /// 1001 with count 2 encodes to 08 E9 07 10 02, five bytes. The value 1001 needs two varint
    /// bytes: 0xE9 holds its low seven bits with the continuation flag set, and 0x07 holds the
    /// rest. With count 0 the last two bytes vanish and the body is 08 E9 07.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stSimpleItemInfo")]
    public class stSimpleItemInfo : IExtensible
    {
        private uint _item;
        private uint _count;
        private IExtension extensionObject;
        public stSimpleItemInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = false, Name = @"item", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint item
        {
            get
            {
                return this._item;
            }
            set
            {
                this._item = value;
            }
        }

        [DefaultValue(default(uint)), ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public uint count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }
    }

    /// <summary>
    /// Entry that is repeated inside stRespDailySignInfo_SC.daily_sign and sent singly in
    /// stRespSign_SC and stRespUnsignVipRew_SC. It has four optional uints under tags 1 to 4 and a
    /// repeated vitems list under tag 5. A value of 0 in any scalar is not written, and an absent
    /// scalar stays 0 on reading because nothing else initialises the backing field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stDailySignData")]
    public class stDailySignData : IExtensible
    {
        private uint _day;
        private uint _state;
        private uint _double;
        private uint _viplev;
        private IExtension extensionObject;
        /// <summary>
        /// Created with the object and readonly, so the list is never null and cannot be replaced.
        /// protobuf-net appends decoded elements to this same instance, and callers add items
        /// through vitems rather than assigning a new list.
        /// </summary>
        private readonly List<stSimpleItemInfo> _vitems = new List<stSimpleItemInfo>();
        public stDailySignData()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        /// <summary>
        /// Scalar uints in this class use TwosComplement. For an unsigned type this is a plain
        /// varint with no zigzag step, so values below 128 take one byte and the largest uint takes
        /// five.
        /// </summary>
        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"day", DataFormat = DataFormat.TwosComplement)]
        public uint day
        {
            get
            {
                return this._day;
            }
            set
            {
                this._day = value;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(3, IsRequired = false, Name = @"double", DataFormat = DataFormat.TwosComplement)]
        public uint @double
        {
            get
            {
                return this._double;
            }
            set
            {
                this._double = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(4, IsRequired = false, Name = @"viplev", DataFormat = DataFormat.TwosComplement)]
        public uint viplev
        {
            get
            {
                return this._viplev;
            }
            set
            {
                this._viplev = value;
            }
        }

        /// <summary>
        /// Repeated field without IsRequired or DefaultValue. Each element becomes its own
        /// length-delimited entry with key byte 0x2A (tag 5, wire type 2), so the item 1001 / count
        /// 2 element shown for stSimpleItemInfo appears as 2A 05 08 E9 07 10 02. An empty list
        /// writes nothing, and on reading it stays empty.
        /// </summary>
        [ProtoMember(5, Name = @"vitems", DataFormat = DataFormat.Default)]
        public List<stSimpleItemInfo> vitems
        {
            get
            {
                return this._vitems;
            }
        }
    }

    /// <summary>
    /// Same field types and tag numbers as stDailySignData; only tag 1 is named days instead of
    /// day. The two encodings match field for field, but they are distinct C# types, so an instance
    /// of one cannot go into a list of the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stTotalSignData")]
    public class stTotalSignData : IExtensible
    {
        private uint _days;
        private uint _state;
        private uint _double;
        private uint _viplev;
        private IExtension extensionObject;
        /// <summary>
        /// Same rule as in stDailySignData: never null and filled in place by the serializer, so
        /// callers mutate it and do not replace it.
        /// </summary>
        private readonly List<stSimpleItemInfo> _vitems = new List<stSimpleItemInfo>();
        public stTotalSignData()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = false, Name = @"days", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint days
        {
            get
            {
                return this._days;
            }
            set
            {
                this._days = value;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }
        [ProtoMember(3, IsRequired = false, Name = @"double", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint @double
        {
            get
            {
                return this._double;
            }
            set
            {
                this._double = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(4, IsRequired = false, Name = @"viplev", DataFormat = DataFormat.TwosComplement)]
        public uint viplev
        {
            get
            {
                return this._viplev;
            }
            set
            {
                this._viplev = value;
            }
        }

        /// <summary>
        /// Each stSimpleItemInfo element is written under key byte 0x2A with its own length prefix,
        /// and elements keep their order because they are appended as they arrive.
        /// </summary>
        [ProtoMember(5, Name = @"vitems", DataFormat = DataFormat.Default)]
        public List<stSimpleItemInfo> vitems
        {
            get
            {
                return this._vitems;
            }
        }
    }

    /// <summary>
    /// Six optional uints under tags 1 to 6, followed by two repeated lists: daily_sign of
    /// stDailySignData and total_sign of stTotalSignData. Each nested element carries its own
    /// vitems list, so the encoded form is three message levels deep.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRespDailySignInfo_SC")]
    public class stRespDailySignInfo_SC : IExtensible
    {
        private uint _cur_month;
        private uint _cur_day;
        private uint _total_signs;
        /// <summary>
        /// Held as a uint, not a bool. Any nonzero value is written as given, while 0 is omitted
        /// and reads back as 0, so an unset flag and an explicit 0 look the same on the wire.
        /// </summary>
        private uint _is_signed;
        private uint _vip_used;
        private uint _cur_mon_day;
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and initialised here, like every repeated field in this file, so both lists
        /// exist from construction and are filled in place during deserialization.
        /// </summary>
        private readonly List<stDailySignData> _daily_sign = new List<stDailySignData>();

        private readonly List<stTotalSignData> _total_sign = new List<stTotalSignData>();
        public stRespDailySignInfo_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"cur_month", DataFormat = DataFormat.TwosComplement)]
        public uint cur_month
        {
            get
            {
                return this._cur_month;
            }
            set
            {
                this._cur_month = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(2, IsRequired = false, Name = @"cur_day", DataFormat = DataFormat.TwosComplement)]
        public uint cur_day
        {
            get
            {
                return this._cur_day;
            }
            set
            {
                this._cur_day = value;
            }
        }
        [ProtoMember(3, IsRequired = false, Name = @"total_signs", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint total_signs
        {
            get
            {
                return this._total_signs;
            }
            set
            {
                this._total_signs = value;
            }
        }
        [ProtoMember(4, IsRequired = false, Name = @"is_signed", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_signed
        {
            get
            {
                return this._is_signed;
            }
            set
            {
                this._is_signed = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(5, IsRequired = false, Name = @"vip_used", DataFormat = DataFormat.TwosComplement)]
        public uint vip_used
        {
            get
            {
                return this._vip_used;
            }
            set
            {
                this._vip_used = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(6, IsRequired = false, Name = @"cur_mon_day", DataFormat = DataFormat.TwosComplement)]
        public uint cur_mon_day
        {
            get
            {
                return this._cur_mon_day;
            }
            set
            {
                this._cur_mon_day = value;
            }
        }

        /// <summary>
        /// Each element is written under key byte 0x3A (tag 7, wire type 2) with its own length
        /// prefix. On reading, the elements are appended to _daily_sign in the order they appear in
        /// the stream.
        /// </summary>
        [ProtoMember(7, Name = @"daily_sign", DataFormat = DataFormat.Default)]
        public List<stDailySignData> daily_sign
        {
            get
            {
                return this._daily_sign;
            }
        }

        /// <summary>
        /// Key byte 0x42 (tag 8, wire type 2). The elements are stTotalSignData, so a day-count
        /// reward entry is read into a different type from the entries under tag 7, even though the
        /// bytes inside look alike.
        /// </summary>
        [ProtoMember(8, Name = @"total_sign", DataFormat = DataFormat.Default)]
        public List<stTotalSignData> total_sign
        {
            get
            {
                return this._total_sign;
            }
        }
    }
    /// <summary>
    /// No fields, like stReqDailySignInfo_CS; the encoded body is empty unless extension data rides
    /// along.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqSign_CS")]
    public class stReqSign_CS : IExtensible
    {
        private IExtension extensionObject;
        public stReqSign_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps a single stDailySignData under tag 1; unlike the list in stRespDailySignInfo_SC, only
    /// one entry is carried here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRespSign_SC")]
    public class stRespSign_SC : IExtensible
    {
        private stDailySignData _daily_sign;
        private IExtension extensionObject;
        public stRespSign_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        /// <summary>
        /// Nested message with DefaultValue(null): it is omitted when null, and it reads back as
        /// null when absent, so a reply can arrive with no entry at all.
        /// </summary>
        [DefaultValue(null), ProtoMember(1, IsRequired = false, Name = @"daily_sign", DataFormat = DataFormat.Default)]
        public stDailySignData daily_sign
        {
            get
            {
                return this._daily_sign;
            }
            set
            {
                this._daily_sign = value;
            }
        }
    }



    /// <summary>
    /// Carries one uint, days. Because a value of 0 is not written, a request with days 0 produces
    /// the same bytes as an empty message, and the receiver cannot tell the two apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqTotalSignRew_CS")]
    public class stReqTotalSignRew_CS : IExtensible
    {
        private uint _days;
        private IExtension extensionObject;
        public stReqTotalSignRew_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"days", DataFormat = DataFormat.TwosComplement)]
        public uint days
        {
            get
            {
                return this._days;
            }
            set
            {
                this._days = value;
            }
        }
    }

    /// <summary>
    /// Returns a days value together with one optional stTotalSignData. The nested message is a
    /// separate object from any entry the caller already holds in a stRespDailySignInfo_SC list, so
    /// matching the two is left to the caller.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRepTotalSignRew_SC")]
    public class stRepTotalSignRew_SC : IExtensible
    {
        private uint _days;
        private stTotalSignData _total_sign;
        private IExtension extensionObject;
        public stRepTotalSignRew_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"days", DataFormat = DataFormat.TwosComplement)]
        public uint days
        {
            get
            {
                return this._days;
            }
            set
            {
                this._days = value;
            }
        }
        /// <summary>
        /// Nested under tag 2 as a length-prefixed block (key byte 0x12). If it is absent,
        /// total_sign stays null after reading.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"total_sign", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stTotalSignData total_sign
        {
            get
            {
                return this._total_sign;
            }
            set
            {
                this._total_sign = value;
            }
        }
    }


    /// <summary>
    /// Single optional day value under tag 1; day 0 is omitted, so it reads back as 0 exactly as if
    /// the field had never been set.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqUnsignVipRew_CS")]
    public class stReqUnsignVipRew_CS : IExtensible
    {
        private uint _day;
        private IExtension extensionObject;
        public stReqUnsignVipRew_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"day", DataFormat = DataFormat.TwosComplement)]
        public uint day
        {
            get
            {
                return this._day;
            }
            set
            {
                this._day = value;
            }
        }
    }

    /// <summary>
    /// Pairs a day value with an optional stDailySignData. The scalar and the nested message are
    /// independent on the wire, so either can be present without the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRespUnsignVipRew_SC")]
    public class stRespUnsignVipRew_SC : IExtensible
    {
        private uint _day;
        private stDailySignData _daily_sign;
        private IExtension extensionObject;
        public stRespUnsignVipRew_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"day", DataFormat = DataFormat.TwosComplement)]
        public uint day
        {
            get
            {
                return this._day;
            }
            set
            {
                this._day = value;
            }
        }
        /// <summary>
        /// Length-prefixed under tag 2 (key byte 0x12); null when absent, so readers must check it
        /// before reaching into vitems.
        /// </summary>
        [DefaultValue(null), ProtoMember(2, IsRequired = false, Name = @"daily_sign", DataFormat = DataFormat.Default)]
        public stDailySignData daily_sign
        {
            get
            {
                return this._daily_sign;
            }
            set
            {
                this._daily_sign = value;
            }
        }
    }

    /// <summary>
    /// Carries only rank_type as a varint under tag 1. The reply, stRetRankList_SC, echoes a
    /// rank_type field under the same tag number.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRankList_CS")]
    public class stReqRankList_CS : IExtensible
    {
        private uint _rank_type;
        private IExtension extensionObject;
        public stReqRankList_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"rank_type", DataFormat = DataFormat.TwosComplement)]
        public uint rank_type
        {
            get
            {
                return this._rank_type;
            }
            set
            {
                this._rank_type = value;
            }
        }
    }


    /// <summary>
    /// One row of a ranking, with two numeric ids, four strings and two further uints. The string
    /// fields start as string.Empty to match their DefaultValue(""): an empty string is not
    /// written, and an absent string reads back as empty rather than null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stUserRankInfo")]
    public class stUserRankInfo : IExtensible
    {
        private uint _rank;
        /// <summary>
        /// ulong written as a plain varint. Values of 2^63 and above still encode correctly because
        /// TwosComplement applies no zigzag step to an unsigned type, and the largest value takes
        /// ten bytes.
        /// </summary>
        private ulong _charid;
        /// <summary>
        /// Initialised to string.Empty so a row decoded without a name field gives callers an empty
        /// string instead of null.
        /// </summary>
        private string _name = string.Empty;
        private uint _value;
        private string _data = string.Empty;
        private string _logo = string.Empty;
        private string _data_1 = string.Empty;
        private uint _vip;
        private IExtension extensionObject;
        public stUserRankInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public uint rank
        {
            get
            {
                return this._rank;
            }
            set
            {
                this._rank = value;
            }
        }
        [DefaultValue(default(ulong)), ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement)]
        public ulong charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }
        /// <summary>
        /// Strings are written as length-prefixed UTF-8 under tag 3. For example, "abc" becomes 1A
        /// 03 61 62 63, where 0x1A is tag 3 with wire type 2.
        /// </summary>
        [DefaultValue(""), ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(4, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public uint value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
        [DefaultValue(""), ProtoMember(5, IsRequired = false, Name = @"data", DataFormat = DataFormat.Default)]
        public string data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
        [DefaultValue(""), ProtoMember(6, IsRequired = false, Name = @"logo", DataFormat = DataFormat.Default)]
        public string logo
        {
            get
            {
                return this._logo;
            }
            set
            {
                this._logo = value;
            }
        }
        /// <summary>
        /// Tag 7 string with the same empty default; its field number, not its place in the class,
        /// fixes where it sits in the encoding.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"data_1", DataFormat = DataFormat.Default), DefaultValue("")]
        public string data_1
        {
            get
            {
                return this._data_1;
            }
            set
            {
                this._data_1 = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(8, IsRequired = false, Name = @"vip", DataFormat = DataFormat.TwosComplement)]
        public uint vip
        {
            get
            {
                return this._vip;
            }
            set
            {
                this._vip = value;
            }
        }
    }

    /// <summary>
    /// Ranking reply: a rank_type and a my_rank as scalars plus the urinfos rows under tag 3. A
    /// my_rank of 0 is not written and reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetRankList_SC")]
    public class stRetRankList_SC : IExtensible
    {
        private uint _rank_type;
        private uint _my_rank;
        private IExtension extensionObject;
        private readonly List<stUserRankInfo> _urinfos = new List<stUserRankInfo>();
        public stRetRankList_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"rank_type", DataFormat = DataFormat.TwosComplement)]
        public uint rank_type
        {
            get
            {
                return this._rank_type;
            }
            set
            {
                this._rank_type = value;
            }
        }

        [DefaultValue(default(uint)), ProtoMember(2, IsRequired = false, Name = @"my_rank", DataFormat = DataFormat.TwosComplement)]
        public uint my_rank
        {
            get
            {
                return this._my_rank;
            }
            set
            {
                this._my_rank = value;
            }
        }

        /// <summary>
        /// Each stUserRankInfo row is its own length-delimited entry with key byte 0x1A. The list
        /// is never null and is filled in stream order.
        /// </summary>
        [ProtoMember(3, Name = @"urinfos", DataFormat = DataFormat.Default)]
        public List<stUserRankInfo> urinfos
        {
            get
            {
                return this._urinfos;
            }
        }
    }

    /// <summary>
    /// A level and a status pair, used as the element type of stRetOpenLevel_SC.gift. Both are
    /// optional varints that are omitted at 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenLevelGift")]
    public class stOpenLevelGift : IExtensible
    {
        private uint _level;
        private uint _status;
        private IExtension extensionObject;
        public stOpenLevelGift()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }

    /// <summary>
    /// Holds a repeated gift list and two scalars. The list takes tag 1 even though its backing
    /// field is declared after the scalars.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetOpenLevel_SC")]
    public class stRetOpenLevel_SC : IExtensible
    {
        private uint _end_time;
        private uint _level;
        private IExtension extensionObject;
        private readonly List<stOpenLevelGift> _gift = new List<stOpenLevelGift>();
        public stRetOpenLevel_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1 despite being declared below the scalar fields. protobuf-net writes members in
        /// tag-number order, so moving members around in the source leaves the bytes unchanged,
        /// while renumbering breaks compatibility with any peer.
        /// </summary>
        [ProtoMember(1, Name = @"gift", DataFormat = DataFormat.Default)]
        public List<stOpenLevelGift> gift
        {
            get
            {
                return this._gift;
            }
        }
        /// <summary>
        /// Plain uint varint under tag 2; 0 is omitted and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"end_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint end_time
        {
            get
            {
                return this._end_time;
            }
            set
            {
                this._end_time = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }
    }

    /// <summary>
    /// A name string under tag 1 and a uint under tag 2. _charname is initialised to string.Empty
    /// to match its DefaultValue(""), so an absent name reads as empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenFtRank")]
    public class stOpenFtRank : IExtensible
    {
        private uint _ft;
        private IExtension extensionObject;
        private string _charname = string.Empty;
        public stOpenFtRank()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(""), ProtoMember(1, IsRequired = false, Name = @"charname", DataFormat = DataFormat.Default)]
        public string charname
        {
            get
            {
                return this._charname;
            }
            set
            {
                this._charname = value;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"ft", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ft
        {
            get
            {
                return this._ft;
            }
            set
            {
                this._ft = value;
            }
        }
    }

    /// <summary>
    /// Holds only the repeated info list. An instance with no entries therefore encodes to an empty
    /// body, the same bytes as the field-less request messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenFtRank_SC")]
    public class stOpenFtRank_SC : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<stOpenFtRank> _info = new List<stOpenFtRank>();
        public stOpenFtRank_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<stOpenFtRank> info
        {
            get
            {
                return this._info;
            }
        }
    }

    /// <summary>
    /// No fields; it encodes to an empty body unless extension data was captured.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenConsume_CS")]
    public class stOpenConsume_CS : IExtensible
    {
        private IExtension extensionObject;
        public stOpenConsume_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A consume and a status pair, used as the element type of stRetOpenConsume_SC.info. Each is
    /// omitted at 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenConsume")]
    public class stOpenConsume : IExtensible
    {
        private uint _consume;
        private uint _status;
        private IExtension extensionObject;
        public stOpenConsume()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(default(uint)), ProtoMember(1, IsRequired = false, Name = @"consume", DataFormat = DataFormat.TwosComplement)]
        public uint consume
        {
            get
            {
                return this._consume;
            }
            set
            {
                this._consume = value;
            }
        }
        [DefaultValue(default(uint)), ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public uint status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }

    /// <summary>
    /// Same layout as stRetOpenLevel_SC: a list under tag 1, end_time under tag 2 and a uint under
    /// tag 3, here named consume and holding stOpenConsume elements.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetOpenConsume_SC")]
    public class stRetOpenConsume_SC : IExtensible
    {
        private uint _end_time;
        private uint _consume;
        private IExtension extensionObject;
        private readonly List<stOpenConsume> _info = new List<stOpenConsume>();
        public stRetOpenConsume_SC()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Length-delimited stOpenConsume elements under key byte 0x0A (tag 1, wire type 2),
        /// appended in stream order to a list that is never null.
        /// </summary>
        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<stOpenConsume> info
        {
            get
            {
                return this._info;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"end_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint end_time
        {
            get
            {
                return this._end_time;
            }
            set
            {
                this._end_time = value;
            }
        }
        /// <summary>
        /// Varint under tag 3, omitted at 0. It shares its name with stOpenConsume.consume but is a
        /// separate field of the outer message.
        /// </summary>
        [DefaultValue(default(uint)), ProtoMember(3, IsRequired = false, Name = @"consume", DataFormat = DataFormat.TwosComplement)]
        public uint consume
        {
            get
            {
                return this._consume;
            }
            set
            {
                this._consume = value;
            }
        }
    }

    /// <summary>
    /// Carries one consume value under tag 1. A value of 0 is not written, so such a request
    /// reaches the receiver as an empty body.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenConsumeGetRew_CS")]
    public class stOpenConsumeGetRew_CS : IExtensible
    {
        private uint _consume;
        private IExtension extensionObject;
        public stOpenConsumeGetRew_CS()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [ProtoMember(1, IsRequired = false, Name = @"consume", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint consume
        {
            get
            {
                return this._consume;
            }
            set
            {
                this._consume = value;
            }
        }
    }
}
