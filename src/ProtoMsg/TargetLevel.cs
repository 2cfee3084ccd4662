/*
 * Declares protobuf-net message contracts: stRetGogalGuidanceInfo_SC carries a list of
 * stGogalEntry id/state pairs, stGetGogalGuidanceRwd_CS and stRefreshCurGogal_SC each carry one
 * id, and stReplaceFmtHeros_CS carries an fmt number with two independent lists of stFmtHeros and
 * stUserSkills rows. Each property is bound to a field number through ProtoMember, so the bytes on
 * the wire depend on those numbers and their formats, not on property names or declaration order.
 * Scalar fields equal to their DefaultValue are left out when written and come back as that
 * default when read. List properties are get-only and filled in place while decoding. Every class
 * keeps unknown fields in a lazily created extension object so they survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// Element type of stRetGogalGuidanceInfo_SC.entries. With id 300 and state 0, only field 1 is
    /// written: tag byte 0x08, then the varint 0xAC 0x02; state is skipped because 0 equals its
    /// DefaultValue.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGogalEntry")]
    public class stGogalEntry : IExtensible
    {
        /// <summary>
        /// Signed here, while the id in stGetGogalGuidanceRwd_CS and stRefreshCurGogal_SC is
        /// unsigned; both are plain varints, so ids from 0 to int.MaxValue give identical bytes
        /// either way, but a negative id is sign-extended and takes ten bytes.
        /// </summary>
        private int _id;
        private uint _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Explicit interface member, so it stays off the public surface; with createIfMissing
        /// false it returns whatever extension is already stored, possibly null, and with true it
        /// creates the buffer that holds unrecognised fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stReplaceFmtHeros_CS.fhs. A row with heroid and pos both 0 encodes to an
    /// empty body, but as a list element it is still written as tag 0x12 with length 0, so the
    /// element count survives the round trip.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stFmtHeros")]
    public class stFmtHeros : IExtensible
    {
        private uint _heroid;
        private uint _pos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"heroid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRetGogalGuidanceInfo_SC")]
    public class stRetGogalGuidanceInfo_SC : IExtensible
    {
        /// <summary>
        /// Readonly and created with the object, so entries is never null; decoding into a fresh
        /// instance fills it, and decoding into an existing one appends to what is already there.
        /// </summary>
        private readonly List<stGogalEntry> _entries = new List<stGogalEntry>();
        private IExtension extensionObject;

        /// <summary>
        /// No DefaultValue is possible for a list: an empty list writes nothing, and a message
        /// without field 1 decodes to an empty list rather than null.
        /// </summary>
        [ProtoMember(1, Name = @"entries", DataFormat = DataFormat.Default)]
        public List<stGogalEntry> entries
        {
            get { return _entries; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of stReplaceFmtHeros_CS.usk; row and skillid are independent varints under
    /// fields 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stUserSkills")]
    public class stUserSkills : IExtensible
    {
        private uint _row;
        private uint _skillid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"row", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint row
        {
            get { return _row; }
            set { _row = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"skillid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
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

    /// <summary>
    /// A zero id is not written at all, so the receiver reads 0 whether the sender set 0 or never
    /// set the field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stGetGogalGuidanceRwd_CS")]
    public class stGetGogalGuidanceRwd_CS : IExtensible
    {
        private uint _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stGetGogalGuidanceRwd_SC")]
    public class stGetGogalGuidanceRwd_SC : IExtensible
    {
        /// <summary>
        /// Signed varint; a value of -1 costs ten bytes after the tag byte 0x08, while small
        /// positive codes cost one.
        /// </summary>
        private int _ret;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stRefreshCurGogal_SC")]
    public class stRefreshCurGogal_SC : IExtensible
    {
        private uint _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// fmt and the two lists are encoded under fields 1, 2 and 3 independently, so fhs and usk need
    /// not have the same length and each keeps its own element order.
    /// </summary>
    [Serializable, ProtoContract(Name = @"stReplaceFmtHeros_CS")]
    public class stReplaceFmtHeros_CS : IExtensible
    {
        private int _fmt;
        private readonly List<stFmtHeros> _fhs = new List<stFmtHeros>();
        private readonly List<stUserSkills> _usk = new List<stUserSkills>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"fmt", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int fmt
        {
            get { return _fmt; }
            set { _fmt = value; }
        }

        [ProtoMember(2, Name = @"fhs", DataFormat = DataFormat.Default)]
        public List<stFmtHeros> fhs
        {
            get { return _fhs; }
        }

        [ProtoMember(3, Name = @"usk", DataFormat = DataFormat.Default)]
        public List<stUserSkills> usk
        {
            get { return _usk; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReplaceFmtHeros_SC")]
    public class stReplaceFmtHeros_SC : IExtensible
    {
        private int _ret;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"stReqGogalGuidanceInfo_CS")]
    public class stReqGogalGuidanceInfo_CS : IExtensible
    {
        /// <summary>
        /// Signed int, encoded like ret: any non-zero value is written and a negative one takes ten
        /// bytes.
        /// </summary>
        private int _red_flag;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = @"red_flag", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int red_flag
        {
            get { return _red_flag; }
            set { _red_flag = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
