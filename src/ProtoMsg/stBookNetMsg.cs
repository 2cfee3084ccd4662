/*
 * Defines protobuf-net data contracts for book messages, each a plain class whose properties map
 * to numbered protobuf fields that the ProtoBuf serializer reads and writes through these
 * attributes. Scalar fields start at their type default and are left off the wire while they still
 * hold it. Nested bookInfo fields start null. Repeated fields are get-only lists that callers fill
 * before writing and that reading appends to. Classes come in name pairs ending _CS and _SC, such
 * as stReqSwapBook_CS with two book ids at tags 1 and 2 and stAckSwapBook_SC with two bookInfo
 * records at the same tags. Every class keeps an extension object so unknown fields survive a read
 * and rewrite.
 */
namespace ProtoMsg
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckInstalledBook_SC")]
  public class stAckInstalledBook_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds wire fields whose tag matches no ProtoMember here. It stays null until protobuf-net
    /// asks for it, and it lets bytes from a peer with extra fields be reserialized without
    /// dropping them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Readonly and created at construction, so the bookinfo getter never returns null. The
    /// serializer appends each tag-1 entry to this same list rather than assigning a new one, so
    /// decoding into a reused instance keeps the earlier entries as well.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ProtoMsg.bookInfo> _bookinfo = new global::System.Collections.Generic.List<ProtoMsg.bookInfo>();
    /// <summary>
    /// Tag 1 is the field's wire identity. The property name does not reach the binary form, so
    /// renaming is harmless, but changing the number breaks compatibility with the other end. Each
    /// list entry is written as its own length-delimited nested message, and an empty list writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name="bookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.bookInfo> bookinfo
    {
      get { return _bookinfo; }
    }
  
    #region IExtensible
      /// <summary>
      /// Explicit IExtensible member that the serializer calls. With createIfMissing false it can
      /// return null when no unknown fields were seen. With true, the helper creates the store
      /// lazily and writes it back into extensionObject through the ref parameter.
      /// </summary>
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Uses the same repeated bookinfo list at tag 1 as stAckInstalledBook_SC and adds a second list
  /// at tag 2. Bytes from this class read into stAckInstalledBook_SC therefore fill bookinfo and
  /// park the tag-2 entries in that class's extension store.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckStoreBook_SC")]
  public class stAckStoreBook_SC : global::ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    private readonly global::System.Collections.Generic.List<ProtoMsg.bookInfo> _bookinfo = new global::System.Collections.Generic.List<ProtoMsg.bookInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="bookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.bookInfo> bookinfo
    {
      get { return _bookinfo; }
    }

    /// <summary>
    /// Follows the same rules as _bookinfo: it is never null, and decoding appends entries in the
    /// order they appear on the wire, even when tag-2 entries are interleaved with tag-1 ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo> _leafs = new global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo>();
    [global::ProtoBuf.ProtoMember(2, Name="leafs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo> leafs
    {
      get { return _leafs; }
    }
  
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Carries a single optional uint at tag 1. With type left at 0 the message serializes to zero
  /// bytes, so the receiver cannot tell an explicit 0 from a field that was never sent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqBookList_CS")]
  public class stReqBookList_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts at default(uint), which is 0, matching the DefaultValue attribute below. protobuf-net
    /// skips writing values equal to the attribute, so if the attribute and this initializer ever
    /// differ, a value equal to the attribute is not sent and decodes as the initializer instead.
    /// </summary>
    private uint _type = default(uint);
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// TwosComplement on an unsigned field writes a plain varint. A value of 5 takes one byte after
    /// the key, and 300 takes two bytes, 0xAC 0x02, because each byte carries seven bits of the
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Counterpart by name of stReqSellBookLeaf_CS. Tags 1 to 3 have the same names and types in both
  /// classes, so those fields decode the same either way, and this class adds gold at tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckSellBookLeaf_SC")]
  public class stAckSellBookLeaf_SC : global::ProtoBuf.IExtensible
  {
    private uint _type = default(uint);
    private ulong _itemID = default(ulong);
    private uint _num = default(uint);
    private uint _gold = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// A ulong varint can take up to ten bytes for the largest ids. An itemID of 0 is omitted
    /// entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong itemID
    {
      get { return _itemID; }
      set { _itemID = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// A gold of 0 is not written, so a reader sees 0 both when the sender set it to 0 and when the
    /// sender never set it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Has the same three fields at the same tags as stAckSellBookLeaf_SC but no gold. If an
  /// stAckSellBookLeaf_SC payload is decoded into this class, tag 4 goes to the extension store
  /// rather than being discarded.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqSellBookLeaf_CS")]
  public class stReqSellBookLeaf_CS : global::ProtoBuf.IExtensible
  {
    private uint _type = default(uint);
    private ulong _itemID = default(ulong);
    private uint _num = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong itemID
    {
      get { return _itemID; }
      set { _itemID = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint num
    {
      get { return _num; }
      set { _num = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Holds one optional nested bookInfo at tag 1 instead of a list. If tag 1 appears twice on the
  /// wire, protobuf-net merges the second message into the same object rather than keeping two.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckEnhanceBook_SC")]
  public class stAckEnhanceBook_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts null, and DefaultValue(null) keeps it off the wire while it is null. Code reading a
    /// decoded message must check bookinfo for null before using it.
    /// </summary>
    private ProtoMsg.bookInfo _bookinfo = null;
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="bookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoMsg.bookInfo bookinfo
    {
      get { return _bookinfo; }
      set { _bookinfo = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Combines one book id at tag 1 with two repeated lists, ulong ids at tag 2 and mjLeafInfo
  /// entries at tag 3. Any of the three may be zero or empty, and the class checks nothing about
  /// list sizes or duplicates.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqEnhanceBook_CS")]
  public class stReqEnhanceBook_CS : global::ProtoBuf.IExtensible
  {
    private ulong _bookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong bookid
    {
      get { return _bookid; }
      set { _bookid = value; }
    }

    /// <summary>
    /// Repeated ulong without IsPacked, so each id is written as its own tag-2 key plus varint. A
    /// list of [5, 5] produces two separate entries, and duplicates are kept on both write and
    /// read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _mjids = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(2, Name="mjids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> mjids
    {
      get { return _mjids; }
    }

    /// <summary>
    /// Never null. Decoding appends tag-3 entries in wire order, and an empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo> _leafs = new global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo>();
    [global::ProtoBuf.ProtoMember(3, Name="leafs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo> leafs
    {
      get { return _leafs; }
    }
  
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Pairs a uint type at tag 1 with a nested bookInfo at tag 2. Either one may be left off the
  /// wire, which leaves 0 and null after decoding.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckUpdateSlotBook_SC")]
  public class stAckUpdateSlotBook_SC : global::ProtoBuf.IExtensible
  {
    private uint _type = default(uint);
    private ProtoMsg.bookInfo _bookinfo = null;
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="bookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoMsg.bookInfo bookinfo
    {
      get { return _bookinfo; }
      set { _bookinfo = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Carries only a book id at tag 1. A bookid of 0 is not serialized, so the body is empty and the
  /// receiver decodes 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqInstallBook_CS")]
  public class stReqInstallBook_CS : global::ProtoBuf.IExtensible
  {
    private ulong _bookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong bookid
    {
      get { return _bookid; }
      set { _bookid = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Has the same layout as stReqInstallBook_CS, one ulong bookid at tag 1, so the two produce
  /// identical bytes for the same id. Which message was meant has to be known from outside the
  /// payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqUninstallBook_CS")]
  public class stReqUninstallBook_CS : global::ProtoBuf.IExtensible
  {
    private ulong _bookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong bookid
    {
      get { return _bookid; }
      set { _bookid = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Two independent nested bookInfo fields at tags 1 and 2, each of which may be null on its own.
  /// Their tags line up with srcbookid and dstbookid in stReqSwapBook_CS.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckSwapBook_SC")]
  public class stAckSwapBook_SC : global::ProtoBuf.IExtensible
  {
    private ProtoMsg.bookInfo _srcbookinfo = null;
    private ProtoMsg.bookInfo _dstbookinfo = null;
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="srcbookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoMsg.bookInfo srcbookinfo
    {
      get { return _srcbookinfo; }
      set { _srcbookinfo = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="dstbookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoMsg.bookInfo dstbookinfo
    {
      get { return _dstbookinfo; }
      set { _dstbookinfo = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Two ulong ids at tags 1 and 2, each omitted when 0. Nothing here stops srcbookid and dstbookid
  /// from being equal.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqSwapBook_CS")]
  public class stReqSwapBook_CS : global::ProtoBuf.IExtensible
  {
    private ulong _srcbookid = default(ulong);
    private ulong _dstbookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="srcbookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong srcbookid
    {
      get { return _srcbookid; }
      set { _srcbookid = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="dstbookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong dstbookid
    {
      get { return _dstbookid; }
      set { _dstbookid = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// The bool ret at tag 1 is written as a varint 0 or 1 and omitted when false, so a decoded false
  /// may mean the field was never sent. The bookinfo field at tag 2 may also be null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckReplaceAttr_SC")]
  public class stAckReplaceAttr_SC : global::ProtoBuf.IExtensible
  {
    private bool _ret = default(bool);
    private ProtoMsg.bookInfo _bookinfo = null;
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="bookinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ProtoMsg.bookInfo bookinfo
    {
      get { return _bookinfo; }
      set { _bookinfo = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Four scalars at tags 1 to 4 give an attribute type and a book id for each of the two roles,
  /// slave and master. Two repeated lists follow at tags 5 and 6.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqReplaceAttr_CS")]
  public class stReqReplaceAttr_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each of these four starts at 0 and is dropped from the wire while it stays 0, so an
    /// attribute type or book id of 0 cannot be told apart from one left unset.
    /// </summary>
    private uint _slave_attr_type = default(uint);
    private ulong _slave_bookid = default(ulong);
    private uint _master_attr_type = default(uint);
    private ulong _master_bookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="slave_attr_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slave_attr_type
    {
      get { return _slave_attr_type; }
      set { _slave_attr_type = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="slave_bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong slave_bookid
    {
      get { return _slave_bookid; }
      set { _slave_bookid = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="master_attr_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint master_attr_type
    {
      get { return _master_attr_type; }
      set { _master_attr_type = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="master_bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong master_bookid
    {
      get { return _master_bookid; }
      set { _master_bookid = value; }
    }

    /// <summary>
    /// Unpacked repeated ulong, like mjids: each id becomes its own tag-5 varint, and an empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _material_bookid = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(5, Name="material_bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> material_bookid
    {
      get { return _material_bookid; }
    }

    /// <summary>
    /// Readonly, so the getter is never null. Callers add entries, and decoding appends tag-6
    /// messages in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo> _material_leafs = new global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo>();
    [global::ProtoBuf.ProtoMember(6, Name="material_leafs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.mjLeafInfo> material_leafs
    {
      get { return _material_leafs; }
    }
  
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Carries one ulong bookid at tag 1 and has the same byte layout as stReqHideNewBook_CS and the
  /// install and uninstall requests.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckHideNewBook_SC")]
  public class stAckHideNewBook_SC : global::ProtoBuf.IExtensible
  {
    private ulong _bookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong bookid
    {
      get { return _bookid; }
      set { _bookid = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }  
  
    /// <summary>
    /// A bookid of 0 produces an empty body, so a receiver cannot distinguish it from a request
    /// with no id at all.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqHideNewBook_CS")]
  public class stReqHideNewBook_CS : global::ProtoBuf.IExtensible
  {
    private ulong _bookid = default(ulong);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="bookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong bookid
    {
      get { return _bookid; }
      set { _bookid = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }
}
