/*
 * Declares protobuf-net message contracts. Each class keeps its data in private backing fields,
 * exposed through properties tagged with ProtoMember field numbers, and the ProtoBuf serializer
 * reads those attributes to write and read the protobuf wire format. Every class implements
 * IExtensible and holds one extension object. On reading, the library puts fields it does not
 * recognise there; on writing, it emits them again, so unknown fields survive a round trip.
 * stItemBaseInfo, stSpecialItemInfo, stRedEnvItem and stMysteryItemInfo are also embedded in other
 * messages, either as list elements or as single members. None of the methods here has logic of
 * its own: all encoding and decoding happens inside the serializer, driven by the attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Two unsigned varint fields under tags 1 and 2. For example, type_id = 300 and num = 2
    /// serialize to the five bytes 08 AC 02 10 02. Key 08 is field 1 with wire type varint. 300
    /// splits into 7-bit groups as AC 02. Key 10 is field 2, followed by the value 02. The
    /// Serializable attribute only allows runtime serializers to handle the type; the protobuf
    /// layout comes from the ProtoContract and ProtoMember attributes alone.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stItemBaseInfo")]
    public class stItemBaseInfo : IExtensible
    {
        /// <summary>
        /// Starts at 0, which matches the member's DefaultValue, so a freshly built instance writes
        /// nothing for this field.
        /// </summary>
        private uint _type_id;
        private uint _num;
        /// <summary>
        /// Storage for unknown fields. It stays null until the serializer, or a caller passing
        /// createIfMissing = true, asks for it to be created.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// For uint, DataFormat.TwosComplement means a plain base-128 varint with no zigzag step.
        /// DefaultValue(0) lets the writer skip the field when it is 0. A reader that finds the
        /// field absent leaves it at 0, so the value round-trips even though it was never sent.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"type_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Explicit interface implementation, so it is only reachable through IExtensible, which is
        /// how the serializer calls it. Extensible.GetExtensionObject returns the stored object if
        /// there is one. Otherwise it creates and stores a new one when createIfMissing is true,
        /// and returns null when it is false.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no ProtoMember properties. Serializing a new instance therefore produces an empty
    /// byte sequence; only data held in the extension object can make the output non-empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqMassiveShopRes_CS")]
    public class stReqMassiveShopRes_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Five optional fields under tags 1 to 5. ret is a signed int written as two's-complement
    /// varint, so any negative value costs ten bytes. For example, ret = -1 is written as key 18
    /// followed by ten value bytes, while ret = 1 needs only 18 01.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBuyStoreItem_SC")]
    public class stRetBuyStoreItem_SC : IExtensible
    {
        private uint _id;
        private uint _num;
        private int _ret;
        /// <summary>
        /// Holds an enum value, written on the wire as the varint of its underlying number.
        /// </summary>
        private STORE_ITEM_TYPE _type;
        private uint _left_num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Unlike the numeric members, this one has no DefaultValue attribute, so whether a zero
        /// enum value is written is decided by the serializer's own rules for enums, not by this
        /// declaration. The field is tag 4 here but tag 3 in stReqBuyStoreItem_CS, so code that
        /// copies between the two must match by property, not by field number.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public STORE_ITEM_TYPE type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Tag 5 with varint wire type gives the key byte 28. A value of 0 is omitted, so a reader
        /// cannot tell a sent 0 from an absent field.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"left_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_num
        {
            get { return _left_num; }
            set { _left_num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Embedded as a single nested message in stNofityMysteryData_SC and in stRetItemStoreList_SC.
    /// Its own bytes are the same in both places; only the outer tag differs.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stMysteryItemInfo")]
    public class stMysteryItemInfo : IExtensible
    {
        private int _mystime;
        private uint _mysid;
        private uint _vip_level;
        private IExtension extensionObject;

        /// <summary>
        /// Signed int under TwosComplement. Values from 0 up are short varints, but a negative
        /// mystime always takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mystime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int mystime
        {
            get { return _mystime; }
            set { _mystime = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"mysid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mysid
        {
            get { return _mysid; }
            set { _mysid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"vip_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries id, num and type under tags 1, 2 and 3. The matching properties in
    /// stRetBuyStoreItem_SC sit under tags 1, 2 and 4, because ret takes tag 3 there.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqBuyStoreItem_CS")]
    public class stReqBuyStoreItem_CS : IExtensible
    {
        private uint _id;
        private uint _num;
        /// <summary>
        /// Same enum as stRetBuyStoreItem_SC.type and encoded the same way, but under a different
        /// field number.
        /// </summary>
        private STORE_ITEM_TYPE _type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Tag 3 varint gives the key byte 18. As in the other class, no DefaultValue is declared
        /// for the enum.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public STORE_ITEM_TYPE type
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
    /// Holds one signed result under tag 1. When res is 0, the serialized message is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCampShopBuy_SC")]
    public class ackCampShopBuy_SC : IExtensible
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
    /// Mixes scalar fields with a repeated bool field. update_hour here is a signed int, while the
    /// field of the same name in stRetPieceShop_SC is a uint. Both are varints, so non-negative
    /// values produce identical bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCampShopMainInfo_SC")]
    public class ackCampShopMainInfo_SC : IExtensible
    {
        private int _update_hour;
        /// <summary>
        /// Readonly and created with the instance, so buy_st is never null. The property has no
        /// setter, so the deserializer adds decoded elements to this existing list instead of
        /// replacing it.
        /// </summary>
        private readonly List<bool> _buy_st = new List<bool>();
        private uint _zhangong_lvl;
        private uint _camp_coins;
        private uint _refresh_prize;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"update_hour", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int update_hour
        {
            get { return _update_hour; }
            set { _update_hour = value; }
        }

        /// <summary>
        /// IsPacked is not set, so each element is written with its own key. For example, [true,
        /// false] becomes 10 01 10 00. An empty list writes nothing, and reading a message without
        /// this field leaves the list empty. Merging data into an instance that already holds
        /// elements appends to them.
        /// </summary>
        [ProtoMember(2, Name = @"buy_st", DataFormat = DataFormat.Default)]
        public List<bool> buy_st
        {
            get { return _buy_st; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"zhangong_lvl", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint zhangong_lvl
        {
            get { return _zhangong_lvl; }
            set { _zhangong_lvl = value; }
        }

        /// <summary>
        /// Tag 4 with key byte 20. A count of 0 is not written.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"camp_coins", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp_coins
        {
            get { return _camp_coins; }
            set { _camp_coins = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"refresh_prize", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint refresh_prize
        {
            get { return _refresh_prize; }
            set { _refresh_prize = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as ackCampShopBuy_SC: a single signed res under tag 1, with the same ten-byte
    /// cost for negative values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ackCampShopRefresh_SC")]
    public class ackCampShopRefresh_SC : IExtensible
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
    /// pos is the only field. Position 0 equals the DefaultValue, so it is left off the wire, and
    /// the receiver sees the same bytes as for an unset pos.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCampShopBuy_CS")]
    public class reqCampShopBuy_CS : IExtensible
    {
        /// <summary>
        /// Unsigned, so a position cannot be negative here; the range of valid positions is not set
        /// by this class.
        /// </summary>
        private uint _pos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// Declares no fields and serializes to zero bytes unless the extension object holds data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCampShopMainInfo_CS")]
    public class reqCampShopMainInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields. An instance of this type and one of reqCampShopMainInfo_CS produce
    /// identical, empty output.
    /// </summary>
    [Serializable, ProtoContract(Name = @"reqCampShopRefresh_CS")]
    public class reqCampShopRefresh_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries caidan_count under tag 1. The same property name sits under tag 2 in
    /// stMisUserInfo_SC, so the two messages are not byte-compatible.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stMisUserInfo_CS")]
    public class stMisUserInfo_CS : IExtensible
    {
        private uint _caidan_count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"caidan_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint caidan_count
        {
            get { return _caidan_count; }
            set { _caidan_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two unsigned varints: piece_coin under tag 1 and caidan_count under tag 2. For example,
    /// piece_coin = 5 with caidan_count = 0 serializes to 08 05 only, because the zero count is
    /// skipped.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stMisUserInfo_SC")]
    public class stMisUserInfo_SC : IExtensible
    {
        private uint _piece_coin;
        private uint _caidan_count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"piece_coin", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint piece_coin
        {
            get { return _piece_coin; }
            set { _piece_coin = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"caidan_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint caidan_count
        {
            get { return _caidan_count; }
            set { _caidan_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps one optional stMysteryItemInfo under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNofityMysteryData_SC")]
    public class stNofityMysteryData_SC : IExtensible
    {
        /// <summary>
        /// Null until set or decoded. A message without tag 1 leaves it null, so readers must check
        /// before using it.
        /// </summary>
        private stMysteryItemInfo _mysinfo;
        private IExtension extensionObject;

        /// <summary>
        /// Written as a length-delimited nested message: key 0A, then the byte length of the inner
        /// message, then its bytes. DefaultValue(null) means that when mysinfo is null, nothing is
        /// written at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mysinfo", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stMysteryItemInfo mysinfo
        {
            get { return _mysinfo; }
            set { _mysinfo = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three varint fields. id is a signed int here, while stReqExchangeRedEnvItem_CS carries its
    /// id as a uint; for non-negative values both encode to the same bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRedEnvItem")]
    public class stRedEnvItem : IExtensible
    {
        private int _id;
        private uint _canbuy;
        /// <summary>
        /// Unsigned and written only when non-zero.
        /// </summary>
        private uint _havebuy;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"canbuy", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint canbuy
        {
            get { return _canbuy; }
            set { _canbuy = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"havebuy", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint havebuy
        {
            get { return _havebuy; }
            set { _havebuy = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two unsigned fields, item under tag 1 and num under tag 2, both omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqBuyMergeServerItem_CS")]
    public class stReqBuyMergeServerItem_CS : IExtensible
    {
        private uint _item;
        private uint _num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"item", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint item
        {
            get { return _item; }
            set { _item = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single unsigned item under tag 1. Sending item = 0 produces an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChooseItemList_CS")]
    public class stReqChooseItemList_CS : IExtensible
    {
        private uint _item;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"item", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint item
        {
            get { return _item; }
            set { _item = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same shape on the wire as stItemBaseInfo and stSpecialItemInfo: two unsigned varints under
    /// tags 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqExchangeRedEnvItem_CS")]
    public class stReqExchangeRedEnvItem_CS : IExtensible
    {
        private uint _id;
        private uint _num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqItemStoreList_CS")]
    public class stReqItemStoreList_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqMergeServerItemUI_CS")]
    public class stReqMergeServerItemUI_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as reqCampShopBuy_CS: one unsigned pos under tag 1, omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqPieceShopBuy_CS")]
    public class stReqPieceShopBuy_CS : IExtensible
    {
        private uint _pos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqPieceShopRefresh_CS")]
    public class stReqPieceShopRefresh_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqPieceShop_CS")]
    public class stReqPieceShop_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// piece_id and piece_count are independent unsigned varints. A count of 0 is dropped on write
    /// and reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqPieceSplit_CS")]
    public class stReqPieceSplit_CS : IExtensible
    {
        private uint _piece_id;
        private uint _piece_count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"piece_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint piece_id
        {
            get { return _piece_id; }
            set { _piece_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"piece_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint piece_count
        {
            get { return _piece_count; }
            set { _piece_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqQuitMystery_CS")]
    public class stReqQuitMystery_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRedEnvStoreMsg_CS")]
    public class stReqRedEnvStoreMsg_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two unsigned ids under tags 1 and 2. For example, use_item = 7 with choose_item = 9
    /// serializes to 08 07 10 09.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqUseChooseItem_CS")]
    public class stReqUseChooseItem_CS : IExtensible
    {
        private uint _use_item;
        private uint _choose_item;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"use_item", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint use_item
        {
            get { return _use_item; }
            set { _use_item = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"choose_item", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint choose_item
        {
            get { return _choose_item; }
            set { _choose_item = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single unsigned left_count under tag 1. It is laid out exactly like
    /// stRetMergeServerItemUI_SC, so their bytes cannot be told apart without outside framing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBuyMergeServerItem_SC")]
    public class stRetBuyMergeServerItem_SC : IExtensible
    {
        private uint _left_count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"left_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_count
        {
            get { return _left_count; }
            set { _left_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One repeated nested-message field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetChooseItemList_SC")]
    public class stRetChooseItemList_SC : IExtensible
    {
        /// <summary>
        /// Created empty with the instance and never replaced. Decoding appends each stItemBaseInfo
        /// it reads, in wire order.
        /// </summary>
        private readonly List<stItemBaseInfo> _item_list = new List<stItemBaseInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// Each element is written as its own length-delimited record under key 0A. For example,
        /// one element with type_id = 1 and num = 2 becomes 0A 04 08 01 10 02.
        /// </summary>
        [ProtoMember(1, Name = @"item_list", DataFormat = DataFormat.Default)]
        public List<stItemBaseInfo> item_list
        {
            get { return _item_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Combines two unsigned scalars with an optional nested stRedEnvItem. ret is unsigned here,
    /// while several other messages in this namespace declare ret as a signed int.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetExchangeRedEnvItem_SC")]
    public class stRetExchangeRedEnvItem_SC : IExtensible
    {
        private uint _rdnum;
        private uint _ret;
        /// <summary>
        /// Null unless set or decoded. An absent tag 3 leaves it null.
        /// </summary>
        private stRedEnvItem _ritem;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"rdnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rdnum
        {
            get { return _rdnum; }
            set { _rdnum = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Tag 3 with the length-delimited wire type gives the key byte 1A. When ritem is null,
        /// nothing is written.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"ritem", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stRedEnvItem ritem
        {
            get { return _ritem; }
            set { _ritem = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A repeated list of stSpecialItemInfo plus an optional stMysteryItemInfo. The list arrives
    /// under tag 1 and the nested message under tag 2, with key byte 12.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetItemStoreList_SC")]
    public class stRetItemStoreList_SC : IExtensible
    {
        /// <summary>
        /// Never null. On decode, elements are appended to this list.
        /// </summary>
        private readonly List<stSpecialItemInfo> _siinfo = new List<stSpecialItemInfo>();
        private stMysteryItemInfo _mysinfo;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"siinfo", DataFormat = DataFormat.Default)]
        public List<stSpecialItemInfo> siinfo
        {
            get { return _siinfo; }
        }

        /// <summary>
        /// May be null after decoding if the sender left tag 2 out.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"mysinfo", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stMysteryItemInfo mysinfo
        {
            get { return _mysinfo; }
            set { _mysinfo = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single unsigned left_count under tag 1, omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetMergeServerItemUI_SC")]
    public class stRetMergeServerItemUI_SC : IExtensible
    {
        private uint _left_count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"left_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_count
        {
            get { return _left_count; }
            set { _left_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One signed ret under tag 1. A negative ret is written as ten bytes, and 0 is omitted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetPieceShopBuy_SC")]
    public class stRetPieceShopBuy_SC : IExtensible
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

    /// <summary>
    /// Same single signed ret field as stRetPieceShopBuy_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetPieceShopRefresh_SC")]
    public class stRetPieceShopRefresh_SC : IExtensible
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

    /// <summary>
    /// Three unsigned scalars plus a repeated uint list. Compared with ackCampShopMainInfo_SC, the
    /// fields are numbered differently, and buy_st holds uints here rather than bools.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetPieceShop_SC")]
    public class stRetPieceShop_SC : IExtensible
    {
        private uint _piece_coins;
        private uint _update_hour;
        private uint _refresh_prize;
        /// <summary>
        /// Readonly and initialised empty. Decoded values are appended.
        /// </summary>
        private readonly List<uint> _buy_st = new List<uint>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"piece_coins", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint piece_coins
        {
            get { return _piece_coins; }
            set { _piece_coins = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"update_hour", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint update_hour
        {
            get { return _update_hour; }
            set { _update_hour = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"refresh_prize", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint refresh_prize
        {
            get { return _refresh_prize; }
            set { _refresh_prize = value; }
        }

        /// <summary>
        /// Not packed, so every element carries its own key 20. For example, [1, 0] becomes 20 01
        /// 20 00. Zero elements are still written inside a list, because DefaultValue applies only
        /// to single values.
        /// </summary>
        [ProtoMember(4, Name = @"buy_st", DataFormat = DataFormat.TwosComplement)]
        public List<uint> buy_st
        {
            get { return _buy_st; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A signed ret under tag 1 and an unsigned piece_coin under tag 2. Both are skipped when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetPieceSplit_SC")]
    public class stRetPieceSplit_SC : IExtensible
    {
        private int _ret;
        private uint _piece_coin;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"piece_coin", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint piece_coin
        {
            get { return _piece_coin; }
            set { _piece_coin = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single unsigned ret under tag 1. Because it is a uint, it cannot carry the negative codes
    /// that the signed ret fields elsewhere can.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetQuitMystery_SC")]
    public class stRetQuitMystery_SC : IExtensible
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
    /// A repeated list of stRedEnvItem plus two unsigned scalars.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetRedEnvStoreMsg_SC")]
    public class stRetRedEnvStoreMsg_SC : IExtensible
    {
        /// <summary>
        /// Never null. Elements decoded under tag 1 are appended in the order they arrive.
        /// </summary>
        private readonly List<stRedEnvItem> _reitems = new List<stRedEnvItem>();
        private uint _rdnum;
        private uint _endtime;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"reitems", DataFormat = DataFormat.Default)]
        public List<stRedEnvItem> reitems
        {
            get { return _reitems; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"rdnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rdnum
        {
            get { return _rdnum; }
            set { _rdnum = value; }
        }

        /// <summary>
        /// An unsigned varint under tag 3. A value of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"endtime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint endtime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Declares no fields, so its serialized form is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetUseChooseItem_SC")]
    public class stRetUseChooseItem_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Identical on the wire to stItemBaseInfo: both use unsigned varints under tags 1 and 2. Bytes
    /// written from one type therefore decode into the other, with id mapping to type_id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stSpecialItemInfo")]
    public class stSpecialItemInfo : IExtensible
    {
        private uint _id;
        private uint _num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries one string under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stUsePcard_CS")]
    public class stUsePcard_CS : IExtensible
    {
        /// <summary>
        /// Initialised to an empty string so that it matches DefaultValue(""). A new instance
        /// therefore reads as empty rather than null and writes no bytes for this field.
        /// </summary>
        private string _cardno = "";
        private IExtension extensionObject;

        /// <summary>
        /// Written as length-delimited UTF-8. For example, "AB" becomes 0A 02 41 42. An empty
        /// string equals the DefaultValue, so it is left off the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"cardno", DataFormat = DataFormat.Default), DefaultValue("")]
        public string cardno
        {
            get { return _cardno; }
            set { _cardno = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
