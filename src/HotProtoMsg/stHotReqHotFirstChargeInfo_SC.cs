/*
 * Protobuf-net message carrying an unsigned state (field 1) and a list of item entries (field 2).
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace HotProtoMsg
{
    [Serializable, ProtoContract(Name = @"stHotReqHotFirstChargeInfo_SC")]
    public class stHotReqHotFirstChargeInfo_SC : IExtensible
    {
        public stHotReqHotFirstChargeInfo_SC() {}
        
        private uint _state;
        /// <summary>
        /// With a default of zero, protobuf-net may leave state out when it is 0, and readers get 0
        /// either way.
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Get-only and never null, so deserialization appends entries to this list.
        /// </summary>
        private readonly List<stHotItemBaseInfo> _items = new List<stHotItemBaseInfo>();
        [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
        public List<stHotItemBaseInfo> items
        {
            get { return _items; }
        }
        
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds unknown fields; the store is created only when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
