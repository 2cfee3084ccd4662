/*
 * Declares protobuf-net message contracts for the DY battle: parameterless or bossid-only
 * requests, replies with a res code, and messages that report scene and boss state. stDYBossInfo
 * is the shared building block. stAckDYSceneInfo_SC holds a repeated list of it, and
 * stAckDYBossInfo_SC holds one optional instance. Four classes declare no fields at all
 * (stAckDYBattleEnd_SC, stReqChannlgeDYElite_CS, stReqEnterDY_CS, stReqQuitRobDYBoss_CS). Their
 * encoding is empty unless extension fields were stored, so only the chosen type tells them apart.
 * No shared state or call order exists between the classes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    [Serializable, ProtoContract(Name = @"stAckDYSceneInfo_SC")]
    public class stAckDYSceneInfo_SC : IExtensible
    {
        private enumDongYingBattleState _state;
        private uint _left_prepare_time;
        private enumDongYingBossState _elite_monster;
        /// <summary>
        /// The list is readonly and exposed with a getter only, so protobuf-net fills it by adding
        /// items through the getter. Deserializing into an existing instance appends to its current
        /// entries rather than replacing them. Each element is written as its own field-4 record,
        /// and an empty list writes nothing.
        /// </summary>
        private readonly List<stDYBossInfo> _boss_info = new List<stDYBossInfo>();
        private uint _left_end_time;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public enumDongYingBattleState state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// left_prepare_time and left_end_time (field 5) are skipped on the wire when zero, so a
        /// zero and an absent value look the same to the receiver.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"left_prepare_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_prepare_time
        {
            get { return _left_prepare_time; }
            set { _left_prepare_time = value; }
        }

        /// <summary>
        /// Field 3 uses the same enumDongYingBossState type that stDYBossInfo uses per boss and
        /// that stAckDYEliteInfo_SC sends alone as field 1.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"elite_monster", DataFormat = DataFormat.TwosComplement)]
        public enumDongYingBossState elite_monster
        {
            get { return _elite_monster; }
            set { _elite_monster = value; }
        }

        [ProtoMember(4, Name = @"boss_info", DataFormat = DataFormat.Default)]
        public List<stDYBossInfo> boss_info
        {
            get { return _boss_info; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"left_end_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_end_time
        {
            get { return _left_end_time; }
            set { _left_end_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stDYBossInfo")]
    public class stDYBossInfo : IExtensible
    {
        private enumDongYingBossState _boss_state;
        /// <summary>
        /// The backing field starts non-null, so reading name on a new or freshly decoded instance
        /// without field 2 does not yield null.
        /// </summary>
        private string _name = "";
        private uint _bossid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"boss_state", DataFormat = DataFormat.TwosComplement)]
        public enumDongYingBossState boss_state
        {
            get { return _boss_state; }
            set { _boss_state = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"bossid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bossid
        {
            get { return _bossid; }
            set { _bossid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckChannlgeDYElite_SC")]
    public class stAckChannlgeDYElite_SC : IExtensible
    {
        /// <summary>
        /// res here is uint, while stAckRobDYBoss_SC declares res as int. For non-negative values
        /// the varint bytes are identical, so only negative codes differ between the two.
        /// </summary>
        private uint _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckDYBattleEnd_SC")]
    public class stAckDYBattleEnd_SC : IExtensible
    {
        /// <summary>
        /// With no declared members, an instance serializes to zero bytes apart from any stored
        /// extension fields.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckDYBossInfo_SC")]
    public class stAckDYBossInfo_SC : IExtensible
    {
        private int _type;
        private stDYBossInfo _boss_info;
        private IExtension extensionObject;

        /// <summary>
        /// type is a signed int sent as a plain varint, so a negative value costs ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// boss_info is a single optional nested message. When null it is not written, and a
        /// decoded reply without field 2 leaves it null.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"boss_info", DataFormat = DataFormat.Default), DefaultValue(null)]
        public stDYBossInfo boss_info
        {
            get { return _boss_info; }
            set { _boss_info = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckDYEliteInfo_SC")]
    public class stAckDYEliteInfo_SC : IExtensible
    {
        private enumDongYingBossState _elite_monster;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"elite_monster", DataFormat = DataFormat.TwosComplement)]
        public enumDongYingBossState elite_monster
        {
            get { return _elite_monster; }
            set { _elite_monster = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckEntryDY_SC")]
    public class stAckEntryDY_SC : IExtensible
    {
        private uint _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckQuitRobDYBoss_SC")]
    public class stAckQuitRobDYBoss_SC : IExtensible
    {
        private uint _res;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint res
        {
            get { return _res; }
            set { _res = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stAckRobDYBoss_SC")]
    public class stAckRobDYBoss_SC : IExtensible
    {
        private int _res;
        /// <summary>
        /// left_time is skipped when zero, which makes a reply with res 0 and left_time 0 encode to
        /// an empty message.
        /// </summary>
        private uint _left_time;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"left_time", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqChannlgeDYElite_CS")]
    public class stReqChannlgeDYElite_CS : IExtensible
    {
        /// <summary>
        /// Carries no fields; the request is identified only by its message type.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqDYBossInfo_CS")]
    public class stReqDYBossInfo_CS : IExtensible
    {
        /// <summary>
        /// stReqDYBossInfo_CS and stReqRobDYBoss_CS share an identical layout, a single uint bossid
        /// as field 1. The same bytes decode as either type, and a bossid of 0 produces an empty
        /// message for both.
        /// </summary>
        private uint _bossid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bossid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bossid
        {
            get { return _bossid; }
            set { _bossid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqEnterDY_CS")]
    public class stReqEnterDY_CS : IExtensible
    {
        /// <summary>
        /// Like stReqChannlgeDYElite_CS, this class declares no fields and encodes to nothing
        /// beyond extension data.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqQuitRobDYBoss_CS")]
    public class stReqQuitRobDYBoss_CS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqRobDYBoss_CS")]
    public class stReqRobDYBoss_CS : IExtensible
    {
        /// <summary>
        /// Zero is skipped, so a receiver sees bossid 0 whether it was set to 0 or never set.
        /// </summary>
        private uint _bossid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"bossid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint bossid
        {
            get { return _bossid; }
            set { _bossid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
