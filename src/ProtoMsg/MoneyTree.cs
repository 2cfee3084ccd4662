/*
 * Defines protobuf-net message contracts, each a plain class whose ProtoMember tag numbers, not
 * its property names, fix where every value sits on the wire. No class holds logic: callers fill
 * properties and pass the object to the protobuf-net serializer, or read the properties after
 * deserializing. Each class keeps an IExtension reference, reached through
 * IExtensible.GetExtensionObject, so fields with tags the class does not declare survive a decode
 * and re-encode. Scalar members whose DefaultValue is zero or false are left out of the encoded
 * bytes at that value, so a receiver reads 0 both for an explicit zero and for a field never sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    [Serializable, ProtoContract(Name = @"stAckShakeMoneyInfo_SC")]
    public class stAckShakeMoneyInfo_SC : IExtensible
    {
        /// <summary>
        /// TwosComplement on a signed int means a negative value is sign-extended to 64 bits before
        /// varint encoding, so it always costs ten bytes: -1 goes out as key 0x08, nine 0xFF bytes
        /// and a final 0x01, while small positive values take one or two bytes.
        /// </summary>
        private int _leftcd;
        /// <summary>
        /// Written as a varint 0 or 1 under tag 2; false equals the declared default, so it is left
        /// out and a receiver reads false both for an explicit false and for a missing field.
        /// </summary>
        private bool _attend;
        private uint _leftcnt;
        /// <summary>
        /// num sits on tag 4 and totalNum on tag 5; the wire carries only these numbers, so
        /// renaming a property is harmless but renumbering breaks decoding of bytes built with the
        /// old tags.
        /// </summary>
        private uint _num;
        private uint _totalNum;
        /// <summary>
        /// Stays null until protobuf-net asks for it with createIfMissing true while decoding a tag
        /// the class does not declare; it then keeps those raw fields so re-encoding this object
        /// writes them back.
        /// </summary>
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"attend", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool attend
        {
            get { return _attend; }
            set { _attend = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"leftcnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcnt
        {
            get { return _leftcnt; }
            set { _leftcnt = value; }
        }

        /// <summary>
        /// Worked example: num = 150 is written as key 0x20 (tag 4 shifted left three bits, wire
        /// type 0) followed by the varint bytes 0x96 0x01.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"totalNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint totalNum
        {
            get { return _totalNum; }
            set { _totalNum = value; }
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference;
        /// passing the field by ref lets Extensible.GetExtensionObject create the extension, store
        /// it in this instance and then return it.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckAddGoldOnMoney_SC")]
    public class stAckAddGoldOnMoney_SC : IExtensible
    {
        /// <summary>
        /// Unsigned varint under tag 1: values below 128 take one byte and the largest, 4294967295,
        /// takes five; zero is the default and is not sent.
        /// </summary>
        private uint _cur_gold;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"cur_gold", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cur_gold
        {
            get { return _cur_gold; }
            set { _cur_gold = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckMTAttendNum_SC")]
    public class stAckMTAttendNum_SC : IExtensible
    {
        /// <summary>
        /// When attendNum is 0 nothing is written, so the whole message encodes to zero bytes and
        /// an empty payload decodes back to 0.
        /// </summary>
        private uint _attendNum;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"attendNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint attendNum
        {
            get { return _attendNum; }
            set { _attendNum = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckMoneyTreeFull_SC")]
    public class stAckMoneyTreeFull_SC : IExtensible
    {
        /// <summary>
        /// Same tag and signed encoding as leftcd in stAckShakeMoneyInfo_SC, but num here is tag 2
        /// rather than 4, so decoding one message's bytes with the other class would misplace num.
        /// </summary>
        private int _leftcd;
        private uint _num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"leftcd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int leftcd
        {
            get { return _leftcd; }
            set { _leftcd = value; }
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

    [Serializable, ProtoContract(Name = @"stAckShakeMoneyPos_SC")]
    public class stAckShakeMoneyPos_SC : IExtensible
    {
        /// <summary>
        /// A bool on tag 1 and two unsigned values on tags 2 and 3; each is omitted at false or 0,
        /// so a message whose fields all hold defaults carries no bytes.
        /// </summary>
        private bool _state;
        private uint _mapid;
        private uint _index;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"mapid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mapid
        {
            get { return _mapid; }
            set { _mapid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAttendShakeMoney_SC")]
    public class stAttendShakeMoney_SC : IExtensible
    {
        /// <summary>
        /// Signed result code: zero is omitted, and a negative code costs ten bytes because of
        /// TwosComplement sign extension.
        /// </summary>
        private int _ret;
        /// <summary>
        /// Here num is tag 2 and leftcnt tag 3, whereas stAckShakeMoneyInfo_SC puts leftcnt on 3
        /// and num on 4; code that copies between them must go by property, not by tag.
        /// </summary>
        private uint _num;
        private uint _leftcnt;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"leftcnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcnt
        {
            get { return _leftcnt; }
            set { _leftcnt = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckLeaveMoney_SC")]
    public class stAckLeaveMoney_SC : IExtensible
    {
        /// <summary>
        /// Sole data member; with ret 0 the encoded message is empty.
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

    [Serializable, ProtoContract(Name = @"stAckOpenTrapBox_SC")]
    public class stAckOpenTrapBox_SC : IExtensible
    {
        /// <summary>
        /// Two independent signed codes, result on tag 1 and ret on tag 4; each is encoded and
        /// defaulted separately, and nothing in the class links one to the other.
        /// </summary>
        private int _result;
        private uint _itemid;
        private uint _itemnum;
        private int _ret;
        /// <summary>
        /// boxid is on tag 5 here but on tag 1 in stReqOpenTrapBox_CS; matching a reply to its
        /// request has to go through the property, not the tag.
        /// </summary>
        private uint _boxid;
        private uint _boxnum;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"itemid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"itemnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint itemnum
        {
            get { return _itemnum; }
            set { _itemnum = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"boxid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint boxid
        {
            get { return _boxid; }
            set { _boxid = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"boxnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint boxnum
        {
            get { return _boxnum; }
            set { _boxnum = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckOpenTrapCoin_SC")]
    public class stAckOpenTrapCoin_SC : IExtensible
    {
        private int _ret;
        /// <summary>
        /// Unsigned here, while coins in stAckTrapBoxReward_SC is a signed int, so copying between
        /// them needs an explicit cast.
        /// </summary>
        private uint _coins;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"coins", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint coins
        {
            get { return _coins; }
            set { _coins = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckTrapBoxReward_SC")]
    public class stAckTrapBoxReward_SC : IExtensible
    {
        /// <summary>
        /// Created once and exposed without a setter: protobuf-net fills it through the getter by
        /// adding each decoded rewardInfo, so decoding into an instance that already holds items
        /// appends to them, and an empty list writes nothing.
        /// </summary>
        private readonly List<rewardInfo> _rwdInfo = new List<rewardInfo>();
        /// <summary>
        /// Signed here, unlike the unsigned boxnum of stAckOpenTrapBox_SC; a negative boxnum would
        /// take ten bytes on the wire.
        /// </summary>
        private int _boxnum;
        private int _coins;
        private IExtension extensionObject;

        /// <summary>
        /// Each element goes out as its own length-delimited entry under tag 1 (key 0x0A), in list
        /// order, so the order is kept across the wire.
        /// </summary>
        [ProtoMember(1, Name = @"rwdInfo", DataFormat = DataFormat.Default)]
        public List<rewardInfo> rwdInfo
        {
            get { return _rwdInfo; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"boxnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int boxnum
        {
            get { return _boxnum; }
            set { _boxnum = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"coins", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int coins
        {
            get { return _coins; }
            set { _coins = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAttendShakeMoney_CS")]
    public class stAttendShakeMoney_CS : IExtensible
    {
        /// <summary>
        /// No data members, so the message encodes to zero bytes; any fields a sender adds anyway
        /// are kept only in this extension object.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stCloseMoneyTree_SC")]
    public class stCloseMoneyTree_SC : IExtensible
    {
        /// <summary>
        /// cur_gold uses tag 1 as in stAckAddGoldOnMoney_SC, but leftcnt is on tag 2 here and on
        /// tag 3 in stAckShakeMoneyInfo_SC and stAttendShakeMoney_SC.
        /// </summary>
        private uint _cur_gold;
        private uint _leftcnt;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"cur_gold", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cur_gold
        {
            get { return _cur_gold; }
            set { _cur_gold = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"leftcnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftcnt
        {
            get { return _leftcnt; }
            set { _leftcnt = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stLeaveMoneyTree_CS")]
    public class stLeaveMoneyTree_CS : IExtensible
    {
        /// <summary>
        /// Like the other field-less requests here, its encoded body is empty.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqBeginTrapBox_CS")]
    public class stReqBeginTrapBox_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqOpenTrapBox_CS")]
    public class stReqOpenTrapBox_CS : IExtensible
    {
        /// <summary>
        /// Unsigned varint under tag 1; a boxid of 0 is not written, so such a request has an empty
        /// body.
        /// </summary>
        private uint _boxid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"boxid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint boxid
        {
            get { return _boxid; }
            set { _boxid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqOpenTrapCoin_CS")]
    public class stReqOpenTrapCoin_CS : IExtensible
    {
        /// <summary>
        /// A request with fb_id 0 serializes to no bytes at all; fb_id 5 gives the two bytes 0x08
        /// 0x05.
        /// </summary>
        private uint _fb_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"fb_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint fb_id
        {
            get { return _fb_id; }
            set { _fb_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqShakeMoneyInfo_CS")]
    public class stReqShakeMoneyInfo_CS : IExtensible
    {
        /// <summary>
        /// Holds nothing but the extension store, so the encoded request is empty.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqTrapBoxReward_CS")]
    public class stReqTrapBoxReward_CS : IExtensible
    {
        /// <summary>
        /// Same empty shape as the other field-less requests; it serializes to zero bytes.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
