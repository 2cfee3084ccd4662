/*
 * An empty protobuf-net message with no declared fields, so fields read from the wire are kept in
 * its extension object instead of dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace HotProtoMsg
{
    [Serializable, ProtoContract(Name = @"stHotItemBaseInfo")]
    public class stHotItemBaseInfo : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // The store is created lazily, only when createIfMissing is true; before that this can
            // return null.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
