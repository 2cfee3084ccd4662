using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Messages of the guild skills (GangSkillManager). Only the skill entry stGuildSkillInfo (Guild.cs) was in src/;
// GangSkillManager's users read stGuildSkillInfo_SC's fields, the other names follow it.
namespace ProtoMsg
{
    /// <summary>
    /// Asks for the guild skills the member has learned.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGuildSkillInfo_CS")]
    public class stReqGuildSkillInfo_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The member's guild skills: learning cooldown in seconds, current contribution, learned levels.
    /// Also the answer to a study request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildSkillInfo_SC")]
    public class stGuildSkillInfo_SC : IExtensible
    {
        private uint _cd_left = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"cd_left", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cd_left
        {
            get { return _cd_left; }
            set { _cd_left = value; }
        }
        private uint _cur_gx = default(uint);
        [ProtoMember(2, IsRequired = false, Name = @"cur_gx", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint cur_gx
        {
            get { return _cur_gx; }
            set { _cur_gx = value; }
        }
        private readonly List<stGuildSkillInfo> _skillinfo = new List<stGuildSkillInfo>();
        [ProtoMember(3, Name = @"skillinfo", DataFormat = DataFormat.Default)]
        public List<stGuildSkillInfo> skillinfo
        {
            get { return _skillinfo; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Learns the next level of a guild skill; the answer is stGuildSkillInfo_SC.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqStudyGuildSkill_CS")]
    public class stReqStudyGuildSkill_CS : IExtensible
    {
        private uint _prop_index = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"prop_index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint prop_index
        {
            get { return _prop_index; }
            set { _prop_index = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pays to clear the learning cooldown.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqClearGuildSkillCd_CS")]
    public class stReqClearGuildSkillCd_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// ret 0: the cooldown is cleared.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetClearGuildSkillCd_SC")]
    public class stRetClearGuildSkillCd_SC : IExtensible
    {
        private uint _ret = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
