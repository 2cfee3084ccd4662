/*
 * Declares protobuf-net message contracts, most grouped in _CS and _SC named pairs, several of
 * which use the same field names at the same numbers. Small row types (stActEntry, stHkContent,
 * stSevenContent, stFtGift, stLevelGift, stUserVipInfo, stNormalVip7Info, stOpenChargeRank,
 * stHappyForestInfo, stAckBuyTaoCanInfo_SC) are repeated inside list fields of larger messages;
 * req_gold_info is nested singly inside charge_req_gold_info, and stActEntry singly inside
 * stRetGetRebateActReward_SC. Scalars equal to their DefaultValue are omitted on write and
 * restored as that default on read, so a zero or empty value cannot be told apart from an absent
 * one. Lists are readonly, never null, and appended to while decoding. Every class keeps unknown
 * fields in a lazily created extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Four unsigned fields at numbers 1 to 4; an instance with all four at 0 encodes to zero bytes
    /// and decodes back to all zeros.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckTaoCanCardInfo_SC")]
    public class stAckTaoCanCardInfo_SC : IExtensible
    {
        private uint _leftDay;
        private uint _type;
        private uint _status;
        private uint _diamond;
        private IExtension extensionObject;

        /// <summary>
        /// Field 1 as a varint: leftDay 30 is written as tag 0x08 then the single byte 0x1E.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"leftDay", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftDay
        {
            get { return _leftDay; }
            set { _leftDay = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"diamond", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }

        /// <summary>
        /// Returns the stored extension, creating the buffer for unrecognised fields only when
        /// createIfMissing is true; with false it may return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// value and count sit at fields 1 and 2 here but at 2 and 3 in stReqHolidayActAw_CS, so the
    /// same property names do not share bytes between the two messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetHolidayActAw_SC")]
    public class stRetHolidayActAw_SC : IExtensible
    {
        private uint _value;
        private uint _count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// state_list is a repeated uint without IsPacked, so each element gets its own tag: [1, 0, 2]
    /// is written as 08 01 08 00 08 02, and zero elements are kept because list items are never
    /// dropped as defaults.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetHolidayAct_SC")]
    public class stRetHolidayAct_SC : IExtensible
    {
        /// <summary>
        /// Readonly, never null; decoding appends each field-1 value in order.
        /// </summary>
        private readonly List<uint> _state_list = new List<uint>();
        private uint _day;
        private uint _recharge;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"state_list", DataFormat = DataFormat.TwosComplement)]
        public List<uint> state_list
        {
            get { return _state_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"day", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint day
        {
            get { return _day; }
            set { _day = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"recharge", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint recharge
        {
            get { return _recharge; }
            set { _recharge = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stSevenCtList.st; five unsigned fields at numbers 1 to 5, each omitted when
    /// 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stSevenContent")]
    public class stSevenContent : IExtensible
    {
        private uint _status;
        private uint _act_index;
        private uint _day;
        private uint _type;
        private uint _value;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"act_index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint act_index
        {
            get { return _act_index; }
            set { _act_index = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"day", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint day
        {
            get { return _day; }
            set { _day = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// day_index and hero_status are signed while time_end is unsigned; the list at field 2 holds
    /// one length-delimited stSevenContent record per element.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stSevenCtList")]
    public class stSevenCtList : IExtensible
    {
        /// <summary>
        /// Signed, so a negative day_index is written as a ten-byte sign-extended varint rather
        /// than being dropped.
        /// </summary>
        private int _day_index;
        private readonly List<stSevenContent> _st = new List<stSevenContent>();
        private int _hero_status;
        private uint _time_end;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"day_index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int day_index
        {
            get { return _day_index; }
            set { _day_index = value; }
        }

        [ProtoMember(2, Name = @"st", DataFormat = DataFormat.Default)]
        public List<stSevenContent> st
        {
            get { return _st; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"hero_status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int hero_status
        {
            get { return _hero_status; }
            set { _hero_status = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"time_end", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_end
        {
            get { return _time_end; }
            set { _time_end = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Used both as the element of stRetRebateActInfo_SC.entries and as the single nested value of
    /// stRetGetRebateActReward_SC.entryid, so its three fields shape both messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stActEntry")]
    public class stActEntry : IExtensible
    {
        private uint _state;
        private uint _entryid;
        /// <summary>
        /// Unsigned varint at field 3; omitted when 0.
        /// </summary>
        private uint _extparam;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"entryid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint entryid
        {
            get { return _entryid; }
            set { _entryid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"extparam", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint extparam
        {
            get { return _extparam; }
            set { _extparam = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// flag is signed at field 1 and ft unsigned at field 2; stLevelGift uses the opposite order,
    /// with its int flag at field 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFtGift")]
    public class stFtGift : IExtensible
    {
        private int _flag;
        private uint _ft;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ft", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ft
        {
            get { return _ft; }
            set { _ft = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// type_class and time_end are scalars at fields 1 and 3, with the list of stHkContent rows at
    /// field 2 between them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stHkContentList")]
    public class stHkContentList : IExtensible
    {
        private uint _type_class;
        /// <summary>
        /// Readonly, never null; each stHkContent element is written as its own length-delimited
        /// field-2 record.
        /// </summary>
        private readonly List<stHkContent> _st = new List<stHkContent>();
        private uint _time_end;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type_class", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type_class
        {
            get { return _type_class; }
            set { _type_class = value; }
        }

        [ProtoMember(2, Name = @"st", DataFormat = DataFormat.Default)]
        public List<stHkContent> st
        {
            get { return _st; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"time_end", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_end
        {
            get { return _time_end; }
            set { _time_end = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// items is the only field; an empty list writes nothing, so an empty list and a bare message
    /// produce the same bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNotifyItemAddInfo_SC")]
    public class stNotifyItemAddInfo_SC : IExtensible
    {
        private readonly List<stNotifyItem> _items = new List<stNotifyItem>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
        public List<stNotifyItem> items
        {
            get { return _items; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// left_time at field 1 and id at field 2, both unsigned; both zero encodes to an empty body.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNtyOnlineInfo_SC")]
    public class stNtyOnlineInfo_SC : IExtensible
    {
        private uint _left_time;
        private uint _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// The entries list sits at field 1, with three unsigned scalars after it at fields 2 to 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetRebateActInfo_SC")]
    public class stRetRebateActInfo_SC : IExtensible
    {
        /// <summary>
        /// Readonly, never null; receives one stActEntry per field-1 record while decoding.
        /// </summary>
        private readonly List<stActEntry> _entries = new List<stActEntry>();
        private uint _funid;
        private uint _count;
        private uint _endtime;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"entries", DataFormat = DataFormat.Default)]
        public List<stActEntry> entries
        {
            get { return _entries; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"funid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint funid
        {
            get { return _funid; }
            set { _funid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"endtime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// One uint, seven strings and one int at fields 1 to 9; with every string empty and both
    /// numbers zero the message encodes to zero bytes, because each field equals its DefaultValue.
    /// </summary>
    [Serializable, ProtoContract(Name = @"req_gold_info")]
    public class req_gold_info : IExtensible
    {
        private uint _type;
        /// <summary>
        /// Every string here starts as "" and carries DefaultValue(""), so only non-empty values
        /// reach the wire, each as a length-prefixed UTF-8 run.
        /// </summary>
        private string _openid = "";
        private string _openkey = "";
        private string _pay_token = "";
        private string _appid = "";
        private string _appkey = "";
        private string _pf = "";
        private string _pfkey = "";
        private int _refresh;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"openid", DataFormat = DataFormat.Default), DefaultValue("")]
        public string openid
        {
            get { return _openid; }
            set { _openid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"openkey", DataFormat = DataFormat.Default), DefaultValue("")]
        public string openkey
        {
            get { return _openkey; }
            set { _openkey = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"pay_token", DataFormat = DataFormat.Default), DefaultValue("")]
        public string pay_token
        {
            get { return _pay_token; }
            set { _pay_token = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"appid", DataFormat = DataFormat.Default), DefaultValue("")]
        public string appid
        {
            get { return _appid; }
            set { _appid = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"appkey", DataFormat = DataFormat.Default), DefaultValue("")]
        public string appkey
        {
            get { return _appkey; }
            set { _appkey = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"pf", DataFormat = DataFormat.Default), DefaultValue("")]
        public string pf
        {
            get { return _pf; }
            set { _pf = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"pfkey", DataFormat = DataFormat.Default), DefaultValue("")]
        public string pfkey
        {
            get { return _pfkey; }
            set { _pfkey = value; }
        }

        /// <summary>
        /// Field 9 keeps a one-byte tag: 0x48 for this varint, just as the string at field 8 uses
        /// 0x42.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"refresh", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int refresh
        {
            get { return _refresh; }
            set { _refresh = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Also the element type of stVipBuyTaoCanInfo.infos, so a change to its fields changes that
    /// list's payload as well.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckBuyTaoCanInfo_SC")]
    public class stAckBuyTaoCanInfo_SC : IExtensible
    {
        private uint _type;
        private uint _buycnt;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"buycnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint buycnt
        {
            get { return _buycnt; }
            set { _buycnt = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ftype and index are signed here but unsigned in stReqGetInvestReward_CS; varints give the
    /// same bytes for values 0 to int.MaxValue, so the pairs stay compatible within that range.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckGetInvestReward_SC")]
    public class stAckGetInvestReward_SC : IExtensible
    {
        private int _ftype;
        private int _index;
        private uint _state;
        private uint _err;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ftype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ftype
        {
            get { return _ftype; }
            set { _ftype = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"err", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint err
        {
            get { return _err; }
            set { _err = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two repeated uint lists at fields 1 and 2, neither packed, so each element carries its own
    /// tag byte (0x08 or 0x10).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckInvestInfo_SC")]
    public class stAckInvestInfo_SC : IExtensible
    {
        private readonly List<uint> _invest_reward_state = new List<uint>();
        private readonly List<uint> _buyed_reward_state = new List<uint>();
        /// <summary>
        /// Bool at field 3: true is written as 0x18 0x01, while false matches the default and is
        /// left out.
        /// </summary>
        private bool _have_buyed;
        private uint _buyednum;
        private uint _endtime;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"invest_reward_state", DataFormat = DataFormat.TwosComplement)]
        public List<uint> invest_reward_state
        {
            get { return _invest_reward_state; }
        }

        [ProtoMember(2, Name = @"buyed_reward_state", DataFormat = DataFormat.TwosComplement)]
        public List<uint> buyed_reward_state
        {
            get { return _buyed_reward_state; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"have_buyed", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool have_buyed
        {
            get { return _have_buyed; }
            set { _have_buyed = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"buyednum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint buyednum
        {
            get { return _buyednum; }
            set { _buyednum = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"endtime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// vip_lev and vtype are unsigned here but signed in stGetVipRew_SC; both use fields 1 and 2 as
    /// varints, so non-negative values round-trip unchanged between them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGetVipRew_CS")]
    public class stGetVipRew_CS : IExtensible
    {
        private uint _vip_lev;
        private uint _vtype;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"vip_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint vip_lev
        {
            get { return _vip_lev; }
            set { _vip_lev = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"vtype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint vtype
        {
            get { return _vtype; }
            set { _vtype = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Repeats vip_lev and vtype at fields 1 and 2 as signed ints and adds an unsigned state at
    /// field 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGetVipRew_SC")]
    public class stGetVipRew_SC : IExtensible
    {
        private int _vip_lev;
        private int _vtype;
        private uint _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"vip_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int vip_lev
        {
            get { return _vip_lev; }
            set { _vip_lev = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"vtype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int vtype
        {
            get { return _vtype; }
            set { _vtype = value; }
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
    /// Element type of stHkContentList.st; five unsigned fields at 1 to 5, each omitted when zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stHkContent")]
    public class stHkContent : IExtensible
    {
        private uint _status;
        private uint _sub_type;
        private uint _act_index;
        private uint _act_type;
        private uint _value;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"sub_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sub_type
        {
            get { return _sub_type; }
            set { _sub_type = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"act_index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint act_index
        {
            get { return _act_index; }
            set { _act_index = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"act_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// level is unsigned at field 1 and flag signed at field 2; the element type of
    /// stRetLevelGift_SC.gift.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stLevelGift")]
    public class stLevelGift : IExtensible
    {
        private uint _level;
        private int _flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int flag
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
    /// Element of stRetVip7Info_SC.normal_list; type and value are signed here, while
    /// stReqVip7GetRew_CS sends type and value as unsigned at the same fields 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNormalVip7Info")]
    public class stNormalVip7Info : IExtensible
    {
        private int _type;
        private int _value;
        private uint _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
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
    /// Element type of stOpenChargeRank_SC.info, combining two unsigned fields, a string name and a
    /// 64-bit charid.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenChargeRank")]
    public class stOpenChargeRank : IExtensible
    {
        private uint _rank;
        private string _name = "";
        private uint _charge;
        /// <summary>
        /// Unsigned 64-bit varint at field 4, up to ten bytes for the largest values.
        /// </summary>
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"charge", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint charge
        {
            get { return _charge; }
            set { _charge = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// No fields: serialises to an empty payload apart from kept unknown fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqBuyInvest_CS")]
    public class stReqBuyInvest_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// func_type, value and count at fields 1, 2 and 3; zeros are omitted, so a request with only
    /// func_type set is two bytes when func_type is below 128.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHolidayActAw_CS")]
    public class stReqHolidayActAw_CS : IExtensible
    {
        private uint _func_type;
        private uint _value;
        private uint _count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"func_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint func_type
        {
            get { return _func_type; }
            set { _func_type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields: an instance always encodes to an empty payload unless its extension object holds
    /// unknown fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqInvestInfo_CS")]
    public class stReqInvestInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetFtGift_SC")]
    public class stRetFtGift_SC : IExtensible
    {
        /// <summary>
        /// Readonly list of stFtGift; each element becomes a length-delimited field-1 record.
        /// </summary>
        private readonly List<stFtGift> _gift = new List<stFtGift>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"gift", DataFormat = DataFormat.Default)]
        public List<stFtGift> gift
        {
            get { return _gift; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetLevelGift_SC")]
    public class stRetLevelGift_SC : IExtensible
    {
        /// <summary>
        /// Readonly list of stLevelGift, appended to in wire order while decoding.
        /// </summary>
        private readonly List<stLevelGift> _gift = new List<stLevelGift>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"gift", DataFormat = DataFormat.Default)]
        public List<stLevelGift> gift
        {
            get { return _gift; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stUserVipRew_SC.list; three unsigned fields, each written only when
    /// non-zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stUserVipInfo")]
    public class stUserVipInfo : IExtensible
    {
        private uint _vip_lev;
        private uint _free_state;
        private uint _sale_state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"vip_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint vip_lev
        {
            get { return _vip_lev; }
            set { _vip_lev = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"free_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint free_state
        {
            get { return _free_state; }
            set { _free_state = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"sale_state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sale_state
        {
            get { return _sale_state; }
            set { _sale_state = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; its bytes are empty like every other field-less class here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stUserVipRew_CS")]
    public class stUserVipRew_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stUserVipRew_SC")]
    public class stUserVipRew_SC : IExtensible
    {
        /// <summary>
        /// Readonly and never null; one stUserVipInfo per field-1 record.
        /// </summary>
        private readonly List<stUserVipInfo> _list = new List<stUserVipInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<stUserVipInfo> list
        {
            get { return _list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reuses stAckBuyTaoCanInfo_SC as a list element at field 1 and adds two unsigned scalars at
    /// fields 2 and 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stVipBuyTaoCanInfo")]
    public class stVipBuyTaoCanInfo : IExtensible
    {
        /// <summary>
        /// Each element is a full stAckBuyTaoCanInfo_SC, written length-delimited with its own type
        /// and buycnt fields inside.
        /// </summary>
        private readonly List<stAckBuyTaoCanInfo_SC> _infos = new List<stAckBuyTaoCanInfo_SC>();
        private uint _kdaymonth;
        private uint _kdayyear;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<stAckBuyTaoCanInfo_SC> infos
        {
            get { return _infos; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"kdaymonth", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint kdaymonth
        {
            get { return _kdaymonth; }
            set { _kdaymonth = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"kdayyear", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint kdayyear
        {
            get { return _kdayyear; }
            set { _kdayyear = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"req_refresh_pay_token")]
    public class req_refresh_pay_token : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckGetTaoCanReward_SC")]
    public class stAckGetTaoCanReward_SC : IExtensible
    {
        /// <summary>
        /// Unsigned result at field 1, unlike the signed ret fields elsewhere in these messages; 0
        /// is omitted.
        /// </summary>
        private uint _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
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
    /// type and state are unsigned and index signed, while stReqHapExtraReward_CS sends type and
    /// index both unsigned at fields 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stAckHapExtraReward_SC")]
    public class stAckHapExtraReward_SC : IExtensible
    {
        private uint _type;
        private int _index;
        private uint _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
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

    [Serializable, ProtoContract(Name = @"stAckHappyForestInfo_SC")]
    public class stAckHappyForestInfo_SC : IExtensible
    {
        /// <summary>
        /// Readonly list of stHappyForestInfo at field 1, followed by the unsigned circle at field
        /// 2.
        /// </summary>
        private readonly List<stHappyForestInfo> _info = new List<stHappyForestInfo>();
        private uint _circle;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<stHappyForestInfo> info
        {
            get { return _info; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"circle", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint circle
        {
            get { return _circle; }
            set { _circle = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckRechargeInfo_SC")]
    public class stAckRechargeInfo_SC : IExtensible
    {
        private uint _user_type;
        private IExtension extensionObject;

        /// <summary>
        /// Unsigned varint at field 1; omitted when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"user_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint user_type
        {
            get { return _user_type; }
            set { _user_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stErrHappyForest_SC")]
    public class stErrHappyForest_SC : IExtensible
    {
        /// <summary>
        /// Holds an ErrHappyForestType value, written as a varint of its numeric value.
        /// </summary>
        private ErrHappyForestType _err;
        private IExtension extensionObject;

        /// <summary>
        /// Unlike the scalar fields around it, this one has no DefaultValue attribute, so whether a
        /// zero value is written depends on the serializer's own default handling.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"err", DataFormat = DataFormat.TwosComplement)]
        public ErrHappyForestType err
        {
            get { return _err; }
            set { _err = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenChargeGetRew_CS")]
    public class stOpenChargeGetRew_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; its reply stOpenChargeRank_SC carries the rows.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenChargeRank_CS")]
    public class stOpenChargeRank_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stOpenChargeRank_SC")]
    public class stOpenChargeRank_SC : IExtensible
    {
        /// <summary>
        /// Readonly, never null; one stOpenChargeRank per field-1 record.
        /// </summary>
        private readonly List<stOpenChargeRank> _info = new List<stOpenChargeRank>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<stOpenChargeRank> info
        {
            get { return _info; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stOpenCharge_CS")]
    public class stOpenCharge_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stOpenCharge_SC")]
    public class stOpenCharge_SC : IExtensible
    {
        private uint _state;
        private uint _end_time;
        /// <summary>
        /// rank is the only signed field here; a rank of -1 is written as ten bytes rather than
        /// omitted.
        /// </summary>
        private int _rank;
        private uint _charge;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"end_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"charge", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint charge
        {
            get { return _charge; }
            set { _charge = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqDayRechargeInfo_CS")]
    public class stReqDayRechargeInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One unsigned id at field 1; an id of 0 is not written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGetDayRechargeRwd_CS")]
    public class stReqGetDayRechargeRwd_CS : IExtensible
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
    /// Unsigned counterparts of the signed ftype and index in stAckGetInvestReward_SC, at the same
    /// field numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGetInvestReward_CS")]
    public class stReqGetInvestReward_CS : IExtensible
    {
        private uint _ftype;
        private uint _index;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ftype", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ftype
        {
            get { return _ftype; }
            set { _ftype = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    /// <summary>
    /// One unsigned id at field 1, omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGetOnlineRew_CS")]
    public class stReqGetOnlineRew_CS : IExtensible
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
    /// funid and entryid are unsigned at fields 1 and 2, the same types as
    /// stRetRebateActInfo_SC.funid and stActEntry.entryid.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGetRebateActReward_CS")]
    public class stReqGetRebateActReward_CS : IExtensible
    {
        private uint _funid;
        private uint _entryid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"funid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint funid
        {
            get { return _funid; }
            set { _funid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"entryid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint entryid
        {
            get { return _entryid; }
            set { _entryid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both fields unsigned; index becomes a signed int in the stAckHapExtraReward_SC reply.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHapExtraReward_CS")]
    public class stReqHapExtraReward_CS : IExtensible
    {
        private uint _type;
        private uint _index;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    /// <summary>
    /// Only type at field 1; a type of 0 leaves the payload empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHapGetAllReward_CS")]
    public class stReqHapGetAllReward_CS : IExtensible
    {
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

    /// <summary>
    /// No fields; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHappyForestInfo_CS")]
    public class stReqHappyForestInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// func_type at field 1, the same number and format as in stReqHolidayActAw_CS.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqHolidayAct_CS")]
    public class stReqHolidayAct_CS : IExtensible
    {
        private uint _func_type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"func_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint func_type
        {
            get { return _func_type; }
            set { _func_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqOSRechargeRebateMsg_CS")]
    public class stReqOSRechargeRebateMsg_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqOSRechargeRebateRwd_CS")]
    public class stReqOSRechargeRebateRwd_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One unsigned funid at field 1, omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRebateActInfo_CS")]
    public class stReqRebateActInfo_CS : IExtensible
    {
        private uint _funid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"funid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint funid
        {
            get { return _funid; }
            set { _funid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// type and value are unsigned varints at fields 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqVip7GetRew_CS")]
    public class stReqVip7GetRew_CS : IExtensible
    {
        private uint _type;
        private uint _value;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// No fields; encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqVip7Info_CS")]
    public class stReqVip7Info_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same contract as stRetVoiceTrun_SC, with two strings at fields 1 and 2, so the bytes of
    /// either message decode as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqVoiceTrun_CS")]
    public class stReqVoiceTrun_CS : IExtensible
    {
        private string _voice_id = "";
        /// <summary>
        /// A string field, so whatever is placed in data travels as length-prefixed UTF-8 text; an
        /// empty value is omitted.
        /// </summary>
        private string _data = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"voice_id", DataFormat = DataFormat.Default), DefaultValue("")]
        public string voice_id
        {
            get { return _voice_id; }
            set { _voice_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = DataFormat.Default), DefaultValue("")]
        public string data
        {
            get { return _data; }
            set { _data = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetBuyInvest_SC")]
    public class stRetBuyInvest_SC : IExtensible
    {
        /// <summary>
        /// Signed result at field 1; negative codes are ten-byte varints.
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

    [Serializable, ProtoContract(Name = @"stRetDayRechargeInfo_SC")]
    public class stRetDayRechargeInfo_SC : IExtensible
    {
        /// <summary>
        /// left is signed and written whenever non-zero; state and id are unsigned and first is a
        /// bool at field 4 that is omitted when false.
        /// </summary>
        private int _left;
        private uint _state;
        private uint _id;
        private bool _first;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"left", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int left
        {
            get { return _left; }
            set { _left = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"first", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool first
        {
            get { return _first; }
            set { _first = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetGetDayRechargeRwd_SC")]
    public class stRetGetDayRechargeRwd_SC : IExtensible
    {
        /// <summary>
        /// Signed result, encoded like the other int ret fields.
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

    [Serializable, ProtoContract(Name = @"stRetGetOnlineRew_SC")]
    public class stRetGetOnlineRew_SC : IExtensible
    {
        /// <summary>
        /// Unsigned here, unlike the signed ret fields of the other replies; a value of 0 is
        /// omitted.
        /// </summary>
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

    [Serializable, ProtoContract(Name = @"stRetGetRebateActReward_SC")]
    public class stRetGetRebateActReward_SC : IExtensible
    {
        /// <summary>
        /// Despite its name, entryid holds a whole stActEntry, not a number; it defaults to null,
        /// is omitted when null and decodes as null when absent.
        /// </summary>
        private stActEntry _entryid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"entryid", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stActEntry entryid
        {
            get { return _entryid; }
            set { _entryid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Signed err_code at field 1; zero is not written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetHolidayActErr_SC")]
    public class stRetHolidayActErr_SC : IExtensible
    {
        private int _err_code;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"err_code", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int err_code
        {
            get { return _err_code; }
            set { _err_code = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetOSRechargeRebateMsg_SC")]
    public class stRetOSRechargeRebateMsg_SC : IExtensible
    {
        /// <summary>
        /// revalue and canget are signed at fields 1 and 2, and endtime and haveget unsigned at
        /// fields 3 and 4.
        /// </summary>
        private int _revalue;
        private int _canget;
        private uint _endtime;
        private uint _haveget;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"revalue", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int revalue
        {
            get { return _revalue; }
            set { _revalue = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"canget", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int canget
        {
            get { return _canget; }
            set { _canget = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"endtime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint endtime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"haveget", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint haveget
        {
            get { return _haveget; }
            set { _haveget = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetVip7GetRew_SC")]
    public class stRetVip7GetRew_SC : IExtensible
    {
        /// <summary>
        /// Unsigned state at field 1; omitted when 0.
        /// </summary>
        private uint _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    [Serializable, ProtoContract(Name = @"stRetVip7Info_SC")]
    public class stRetVip7Info_SC : IExtensible
    {
        /// <summary>
        /// Readonly list of stNormalVip7Info, appended in wire order during decoding.
        /// </summary>
        private readonly List<stNormalVip7Info> _normal_list = new List<stNormalVip7Info>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"normal_list", DataFormat = DataFormat.Default)]
        public List<stNormalVip7Info> normal_list
        {
            get { return _normal_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Mirrors stReqVoiceTrun_CS field for field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetVoiceTrun_SC")]
    public class stRetVoiceTrun_SC : IExtensible
    {
        private string _voice_id = "";
        private string _data = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"voice_id", DataFormat = DataFormat.Default), DefaultValue("")]
        public string voice_id
        {
            get { return _voice_id; }
            set { _voice_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = DataFormat.Default), DefaultValue("")]
        public string data
        {
            get { return _data; }
            set { _data = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps a whole req_gold_info at field 1 and an unsigned id at field 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"charge_req_gold_info")]
    public class charge_req_gold_info : IExtensible
    {
        /// <summary>
        /// Null by default and omitted when null; when set it is written as tag 0x0A, a length,
        /// then the nested req_gold_info bytes.
        /// </summary>
        private req_gold_info _info;
        private uint _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public req_gold_info info
        {
            get { return _info; }
            set { _info = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// No fields; encodes to an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"return_retcode")]
    public class return_retcode : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stAckHappyForestInfo_SC.info; four unsigned scalars at fields 1 to 4 and a
    /// repeated uint at field 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stHappyForestInfo")]
    public class stHappyForestInfo : IExtensible
    {
        private uint _type;
        private uint _leftCnt;
        private uint _leftCD;
        private uint _totalHurt;
        /// <summary>
        /// Not packed, so each value is written as tag 0x28 plus its varint: [5, 0] becomes 28 05
        /// 28 00, keeping the zero.
        /// </summary>
        private readonly List<uint> _extraReward = new List<uint>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"leftCnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftCnt
        {
            get { return _leftCnt; }
            set { _leftCnt = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"leftCD", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint leftCD
        {
            get { return _leftCD; }
            set { _leftCD = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"totalHurt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint totalHurt
        {
            get { return _totalHurt; }
            set { _totalHurt = value; }
        }

        [ProtoMember(5, Name = @"extraReward", DataFormat = DataFormat.TwosComplement)]
        public List<uint> extraReward
        {
            get { return _extraReward; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
