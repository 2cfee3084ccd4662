/*
 * Declares protobuf-net message contracts for battle turn results, built as trees.
 * stRetBattleTurnAtkPKG_SC holds stDefSkillEffect entries both directly (rdef) and inside
 * stDefChaseEffect entries (chase_defs → def_effect). stBattleBuffEffectPKG_SC nests
 * stHeroBuffEffects → stBuffEffect. stSyncBattleBuffList_SC holds stHeroBuffList and stHeroDel
 * entries. Three types share stRebornHeroList → stRebornHero → stBattleHero, so one deserialize
 * call builds the whole tree. Heroes are addressed by a camp and pos pair of uints rather than by
 * reference, and every member is matched on the wire by its ProtoMember number, so numbers must
 * stay fixed while names and declaration order may change.
 */
using System;
using System.Collections.Generic;

namespace ProtoMsg
{
  	[global::ProtoBuf.ProtoContract(Name=@"stDefSkillEffect")]
	[System.Serializable]
	public partial class stDefSkillEffect : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// With IsRequired false and a DefaultValue of 0, protobuf-net skips this field whenever it
		/// is 0. A reader therefore gets 0 both for an explicit 0 and for a field that was never
		/// sent. camp and pos together form the same address pair that stHeroBuffEffects,
		/// stHeroBuffList and stHeroDel carry.
		/// </summary>
		private uint _camp;
		/// <summary>
		/// TwosComplement on a uint means plain varint encoding: 5 takes one byte, 300 takes two
		/// (0xAC 0x02), and any value at or above 2^28 takes five.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint camp
		{
			get { return _camp; }
			set { _camp = value; }
		}

		private uint _pos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
        /// <summary>
        /// The initializer and the DefaultValue attribute name the same member, DMG_TYPE_NORMAL. A
        /// fresh object and a decoded message without field 3 therefore agree, and that value is
        /// never written. If the two differed, an object holding the DefaultValue would be omitted
        /// on write and then decode as the initializer value.
        /// </summary>
        private DAMAGER_TYPE _dmg_type = DAMAGER_TYPE.DMG_TYPE_NORMAL;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dmg_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(DAMAGER_TYPE.DMG_TYPE_NORMAL)]
		public DAMAGER_TYPE dmg_type
		{
			get { return _dmg_type; }
			set { _dmg_type = value; }
		}

		private uint _hp_type;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hp_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint hp_type
		{
			get { return _hp_type; }
			set { _hp_type = value; }
		}

		/// <summary>
		/// As a uint this holds no negative amount. Whether a change lowered or raised hp is not
		/// recorded in this field itself.
		/// </summary>
		private uint _change_hp;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"change_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint change_hp
		{
			get { return _change_hp; }
			set { _change_hp = value; }
		}

		private uint _change_type;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"change_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint change_type
		{
			get { return _change_type; }
			set { _change_type = value; }
		}

		/// <summary>
		/// cur_hp and total_hp travel as separate optional fields. A hero at 0 current hp sends
		/// nothing for field 7 and decodes the same as one whose cur_hp was never set.
		/// </summary>
		private uint _cur_hp;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint cur_hp
		{
			get { return _cur_hp; }
			set { _cur_hp = value; }
		}

		private uint _total_hp;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"total_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint total_hp
		{
			get { return _total_hp; }
			set { _total_hp = value; }
		}

		/// <summary>
		/// The shield pair follows the same rule as cur_hp and total_hp: 0 is omitted on the wire,
		/// and nothing here keeps shield_cur_hp at or below shield_total_hp.
		/// </summary>
		private uint _shield_cur_hp;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"shield_cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint shield_cur_hp
		{
			get { return _shield_cur_hp; }
			set { _shield_cur_hp = value; }
		}

		private uint _shield_total_hp;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"shield_total_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint shield_total_hp
		{
			get { return _shield_total_hp; }
			set { _shield_total_hp = value; }
		}

		/// <summary>
		/// This is a nested message whose default is null. When unset nothing is written, and a
		/// reader gets null rather than an empty stHeroPKBuffs, so null-check it before use.
		/// </summary>
		private stHeroPKBuffs _cur_buffs;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"cur_buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public stHeroPKBuffs cur_buffs
		{
			get { return _cur_buffs; }
			set { _cur_buffs = value; }
		}

		/// <summary>
		/// The list is readonly and created up front, so it is never null and callers add to it
		/// instead of assigning it. An empty list writes nothing. Without IsPacked each element
		/// carries its own tag, so three ids cost three tags plus three varints. Deserializing into
		/// an object that already holds items appends to them, following protobuf merge rules for
		/// repeated fields.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _add_bufs = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(12, Name=@"add_bufs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> add_bufs
		{
			get { return _add_bufs; }
		}

		/// <summary>
		/// Holds any fields this contract does not declare, so they survive a decode followed by a
		/// re-encode. It stays null until the serializer calls GetExtensionObject with
		/// createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			/// <summary>
			/// This is an explicit interface implementation, so it is reachable only through an
			/// IExtensible reference, never as a public member of the class.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	[global::ProtoBuf.ProtoContract(Name=@"stDefChaseEffect")]
	[System.Serializable]
	public partial class stDefChaseEffect : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Field 1. In this type the numbers do not follow declaration order (def_effect, declared
		/// second, is 6), which is harmless because decoding matches by number.
		/// </summary>
		private uint _catch_chase;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"catch_chase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint catch_chase
		{
			get { return _catch_chase; }
			set { _catch_chase = value; }
		}

		/// <summary>
		/// Reuses stDefSkillEffect, the element type of rdef in stRetBattleTurnAtkPKG_SC, so one
		/// routine can read both lists. Entries keep the order in which they were added.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stDefSkillEffect> _def_effect = new global::System.Collections.Generic.List<stDefSkillEffect>();
		[global::ProtoBuf.ProtoMember(6, Name=@"def_effect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stDefSkillEffect> def_effect
		{
			get { return _def_effect; }
		}

		/// <summary>
		/// do_chase_camp and do_chase_pos form a camp/pos pair, and do_chase_skillid sits beside
		/// them. All three decode to 0 when absent, so position 0 or id 0 cannot be told apart from
		/// "not sent".
		/// </summary>
		private uint _do_chase_camp;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"do_chase_camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint do_chase_camp
		{
			get { return _do_chase_camp; }
			set { _do_chase_camp = value; }
		}

		private uint _do_chase_pos;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"do_chase_pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint do_chase_pos
		{
			get { return _do_chase_pos; }
			set { _do_chase_pos = value; }
		}

		private uint _do_chase_skillid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"do_chase_skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint do_chase_skillid
		{
			get { return _do_chase_skillid; }
			set { _do_chase_skillid = value; }
		}

		private uint _atk_type;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"atk_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint atk_type
		{
			get { return _atk_type; }
			set { _atk_type = value; }
		}

		/// <summary>
		/// Null by default, so nothing is written for field 7 when it is unset. A non-null but
		/// empty stRebornHeroList is still written as a zero-length message and decodes as an empty
		/// object, so null and empty reach the reader as different states.
		/// </summary>
		private stRebornHeroList _reborn_heros;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"reborn_heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public stRebornHeroList reborn_heros
		{
			get { return _reborn_heros; }
			set { _reborn_heros = value; }
		}

		/// <summary>
		/// trigger_chase is 8 here but 11 in stRetBattleTurnAtkPKG_SC. Field numbers are scoped per
		/// message, so copying between the two must go by property, not by tag.
		/// </summary>
		private uint _trigger_chase;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"trigger_chase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint trigger_chase
		{
			get { return _trigger_chase; }
			set { _trigger_chase = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stRetBattleTurnAtkPKG_SC")]
	[System.Serializable]
	public partial class stRetBattleTurnAtkPKG_SC : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Declared first but numbered 18, the highest in this type. Every number from 1 to 18 is
		/// taken here, so a new member needs 19 or above.
		/// </summary>
		private uint _battletype;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battletype
		{
			get { return _battletype; }
			set { _battletype = value; }
		}

		private uint _battleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battleid
		{
			get { return _battleid; }
			set { _battleid = value; }
		}
        /// <summary>
        /// The enum travels as the varint of its numeric value. Renaming ATK_PKG_ER members leaves
        /// the wire unchanged, but renumbering them changes what the other side decodes.
        /// </summary>
        private ATK_PKG_ER _ret;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ATK_PKG_ER.ATK_PKG_SUC)]
		public ATK_PKG_ER ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		/// <summary>
		/// round and fstate recur in all three top-level messages under different numbers. They are
		/// 3 and 4 here and in stBattleBuffEffectPKG_SC, but 2 and 3 in stSyncBattleBuffList_SC.
		/// </summary>
		private uint _round;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint round
		{
			get { return _round; }
			set { _round = value; }
		}

		private uint _fstate;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fstate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint fstate
		{
			get { return _fstate; }
			set { _fstate = value; }
		}

		/// <summary>
		/// The camp, pos and skillid at this level are separate from the camp/pos pair each rdef
		/// entry carries, so every stDefSkillEffect has its own address independent of these.
		/// </summary>
		private uint _camp;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint camp
		{
			get { return _camp; }
			set { _camp = value; }
		}

		private uint _pos;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint pos
		{
			get { return _pos; }
			set { _pos = value; }
		}

		private uint _skillid;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint skillid
		{
			get { return _skillid; }
			set { _skillid = value; }
		}

		private uint _atk_type;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"atk_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint atk_type
		{
			get { return _atk_type; }
			set { _atk_type = value; }
		}

		/// <summary>
		/// Protobuf keeps repeated elements in wire order, so readers see rdef entries in the order
		/// the writer added them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stDefSkillEffect> _rdef = new global::System.Collections.Generic.List<stDefSkillEffect>();
		[global::ProtoBuf.ProtoMember(9, Name=@"rdef", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stDefSkillEffect> rdef
		{
			get { return _rdef; }
		}

		/// <summary>
		/// Unlike the camp/pos pairs elsewhere in this file, these are full stBattleHero messages.
		/// An empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stBattleHero> _copy_heros = new global::System.Collections.Generic.List<stBattleHero>();
		[global::ProtoBuf.ProtoMember(10, Name=@"copy_heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stBattleHero> copy_heros
		{
			get { return _copy_heros; }
		}

		/// <summary>
		/// Numbered 17 though declared in the middle of the class. It has the same
		/// null-versus-empty behaviour as stDefChaseEffect.reborn_heros.
		/// </summary>
		private stRebornHeroList _reborn_heros;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"reborn_heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public stRebornHeroList reborn_heros
		{
			get { return _reborn_heros; }
			set { _reborn_heros = value; }
		}

		private uint _trigger_chase;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"trigger_chase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint trigger_chase
		{
			get { return _trigger_chase; }
			set { _trigger_chase = value; }
		}

		/// <summary>
		/// Each entry carries its own def_effect list and optional reborn_heros. A reader that must
		/// see every stDefSkillEffect in one package has to look both in rdef and in each
		/// chase_defs entry's def_effect.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stDefChaseEffect> _chase_defs = new global::System.Collections.Generic.List<stDefChaseEffect>();
		[global::ProtoBuf.ProtoMember(12, Name=@"chase_defs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stDefChaseEffect> chase_defs
		{
			get { return _chase_defs; }
		}

		/// <summary>
		/// add_combo, total_combo and cur_combo are three independent uints. Nothing in this class
		/// keeps them consistent with one another.
		/// </summary>
		private uint _add_combo;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"add_combo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint add_combo
		{
			get { return _add_combo; }
			set { _add_combo = value; }
		}

		private uint _total_combo;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"total_combo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint total_combo
		{
			get { return _total_combo; }
			set { _total_combo = value; }
		}

		private uint _cur_combo;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"cur_combo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint cur_combo
		{
			get { return _cur_combo; }
			set { _cur_combo = value; }
		}

		/// <summary>
		/// A plain optional uint, omitted on the wire when it is 0.
		/// </summary>
		private uint _power;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint power
		{
			get { return _power; }
			set { _power = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stRebornHero")]
	[System.Serializable]
	public partial class stRebornHero : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A bare optional uint. A value of 0 is never written and cannot be told apart from
		/// absent.
		/// </summary>
		private uint _scapegoat;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"scapegoat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint scapegoat
		{
			get { return _scapegoat; }
			set { _scapegoat = value; }
		}

		/// <summary>
		/// Null by default and not written when null, so null-check rhero before reading its
		/// fields.
		/// </summary>
		private stBattleHero _rhero;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rhero", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public stBattleHero rhero
		{
			get { return _rhero; }
			set { _rhero = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stRebornHeroList")]
	[System.Serializable]
	public partial class stRebornHeroList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This list is the wrapper's only member. Holding it in its own message lets
		/// stDefChaseEffect, stRetBattleTurnAtkPKG_SC and stSyncBattleBuffList_SC tell "not sent"
		/// (null) from "sent with no entries".
		/// </summary>
		private readonly global::System.Collections.Generic.List<stRebornHero> _reborn_heros = new global::System.Collections.Generic.List<stRebornHero>();
		[global::ProtoBuf.ProtoMember(1, Name=@"reborn_heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stRebornHero> reborn_heros
		{
			get { return _reborn_heros; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stBuffEffect")]
	[System.Serializable]
	public partial class stBuffEffect : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// buffid, hp_type, change_hp and cur_hp use numbers 1 to 4 here. The similarly named
		/// fields of stDefSkillEffect use other numbers (hp_type is 4 there, 2 here), so the two
		/// types cannot share a decoder.
		/// </summary>
		private uint _buffid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buffid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint buffid
		{
			get { return _buffid; }
			set { _buffid = value; }
		}

		private uint _hp_type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hp_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint hp_type
		{
			get { return _hp_type; }
			set { _hp_type = value; }
		}

		/// <summary>
		/// As in stDefSkillEffect, this uint holds only a non-negative amount.
		/// </summary>
		private uint _change_hp;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"change_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint change_hp
		{
			get { return _change_hp; }
			set { _change_hp = value; }
		}

		private uint _cur_hp;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint cur_hp
		{
			get { return _cur_hp; }
			set { _cur_hp = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	[global::ProtoBuf.ProtoContract(Name=@"stHeroBuffEffects")]
	[System.Serializable]
	public partial class stHeroBuffEffects : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// camp and pos sit beside beffs. The stBuffEffect entries carry no address of their own
		/// and take this pair from the enclosing object.
		/// </summary>
		private uint _camp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint camp
		{
			get { return _camp; }
			set { _camp = value; }
		}

		private uint _pos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint pos
		{
			get { return _pos; }
			set { _pos = value; }
		}

		/// <summary>
		/// Each stBuffEffect in this list is written as a length-prefixed nested message. Entries
		/// keep the order in which they were added.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stBuffEffect> _beffs = new global::System.Collections.Generic.List<stBuffEffect>();
		[global::ProtoBuf.ProtoMember(3, Name=@"beffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stBuffEffect> beffs
		{
			get { return _beffs; }
		}

		/// <summary>
		/// This cur_hp and the cur_hp on each stBuffEffect are separate fields, and nothing here
		/// keeps them equal.
		/// </summary>
		private uint _cur_hp;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint cur_hp
		{
			get { return _cur_hp; }
			set { _cur_hp = value; }
		}

		private uint _total_hp;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"total_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint total_hp
		{
			get { return _total_hp; }
			set { _total_hp = value; }
		}

		private uint _shield_cur_hp;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"shield_cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint shield_cur_hp
		{
			get { return _shield_cur_hp; }
			set { _shield_cur_hp = value; }
		}

		private uint _shield_total_hp;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"shield_total_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint shield_total_hp
		{
			get { return _shield_total_hp; }
			set { _shield_total_hp = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stBattleBuffEffectPKG_SC")]
	[System.Serializable]
	public partial class stBattleBuffEffectPKG_SC : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// In this type the numbers run 1 to 5 in declaration order. In the other two top-level
		/// messages battletype takes the highest number instead.
		/// </summary>
		private uint _battletype;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battletype
		{
			get { return _battletype; }
			set { _battletype = value; }
		}

		private uint _battleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battleid
		{
			get { return _battleid; }
			set { _battleid = value; }
		}

		private uint _round;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint round
		{
			get { return _round; }
			set { _round = value; }
		}

		private uint _fstate;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fstate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint fstate
		{
			get { return _fstate; }
			set { _fstate = value; }
		}

		/// <summary>
		/// One stHeroBuffEffects per entry, each with its own beffs list, so the payload is a
		/// two-level list. An empty hbeffs writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stHeroBuffEffects> _hbeffs = new global::System.Collections.Generic.List<stHeroBuffEffects>();
		[global::ProtoBuf.ProtoMember(5, Name=@"hbeffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stHeroBuffEffects> hbeffs
		{
			get { return _hbeffs; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stHeroBuffList")]
	[System.Serializable]
	public partial class stHeroBuffList : global::ProtoBuf.IExtensible
	{
		private uint _camp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint camp
		{
			get { return _camp; }
			set { _camp = value; }
		}

		private uint _pos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint pos
		{
			get { return _pos; }
			set { _pos = value; }
		}

		/// <summary>
		/// Plain uint ids, not packed, written like add_bufs. List does not remove duplicates, so
		/// repeated ids are kept as sent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _buffs = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(3, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> buffs
		{
			get { return _buffs; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stHeroDel")]
	[System.Serializable]
	public partial class stHeroDel : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The type is only a camp/pos pair. An entry at (0, 0) writes no fields and decodes the
		/// same as an entry with neither field set.
		/// </summary>
		private uint _camp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint camp
		{
			get { return _camp; }
			set { _camp = value; }
		}

		private uint _pos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint pos
		{
			get { return _pos; }
			set { _pos = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

  	[global::ProtoBuf.ProtoContract(Name=@"stSyncBattleBuffList_SC")]
	[System.Serializable]
	public partial class stSyncBattleBuffList_SC : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Declared first but numbered 7, the highest in this type, after round, fstate and the
		/// three lists.
		/// </summary>
		private uint _battletype;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battletype
		{
			get { return _battletype; }
			set { _battletype = value; }
		}

		private uint _battleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battleid
		{
			get { return _battleid; }
			set { _battleid = value; }
		}

		private uint _round;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint round
		{
			get { return _round; }
			set { _round = value; }
		}

		private uint _fstate;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fstate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint fstate
		{
			get { return _fstate; }
			set { _fstate = value; }
		}

		/// <summary>
		/// Each stHeroBuffList carries its own camp/pos pair and a uint buff list. An empty hbuffs
		/// writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stHeroBuffList> _hbuffs = new global::System.Collections.Generic.List<stHeroBuffList>();
		[global::ProtoBuf.ProtoMember(4, Name=@"hbuffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stHeroBuffList> hbuffs
		{
			get { return _hbuffs; }
		}

		/// <summary>
		/// A list of camp/pos pairs only. It is separate from hbuffs, so the same pair may appear
		/// in both lists.
		/// </summary>
		private readonly global::System.Collections.Generic.List<stHeroDel> _heros = new global::System.Collections.Generic.List<stHeroDel>();
		[global::ProtoBuf.ProtoMember(5, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<stHeroDel> heros
		{
			get { return _heros; }
		}

		/// <summary>
		/// Null by default. Like the other reborn_heros members, null and an empty wrapper reach
		/// the reader as different states.
		/// </summary>
		private stRebornHeroList _reborn_heros;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reborn_heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public stRebornHeroList reborn_heros
		{
			get { return _reborn_heros; }
			set { _reborn_heros = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		#region IExtensible Members
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

}
