using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Escort team messages of the guild convoy (GangConvoyManager). Only the entries stGuildTeam and stGuildSelfTeam
// (Guild.cs) were in src/; the lists and requests around them are named after them.
namespace ProtoMsg
{
    /// <summary>
    /// Asks for the escort teams of the guild that the player could join.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqGuildTeamList_CS")]
    public class stReqGuildTeamList_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The guild's escort teams.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stRetGuildTeamList_SC")]
    public class stRetGuildTeamList_SC : IExtensible
    {
        private readonly List<stGuildTeam> _team_list = new List<stGuildTeam>();
        [ProtoMember(1, Name = @"team_list", DataFormat = DataFormat.Default)]
        public List<stGuildTeam> team_list
        {
            get { return _team_list; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The members of the player's own escort team, leader first; empty when in no team. Sent on every change.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGuildSelfTeamList_SC")]
    public class stGuildSelfTeamList_SC : IExtensible
    {
        private readonly List<stGuildSelfTeam> _self_team = new List<stGuildSelfTeam>();
        [ProtoMember(1, Name = @"self_team", DataFormat = DataFormat.Default)]
        public List<stGuildSelfTeam> self_team
        {
            get { return _self_team; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Creates an escort team led by the player.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqCreateGuildTeam_CS")]
    public class stReqCreateGuildTeam_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Joins an escort team.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqEnterGuildTeam_CS")]
    public class stReqEnterGuildTeam_CS : IExtensible
    {
        private uint _team_id = default(uint);
        [ProtoMember(1, IsRequired = false, Name = @"team_id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Leaves the player's escort team.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqQuitGuildTeam_CS")]
    public class stReqQuitGuildTeam_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Dismisses the escort team the player leads.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqDismissGuildTeam_CS")]
    public class stReqDismissGuildTeam_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
