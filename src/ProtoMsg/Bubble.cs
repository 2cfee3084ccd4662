/*
 * Defines the protobuf-net contracts for the bubble messages. Each class maps its properties to
 * numbered wire fields and keeps an extension object for any field number it does not declare.
 * Every numeric field is a varint and every string is length-prefixed UTF-8. stNotifyBubble_SC and
 * stGroupUserInfo are also nested as entries in the lists of stRetBubbleBox_SC and
 * stReqBubbleGroup_SC. Every class implements IExtensible, which is the constraint
 * ProtoManager.Send and AddMsgListener put on their type, so any of them can be sent or listened
 * for through ProtoManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// The largest message here, with nineteen optional fields numbered 1 to 19 in declaration
    /// order. It is decoded both on its own and as each entry of stRetBubbleBox_SC.bubble_list, so
    /// a change to its fields affects both paths.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stNotifyBubble_SC")]
    public class stNotifyBubble_SC : IExtensible
    {
        private uint _miss_time;
        private ulong _bid;
        private uint _main_type;
        private uint _bubble_type;
        /// <summary>
        /// String backing fields start as "" to match DefaultValue(""), so a string absent from the
        /// wire reads as "" rather than null.
        /// </summary>
        private string _str_data = "";
        private ulong _charid;
        private string _name = "";
        /// <summary>
        /// flag is a signed int in varint form, so a negative value such as -1 goes out as a
        /// ten-byte varint, while small non-negative values take one byte.
        /// </summary>
        private int _flag;
        private uint _data_1;
        private uint _data_2;
        /// <summary>
        /// is_resend is an int here but a uint in stRetOptBubble_SC; a non-negative value encodes
        /// to the same varint bytes either way.
        /// </summary>
        private int _is_resend;
        private uint _process;
        private uint _max;
        private ulong _image;
        private ulong _icon;
        /// <summary>
        /// pos, distance, over_time and sex use field numbers 16 to 19, whose keys take two bytes:
        /// the key for field 16 is 16 &lt;&lt; 3 = 128, written 0x80 0x01, while field numbers up
        /// to 15 fit in one key byte.
        /// </summary>
        private uint _pos;
        private uint _distance;
        private uint _over_time;
        private uint _sex;
        /// <summary>
        /// Stays null until protobuf-net meets a field number this class does not declare, or until
        /// GetExtensionObject is called with createIfMissing true. Unknown fields then sit here and
        /// are written back out if the object is serialized again.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// DefaultValue(0) makes protobuf-net skip the field while it holds 0, and an absent field
        /// reads back as 0. A receiver therefore cannot tell a sent 0 from a field that was never
        /// sent, and this holds for every numeric field in this file.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"miss_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint miss_time
        {
            get { return _miss_time; }
            set { _miss_time = value; }
        }

        /// <summary>
        /// bid is field 2 here but field 1 or 3 in other messages of this file, so each message's
        /// layout stands on its own and numbers cannot be carried across.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"main_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint main_type
        {
            get { return _main_type; }
            set { _main_type = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"bubble_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bubble_type
        {
            get { return _bubble_type; }
            set { _bubble_type = value; }
        }

        /// <summary>
        /// DataFormat.Default on a string means key, byte length, then UTF-8 bytes: "ab" as field 5
        /// is 2A 02 61 62, since the key is (5 &lt;&lt; 3) | 2 = 42.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"str_data", DataFormat = DataFormat.Default), DefaultValue("")]
        public string str_data
        {
            get { return _str_data; }
            set { _str_data = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = @"data_1", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint data_1
        {
            get { return _data_1; }
            set { _data_1 = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = @"data_2", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint data_2
        {
            get { return _data_2; }
            set { _data_2 = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = @"is_resend", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int is_resend
        {
            get { return _is_resend; }
            set { _is_resend = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = @"process", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint process
        {
            get { return _process; }
            set { _process = value; }
        }

        [ProtoMember(13, IsRequired = false, Name = @"max", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max
        {
            get { return _max; }
            set { _max = value; }
        }

        [ProtoMember(14, IsRequired = false, Name = @"image", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong image
        {
            get { return _image; }
            set { _image = value; }
        }

        [ProtoMember(15, IsRequired = false, Name = @"icon", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [ProtoMember(16, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [ProtoMember(17, IsRequired = false, Name = @"distance", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        [ProtoMember(18, IsRequired = false, Name = @"over_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint over_time
        {
            get { return _over_time; }
            set { _over_time = value; }
        }

        [ProtoMember(19, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. Passing the field by ref lets Extensible create the extension object lazily
        /// and store it back into this instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs an error code with the bid it concerns; both read as 0 when the sender leaves them
    /// out.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleError_SC")]
    public class stRetBubbleError_SC : IExtensible
    {
        private uint _err_code;
        private ulong _bid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"err_code", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint err_code
        {
            get { return _err_code; }
            set { _err_code = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries only a bid and an is_resend value, both optional varints.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetOptBubble_SC")]
    public class stRetOptBubble_SC : IExtensible
    {
        private ulong _bid;
        private uint _is_resend;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"is_resend", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint is_resend
        {
            get { return _is_resend; }
            set { _is_resend = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has no role on its own in this file; it is the element type of
    /// stReqBubbleGroup_SC.user_list. Its icon is an int, unlike the ulong icon of
    /// stNotifyBubble_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGroupUserInfo")]
    public class stGroupUserInfo : IExtensible
    {
        private int _icon;
        private string _name = "";
        private uint _level;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"icon", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// With no fields and no extension data, this message serializes to zero bytes, so its type
    /// alone carries the request; the same holds for the other field-less messages below.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqBubbleBoxClear_CS")]
    public class stReqBubbleBoxClear_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqBubbleBox_CS")]
    public class stReqBubbleBox_CS : IExtensible
    {
        private int _flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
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

    [Serializable, ProtoContract(Name = @"stReqBubbleGoldRew_CS")]
    public class stReqBubbleGoldRew_CS : IExtensible
    {
        private ulong _bid;
        private IExtension extensionObject;

        /// <summary>
        /// Worked example: bid = 300 serializes to 08 AC 02, which is key 0x08 ((1 &lt;&lt; 3) | 0)
        /// followed by 300 as a two-byte varint.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqBubbleGroup_CS")]
    public class stReqBubbleGroup_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqBubbleGroup_SC")]
    public class stReqBubbleGroup_SC : IExtensible
    {
        /// <summary>
        /// Read-only list with only a getter: protobuf-net adds decoded entries into this existing
        /// instance, and a sender fills it with Add because there is no setter to replace it.
        /// </summary>
        private readonly List<stGroupUserInfo> _user_list = new List<stGroupUserInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// Each entry is written as its own length-prefixed nested stGroupUserInfo under field 1,
        /// and an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = @"user_list", DataFormat = DataFormat.Default)]
        public List<stGroupUserInfo> user_list
        {
            get { return _user_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqBubbleRand_CS")]
    public class stReqBubbleRand_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The only message in this file that mixes scalar fields with a repeated field; opt is a
    /// signed int and shares the ten-byte cost of negative values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqOptBubble_CS")]
    public class stReqOptBubble_CS : IExtensible
    {
        private string _str_data = "";
        private int _opt;
        private ulong _bid;
        private uint _type;
        /// <summary>
        /// Same rule as the other list fields: it is created once here and mutated, never
        /// reassigned.
        /// </summary>
        private readonly List<ulong> _rev_list = new List<ulong>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"str_data", DataFormat = DataFormat.Default), DefaultValue("")]
        public string str_data
        {
            get { return _str_data; }
            set { _str_data = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"opt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int opt
        {
            get { return _opt; }
            set { _opt = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Not packed, so each ulong is written with its own key: a list of 1 and 2 becomes 28 01
        /// 28 02, where 0x28 is (5 &lt;&lt; 3) | 0.
        /// </summary>
        [ProtoMember(5, Name = @"rev_list", DataFormat = DataFormat.TwosComplement)]
        public List<ulong> rev_list
        {
            get { return _rev_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Combines a list of full stNotifyBubble_SC entries with rand_count and rand_time, which also
    /// form the whole of stRetBubbleRand_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleBox_SC")]
    public class stRetBubbleBox_SC : IExtensible
    {
        /// <summary>
        /// Each decoded entry is a separate stNotifyBubble_SC with its own extension object, so
        /// unknown fields are kept for each bubble.
        /// </summary>
        private readonly List<stNotifyBubble_SC> _bubble_list = new List<stNotifyBubble_SC>();
        private uint _rand_count;
        private uint _rand_time;
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"bubble_list", DataFormat = DataFormat.Default)]
        public List<stNotifyBubble_SC> bubble_list
        {
            get { return _bubble_list; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"rand_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rand_count
        {
            get { return _rand_count; }
            set { _rand_count = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"rand_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rand_time
        {
            get { return _rand_time; }
            set { _rand_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// max, over_time, bid and process share their names with fields of stNotifyBubble_SC but are
    /// numbered 1 to 4 here instead of 13, 18, 2 and 12. Code moving values between the two must
    /// match by property, not by field number.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleGoldChange_SC")]
    public class stRetBubbleGoldChange_SC : IExtensible
    {
        private uint _max;
        private uint _over_time;
        private ulong _bid;
        private uint _process;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"max", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint max
        {
            get { return _max; }
            set { _max = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"over_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint over_time
        {
            get { return _over_time; }
            set { _over_time = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"process", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint process
        {
            get { return _process; }
            set { _process = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds nothing but a bid; a bid of 0 is not written, so an empty message decodes to bid 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleGoldEnd_SC")]
    public class stRetBubbleGoldEnd_SC : IExtensible
    {
        private ulong _bid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same single-field layout as stRetBubbleGoldEnd_SC and stReqBubbleGoldRew_CS; only the class
    /// type tells them apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleGoldRew_SC")]
    public class stRetBubbleGoldRew_SC : IExtensible
    {
        private ulong _bid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// flag is a signed varint like the flags of stNotifyBubble_SC and stReqBubbleBox_CS, and reads
    /// as 0 when absent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleRP_SC")]
    public class stRetBubbleRP_SC : IExtensible
    {
        private int _flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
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
    /// rand_count and rand_time are fields 1 and 2 here but fields 2 and 3 in stRetBubbleBox_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetBubbleRand_SC")]
    public class stRetBubbleRand_SC : IExtensible
    {
        private uint _rand_count;
        private uint _rand_time;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"rand_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rand_count
        {
            get { return _rand_count; }
            set { _rand_count = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"rand_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint rand_time
        {
            get { return _rand_time; }
            set { _rand_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Like the other messages without fields, it decodes from zero bytes, and any extra fields it
    /// receives go only into the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetInGroup_SC")]
    public class stRetInGroup_SC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
