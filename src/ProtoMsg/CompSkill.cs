/*
 * Defines five protobuf-net message contracts. Each one holds a few optional fields that the
 * serializer reads and writes through the public properties, keyed by the number in ProtoMember.
 * stRefCompSkill_SC nests a stCompSkillMsg with a CompSkillOpType. stRetCompSkillOpEr_SC pairs the
 * same CompSkillOpType with a CompSkillOpError code. The other classes carry only uint or int
 * fields. The classes share no state and need no call order; only the field numbers matter on the
 * wire, so a property can be renamed but a number cannot change without breaking existing peers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// skill is written as a length-delimited nested message. DefaultValue(null) means a null skill
    /// writes nothing, and a message without field 1 leaves skill null, so a reader must null-check
    /// it before use.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRefCompSkill_SC")]
    public class stRefCompSkill_SC : IExtensible
    {
        private stCompSkillMsg _skill;
        private CompSkillOpType _optype;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"skill", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stCompSkillMsg skill
        {
            get { return _skill; }
            set { _skill = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"optype", DataFormat = DataFormat.TwosComplement)]
        public CompSkillOpType optype
        {
            get { return _optype; }
            set { _optype = value; }
        }

        /// <summary>
        /// protobuf-net calls this to store fields whose numbers the class does not declare, and
        /// writes them back on serialize, so unknown fields survive a decode-then-encode. With
        /// createIfMissing false and nothing stored yet, it returns null and allocates nothing.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqEquipCompSkill_CSC")]
    public class stReqEquipCompSkill_CSC : IExtensible
    {
        private uint _fmt;
        private uint _skillid;
        /// <summary>
        /// op is a signed int encoded as a plain varint. A negative value such as -1 is
        /// sign-extended to 64 bits and takes ten bytes, while a small non-negative value such as 3
        /// takes one.
        /// </summary>
        private int _op;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"fmt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint fmt
        {
            get { return _fmt; }
            set { _fmt = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"skillid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint skillid
        {
            get { return _skillid; }
            set { _skillid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"op", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int op
        {
            get { return _op; }
            set { _op = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetCompSkillOpEr_SC")]
    public class stRetCompSkillOpEr_SC : IExtensible
    {
        /// <summary>
        /// CompSkillOpError declares no member for 0, so a new instance reports an unnamed error
        /// value until err_code is assigned.
        /// </summary>
        private CompSkillOpError _err_code;
        private CompSkillOpType _optype;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"err_code", DataFormat = DataFormat.TwosComplement)]
        public CompSkillOpError err_code
        {
            get { return _err_code; }
            set { _err_code = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"optype", DataFormat = DataFormat.TwosComplement)]
        public CompSkillOpType optype
        {
            get { return _optype; }
            set { _optype = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRefCompSkillID_SC")]
    public class stRefCompSkillID_SC : IExtensible
    {
        private uint _bt_skillid;
        private uint _comp_cout;
        private IExtension extensionObject;

        /// <summary>
        /// A uint field carrying DefaultValue(0) is skipped when it is zero, and an absent field
        /// reads back as zero. A receiver therefore cannot tell an explicit 0 from a missing one.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"bt_skillid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bt_skillid
        {
            get { return _bt_skillid; }
            set { _bt_skillid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"comp_cout", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint comp_cout
        {
            get { return _comp_cout; }
            set { _comp_cout = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqUpCompSkill_CS")]
    public class stReqUpCompSkill_CS : IExtensible
    {
        private uint _skillid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"skillid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint skillid
        {
            get { return _skillid; }
            set { _skillid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
