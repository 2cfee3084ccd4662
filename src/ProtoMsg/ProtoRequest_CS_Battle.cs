/*
 * Declares the protobuf-net contracts for battle traffic, which ProtoExtend.Send<T> serializes and
 * ProtoEvent.GetData<T> decodes. Each class maps its properties to protobuf field numbers through
 * ProtoMember. Those numbers, not the declaration order or the property names, decide the wire
 * layout and must match the peer. Messages nest: stRetBattleAtk_SC carries a list of
 * stBattleUserInfo, each holding lists of stBattleSkill and stBattleHero plus an optional
 * stComboSkill, and each hero may carry an stHeroPKBuffs. Every class keeps an extension object,
 * so fields it does not declare are kept through a decode.
 */
namespace ProtoMsg
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary>
    /// Single-field request holding a 64-bit id at tag 1. With defid set to 300, the encoded body
    /// is the three bytes 08 AC 02: the key byte, then the two-byte varint.
    /// </summary>
    [ProtoContract(Name="stReqBattleAtk_CS")]
    [Serializable]
    public class stReqBattleAtk_CS : IExtensible
    {
        private ulong _defid;
        /// <summary>
        /// Holds fields read from the wire that no property claims. protobuf-net creates it on
        /// demand through GetExtensionObject.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible member that protobuf-net calls. Passing createIfMissing as false
        /// lets it read the store without allocating one.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement on an unsigned type means a plain varint, so small ids cost few bytes
        /// while the largest 64-bit values take ten.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="defid", DataFormat=DataFormat.TwosComplement), DefaultValue((float) 0f)]
        public ulong defid
        {
            get
            {
                return this._defid;
            }
            set
            {
                this._defid = value;
            }
        }
    }

    /// <summary>
    /// One skill slot, used both in stBattleUserInfo.btskill and in stSyncBattleRound_SC.skills, so
    /// any tag change here alters both messages.
    /// </summary>
    [ProtoContract(Name="stBattleSkill")]
    [Serializable]
    public class stBattleSkill : IExtensible
    {
        private uint _pos;
        private uint _skillid;
        private uint _round;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tags 1 to 3 each get a one-byte key, since any field number up to 15 fits in one key
        /// byte.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        /// <summary>
        /// skillid and round default to zero like pos, so a slot with every field at zero encodes
        /// as an empty nested message of length 0.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="skillid", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="round", DataFormat=DataFormat.TwosComplement)]
        public uint round
        {
            get
            {
                return this._round;
            }
            set
            {
                this._round = value;
            }
        }
    }

    /// <summary>
    /// Wrapper whose only content is a repeated list. A hero with no buffs can still send an empty
    /// wrapper, and that differs on the wire from leaving cur_buffs null.
    /// </summary>
    [ProtoContract(Name="stHeroPKBuffs")]
    [Serializable]
    public class stHeroPKBuffs : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so the getter never returns null and protobuf-net appends
        /// decoded items to this same list instead of replacing it.
        /// </summary>
        private readonly List<uint> _buffids = new List<uint>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// The list is not packed, so each id goes out with its own key: buffids 5 and 7 encode as
        /// 08 05 08 07.
        /// </summary>
        [ProtoMember(1, Name="buffids", DataFormat=DataFormat.TwosComplement)]
        public List<uint> buffids
        {
            get
            {
                return this._buffids;
            }
        }
    }

    /// <summary>
    /// Per-hero snapshot. Every field is optional, so a sender may omit any of them and the reader
    /// then sees that member's initial value.
    /// </summary>
    [ProtoContract(Name="stBattleHero")]
    [Serializable]
    public class stBattleHero : IExtensible
    {
        private uint _pos;
        private uint _baseid;
        /// <summary>
        /// Starts as empty rather than null, so a hero decoded without tag 3 still has a usable
        /// name.
        /// </summary>
        private string _name = string.Empty;
        private uint _hp;
        private uint _maxhp;
        private stHeroPKBuffs _cur_buffs;
        private uint _sex;
        private uint _level;
        private bool _iscopy;
        private uint _shield_cur_hp;
        private uint _shield_total_hp;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="baseid", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// Strings are written as length-prefixed UTF-8. Because the default is empty, an empty
        /// name is left off the wire.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="name", DataFormat=DataFormat.Default), DefaultValue("")]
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

        /// <summary>
        /// hp and maxhp are independent uints, and nothing here keeps hp at or below maxhp.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="hp", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint hp
        {
            get
            {
                return this._hp;
            }
            set
            {
                this._hp = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="maxhp", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint maxhp
        {
            get
            {
                return this._maxhp;
            }
            set
            {
                this._maxhp = value;
            }
        }

        /// <summary>
        /// Nested message at tag 6. A null value is not written, and a frame without tag 6 leaves
        /// this null, so readers must check it before use.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="cur_buffs", DataFormat=DataFormat.Default)]
        public stHeroPKBuffs cur_buffs
        {
            get
            {
                return this._cur_buffs;
            }
            set
            {
                this._cur_buffs = value;
            }
        }

        [ProtoMember(7, IsRequired=false, Name="sex", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint sex
        {
            get
            {
                return this._sex;
            }
            set
            {
                this._sex = value;
            }
        }

        [ProtoMember(8, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        /// <summary>
        /// Booleans go out as a one-byte varint. With false as the default, only true is written.
        /// </summary>
        [DefaultValue(false), ProtoMember(9, IsRequired=false, Name="iscopy", DataFormat=DataFormat.Default)]
        public bool iscopy
        {
            get
            {
                return this._iscopy;
            }
            set
            {
                this._iscopy = value;
            }
        }

        /// <summary>
        /// This shield pair at tags 10 and 11 sits beside hp and maxhp, again with no check that
        /// the current value stays within the total.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="shield_cur_hp", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint shield_cur_hp
        {
            get
            {
                return this._shield_cur_hp;
            }
            set
            {
                this._shield_cur_hp = value;
            }
        }

        [DefaultValue(0L), ProtoMember(11, IsRequired=false, Name="shield_total_hp", DataFormat=DataFormat.TwosComplement)]
        public uint shield_total_hp
        {
            get
            {
                return this._shield_total_hp;
            }
            set
            {
                this._shield_total_hp = value;
            }
        }
    }

    /// <summary>
    /// Declaration order does not matter here. cur_combo is listed first but is tag 3, and
    /// protobuf-net writes fields in tag order: skillid, then rel_combo, then cur_combo.
    /// </summary>
    [ProtoContract(Name="stComboSkill")]
    [Serializable]
    public class stComboSkill : IExtensible
    {
        private uint _skillid;
        private uint _rel_combo;
        private uint _cur_combo;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [ProtoMember(3, IsRequired=false, Name="cur_combo", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="skillid", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="rel_combo", DataFormat=DataFormat.TwosComplement)]
        public uint rel_combo
        {
            get
            {
                return this._rel_combo;
            }
            set
            {
                this._rel_combo = value;
            }
        }
    }

    /// <summary>
    /// One entry of stRetBattleAtk_SC.btinfo, bundling hp and power totals with the lists of skills
    /// and heroes and an optional combo skill.
    /// </summary>
    [ProtoContract(Name="stBattleUserInfo")]
    [Serializable]
    public class stBattleUserInfo : IExtensible
    {
        private ulong _charid;
        private string _name = string.Empty;
        private uint _camp;
        private uint _totalhp;
        private uint _maxtotalhp;
        private uint _power;
        private uint _maxpower;
        /// <summary>
        /// Both lists are readonly and pre-created. Code filling a message adds to them rather than
        /// assigning, because their properties have no setter.
        /// </summary>
        private readonly List<stBattleSkill> _btskill = new List<stBattleSkill>();
        private readonly List<stBattleHero> _bthero = new List<stBattleHero>();
        private stComboSkill _cskill;
        private uint _total_combo;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// charid is 64-bit at tag 1, so large values can take up to ten varint bytes, against five
        /// for the 32-bit fields.
        /// </summary>
        [DefaultValue(0f), ProtoMember(1, IsRequired=false, Name="charid", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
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

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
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
        /// totalhp and maxtotalhp are sent as given. Nothing in this class ties them to the heroes'
        /// hp values.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="totalhp", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint totalhp
        {
            get
            {
                return this._totalhp;
            }
            set
            {
                this._totalhp = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="maxtotalhp", DataFormat=DataFormat.TwosComplement)]
        public uint maxtotalhp
        {
            get
            {
                return this._maxtotalhp;
            }
            set
            {
                this._maxtotalhp = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [ProtoMember(7, IsRequired=false, Name="maxpower", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint maxpower
        {
            get
            {
                return this._maxpower;
            }
            set
            {
                this._maxpower = value;
            }
        }

        /// <summary>
        /// Each skill is written as key 0x42 (tag 8, length-delimited), then a length, then the
        /// nested stBattleSkill bytes. An empty list writes nothing.
        /// </summary>
        [ProtoMember(8, Name="btskill", DataFormat=DataFormat.Default)]
        public List<stBattleSkill> btskill
        {
            get
            {
                return this._btskill;
            }
        }

        /// <summary>
        /// Heroes use key 0x4A (tag 9, length-delimited), and the list order is kept through encode
        /// and decode.
        /// </summary>
        [ProtoMember(9, Name="bthero", DataFormat=DataFormat.Default)]
        public List<stBattleHero> bthero
        {
            get
            {
                return this._bthero;
            }
        }

        /// <summary>
        /// Optional combo skill, which is null when the frame lacks tag 10.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(10, IsRequired=false, Name="cskill", DataFormat=DataFormat.Default)]
        public stComboSkill cskill
        {
            get
            {
                return this._cskill;
            }
            set
            {
                this._cskill = value;
            }
        }

        [ProtoMember(11, IsRequired=false, Name="total_combo", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint total_combo
        {
            get
            {
                return this._total_combo;
            }
            set
            {
                this._total_combo = value;
            }
        }
    }

    /// <summary>
    /// Reply carrying the whole battle setup. The initializers for fbid and round match their
    /// DefaultValue attributes, so a frame that omits them decodes to 999999 and 1 rather than 0.
    /// </summary>
    [ProtoContract(Name="stRetBattleAtk_SC")]
    [Serializable]
    public class stRetBattleAtk_SC : IExtensible
    {
        private BATTLE_OP_ER _ret;
        private uint _send_type;
        private uint _battletype;
        private uint _battleid;
        /// <summary>
        /// Initialized to the same 999999 as the DefaultValue on fbid, so a new instance and a
        /// decoded frame without tag 11 agree.
        /// </summary>
        private uint _fbid = 999999;
        private uint _selfcamp;
        /// <summary>
        /// Starts at 1 to match the DefaultValue on round. Without this initializer, an omitted
        /// round would read as 0 instead.
        /// </summary>
        private uint _round = 1;
        private readonly List<stBattleUserInfo> _btinfo = new List<stBattleUserInfo>();
        private uint _base_type;
        private uint _battle_num;
        private uint _wave_sum;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Enum values travel as the varint of their numeric value, so the numbering of
        /// BATTLE_OP_ER must match the peer's.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement), DefaultValue(BATTLE_OP_ER.B_O_ER_SELF_SUC)]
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

        [ProtoMember(2, IsRequired=false, Name="send_type", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        /// <summary>
        /// battletype, battleid, selfcamp and round fill tags 3 to 6. Those left at their defaults
        /// take no space in the frame.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(4, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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
        /// fbid sits at tag 11 although it is declared between tags 4 and 5. A value of 999999
        /// equals the default and is not sent, while any other value, including 0, is written.
        /// </summary>
        [DefaultValue(999999L), ProtoMember(11, IsRequired=false, Name="fbid", DataFormat=DataFormat.TwosComplement)]
        public uint fbid
        {
            get
            {
                return this._fbid;
            }
            set
            {
                this._fbid = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="selfcamp", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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
        /// The same rule applies to round: 1 is omitted and 0 is written explicitly.
        /// </summary>
        [DefaultValue(1L), ProtoMember(6, IsRequired=false, Name="round", DataFormat=DataFormat.TwosComplement)]
        public uint round
        {
            get
            {
                return this._round;
            }
            set
            {
                this._round = value;
            }
        }

        /// <summary>
        /// Each stBattleUserInfo is nested whole, so one reply grows with the number of heroes and
        /// skills on every side.
        /// </summary>
        [ProtoMember(7, Name="btinfo", DataFormat=DataFormat.Default)]
        public List<stBattleUserInfo> btinfo
        {
            get
            {
                return this._btinfo;
            }
        }

        /// <summary>
        /// Tags 8 to 10 come after btinfo in numbering. Being non-required uints, they are dropped
        /// from the frame when zero.
        /// </summary>
        [DefaultValue(0L), ProtoMember(8, IsRequired=false, Name="base_type", DataFormat=DataFormat.TwosComplement)]
        public uint base_type
        {
            get
            {
                return this._base_type;
            }
            set
            {
                this._base_type = value;
            }
        }

        [DefaultValue(0L), ProtoMember(9, IsRequired=false, Name="battle_num", DataFormat=DataFormat.TwosComplement)]
        public uint battle_num
        {
            get
            {
                return this._battle_num;
            }
            set
            {
                this._battle_num = value;
            }
        }

        [DefaultValue(0L), ProtoMember(10, IsRequired=false, Name="wave_sum", DataFormat=DataFormat.TwosComplement)]
        public uint wave_sum
        {
            get
            {
                return this._wave_sum;
            }
            set
            {
                this._wave_sum = value;
            }
        }
    }

    /// <summary>
    /// Round update with round at tag 1, power at tag 2 and a list of stBattleSkill at tag 3. The
    /// list field is declared before power but has the later tag, which changes nothing on the
    /// wire.
    /// </summary>
    [ProtoContract(Name="stSyncBattleRound_SC")]
    [Serializable]
    public class stSyncBattleRound_SC : IExtensible
    {
        private uint _round;
        /// <summary>
        /// Readonly like the other lists, so incoming skills are appended to it during decode.
        /// </summary>
        private readonly List<stBattleSkill> _skills = new List<stBattleSkill>();
        private uint _power;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }


        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="round", DataFormat=DataFormat.TwosComplement)]
        public uint round
        {
            get
            {
                return this._round;
            }
            set
            {
                this._round = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(3, Name="skills", DataFormat=DataFormat.Default)]
        public List<stBattleSkill> skills
        {
            get
            {
                return this._skills;
            }
        }
    }

    /// <summary>
    /// Request naming a battle by type and id, plus the acting camp, slot, skill and target slot,
    /// all as optional uint fields at tags 1 to 6.
    /// </summary>
    [ProtoContract(Name="stReqBattleUseSkill_CS")]
    [Serializable]
    public class stReqBattleUseSkill_CS : IExtensible
    {
        private uint _battletype;
        private uint _battleid;
        private uint _camp;
        private uint _pos;
        private uint _skillid;
        private uint _target_pos;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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
        /// camp, pos and target_pos are sent exactly as set. Nothing here checks them against
        /// stBattleUserInfo.camp or stBattleHero.pos.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(4, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [ProtoMember(5, IsRequired=false, Name="skillid", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [ProtoMember(6, IsRequired=false, Name="target_pos", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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
    }

    /// <summary>
    /// Reply that reuses the request's field names with different tags: battletype is 8 and
    /// battleid is 1 here, against 1 and 2 in stReqBattleUseSkill_CS. The two cannot share decoding
    /// by tag number.
    /// </summary>
    [ProtoContract(Name="stRetBattleUseSkill_SC")]
    [Serializable]
    public class stRetBattleUseSkill_SC : IExtensible
    {
        private uint _battletype;
        private uint _battleid;
        private USE_SKILL_ER _ret;
        private uint _camp;
        private uint _pos;
        private uint _skillid;
        private uint _round_cd;
        private uint _cur_power;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(8, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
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
        /// A ret equal to USE_SKILL_ER_SUC is left off the wire, because it is the declared
        /// default.
        /// </summary>
        [DefaultValue(USE_SKILL_ER.USE_SKILL_ER_SUC), ProtoMember(2, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(3, IsRequired=false, Name="camp", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [ProtoMember(4, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="skillid", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(6, IsRequired=false, Name="round_cd", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

        [ProtoMember(7, IsRequired=false, Name="cur_power", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cur_power
        {
            get
            {
                return this._cur_power;
            }
            set
            {
                this._cur_power = value;
            }
        }
    }

    /// <summary>
    /// Request carrying only battletype and battleid at tags 1 and 2. When both are zero, their
    /// defaults, the encoded body is empty.
    /// </summary>
    [ProtoContract(Name="stReqBattleTurnAtkPKG_CS")]
    [Serializable]
    public class stReqBattleTurnAtkPKG_CS : IExtensible
    {
        private uint _battletype;
        private uint _battleid;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="battletype", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// battleid 1 encodes as 10 01: the key for tag 2 as a varint, then the value.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="battleid", DataFormat=DataFormat.TwosComplement)]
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
    }
}
