/*
 * Declares protobuf-net contracts for battle messages; the classes whose names end in _CS, _SC or
 * _CSC stand on their own, and the rest are nested in them here. Data nests in two chains: a
 * reward message holds one reward object that holds a list of item lines, and a quick-battle
 * message holds a list of player entries that each hold a list of hero entries. No method calls
 * another; the serializer walks properties by tag number, so where declaration order differs from
 * tag order the tags fix the byte layout. Every class keeps unknown tags in an extension object
 * for round trips.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ProtoMsg
{
	/// <summary>
	/// Properties appear with tags 1, 2, 4, 3; protobuf-net writes fields in ascending tag order,
	/// so moving star below win_camp changes nothing on the wire, while renumbering either does.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stBattleOver_SC"), Serializable]
	public class stBattleOver_SC : IExtensible
	{
		private bool _quick_fight;

		private uint _reason;

		/// <summary>
		/// Must stay equal to DefaultValue(3u): a star of 3 is not written, so the receiver relies
		/// on this initializer to read 3 back. A star of 0 differs from the default and is written
		/// explicitly as tag 4 with value 0.
		/// </summary>
		private uint _star = 3u;

		private uint _win_camp;

		private IExtension extensionObject;

		[DefaultValue(false), ProtoBuf.ProtoMember(1, IsRequired=false, Name="quick_fight", DataFormat=DataFormat.Default)]
		public bool quick_fight
		{
			get
			{
				return this._quick_fight;
			}
			set
			{
				this._quick_fight = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="reason", DataFormat=DataFormat.TwosComplement)]
		public uint reason
		{
			get
			{
				return this._reason;
			}
			set
			{
				this._reason = value;
			}
		}

		[DefaultValue(3u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="star", DataFormat=DataFormat.TwosComplement)]
		public uint star
		{
			get
			{
				return this._star;
			}
			set
			{
				this._star = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="win_camp", DataFormat=DataFormat.TwosComplement)]
		public uint win_camp
		{
			get
			{
				return this._win_camp;
			}
			set
			{
				this._win_camp = value;
			}
		}

		/// <summary>
		/// Lends protobuf-net the unknown-field store, built lazily only when createIfMissing is
		/// true; each class in this file has the same member.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Uses the same tags and types as mjLeafInfo, so bytes written from one decode as the other,
	/// although the two CLR types are not interchangeable.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stItemReward"), Serializable]
	public class stItemReward : IExtensible
	{
		private uint _itemid;

		private uint _num;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="itemid", DataFormat=DataFormat.TwosComplement)]
		public uint itemid
		{
			get
			{
				return this._itemid;
			}
			set
			{
				this._itemid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="num", DataFormat=DataFormat.TwosComplement)]
		public uint num
		{
			get
			{
				return this._num;
			}
			set
			{
				this._num = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Bundles a quick_fight flag with the list of item rewards; here it travels as the rwds field
	/// of stSendBattleReward_SC.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stBattleReward"), Serializable]
	public class stBattleReward : IExtensible
	{
		private bool _quick_fight;

		/// <summary>
		/// Has no setter and is never null; senders add rewards to it, and the deserializer appends
		/// each decoded stItemReward.
		/// </summary>
		private readonly List<stItemReward> _rwd = new List<stItemReward>();

		private IExtension extensionObject;

		[DefaultValue(false), ProtoBuf.ProtoMember(1, IsRequired=false, Name="quick_fight", DataFormat=DataFormat.Default)]
		public bool quick_fight
		{
			get
			{
				return this._quick_fight;
			}
			set
			{
				this._quick_fight = value;
			}
		}

		/// <summary>
		/// Not packed: each reward is written as a separate length-delimited entry under tag 2, and
		/// an empty list writes nothing and reads back as an empty list.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name="rwd", DataFormat=DataFormat.Default)]
		public List<stItemReward> rwd
		{
			get
			{
				return this._rwd;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoBuf.ProtoContract(Name="stSendBattleReward_SC"), Serializable]
	public class stSendBattleReward_SC : IExtensible
	{
		private uint _battle_type;

		private bool _quick_fight;

		/// <summary>
		/// No initializer, so the field starts null and stays null when tag 3 is absent.
		/// </summary>
		private stBattleReward _rwds;

		private IExtension extensionObject;

		/// <summary>
		/// Independent of the quick_fight inside rwds; nothing here keeps the two in step.
		/// </summary>
		[DefaultValue(false), ProtoBuf.ProtoMember(1, IsRequired=false, Name="quick_fight", DataFormat=DataFormat.Default)]
		public bool quick_fight
		{
			get
			{
				return this._quick_fight;
			}
			set
			{
				this._quick_fight = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="battle_type", DataFormat=DataFormat.TwosComplement)]
		public uint battle_type
		{
			get
			{
				return this._battle_type;
			}
			set
			{
				this._battle_type = value;
			}
		}

		/// <summary>
		/// A null rwds is not written and reads back null, so readers must check it before touching
		/// rwd; a non-null but empty stBattleReward is still written as a zero-length entry and
		/// reads back non-null.
		/// </summary>
		[DefaultValue(null), ProtoBuf.ProtoMember(3, IsRequired=false, Name="rwds", DataFormat=DataFormat.Default)]
		public stBattleReward rwds
		{
			get
			{
				return this._rwds;
			}
			set
			{
				this._rwds = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Fields are declared alphabetically while the tags run battletype 1, battleid 2, camp 3,
	/// target_pos 4; only the tags govern the wire.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stReqUseCompSkill_CS"), Serializable]
	public class stReqUseCompSkill_CS : IExtensible
	{
		private uint _battleid;

		private uint _battletype;

		private uint _camp;

		private uint _target_pos;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
		public uint battletype
		{
			get
			{
				return this._battletype;
			}
			set
			{
				this._battletype = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public uint battleid
		{
			get
			{
				return this._battleid;
			}
			set
			{
				this._battleid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
		public uint camp
		{
			get
			{
				return this._camp;
			}
			set
			{
				this._camp = value;
			}
		}

		/// <summary>
		/// A target_pos of 0 equals the default, so it is omitted and reads back as 0; a receiver
		/// cannot tell position 0 from an unset field.
		/// </summary>
		[DefaultValue(0u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="target_pos", DataFormat=DataFormat.TwosComplement)]
		public uint target_pos
		{
			get
			{
				return this._target_pos;
			}
			set
			{
				this._target_pos = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Tags run battletype 1, battleid 2, ret 3, camp 4, round_cd 5, cur_combo 6, unrelated to the
	/// order of the backing fields.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stRetUseCompSkill_SC"), Serializable]
	public class stRetUseCompSkill_SC : IExtensible
	{
		private uint _battleid;

		private uint _battletype;

		private uint _camp;

		private uint _cur_combo;

		private uint _round_cd;

		/// <summary>
		/// Starts at the enum's zero value, which is what a receiver sees when tag 3 is missing.
		/// </summary>
		private USE_SKILL_ER _ret;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
		public uint battletype
		{
			get
			{
				return this._battletype;
			}
			set
			{
				this._battletype = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public uint battleid
		{
			get
			{
				return this._battleid;
			}
			set
			{
				this._battleid = value;
			}
		}

		/// <summary>
		/// A ret equal to USE_SKILL_ER_SUC is skipped on write; TwosComplement encodes the enum's
		/// integer as a plain varint, so any negative member would take ten bytes.
		/// </summary>
		[DefaultValue(USE_SKILL_ER.USE_SKILL_ER_SUC), ProtoBuf.ProtoMember(3, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement)]
		public USE_SKILL_ER ret
		{
			get
			{
				return this._ret;
			}
			set
			{
				this._ret = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
		public uint camp
		{
			get
			{
				return this._camp;
			}
			set
			{
				this._camp = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(5, IsRequired=false, Name="round_cd", DataFormat=DataFormat.TwosComplement)]
		public uint round_cd
		{
			get
			{
				return this._round_cd;
			}
			set
			{
				this._round_cd = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(6, IsRequired=false, Name="cur_combo", DataFormat=DataFormat.TwosComplement)]
		public uint cur_combo
		{
			get
			{
				return this._cur_combo;
			}
			set
			{
				this._cur_combo = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Shares tags 1 to 3 and their types with stRetQuitBattle_SC, which adds ret as tag 4.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stReqQuitBattle_CS"), Serializable]
	public class stReqQuitBattle_CS : IExtensible
	{
		private uint _battleid;

		private uint _battletype;

		private uint _camp;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
		public uint battletype
		{
			get
			{
				return this._battletype;
			}
			set
			{
				this._battletype = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public uint battleid
		{
			get
			{
				return this._battleid;
			}
			set
			{
				this._battleid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
		public uint camp
		{
			get
			{
				return this._camp;
			}
			set
			{
				this._camp = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoBuf.ProtoContract(Name="stRetQuitBattle_SC"), Serializable]
	public class stRetQuitBattle_SC : IExtensible
	{
		private uint _battleid;

		private uint _battletype;

		private uint _camp;

		private uint _ret;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
		public uint battletype
		{
			get
			{
				return this._battletype;
			}
			set
			{
				this._battletype = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public uint battleid
		{
			get
			{
				return this._battleid;
			}
			set
			{
				this._battleid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
		public uint camp
		{
			get
			{
				return this._camp;
			}
			set
			{
				this._camp = value;
			}
		}

		/// <summary>
		/// A plain uint rather than an enum like the other replies; 0 is omitted on write and reads
		/// back as 0.
		/// </summary>
		[DefaultValue(0u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement)]
		public uint ret
		{
			get
			{
				return this._ret;
			}
			set
			{
				this._ret = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// One entry of the skills list in stSyncSkillRelInfo_SC, pairing a pos with a skillid; both
	/// are optional varints defaulting to 0.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stRelSkillInfo"), Serializable]
	public class stRelSkillInfo : IExtensible
	{
		private uint _pos;

		private uint _skillid;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement)]
		public uint pos
		{
			get
			{
				return this._pos;
			}
			set
			{
				this._pos = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="skillid", DataFormat=DataFormat.TwosComplement)]
		public uint skillid
		{
			get
			{
				return this._skillid;
			}
			set
			{
				this._skillid = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// camp and power are optional varints; a message with both at 0, an empty skills list and no
	/// extension data encodes to zero bytes.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stSyncSkillRelInfo_SC"), Serializable]
	public class stSyncSkillRelInfo_SC : IExtensible
	{
		private uint _camp;

		private uint _power;

		/// <summary>
		/// Read-only and initialized so it is never null; decoding appends to it and encoding
		/// writes one tag-3 entry per element in list order.
		/// </summary>
		private readonly List<stRelSkillInfo> _skills = new List<stRelSkillInfo>();

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
		public uint camp
		{
			get
			{
				return this._camp;
			}
			set
			{
				this._camp = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
		public uint power
		{
			get
			{
				return this._power;
			}
			set
			{
				this._power = value;
			}
		}

		[ProtoBuf.ProtoMember(3, Name="skills", DataFormat=DataFormat.Default)]
		public List<stRelSkillInfo> skills
		{
			get
			{
				return this._skills;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// With auto_flag 0 and no extension data an instance encodes to zero bytes; auto_flag 1
	/// encodes as 0x08 0x01, the key (1 &lt;&lt; 3 | 0) followed by the varint.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stReqSetAutoFight_CSC"), Serializable]
	public class stReqSetAutoFight_CSC : IExtensible
	{
		private uint _auto_flag;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="auto_flag", DataFormat=DataFormat.TwosComplement)]
		public uint auto_flag
		{
			get
			{
				return this._auto_flag;
			}
			set
			{
				this._auto_flag = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A hero entry nested in stQKBattleUserInfo.bthero; an entry with baseid 0 and an empty name
	/// encodes to zero bytes of its own yet still adds one element on decode.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stQKBattleHero"), Serializable]
	public class stQKBattleHero : IExtensible
	{
		private uint _baseid;

		/// <summary>
		/// Matches DefaultValue(""), so an empty name is omitted and an absent one reads back as an
		/// empty string rather than null.
		/// </summary>
		private string _name = string.Empty;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="baseid", DataFormat=DataFormat.TwosComplement)]
		public uint baseid
		{
			get
			{
				return this._baseid;
			}
			set
			{
				this._baseid = value;
			}
		}

		[DefaultValue(""), ProtoBuf.ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// guildname carries tag 7 though its backing field is declared early; bthero at tag 6 nests a
	/// list of stQKBattleHero inside each entry.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stQKBattleUserInfo"), Serializable]
	public class stQKBattleUserInfo : IExtensible
	{
		private uint _camp;

		/// <summary>
		/// charid is a 64-bit varint, so values near the top of the ulong range take up to ten
		/// bytes on the wire.
		/// </summary>
		private ulong _charid;

		private uint _fp;

		private string _guildname = string.Empty;

		private uint _level;

		private string _name = string.Empty;

		/// <summary>
		/// Created once and exposed without a setter; each decoded hero is appended here.
		/// </summary>
		private readonly List<stQKBattleHero> _bthero = new List<stQKBattleHero>();

		private IExtension extensionObject;

		[DefaultValue(0uL), ProtoBuf.ProtoMember(1, IsRequired=false, Name="charid", DataFormat=DataFormat.TwosComplement)]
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

		[DefaultValue(""), ProtoBuf.ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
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

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="fp", DataFormat=DataFormat.TwosComplement)]
		public uint fp
		{
			get
			{
				return this._fp;
			}
			set
			{
				this._fp = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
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

		[DefaultValue(0u), ProtoBuf.ProtoMember(5, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
		public uint camp
		{
			get
			{
				return this._camp;
			}
			set
			{
				this._camp = value;
			}
		}

		/// <summary>
		/// Not packed: each hero is written as its own tag-6 entry; an empty line-up writes nothing
		/// and reads back as an empty list.
		/// </summary>
		[ProtoBuf.ProtoMember(6, Name="bthero", DataFormat=DataFormat.Default)]
		public List<stQKBattleHero> bthero
		{
			get
			{
				return this._bthero;
			}
		}

		[DefaultValue(""), ProtoBuf.ProtoMember(7, IsRequired=false, Name="guildname", DataFormat=DataFormat.Default)]
		public string guildname
		{
			get
			{
				return this._guildname;
			}
			set
			{
				this._guildname = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// ret, send_type, battletype, battleid and selfcamp take tags 1 to 5 in that order, with
	/// btinfo last at tag 6.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stIntoQuickBattle_SC"), Serializable]
	public class stIntoQuickBattle_SC : IExtensible
	{
		/// <summary>
		/// Starts at the enum's zero value; with the DefaultValue set to B_O_ER_SELF_SUC, a ret
		/// equal to that member is not written.
		/// </summary>
		private BATTLE_OP_ER _ret;

		private uint _send_type;

		private uint _battletype;

		private uint _battleid;

		private uint _selfcamp;

		private readonly List<stQKBattleUserInfo> _btinfo = new List<stQKBattleUserInfo>();

		private IExtension extensionObject;

		[DefaultValue(BATTLE_OP_ER.B_O_ER_SELF_SUC), ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement)]
		public BATTLE_OP_ER ret
		{
			get
			{
				return this._ret;
			}
			set
			{
				this._ret = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="send_type", DataFormat=DataFormat.TwosComplement)]
		public uint send_type
		{
			get
			{
				return this._send_type;
			}
			set
			{
				this._send_type = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
		public uint battletype
		{
			get
			{
				return this._battletype;
			}
			set
			{
				this._battletype = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public uint battleid
		{
			get
			{
				return this._battleid;
			}
			set
			{
				this._battleid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(5, IsRequired=false, Name="selfcamp", DataFormat=DataFormat.TwosComplement)]
		public uint selfcamp
		{
			get
			{
				return this._selfcamp;
			}
			set
			{
				this._selfcamp = value;
			}
		}

		/// <summary>
		/// Each entry is a length-delimited stQKBattleUserInfo that itself holds length-delimited
		/// heroes, so the message nests three levels deep; an empty list writes nothing.
		/// </summary>
		[ProtoBuf.ProtoMember(6, Name="btinfo", DataFormat=DataFormat.Default)]
		public List<stQKBattleUserInfo> btinfo
		{
			get
			{
				return this._btinfo;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Its tags 1 and 2 match stReqQuitBattle_CS, so reading a stReqQuitBattle_CS payload as this
	/// type keeps battletype and battleid and stores camp in the extension object as an unknown
	/// tag.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="stLeaveQuickBattle_CS"), Serializable]
	public class stLeaveQuickBattle_CS : IExtensible
	{
		private uint _battleid;

		private uint _battletype;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
		public uint battletype
		{
			get
			{
				return this._battletype;
			}
			set
			{
				this._battletype = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
		public uint battleid
		{
			get
			{
				return this._battleid;
			}
			set
			{
				this._battleid = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
