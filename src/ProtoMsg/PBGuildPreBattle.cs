/*
 * Defines protobuf-net message contracts that carry a guild pre-battle exchange as plain data.
 * There is no logic beyond get/set properties. stGuildPreBattleMgr is the shared snapshot: two
 * replies embed it as ui_info, and its group_list holds stGPreBGroupInfo entries. stGPreBUserInfo
 * is the per-character record, wrapped by stGuildBattleUser_SC. The rest are small request and
 * reply bodies made of unsigned ids, group numbers and result codes. Every class implements
 * IExtensible, so fields the local contract does not know are kept instead of dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Snapshot message reused as the ui_info member of stRetGBPreInfoMgr_SC and
    /// stRetGBPreEnter_SC, so a change to its tags affects both replies at once.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildPreBattleMgr")]
    public class stGuildPreBattleMgr : IExtensible
    {
        /// <summary>
        /// Declared first but tagged 4. The ProtoMember number, not declaration order, identifies
        /// each field on the wire, so reordering properties is harmless but renumbering breaks
        /// peers.
        /// </summary>
        private string _logo = string.Empty;
        /// <summary>
        /// With DefaultValue("") an empty logo equals the default and is not written. A reader that
        /// gets no field 4 keeps the string.Empty initializer, so "sent empty" and "not sent" look
        /// the same.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"logo", DataFormat = DataFormat.Default) , DefaultValue("")]
        public string logo
        {
            get { return _logo; }
            set { _logo = value; }
        }
        private string _name = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default) , DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _type = default(uint);
        /// <summary>
        /// TwosComplement on a uint gives a plain varint. For example, type = 5 is written as key
        /// byte 0x08 (tag 1, wire type 0) followed by 0x05, and type = 0 is not written at all
        /// because it equals the default.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private uint _round = default(uint);
        /// <summary>
        /// Like every uint field here, round defaults to zero and a zero is never transmitted, so
        /// receivers must treat zero as the value when the field is absent.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"round", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint round
        {
            get { return _round; }
            set { _round = value; }
        }
        private uint _left_time = default(uint);
        /// <summary>
        /// left_time is unsigned, so it cannot carry a negative remainder. A varint of 127 or less
        /// fits in one byte after the key.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }
        private uint _score = default(uint);
        [ProtoMember(6, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }
        private uint _edit_state = default(uint);
        /// <summary>
        /// edit_state, pb_state, battle_state and xx_state are four independent uints. Nothing in
        /// this class ties their values together or limits their range.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"edit_state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint edit_state
        {
            get { return _edit_state; }
            set { _edit_state = value; }
        }
        private uint _pb_state = default(uint);
        [ProtoMember(8, IsRequired = false, Name = @"pb_state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint pb_state
        {
            get { return _pb_state; }
            set { _pb_state = value; }
        }
        private uint _battle_state = default(uint);
        [ProtoMember(9, IsRequired = false, Name = @"battle_state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint battle_state
        {
            get { return _battle_state; }
            set { _battle_state = value; }
        }
        private uint _xx_state = default(uint);
        [ProtoMember(10, IsRequired = false, Name = @"xx_state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint xx_state
        {
            get { return _xx_state; }
            set { _xx_state = value; }
        }
        /// <summary>
        /// Readonly with no setter: during deserialization protobuf-net adds decoded items to this
        /// existing list instead of replacing it. Deserializing into an instance that already has
        /// entries therefore appends to them.
        /// </summary>
        private readonly List<stGPreBGroupInfo> _group_list = new List<stGPreBGroupInfo>();
        /// <summary>
        /// Repeated message field with tag 11 and wire type 2. Each element gets its own key byte
        /// (11 &lt;&lt; 3 | 2 = 0x5A) and length prefix. An empty list writes nothing, and a reader
        /// then sees an empty, non-null list.
        /// </summary>
        [ProtoMember(11, Name = @"group_list", DataFormat = DataFormat.Default)]
        public List<stGPreBGroupInfo> group_list
        {
            get { return _group_list; }
        }

        private uint _score_other = default(uint);
        /// <summary>
        /// Tag 12 follows group_list in numbering. Older readers that lack it keep the bytes in the
        /// extension object instead of failing.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = @"score_other", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint score_other
        {
            get { return _score_other; }
            set { _score_other = value; }
        }
        /// <summary>
        /// Storage for unrecognised fields. It stays null until protobuf-net asks for it with
        /// createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible implementation that hands the field by ref to
        /// Extensible.GetExtensionObject. That call creates the storage on demand when
        /// createIfMissing is true and otherwise returns the current value, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries no members, so an instance serializes to zero bytes apart from any retained
    /// extension data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBPreInfo_CS")]
    public class stReqGBPreInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply pairing a numeric ret code with an optional snapshot.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBPreInfoMgr_SC")]
    public class stRetGBPreInfoMgr_SC : IExtensible
    {
        /// <summary>
        /// ret is zero by default and omitted when zero, so an absent field reads back as zero.
        /// </summary>
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// A null ui_info is simply not written, and a reader that receives no field 2 leaves it
        /// null. Callers must check for null before reading the snapshot.
        /// </summary>
        private stGuildPreBattleMgr _ui_info = null;
        [ProtoMember(2, IsRequired = false, Name = @"ui_info", DataFormat = DataFormat.Default) , DefaultValue((string) null)]
        public stGuildPreBattleMgr ui_info
        {
            get { return _ui_info; }
            set { _ui_info = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Per-character entry. It appears here only as the user_info member of stGuildBattleUser_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGPreBUserInfo")]
    public class stGPreBUserInfo : IExtensible
    {
        /// <summary>
        /// charid is a 64-bit unsigned varint, using one to ten bytes by magnitude. For example,
        /// 300 is written as 0xAC 0x02 after key byte 0x08.
        /// </summary>
        private ulong _charid = default(ulong);
        [ProtoMember(1, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        private string _name = string.Empty;
        /// <summary>
        /// Same empty-string default rule as the snapshot's name. An empty name is not written.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default) , DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _ft = default(uint);
        /// <summary>
        /// ft, online and position are unsigned varints with zero as default. This class does not
        /// check their ranges.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"ft", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ft
        {
            get { return _ft; }
            set { _ft = value; }
        }
        private uint _online = default(uint);
        [ProtoMember(4, IsRequired = false, Name = @"online", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint online
        {
            get { return _online; }
            set { _online = value; }
        }
        private uint _position = default(uint);
        [ProtoMember(5, IsRequired = false, Name = @"position", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same field layout as stRetGBPreInfoMgr_SC: ret on tag 1 and an optional stGuildPreBattleMgr
    /// on tag 2. Only the contract name differs, so the bytes alone cannot tell the two apart.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBPreEnter_SC")]
    public class stRetGBPreEnter_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private stGuildPreBattleMgr _ui_info = null;
        [ProtoMember(2, IsRequired = false, Name = @"ui_info", DataFormat = DataFormat.Default) , DefaultValue((string) null)]
        public stGuildPreBattleMgr ui_info
        {
            get { return _ui_info; }
            set { _ui_info = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Two unsigned values, state and time. Both default to zero and are omitted when zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBPreInfo_SC")]
    public class stRetGBPreInfo_SC : IExtensible
    {
        private uint _state = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private uint _time = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint time
        {
            get { return _time; }
            set { _time = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request carrying a single group number. Group zero is the default, so it travels as an empty
    /// body.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBCloseUI_CS")]
    public class stReqGBCloseUI_CS : IExtensible
    {
        private uint _group = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint group
        {
            get { return _group; }
            set { _group = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only the destination group is sent. Nothing else in this message identifies who moves.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBChangePos_CS")]
    public class stReqGBChangePos_CS : IExtensible
    {
        private uint _dst_group = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"dst_group", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint dst_group
        {
            get { return _dst_group; }
            set { _dst_group = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with only a ret code. A zero ret produces an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBChangePos_SC")]
    public class stRetGBChangePos_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// Wraps one stGPreBUserInfo together with a group number and an opt value.
	/// </summary>
	[Serializable, ProtoContract(Name = @"stGuildBattleUser_SC")]
	public class stGuildBattleUser_SC : IExtensible
	{
		/// <summary>
		/// default(stGPreBUserInfo) is null because it is a class. If user_info is left unset,
		/// field 1 is omitted, and readers see null.
		/// </summary>
		private stGPreBUserInfo _user_info = default(stGPreBUserInfo);
		[ProtoMember(1, IsRequired = false, Name = @"user_info", DataFormat = DataFormat.Default) , DefaultValue((string) null)]
		public stGPreBUserInfo user_info
		{
			get { return _user_info; }
			set { _user_info = value; }
		}
		private uint _group = default(uint);
		[ProtoMember(2, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
		public uint group
		{
			get { return _group; }
			set { _group = value; }
		}
		/// <summary>
		/// opt is an unsigned varint with no range checks here.
		/// </summary>
		private uint _opt = default(uint);
		[ProtoMember(3, IsRequired = false, Name = @"opt", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
		public uint opt
		{
			get { return _opt; }
			set { _opt = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    /// <summary>
    /// Describes a swap or move between two slots: a source group and charid paired with a
    /// destination charid and group. All four are optional and zero when absent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBEditPos_CS")]
    public class stReqGBEditPos_CS : IExtensible
    {
        private uint _src_group = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"src_group", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint src_group
        {
            get { return _src_group; }
            set { _src_group = value; }
        }
        private ulong _src_charid = default(ulong);
        [ProtoMember(2, IsRequired = false, Name = @"src_charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong src_charid
        {
            get { return _src_charid; }
            set { _src_charid = value; }
        }
        private ulong _dst_charid = default(ulong);
        /// <summary>
        /// dst_charid of zero equals the default and is not sent, so a receiver cannot tell an
        /// explicit zero from a missing destination.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"dst_charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong dst_charid
        {
            get { return _dst_charid; }
            set { _dst_charid = value; }
        }
        private uint _dst_group = default(uint);
        [ProtoMember(4, IsRequired = false, Name = @"dst_group", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint dst_group
        {
            get { return _dst_group; }
            set { _dst_group = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"stRetGBEditPos_SC")]
    public class stRetGBEditPos_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Names one character within one group. Both values are zero when not sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBEditKick_CS")]
    public class stReqGBEditKick_CS : IExtensible
    {
        private uint _group = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint group
        {
            get { return _group; }
            set { _group = value; }
        }
        private ulong _charid = default(ulong);
        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"stRetGBEditKick_SC")]
    public class stRetGBEditKick_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// The reply carries a charid alongside ret, so a receiver can match the result to the
        /// character named in stReqGBEditKick_CS.
        /// </summary>
        private ulong _charid = default(ulong);
        [ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Empty request body.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBEdit_CS")]
    public class stReqGBEdit_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries ret, state and a charid. Each field is omitted when it holds its zero default.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBEdit_SC")]
    public class stRetGBEdit_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _state = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private ulong _charid = default(ulong);
        [ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Empty request body, paired by naming with stRetGBpbt_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBpb_CS")]
    public class stReqGBpb_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Field layout matches stRetGBEdit_SC tag for tag: ret 1, state 2, charid 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGBpbt_SC")]
    public class stRetGBpbt_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _state = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        private ulong _charid = default(ulong);
        [ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(ulong))]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Empty body. Its contract name ends in _CSC, unlike the others, and is used as written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqEnterGB_CSC")]
    public class stReqEnterGB_CSC : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"stRetEnterGB_SC")]
    public class stRetEnterGB_SC : IExtensible
    {
        /// <summary>
        /// The result code here is called res on tag 1, not ret as in the other replies. Code
        /// matching on property names must use res for this message.
        /// </summary>
        private uint _res = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }
        /// <summary>
        /// pos is zero by default and omitted when zero, so a zero position cannot be told apart
        /// from an absent one.
        /// </summary>
        private uint _pos = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement) , DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Empty request body, serialized as zero bytes like the other member-less requests.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGBInfo_CS")]
    public class stReqGBInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
