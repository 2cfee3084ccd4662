/*
 * Defines protobuf-net contracts for CBR messages, plus stItemInfo, which pairs an itemid with a
 * num. Most classes form name pairs ending _CS and _SC. Several have no fields and serialize to
 * zero bytes, so only the message type itself carries meaning. Scalar fields are optional and
 * omitted at their default, except stReqCBRAutoEnter_CS.auto_enter, which is marked required and
 * always written. Each class keeps an extension object that preserves unknown fields across a read
 * and rewrite.
 */
namespace ProtoMsg
{
  /// <summary>
  /// Two uint varints at tags 1 and 2. An stItemInfo with num 0 writes only itemid, and one with
  /// both fields at 0 writes nothing.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stItemInfo")]
  public class stItemInfo : global::ProtoBuf.IExtensible
  {
    private uint _itemid = default(uint);
    private uint _num = default(uint);
    /// <summary>
    /// Lazily filled by the IExtensible member below. It holds tags other than 1 and 2 met while
    /// decoding, so they are written back out on reserialization.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemid
    {
      get { return _itemid; }
      set { _itemid = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
  /// Four independent optional uints at tags 1 to 4. Any field left at 0 is dropped from the wire
  /// and decodes as 0, so 0 and "not sent" look the same to the receiver.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckRegCBRUIInfo_SC")]
  public class stAckRegCBRUIInfo_SC : global::ProtoBuf.IExtensible
  {
    private uint _status = default(uint);
    private uint _reg_status = default(uint);
    private uint _auto_enter = default(uint);
    private uint _left_time = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint status
    {
      get { return _status; }
      set { _status = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="reg_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint reg_status
    {
      get { return _reg_status; }
      set { _reg_status = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="auto_enter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint auto_enter
    {
      get { return _auto_enter; }
      set { _auto_enter = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// No fields, so an instance serializes to an empty body unless extension data was captured
  /// during an earlier read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqRegCBRUIInfo_CS")]
  public class stReqRegCBRUIInfo_CS : global::ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Holds res and left_time at tags 1 and 2, both uint varints. left_time sits at tag 4 in
  /// stAckRegCBRUIInfo_SC, so the same name maps to different tags in the two classes and their
  /// bytes are not interchangeable.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckRegCBRacing_SC")]
  public class stAckRegCBRacing_SC : global::ProtoBuf.IExtensible
  {
    private uint _res = default(uint);
    private uint _left_time = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint res
    {
      get { return _res; }
      set { _res = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// The bool auto_enter at tag 1 has DefaultValue(false), so false is never written and true costs
  /// two bytes, the key and a varint 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqRegCBRacing_CS")]
  public class stReqRegCBRacing_CS : global::ProtoBuf.IExtensible
  {
    private bool _auto_enter = default(bool);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="auto_enter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool auto_enter
    {
      get { return _auto_enter; }
      set { _auto_enter = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  
  }

  /// <summary>
  /// Carries a single uint res at tag 1, omitted when 0, with the same layout as
  /// stAckEnterCBRacing_SC and stAckQuitCBR_SC.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckCBRAutoEnter_SC")]
  public class stAckCBRAutoEnter_SC : global::ProtoBuf.IExtensible
  {
    private uint _res = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint res
    {
      get { return _res; }
      set { _res = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqCBRAutoEnter_CS")]
  public class stReqCBRAutoEnter_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has no initializer, so it starts false by the language default; nothing here records whether
    /// a value was actually decoded.
    /// </summary>
    private bool _auto_enter;
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// IsRequired true with no DefaultValue makes protobuf-net write tag 1 even when the value is
    /// false, encoded as the key plus a varint 0. This contrasts with stReqRegCBRacing_CS, where a
    /// false auto_enter is left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="auto_enter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool auto_enter
    {
      get { return _auto_enter; }
      set { _auto_enter = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// No fields. The message's presence is its only content, and its body is empty unless unknown
  /// fields were kept from a read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckCBROnTimeEnter_SC")]
  public class stAckCBROnTimeEnter_SC : global::ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Holds one uint res at tag 1. A res of 0 is not written, so the body is empty in that case.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckEnterCBRacing_SC")]
  public class stAckEnterCBRacing_SC : global::ProtoBuf.IExtensible
  {
    private uint _res = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint res
    {
      get { return _res; }
      set { _res = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Empty request with no fields; like the other field-less classes, it serializes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqEnterCBR_CS")]
  public class stReqEnterCBR_CS : global::ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// No fields. Receivers learn nothing from it beyond its message type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stNtyCBRBegin_SC")]
  public class stNtyCBRBegin_SC : global::ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Holds one uint res at tag 1, omitted when 0, and is byte-identical to the other single-res
  /// classes here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stAckQuitCBR_SC")]
  public class stAckQuitCBR_SC : global::ProtoBuf.IExtensible
  {
    private uint _res = default(uint);
    private ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint res
    {
      get { return _res; }
      set { _res = value; }
    }
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Field-less like stReqEnterCBR_CS, so the two produce the same empty body, and which one was
  /// sent has to be known from outside the payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="stReqQuitCBR_CS")]
  public class stReqQuitCBR_CS : global::ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    #region IExtensible
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
}
