/*
 * Declares protobuf-net contracts for team data. TeamMember holds one user's numeric and string
 * fields and is reused as the element of stTeamInfo.member_list and stTeamApply.member and as the
 * single leader of stTeam, which stTeamList in turn repeats. stTeamInvite and stTeamApplyNotify
 * both carry a time_end value, and stReqTMCountLeft_CS, which has no fields, pairs by name with
 * stRetTMCountLeft_SC holding left_count. Nested messages are written length-delimited under their
 * field numbers, so a stTeamList with two teams holds two field-1 records, each wrapping its own
 * field-1 leader record. Every class keeps unknown fields in its extension object so they survive
 * a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    [Serializable, ProtoContract(Name = @"stTeamInfo")]
    public class stTeamInfo : IExtensible
    {
        /// <summary>
        /// Readonly and never null; decoding appends one TeamMember per field-1 record, in wire
        /// order.
        /// </summary>
        private readonly List<TeamMember> _member_list = new List<TeamMember>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"member_list", DataFormat = DataFormat.Default)]
        public List<TeamMember> member_list
        {
            get { return _member_list; }
        }

        /// <summary>
        /// Returns the stored extension, creating the buffer for unrecognised fields only when
        /// createIfMissing is true; otherwise the result can be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Shared row type: because the same class appears in stTeamInfo, stTeamApply and stTeam, any
    /// field added or renumbered here changes all three payloads at once.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TeamMember")]
    public class TeamMember : IExtensible
    {
        /// <summary>
        /// Unsigned 64-bit varint: small ids take one or two bytes, while values at or above 2^63
        /// take the full ten.
        /// </summary>
        private ulong _userid;
        /// <summary>
        /// Initialised to "" and marked DefaultValue(""), so an empty name is not written and
        /// decodes back as "" rather than null.
        /// </summary>
        private string _username = "";
        private string _guildname = "";
        private uint _camp;
        private uint _level;
        private uint _sex;
        private uint _ft;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"userid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        /// <summary>
        /// Strings are written as UTF-8 with a length prefix: "abc" becomes tag 0x12, length 0x03,
        /// then the three bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"username", DataFormat = DataFormat.Default), DefaultValue("")]
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"guildname", DataFormat = DataFormat.Default), DefaultValue("")]
        public string guildname
        {
            get { return _guildname; }
            set { _guildname = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"camp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint camp
        {
            get { return _camp; }
            set { _camp = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        /// <summary>
        /// Field 7 still fits in a one-byte tag (0x38), as every field number up to 15 does.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"ft", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    [Serializable, ProtoContract(Name = @"stTeam")]
    public class stTeam : IExtensible
    {
        /// <summary>
        /// Null by default and marked DefaultValue(null), so a team with no leader writes no field
        /// 1 and decodes with leader still null; code reading leader.username must handle that
        /// case.
        /// </summary>
        private TeamMember _leader;
        /// <summary>
        /// Signed int at field 2; zero is omitted and a negative value is written as ten bytes.
        /// </summary>
        private int _apply_flag;
        private ulong _teamid;
        private uint _team_type;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"leader", DataFormat = DataFormat.Default), DefaultValue(null)]
        public TeamMember leader
        {
            get { return _leader; }
            set { _leader = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"apply_flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int apply_flag
        {
            get { return _apply_flag; }
            set { _apply_flag = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"teamid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"team_type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint team_type
        {
            get { return _team_type; }
            set { _team_type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stTeamApplyNotify")]
    public class stTeamApplyNotify : IExtensible
    {
        /// <summary>
        /// Unsigned value at field 1, the same number and format as time_end in stTeamInvite, so
        /// the two messages encode that value identically.
        /// </summary>
        private uint _time_end;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"time_end", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_end
        {
            get { return _time_end; }
            set { _time_end = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stTeamInvite")]
    public class stTeamInvite : IExtensible
    {
        private uint _time_end;
        /// <summary>
        /// Unsigned 64-bit id at field 2, the same type as TeamMember.userid but stored at a
        /// different field number.
        /// </summary>
        private ulong _id;
        private string _username = "";
        private uint _level;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"time_end", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint time_end
        {
            get { return _time_end; }
            set { _time_end = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"username", DataFormat = DataFormat.Default), DefaultValue("")]
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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
    /// Has no fields: an instance always serialises to zero bytes, apart from any unknown fields
    /// kept in its extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReqTMCountLeft_CS")]
    public class stReqTMCountLeft_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetTMCountLeft_SC")]
    public class stRetTMCountLeft_SC : IExtensible
    {
        /// <summary>
        /// A zero count is omitted, so an empty reply body decodes to left_count 0.
        /// </summary>
        private uint _left_count;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"left_count", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_count
        {
            get { return _left_count; }
            set { _left_count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stTeamApply")]
    public class stTeamApply : IExtensible
    {
        /// <summary>
        /// Readonly list of TeamMember records; a request carrying no members decodes to an empty
        /// list, never null.
        /// </summary>
        private readonly List<TeamMember> _member = new List<TeamMember>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"member", DataFormat = DataFormat.Default)]
        public List<TeamMember> member
        {
            get { return _member; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stTeamList")]
    public class stTeamList : IExtensible
    {
        /// <summary>
        /// Each stTeam element is written as its own length-delimited field-1 record; a decoded
        /// list keeps the sender's order.
        /// </summary>
        private readonly List<stTeam> _team_list = new List<stTeam>();
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"team_list", DataFormat = DataFormat.Default)]
        public List<stTeam> team_list
        {
            get { return _team_list; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
