/*
 * Guild data as protobuf-net message contracts: each class maps its properties to numbered
 * protobuf fields, and protobuf-net reads and writes them by those numbers, not by property or
 * contract names. Several classes nest: slItemList carries lists of slUser and slItem,
 * stGuildMemberList a list of stGuildMember, and stGuildShop a list of stGuildShopItem, each
 * element written as a length-delimited sub-message in list order. Scalar members equal to their
 * DefaultValue are skipped on write, and each list getter hands out the one list that reading
 * appends into. Every class keeps unknown fields in a lazily made extension object so they survive
 * a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// A flat record of nine optional scalar fields numbered 1 to 9, each small enough for a
    /// one-byte tag, computed as (field &lt;&lt; 3) | wire type. None is required and every member
    /// starts at zero or an empty string, so a freshly constructed instance serializes to zero
    /// bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildMember")]
    public class stGuildMember : IExtensible
    {
        /// <summary>
        /// ulong written as a plain varint: 1 byte for values under 128, growing by 7 bits per byte
        /// up to 10 bytes near ulong.MaxValue.
        /// </summary>
        private ulong _id;
        private uint _occupation;
        private uint _byonline;
        /// <summary>
        /// The initializer matches the DefaultValue on membername, so a writer that skips the field
        /// and a reader that never sees it agree on the value; changing only one of the two would
        /// break that agreement.
        /// </summary>
        private string _membername = "";
        private uint _level;
        private uint _contribute;
        private uint _power;
        /// <summary>
        /// Signed and encoded as TwosComplement, not zigzag: 5 takes one byte, but -1 is
        /// sign-extended to 64 bits and takes 10 bytes after its tag, 11 in all.
        /// </summary>
        private int _flag;
        private uint _last_online_time;
        /// <summary>
        /// Holds fields read from the wire whose numbers this class doesn't declare; it stays null
        /// until protobuf-net requests it with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Field 1 with wire type 0, so the tag byte is (1 &lt;&lt; 3) | 0 = 0x08; an id of 300
        /// follows as the two bytes 0xAC 0x02, three bytes in all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"occupation", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"byonline", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint byonline
        {
            get { return _byonline; }
            set { _byonline = value; }
        }

        /// <summary>
        /// Wire type 2: the tag is (4 &lt;&lt; 3) | 2 = 0x22, then a varint byte count, then UTF-8.
        /// A null assigned here is not written, so the reader ends up with its initializer value
        /// instead of null.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"membername", DataFormat = DataFormat.Default), DefaultValue("")]
        public string membername
        {
            get { return _membername; }
            set { _membername = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"contribute", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint contribute
        {
            get { return _contribute; }
            set { _contribute = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint power
        {
            get { return _power; }
            set { _power = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        /// <summary>
        /// uint varint of 1 to 5 bytes; the value 0 can't be told apart from a missing field
        /// because neither is written.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"last_online_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint last_online_time
        {
            get { return _last_online_time; }
            set { _last_online_time = value; }
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference.
        /// protobuf-net calls it while reading to store unknown fields in extensionObject and while
        /// writing to emit them again, so fields from a peer that declares more numbers survive a
        /// read and re-send through this class.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two independent repeated fields, userlist at 1 and itemlist at 2. Nothing in this class ties
    /// an slUser to an slItem by position, and an empty list writes nothing, so a reader can't tell
    /// it from an absent one.
    /// </summary>
    [Serializable, ProtoContract(Name = @"slItemList")]
    public class slItemList : IExtensible
    {
        /// <summary>
        /// readonly and exposed only through a getter, so the list is never null and protobuf-net
        /// fills it by adding to it; reading into an instance that already holds users appends
        /// after them instead of replacing them.
        /// </summary>
        private readonly List<slUser> _userlist = new List<slUser>();
        private readonly List<slItem> _itemlist = new List<slItem>();
        private IExtension extensionObject;

        /// <summary>
        /// Not packed: each slUser goes out as its own field-1 record, tag 0x0A, a length, then the
        /// body, so three users make three records in list order.
        /// </summary>
        [ProtoMember(1, Name = @"userlist", DataFormat = DataFormat.Default)]
        public List<slUser> userlist
        {
            get { return _userlist; }
        }

        [ProtoMember(2, Name = @"itemlist", DataFormat = DataFormat.Default)]
        public List<slItem> itemlist
        {
            get { return _itemlist; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Its only member is repeated field 1, so an empty memberlist encodes the whole message to
    /// zero bytes, and each stGuildMember inside is length-prefixed.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildMemberList")]
    public class stGuildMemberList : IExtensible
    {
        private readonly List<stGuildMember> _memberlist = new List<stGuildMember>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"memberlist", DataFormat = DataFormat.Default)]
        public List<stGuildMember> memberlist
        {
            get { return _memberlist; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stGuildSelfTeam")]
    public class stGuildSelfTeam : IExtensible
    {
        private string _username = "";
        /// <summary>
        /// Signed like stGuildMember.flag: a negative value costs 10 bytes, and 0 is omitted.
        /// </summary>
        private int _sex;
        private uint _ft;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"username", DataFormat = DataFormat.Default), DefaultValue("")]
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"ft", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// Both fields are uint varints. With both at zero the body is empty, and if this message is
    /// nested in another it still costs its tag plus a 0x00 length byte.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildSkillInfo")]
    public class stGuildSkillInfo : IExtensible
    {
        private uint _prop_index;
        private uint _prop_level;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"prop_index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint prop_index
        {
            get { return _prop_index; }
            set { _prop_index = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"prop_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint prop_level
        {
            get { return _prop_level; }
            set { _prop_level = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of slItemList.itemlist, holding two uint fields; protobuf-net accepts them in
    /// either order when reading, so the numbers, not positions, identify them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"slItem")]
    public class slItem : IExtensible
    {
        private uint _itemnum;
        private uint _itemid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"itemnum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint itemnum
        {
            get { return _itemnum; }
            set { _itemnum = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"itemid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of slItemList.userlist. Six of its seven fields are uint or string; userid
    /// alone is a ulong, so it alone can exceed the 5-byte varint limit of the uint fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"slUser")]
    public class slUser : IExtensible
    {
        private uint _itemid;
        private uint _gx;
        private uint _num;
        private uint _pt_sum;
        private ulong _userid;
        private uint _rank;
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"itemid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"gx", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gx
        {
            get { return _gx; }
            set { _gx = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"pt_sum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pt_sum
        {
            get { return _pt_sum; }
            set { _pt_sum = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"userid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Combines a repeated stGuildShopItem field, a uint varint and a double; reordering the
    /// properties is harmless on the wire as long as the numbers 1, 2 and 3 stay with their
    /// members.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildShop")]
    public class stGuildShop : IExtensible
    {
        private readonly List<stGuildShopItem> _item = new List<stGuildShopItem>();
        private uint _guild_money;
        /// <summary>
        /// double written as wire type 1: tag (3 &lt;&lt; 3) | 1 = 0x19 and then always 8 bytes,
        /// whatever the value; 0.0 is skipped as the default.
        /// </summary>
        private double _fresh_num;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"item", DataFormat = DataFormat.Default)]
        public List<stGuildShopItem> item
        {
            get { return _item; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"guild_money", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint guild_money
        {
            get { return _guild_money; }
            set { _guild_money = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"fresh_num", DataFormat = DataFormat.FixedSize), DefaultValue(default(double))]
        public double fresh_num
        {
            get { return _fresh_num; }
            set { _fresh_num = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stGuildShopItem")]
    public class stGuildShopItem : IExtensible
    {
        /// <summary>
        /// Signed, so negative counts pass through the wire unchanged but at 10 bytes each; 0 is
        /// omitted.
        /// </summary>
        private int _buy_num;
        private uint _itemid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"buy_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int buy_num
        {
            get { return _buy_num; }
            set { _buy_num = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"itemid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three uint fields whose range is 0 to 4294967295; unlike the ulong ids in stGuildMember and
    /// slUser, teamleader cannot hold a value past that.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildTeam")]
    public class stGuildTeam : IExtensible
    {
        private uint _team_id;
        private uint _member_num;
        private uint _teamleader;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"team_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"member_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint member_num
        {
            get { return _member_num; }
            set { _member_num = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"teamleader", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint teamleader
        {
            get { return _teamleader; }
            set { _teamleader = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
