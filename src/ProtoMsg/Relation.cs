/*
 * Declares protobuf-net message contracts, one class per message, covering enemy lists, black
 * lists, left messages and fans, profile views of heroes and their equipment, challenge
 * invitations and the replies that go with them. Each class is a plain holder: private fields
 * behind get/set properties tagged with ProtoMember numbers, get-only lists for repeated fields,
 * and an explicit IExtensible.GetExtensionObject that keeps unrecognised fields in a lazily
 * created extension object. All data moves through protobuf-net serialization. On write, scalars
 * equal to their DefaultValue and null nested messages are skipped. On read, the parameterless
 * constructor runs first, so strings start empty and lists start as empty instances; wire fields
 * then overwrite scalars and append to lists. Some classes nest others, such as
 * stRetViewUserProfile_SC holding stViewHeroInfo, which holds stViewHeroAttr and stViewEquip with
 * its stViewEquipItem entries, and no class has logic that depends on call order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Element type of stRetEnemyList_SC.enemy_list, with thirteen optional fields numbered 1 to
    /// 13. Only non-default values are written. For example, an entry with charid 300, name "ab"
    /// and every other member zero encodes as 08 AC 02 for charid (key 1&lt;&lt;3|0, then 300 as a
    /// two-byte varint), followed by 52 02 61 62 for name: seven bytes in all.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stEnemyInfo")]
    public class stEnemyInfo : IExtensible
    {
        /// <summary>
        /// A 64-bit identifier sent as a plain varint, so small ids cost one or two bytes and the
        /// largest values cost ten. Zero is never written and is what a reader sees when the field
        /// is absent.
        /// </summary>
        private ulong _charid;
        /// <summary>
        /// A signed int under TwosComplement is a plain varint rather than a zigzag one. A negative
        /// value is therefore sign-extended to 64 bits and costs ten bytes on the wire, while zero
        /// is omitted and reads back as zero.
        /// </summary>
        private int _online;
        /// <summary>
        /// Unsigned 32-bit, so its varint takes at most five bytes. Like every scalar here, an
        /// explicit 0 and a missing field decode to the same value.
        /// </summary>
        private uint _last_offline;
        private uint _enemy_level;
        private uint _level;
        private int _vip;
        private int _career;
        /// <summary>
        /// enemy_exp and enemy_exp_max are independent fields; nothing in the class ties one to the
        /// other. Code that divides by enemy_exp_max must allow for 0, because 0 is also what an
        /// omitted field reads back as.
        /// </summary>
        private uint _enemy_exp;
        private uint _enemy_exp_max;
        /// <summary>
        /// Initialised to empty so the property is non-null after construction and after a read
        /// that carries no field 10. A null assigned later is simply not written, so the receiver
        /// still gets an empty string.
        /// </summary>
        private string _name = "";
        private int _state;
        private uint _value_up;
        private int _is_send;
        /// <summary>
        /// Holds fields with numbers this class does not declare, met during deserialization, so
        /// they can be written back out. It stays null until GetExtensionObject is asked to create
        /// it, so messages containing only known fields allocate nothing extra.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Only the tag number and wire type go on the wire, not the Name: field 1 with wire type 0
        /// gives key byte 0x08. Renaming a property keeps the encoding the same, but renumbering
        /// breaks decoding by any peer that uses the old number.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        /// <summary>
        /// online is signed and omitted when 0, so the reader cannot tell an explicit 0 from a
        /// missing field. A negative value is written with the ten-byte sign-extended form
        /// described for its backing field.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"online", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int online
        {
            get { return _online; }
            set { _online = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"last_offline", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint last_offline
        {
            get { return _last_offline; }
            set { _last_offline = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"enemy_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint enemy_level
        {
            get { return _enemy_level; }
            set { _enemy_level = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"vip", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int vip
        {
            get { return _vip; }
            set { _vip = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"career", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"enemy_exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint enemy_exp
        {
            get { return _enemy_exp; }
            set { _enemy_exp = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"enemy_exp_max", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint enemy_exp_max
        {
            get { return _enemy_exp_max; }
            set { _enemy_exp_max = value; }
        }

        /// <summary>
        /// Field 10 is length-delimited UTF-8: the key (10&lt;&lt;3)|2 = 0x52, then the byte length
        /// as a varint, then the bytes. An empty name equals DefaultValue("") and is not written at
        /// all.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = @"value_up", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint value_up
        {
            get { return _value_up; }
            set { _value_up = value; }
        }

        /// <summary>
        /// Field 13 is keyed as (13&lt;&lt;3)|0 = 104. Keys stay one byte for field numbers up to
        /// 15, so a member numbered 16 or higher would cost a second key byte on every write.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = @"is_send", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int is_send
        {
            get { return _is_send; }
            set { _is_send = value; }
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. With createIfMissing false it returns the stored extension or null; with true
        /// it allocates one into extensionObject through the ref argument, and later calls then
        /// share it. The same body appears in every class below.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs a repeated list of stEnemyInfo, as field 1, with four optional unsigned counters as
    /// fields 2 to 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetEnemyList_SC")]
    public class stRetEnemyList_SC : IExtensible
    {
        /// <summary>
        /// Readonly and created at construction, so deserialization appends each incoming element
        /// to it. To reuse one instance for a second read, clear the list first; otherwise the new
        /// entries land after the old ones.
        /// </summary>
        private readonly List<stEnemyInfo> _enemy_list = new List<stEnemyInfo>();
        private uint _cost_2;
        private uint _cost_3;
        private uint _count;
        private uint _max_count;
        private IExtension extensionObject;

        /// <summary>
        /// Has no IsRequired or DefaultValue. Each element is written as its own length-delimited
        /// field 1 record (key 0x0A) in list order. An empty list writes nothing, and the reader
        /// then sees an empty list rather than null.
        /// </summary>
        [ProtoMember(1, Name = @"enemy_list", DataFormat = DataFormat.Default)]
        public List<stEnemyInfo> enemy_list
        {
            get { return _enemy_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"cost_2", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cost_2
        {
            get { return _cost_2; }
            set { _cost_2 = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"cost_3", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cost_3
        {
            get { return _cost_3; }
            set { _cost_3 = value; }
        }

        /// <summary>
        /// count is an independent number. Nothing here keeps it equal to enemy_list.Count or at or
        /// below max_count, so code that checks one against the other must compare them itself.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"max_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max_count
        {
            get { return _max_count; }
            set { _max_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stRetBlackList_SC.black_list. It shares charid and online with stEnemyInfo
    /// as fields 1 and 2, but name is field 3 here and field 10 there, so bytes written for one
    /// class do not decode as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stBlackInfoMsg")]
    public class stBlackInfoMsg : IExtensible
    {
        private ulong _charid;
        private int _online;
        private string _name = "";
        private uint _level;
        /// <summary>
        /// An unset add_time and an explicit 0 both arrive as 0, because zero is never written.
        /// </summary>
        private uint _add_time;
        /// <summary>
        /// The same-named member in stPinZhanInfo_SC is a uint. Both encode non-negative values
        /// identically as varints, so only values from 0 up carry over unchanged between them.
        /// </summary>
        private int _sex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"online", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int online
        {
            get { return _online; }
            set { _online = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"add_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint add_time
        {
            get { return _add_time; }
            set { _add_time = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Groups a date with two repeated lists and a count. It appears as the element type of
    /// stRetGetTwExtraInfo_SC.message_list and as stRetAddFans_SC.info.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stMessageInfo")]
    public class stMessageInfo : IExtensible
    {
        private uint _date;
        /// <summary>
        /// message_list and fans_list are separate fields 2 and 3. If their records arrive
        /// interleaved on the wire, each record still lands in its own list by tag, and order
        /// within each list is kept.
        /// </summary>
        private readonly List<stFansMessageInfo> _message_list = new List<stFansMessageInfo>();
        private readonly List<stFansInfo> _fans_list = new List<stFansInfo>();
        /// <summary>
        /// count is carried independently of both lists, so it need not match message_list.Count or
        /// fans_list.Count.
        /// </summary>
        private uint _count;
        private string _message = "";
        private IExtension extensionObject;

        /// <summary>
        /// date is field 1, an unsigned varint. stReqAddFans_CS, stReqDelLevMessage_CS,
        /// stReqDelMessage_CS, stReqLeaveMessage_CS and stRetDelMessage_SC use the same uint type
        /// for their date, so values pass between them without conversion.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"date", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint date
        {
            get { return _date; }
            set { _date = value; }
        }

        [ProtoMember(2, Name = @"message_list", DataFormat = DataFormat.Default)]
        public List<stFansMessageInfo> message_list
        {
            get { return _message_list; }
        }

        [ProtoMember(3, Name = @"fans_list", DataFormat = DataFormat.Default)]
        public List<stFansInfo> fans_list
        {
            get { return _fans_list; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"message", DataFormat = DataFormat.Default), DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Eleven optional fields around one repeated stMessageInfo list. Through that list the message
    /// nests three levels deep: this class, then stMessageInfo, then its stFansMessageInfo and
    /// stFansInfo entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGetTwExtraInfo_SC")]
    public class stRetGetTwExtraInfo_SC : IExtensible
    {
        private ulong _charid;
        /// <summary>
        /// image and icon are both ulong here, while stReqSetIcon_CS carries icon as uint and image
        /// as ulong. Varints encode an icon value that fits in 32 bits identically under either
        /// type.
        /// </summary>
        private ulong _image;
        private readonly List<stMessageInfo> _message_list = new List<stMessageInfo>();
        private ulong _icon;
        private int _title;
        /// <summary>
        /// sign, name and guild_name all start empty and are skipped on write while empty. A reader
        /// therefore sees an empty string both when the sender left the field empty and when it did
        /// not set it.
        /// </summary>
        private string _sign = "";
        private uint _color;
        private string _name = "";
        private uint _lev;
        private string _guild_name = "";
        private uint _pos_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"image", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// The list is field 3, but it sits between scalar fields 2 and 4. Its records are written
        /// in tag order with the scalars, and each one carries a complete stMessageInfo with its
        /// own nested lists.
        /// </summary>
        [ProtoMember(3, Name = @"message_list", DataFormat = DataFormat.Default)]
        public List<stMessageInfo> message_list
        {
            get { return _message_list; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"icon", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"title", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int title
        {
            get { return _title; }
            set { _title = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"sign", DataFormat = DataFormat.Default), DefaultValue("")]
        public string sign
        {
            get { return _sign; }
            set { _sign = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"color", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint color
        {
            get { return _color; }
            set { _color = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lev
        {
            get { return _lev; }
            set { _lev = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"guild_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"pos_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos_id
        {
            get { return _pos_id; }
            set { _pos_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Nine optional fields with no lists or nested messages. type is signed, while level, cnt and
    /// sex are unsigned.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stPinZhanInfo_SC")]
    public class stPinZhanInfo_SC : IExtensible
    {
        private int _type;
        private uint _lefttime;
        private uint _fightPoint;
        private string _name = "";
        private uint _level;
        private ulong _charid;
        private uint _cnt;
        /// <summary>
        /// bool is written as a one-byte varint 1 when true and left out when false, so a reader
        /// cannot tell false from a missing field.
        /// </summary>
        private bool _isfriend;
        private uint _sex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"lefttime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lefttime
        {
            get { return _lefttime; }
            set { _lefttime = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"fightPoint", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint fightPoint
        {
            get { return _fightPoint; }
            set { _fightPoint = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"cnt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cnt
        {
            get { return _cnt; }
            set { _cnt = value; }
        }

        /// <summary>
        /// DataFormat.Default for a bool still uses wire type 0, giving key (8&lt;&lt;3)|0 = 0x40
        /// followed by the byte 01 when true.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"isfriend", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool isfriend
        {
            get { return _isfriend; }
            set { _isfriend = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// targetid is field 1 and a signed is_pk is field 2. The is_pk members of
    /// stRspOtherChallenge_CS and UserInviteInfo are unsigned and tagged 3 and 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChallengeOther_CS")]
    public class stReqChallengeOther_CS : IExtensible
    {
        private ulong _targetid;
        /// <summary>
        /// Copying this value into the uint is_pk of stRspOtherChallenge_CS or UserInviteInfo needs
        /// an explicit cast. For example, -1 cast to uint becomes 4294967295.
        /// </summary>
        private int _is_pk;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"targetid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong targetid
        {
            get { return _targetid; }
            set { _targetid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"is_pk", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int is_pk
        {
            get { return _is_pk; }
            set { _is_pk = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has no members. Unless unknown fields were stored in its extension object, serializing an
    /// instance produces zero bytes, and any input made only of unknown fields still deserializes
    /// into it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqPinZhanInfo_CS")]
    public class stReqPinZhanInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The only member is vcharid, a 64-bit field 1 varint. If it is left at 0 nothing is written,
    /// and the result is the same empty encoding as a memberless message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqViewUserProfile_CS")]
    public class stReqViewUserProfile_CS : IExtensible
    {
        private ulong _vcharid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"vcharid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong vcharid
        {
            get { return _vcharid; }
            set { _vcharid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ret is unsigned here, while stRetViewUserProfile_SC and several other reply classes declare
    /// ret as int. Both types read back as 0 when the sender omitted the field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetChallengeOther_SC")]
    public class stRetChallengeOther_SC : IExtensible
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
    /// Combines a repeated stViewHeroInfo list, a signed ret and one optional nested csm message,
    /// as fields 1 to 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetViewUserProfile_SC")]
    public class stRetViewUserProfile_SC : IExtensible
    {
        /// <summary>
        /// Each hero is a separate field 1 record. The list order on the wire is the order in which
        /// the heroes are appended on read.
        /// </summary>
        private readonly List<stViewHeroInfo> _heros = new List<stViewHeroInfo>();
        private int _ret;
        /// <summary>
        /// No initializer creates csm, so it starts null and stays null when field 3 is absent.
        /// Readers must check for null before using it.
        /// </summary>
        private stCompSkillMsg _csm;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"heros", DataFormat = DataFormat.Default)]
        public List<stViewHeroInfo> heros
        {
            get { return _heros; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// With DefaultValue(null) and IsRequired false, a null csm is not written. A non-null one
        /// is written length-delimited under key (3&lt;&lt;3)|2 = 0x1A.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"csm", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stCompSkillMsg csm
        {
            get { return _csm; }
            set { _csm = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The equipment a viewed hero wears (PlayerInfoPanel lists vequips by slot).
    /// </summary>
    [Serializable, ProtoContract(Name = @"stViewEquip")]
    public class stViewEquip : IExtensible
    {
        /// <summary>
        /// When vequips is empty, a non-null stViewEquip serializes to a zero-length field 10
        /// record inside stViewHeroInfo. That record reads back as a non-null stViewEquip with no
        /// items, which is distinct from a null equip.
        /// </summary>
        private readonly List<stViewEquipItem> _vequips = new List<stViewEquipItem>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"vequips", DataFormat = DataFormat.Default)]
        public List<stViewEquipItem> vequips
        {
            get { return _vequips; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Describes one entry of stRetViewUserProfile_SC.heros with ten fields. attr and equip are
    /// nested messages that may be null, and skills is a repeated unsigned field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stViewHeroInfo")]
    public class stViewHeroInfo : IExtensible
    {
        private uint _baseid;
        /// <summary>
        /// attr starts null and is only created when field 2 arrives, so every stat read through it
        /// needs a null check first.
        /// </summary>
        private stViewHeroAttr _attr;
        private uint _level;
        private uint _star;
        private uint _quality;
        private uint _fpoint;
        private string _name = "";
        /// <summary>
        /// Repeated uint field 8 is written unpacked, with one key per value: skills [5, 7] becomes
        /// 40 05 40 07. On read, the values append in that order.
        /// </summary>
        private readonly List<uint> _skills = new List<uint>();
        private uint _pos;
        /// <summary>
        /// equip is field 10, keyed (10&lt;&lt;3)|2 = 0x52. Null means no record at all, while an
        /// empty stViewEquip still sends a key and a zero length.
        /// </summary>
        private stViewEquip _equip;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"baseid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint baseid
        {
            get { return _baseid; }
            set { _baseid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"attr", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stViewHeroAttr attr
        {
            get { return _attr; }
            set { _attr = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"star", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint star
        {
            get { return _star; }
            set { _star = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"quality", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"fpoint", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint fpoint
        {
            get { return _fpoint; }
            set { _fpoint = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(8, Name = @"skills", DataFormat = DataFormat.TwosComplement)]
        public List<uint> skills
        {
            get { return _skills; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"equip", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stViewEquip equip
        {
            get { return _equip; }
            set { _equip = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless, with the same zero-byte encoding as stReqPinZhanInfo_CS when its extension
    /// object is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stHasPinZhanMsg_SC")]
    public class stHasPinZhanMsg_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// flag is a single unsigned field 1. A flag of 0 is not written, so an instance with flag 0
    /// encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNotifyChallengeInvite_SC")]
    public class stNotifyChallengeInvite_SC : IExtensible
    {
        private uint _flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint flag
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
    /// Memberless; an instance carries no data of its own beyond any stored extension fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stPinZhanAddFriend_CS")]
    public class stPinZhanAddFriend_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single bool as field 1. A false result produces an empty message, which decodes exactly
    /// like one that never set result.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stPinZhanEnd_SC")]
    public class stPinZhanEnd_SC : IExtensible
    {
        private bool _result;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; it encodes to zero bytes unless extension data is held.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stPinZhanStart_CS")]
    public class stPinZhanStart_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Sends one 64-bit charid as field 1. stRetAddBlack_SC puts ret at field 1 and charid at field
    /// 2, so the two classes do not share a layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqAddBlack_CS")]
    public class stReqAddBlack_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// charid is field 1 and date is field 2, both unsigned varints. If both are 0 the message
    /// encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqAddFans_CS")]
    public class stReqAddFans_CS : IExtensible
    {
        private ulong _charid;
        private uint _date;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"date", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint date
        {
            get { return _date; }
            set { _date = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqAddFriendOnekey_CS")]
    public class stReqAddFriendOnekey_CS : IExtensible
    {
        /// <summary>
        /// Each ulong in name_list is written as its own field 1 varint under key 0x08, in list
        /// order. An empty list sends no bytes at all.
        /// </summary>
        private readonly List<ulong> _name_list = new List<ulong>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"name_list", DataFormat = DataFormat.TwosComplement)]
        public List<ulong> name_list
        {
            get { return _name_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; it carries nothing but possible extension fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqBlackList_CS")]
    public class stReqBlackList_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; it encodes to zero bytes when no extension data is held.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqChallengeInvitation_CS")]
    public class stReqChallengeInvitation_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One 64-bit charid as field 1, in the same layout as stReqAddBlack_CS, stReqRemoveBlack_CS
    /// and the charid-only revenge messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqDelEnemy_CS")]
    public class stReqDelEnemy_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// charid, date and mid have the same types as stFansMessageInfo.charid and mid and
    /// stMessageInfo.date. Values read from those classes can therefore be copied in without
    /// conversion.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqDelLevMessage_CS")]
    public class stReqDelLevMessage_CS : IExtensible
    {
        private ulong _charid;
        private uint _date;
        private uint _mid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"date", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint date
        {
            get { return _date; }
            set { _date = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"mid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mid
        {
            get { return _mid; }
            set { _mid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// date is the only member, an unsigned field 1. stRetDelMessage_SC has the same single-field
    /// layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqDelMessage_CS")]
    public class stReqDelMessage_CS : IExtensible
    {
        private uint _date;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"date", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint date
        {
            get { return _date; }
            set { _date = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; an instance produces no bytes of its own.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqEnemyList_CS")]
    public class stReqEnemyList_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqFriendBubble_CS")]
    public class stReqFriendBubble_CS : IExtensible
    {
        /// <summary>
        /// Unlike the other charid members in this document, this one is a uint. A ulong id must be
        /// cast, and in an unchecked context the high bits are dropped: 4294967296 becomes 0.
        /// </summary>
        private uint _charid;
        /// <summary>
        /// name is field 2, a length-delimited string that starts empty and is omitted while empty.
        /// </summary>
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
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
    /// One 64-bit charid as field 1. The matching stRetGetTwExtraInfo_SC also starts with charid as
    /// field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGetTwExtraInfo_CS")]
    public class stReqGetTwExtraInfo_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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

    [Serializable, ProtoContract(Name = @"stReqLeaveMessage_CS")]
    public class stReqLeaveMessage_CS : IExtensible
    {
        private ulong _charid;
        private uint _date;
        /// <summary>
        /// messae is a string under field 3, key (3&lt;&lt;3)|2 = 0x1A. It starts empty and is
        /// skipped on write while empty.
        /// </summary>
        private string _messae = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"date", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint date
        {
            get { return _date; }
            set { _date = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"messae", DataFormat = DataFormat.Default), DefaultValue("")]
        public string messae
        {
            get { return _messae; }
            set { _messae = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same single ulong charid layout at field 1 as stReqAddBlack_CS, so the two encode to
    /// identical bytes for the same id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRemoveBlack_CS")]
    public class stReqRemoveBlack_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// One 64-bit charid as field 1; with charid 0 the encoding is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRevengeBubble_CS")]
    public class stReqRevengeBubble_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// One 64-bit charid as field 1, the same layout as stReqRevengeBubble_CS.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRevengeOffline_CS")]
    public class stReqRevengeOffline_CS : IExtensible
    {
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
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
    /// charid is field 1 and type is an unsigned field 2. stPinZhanInfo_SC declares its own type as
    /// a signed int.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqRevenge_CS")]
    public class stReqRevenge_CS : IExtensible
    {
        private ulong _charid;
        private uint _type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    [Serializable, ProtoContract(Name = @"stReqSendFlower_CS")]
    public class stReqSendFlower_CS : IExtensible
    {
        /// <summary>
        /// Here type is field 1 and charid is field 2, the reverse of the usual order in this
        /// document, so code that builds bytes by hand must follow these numbers.
        /// </summary>
        private uint _type;
        private ulong _charid;
        /// <summary>
        /// num is unsigned; a num of 0 is not written and reads back as 0.
        /// </summary>
        private uint _num;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    [Serializable, ProtoContract(Name = @"stReqSendFlower_SC")]
    public class stReqSendFlower_SC : IExtensible
    {
        /// <summary>
        /// err is signed, so a negative code costs ten bytes on the wire and 0 costs none.
        /// </summary>
        private int _err;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"err", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int err
        {
            get { return _err; }
            set { _err = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqSetIcon_CS")]
    public class stReqSetIcon_CS : IExtensible
    {
        /// <summary>
        /// icon is a uint at field 1 and image a ulong at field 2. A ulong icon taken from
        /// stRetGetTwExtraInfo_SC must be cast down to fit.
        /// </summary>
        private uint _icon;
        private ulong _image;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"icon", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"image", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong image
        {
            get { return _image; }
            set { _image = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqTwColor_CS")]
    public class stReqTwColor_CS : IExtensible
    {
        /// <summary>
        /// color is an unsigned field 1, the same type as stRetGetTwExtraInfo_SC.color.
        /// </summary>
        private uint _color;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"color", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint color
        {
            get { return _color; }
            set { _color = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqTwSign_CS")]
    public class stReqTwSign_CS : IExtensible
    {
        /// <summary>
        /// sign starts empty; an empty or null sign encodes to an empty message.
        /// </summary>
        private string _sign = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"sign", DataFormat = DataFormat.Default), DefaultValue("")]
        public string sign
        {
            get { return _sign; }
            set { _sign = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqUpdataUserName_CS")]
    public class stReqUpdataUserName_CS : IExtensible
    {
        /// <summary>
        /// newname is the only field. When it is empty or null nothing is written, and the receiver
        /// decodes newname as an empty string.
        /// </summary>
        private string _newname = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"newname", DataFormat = DataFormat.Default), DefaultValue("")]
        public string newname
        {
            get { return _newname; }
            set { _newname = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqWriteMessage_CS")]
    public class stReqWriteMessage_CS : IExtensible
    {
        /// <summary>
        /// message is field 1, key 0x0A, UTF-8 length-prefixed. For example, "hi" encodes as 0A 02
        /// 68 69.
        /// </summary>
        private string _message = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"message", DataFormat = DataFormat.Default), DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// ret is a signed field 1 and charid a ulong field 2. A reply with ret 0 and charid 0 encodes
    /// to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetAddBlack_SC")]
    public class stRetAddBlack_SC : IExtensible
    {
        private int _ret;
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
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

    [Serializable, ProtoContract(Name = @"stRetAddFans_SC")]
    public class stRetAddFans_SC : IExtensible
    {
        /// <summary>
        /// info starts null, and only a field 1 record creates it, so readers must check it before
        /// reaching its lists. flag is a separate signed field 2.
        /// </summary>
        private stMessageInfo _info;
        private int _flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stMessageInfo info
        {
            get { return _info; }
            set { _info = value; }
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

    [Serializable, ProtoContract(Name = @"stRetAddFirendOnekey_SC")]
    public class stRetAddFirendOnekey_SC : IExtensible
    {
        /// <summary>
        /// A single signed ret. As elsewhere, 0 is never written and cannot be told apart from a
        /// missing field.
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

    [Serializable, ProtoContract(Name = @"stRetBlackList_SC")]
    public class stRetBlackList_SC : IExtensible
    {
        /// <summary>
        /// Each stBlackInfoMsg is written as a separate field 1 record. The list is empty, never
        /// null, both after construction and after a read with no entries.
        /// </summary>
        private readonly List<stBlackInfoMsg> _black_list = new List<stBlackInfoMsg>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"black_list", DataFormat = DataFormat.Default)]
        public List<stBlackInfoMsg> black_list
        {
            get { return _black_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetChallengeInvitation_SC")]
    public class stRetChallengeInvitation_SC : IExtensible
    {
        /// <summary>
        /// users holds one UserInviteInfo per field 1 record, appended in wire order on read.
        /// </summary>
        private readonly List<UserInviteInfo> _users = new List<UserInviteInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"users", DataFormat = DataFormat.Default)]
        public List<UserInviteInfo> users
        {
            get { return _users; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetDelLevMessage_SC")]
    public class stRetDelLevMessage_SC : IExtensible
    {
        /// <summary>
        /// A single signed ret at field 1, the same layout as stRetAddFirendOnekey_SC and
        /// stRetTwColor_SC.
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

    [Serializable, ProtoContract(Name = @"stRetDelMessage_SC")]
    public class stRetDelMessage_SC : IExtensible
    {
        /// <summary>
        /// date is the only member, an unsigned field 1, with the same type as
        /// stReqDelMessage_CS.date.
        /// </summary>
        private uint _date;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"date", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint date
        {
            get { return _date; }
            set { _date = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; it decodes from an empty input or from one holding only unknown fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetFriendBubble_SC")]
    public class stRetFriendBubble_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; it encodes to zero bytes unless extension data is held.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetLeaveMessage_SC")]
    public class stRetLeaveMessage_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same layout as stRetAddBlack_SC: signed ret at field 1 and ulong charid at field 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetRemoveBlack_SC")]
    public class stRetRemoveBlack_SC : IExtensible
    {
        private int _ret;
        private ulong _charid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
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

    [Serializable, ProtoContract(Name = @"stRetRevengeOffline_SC")]
    public class stRetRevengeOffline_SC : IExtensible
    {
        private int _ret;
        /// <summary>
        /// hero_list is field 2 and is appended to on read. ret, at field 1, is signed and omitted
        /// when 0.
        /// </summary>
        private readonly List<stHeroInfo> _hero_list = new List<stHeroInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(2, Name = @"hero_list", DataFormat = DataFormat.Default)]
        public List<stHeroInfo> hero_list
        {
            get { return _hero_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetRspOtherChallenge_SC")]
    public class stRetRspOtherChallenge_SC : IExtensible
    {
        /// <summary>
        /// An unsigned ret, while stRetChallengeOther_SC also uses uint and most other reply
        /// classes use int.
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

    /// <summary>
    /// Memberless; an instance carries nothing of its own.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetSetIcon_SC")]
    public class stRetSetIcon_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetTwColor_SC")]
    public class stRetTwColor_SC : IExtensible
    {
        /// <summary>
        /// A single signed ret at field 1.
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

    [Serializable, ProtoContract(Name = @"stRetUpdataUserName_SC")]
    public class stRetUpdataUserName_SC : IExtensible
    {
        /// <summary>
        /// errcode is unsigned, so an errcode of 0 is both the default and what a missing field
        /// decodes to.
        /// </summary>
        private uint _errcode;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"errcode", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint errcode
        {
            get { return _errcode; }
            set { _errcode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Memberless; it encodes to zero bytes when its extension object is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetWriteMessage_SC")]
    public class stRetWriteMessage_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// userid, ret and is_pk are all unsigned, at fields 1 to 3. is_pk here is a uint tagged 3,
    /// while stReqChallengeOther_CS holds a signed is_pk tagged 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRspOtherChallenge_CS")]
    public class stRspOtherChallenge_CS : IExtensible
    {
        private ulong _userid;
        private uint _ret;
        private uint _is_pk;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"userid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"is_pk", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_pk
        {
            get { return _is_pk; }
            set { _is_pk = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stViewEquip.vequips: four unsigned scalars at fields 1 to 4 and a repeated
    /// unsigned jewels list at field 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stViewEquipItem")]
    public class stViewEquipItem : IExtensible
    {
        private uint _etypeid;
        private uint _strenlv;
        private uint _gradelv;
        private uint _jl_lev;
        /// <summary>
        /// jewels is written unpacked, one key 0x28 per value, so [1, 2] becomes 28 01 28 02.
        /// Values append on read in the order they arrive.
        /// </summary>
        private readonly List<uint> _jewels = new List<uint>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"etypeid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint etypeid
        {
            get { return _etypeid; }
            set { _etypeid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"strenlv", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint strenlv
        {
            get { return _strenlv; }
            set { _strenlv = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"gradelv", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint gradelv
        {
            get { return _gradelv; }
            set { _gradelv = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"jl_lev", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint jl_lev
        {
            get { return _jl_lev; }
            set { _jl_lev = value; }
        }

        [ProtoMember(5, Name = @"jewels", DataFormat = DataFormat.TwosComplement)]
        public List<uint> jewels
        {
            get { return _jewels; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds a single name string at field 1. An entry with an empty name still adds a zero-length
    /// field 3 record to its parent stMessageInfo.fans_list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFansInfo")]
    public class stFansInfo : IExtensible
    {
        private string _name = "";
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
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
    /// Element type of stMessageInfo.message_list, with two strings then charid and mid as unsigned
    /// varints at fields 3 and 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFansMessageInfo")]
    public class stFansMessageInfo : IExtensible
    {
        private string _name = "";
        private string _message = "";
        private ulong _charid;
        private uint _mid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"message", DataFormat = DataFormat.Default), DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"mid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint mid
        {
            get { return _mid; }
            set { _mid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stViewHeroAttr")]
    public class stViewHeroAttr : IExtensible
    {
        /// <summary>
        /// All ten stats are uint fields numbered 1 to 10, with keys 0x08 up to 0x50. Each zero
        /// stat is left off the wire, so a fully zero attr encodes as an empty nested record.
        /// </summary>
        private uint _maxhp;
        private uint _physicdmg;
        private uint _physicdef;
        private uint _magicdmg;
        private uint _magicdef;
        private uint _crit;
        private uint _critAdd;
        private uint _atkSpeed;
        private uint _chase;
        private uint _captive;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"maxhp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint maxhp
        {
            get { return _maxhp; }
            set { _maxhp = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"physicdmg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint physicdmg
        {
            get { return _physicdmg; }
            set { _physicdmg = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"physicdef", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint physicdef
        {
            get { return _physicdef; }
            set { _physicdef = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"magicdmg", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magicdmg
        {
            get { return _magicdmg; }
            set { _magicdmg = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"magicdef", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint magicdef
        {
            get { return _magicdef; }
            set { _magicdef = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"crit", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint crit
        {
            get { return _crit; }
            set { _crit = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"critAdd", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint critAdd
        {
            get { return _critAdd; }
            set { _critAdd = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"atkSpeed", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint atkSpeed
        {
            get { return _atkSpeed; }
            set { _atkSpeed = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"chase", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint chase
        {
            get { return _chase; }
            set { _chase = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"captive", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint captive
        {
            get { return _captive; }
            set { _captive = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stRetChallengeInvitation_SC.users, with five optional fields. userid is
    /// ulong and level, lsec and is_pk are uint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UserInviteInfo")]
    public class UserInviteInfo : IExtensible
    {
        private ulong _userid;
        private string _name = "";
        private uint _level;
        /// <summary>
        /// lsec is unsigned and omitted when 0, so the reader cannot tell a 0 that was sent from
        /// one that was never set.
        /// </summary>
        private uint _lsec;
        private uint _is_pk;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"userid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"lsec", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint lsec
        {
            get { return _lsec; }
            set { _lsec = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"is_pk", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_pk
        {
            get { return _is_pk; }
            set { _is_pk = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
