/*
 * Defines protobuf-net message contracts for changing scenes, listing scene users, syncing
 * movement, a buy request and its reply, and a skill list. Each class is a mutable property bag:
 * callers set properties, and protobuf-net writes each member under its ProtoMember tag number and
 * reads it back into a fresh instance built by the public parameterless constructor. Only two
 * classes reference another: stRetSceneUserInfo_SC nests stSceneUserInfo and stRetCompSkillList_SC
 * nests stCompSkillMsg. Every instance keeps fields with undeclared tags in its own extension
 * object, so those fields survive being read and written again.
 */
namespace ProtoMsg
{
  /// <summary>
  /// The Name given to ProtoContract is the contract name protobuf-net uses for this message. Here
  /// map_id is tag 1 and change_type is tag 2, which is the reverse of stReqChangeScene_CS and
  /// stLoadSceneOver_CS. Members copied between these classes must keep the tags of the class they
  /// are copied into.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stNotifyChangeScene_SC")]
  public class stNotifyChangeScene_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this constructor before it applies decoded fields, so field initializers
    /// set the value of every member that the incoming bytes leave out.
    /// </summary>
    public stNotifyChangeScene_SC() {}
    
    private uint _map_id;
    /// <summary>
    /// TwosComplement on a uint gives a plain varint. With tag 1 the key byte is (1 &lt;&lt; 3) | 0
    /// = 0x08, so map_id = 300 is written as 08 AC 02. Values up to 127 take one byte after the
    /// key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint map_id
    {
      get { return _map_id; }
      set { _map_id = value; }
    }
    private uint _change_type;
    /// <summary>
    /// Tag 2 gives the key byte 0x10, so change_type = 1 is written as 10 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"change_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint change_type
    {
      get { return _change_type; }
      set { _change_type = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare. It stays null until protobuf-net asks
    /// for it with createIfMissing set to true, which happens when it reads such a field.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Passes the field by ref to Extensible.GetExtensionObject, which creates and stores the
    /// buffer only when createIfMissing is true. Otherwise it returns whatever the field already
    /// holds.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// These are the same member names as stNotifyChangeScene_SC with the two tags swapped. Bytes
  /// written by one class and read as the other would exchange the map_id and change_type values,
  /// because both are uint varints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqChangeScene_CS")]
  public class stReqChangeScene_CS : global::ProtoBuf.IExtensible
  {
    public stReqChangeScene_CS() {}
    
    private uint _change_type;
    /// <summary>
    /// Tag 1 gives the key byte 0x08. A change_type of 0 is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"change_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint change_type
    {
      get { return _change_type; }
      set { _change_type = value; }
    }
    private uint _map_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint map_id
    {
      get { return _map_id; }
      set { _map_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// ret is a plain uint with default 0, so a zero ret is never written. For example, a reply
  /// holding only map_id = 5 encodes as 10 05.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetChangeScene_SC")]
  public class stRetChangeScene_SC : global::ProtoBuf.IExtensible
  {
    public stRetChangeScene_SC() {}
    
    private uint _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private uint _map_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint map_id
    {
      get { return _map_id; }
      set { _map_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Uses the same tag layout as stReqChangeScene_CS (change_type on tag 1, map_id on tag 2). Bytes
  /// from either class decode to the same two values in the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stLoadSceneOver_CS")]
  public class stLoadSceneOver_CS : global::ProtoBuf.IExtensible
  {
    public stLoadSceneOver_CS() {}
    
    private uint _change_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"change_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint change_type
    {
      get { return _change_type; }
      set { _change_type = value; }
    }
    private uint _map_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint map_id
    {
      get { return _map_id; }
      set { _map_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// This class has a single member. When map_id is 0 the whole message encodes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqSceneUserInfo_CS")]
  public class stReqSceneUserInfo_CS : global::ProtoBuf.IExtensible
  {
    public stReqSceneUserInfo_CS() {}
    
    private uint _map_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint map_id
    {
      get { return _map_id; }
      set { _map_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetSceneUserError_SC")]
  public class stRetSceneUserError_SC : global::ProtoBuf.IExtensible
  {
    public stRetSceneUserError_SC() {}
    
    /// <summary>
    /// The initializer and the DefaultValueAttribute both name SU_E_TYPE_PARAM, and the two must
    /// stay equal. protobuf-net skips ret_code when it equals the attribute value, and the reader
    /// restores it from the initializer. If only one of them changed, an omitted ret_code would
    /// decode to a different value than the one sent.
    /// </summary>
    private ProtoMsg.SU_E_TYPE _ret_code = ProtoMsg.SU_E_TYPE.SU_E_TYPE_PARAM;
    /// <summary>
    /// An enum with TwosComplement is written as a varint of its underlying integer value under key
    /// 0x08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(ProtoMsg.SU_E_TYPE.SU_E_TYPE_PARAM)]
    public ProtoMsg.SU_E_TYPE ret_code
    {
      get { return _ret_code; }
      set { _ret_code = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One entry of the suinfo list in stRetSceneUserInfo_SC. Members are declared out of tag order:
  /// isdead, tag 16, sits between tags 7 and 8, and no member uses tag 24. Only the tag numbers
  /// decide the wire layout; declaration order does not.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stSceneUserInfo")]
  public class stSceneUserInfo : global::ProtoBuf.IExtensible
  {
    public stSceneUserInfo() {}
    
    /// <summary>
    /// A ulong varint takes 7 bits per byte, so a charid of 2^32 (33 bits) needs 5 bytes after the
    /// 0x08 key. The largest values need 10 bytes.
    /// </summary>
    private ulong _charid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
    public ulong charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    /// <summary>
    /// Initialized to "" to match DefaultValue(""), so an empty name is not written. A decoded
    /// message without tag 2 yields "" rather than null. A non-empty name is written as key 0x12, a
    /// length, then UTF-8 bytes.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private uint _baseid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"baseid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint baseid
    {
      get { return _baseid; }
      set { _baseid = value; }
    }
    private string _guild_logo = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guild_logo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string guild_logo
    {
      get { return _guild_logo; }
      set { _guild_logo = value; }
    }
    private uint _faceid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"faceid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint faceid
    {
      get { return _faceid; }
      set { _faceid = value; }
    }
    private uint _camp_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"camp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint camp_id
    {
      get { return _camp_id; }
      set { _camp_id = value; }
    }
    private uint _ustatus;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ustatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint ustatus
    {
      get { return _ustatus; }
      set { _ustatus = value; }    
    }
    private bool _isdead = default(bool);
    /// <summary>
    /// Keys for tags of 16 or more need two bytes, since (16 &lt;&lt; 3) | 0 = 128 encodes as 80
    /// 01. isdead = true is therefore written as 80 01 01, and false is written as nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"isdead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isdead
    {
      get { return _isdead; }
      set { _isdead = value; }
    }
    
    private uint _reborn_time_left;
    /// <summary>
    /// Tag 8 gives the key byte 0x40. A reborn_time_left of 0 is omitted, like every other zero
    /// uint here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"reborn_time_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint reborn_time_left
    {
      get { return _reborn_time_left; }
      set { _reborn_time_left = value; }
    }
    private float _posx;
    /// <summary>
    /// FixedSize on a float writes a 4-byte little-endian IEEE value. The key is (9 &lt;&lt; 3) | 5
    /// = 0x4D, so each nonzero coordinate costs 5 bytes. A coordinate of 0.0f is left out and reads
    /// back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"posx", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float posx
    {
      get { return _posx; }
      set { _posx = value; }
    }
    private float _posy;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"posy", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float posy
    {
      get { return _posy; }
      set { _posy = value; }
    }
    private float _posz;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"posz", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float posz
    {
      get { return _posz; }
      set { _posz = value; }
    }
    private uint _camp_battle_status;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"camp_battle_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint camp_battle_status
    {
      get { return _camp_battle_status; }
      set { _camp_battle_status = value; }
    }
    private uint _cb_reborn_time_left;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"cb_reborn_time_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint cb_reborn_time_left
    {
      get { return _cb_reborn_time_left; }
      set { _cb_reborn_time_left = value; }
    }
    private uint _level;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }
    private uint _online;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint online
    {
      get { return _online; }
      set { _online = value; }
    }
    private uint _map_entry_type;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"map_entry_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint map_entry_type
    {
      get { return _map_entry_type; }
      set { _map_entry_type = value; }
    }
    private bool _quick_fight;
    /// <summary>
    /// Unlike _isdead, _quick_fight has no explicit initializer. bool's default false matches the
    /// attribute, so both fields behave the same on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"quick_fight", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool quick_fight
    {
      get { return _quick_fight; }
      set { _quick_fight = value; }
    }
    /// <summary>
    /// The initializer and the attribute must both stay at Aura_None, for the same reason as
    /// ret_code in stRetSceneUserError_SC.
    /// </summary>
    private ProtoMsg.AuraFlagType _aura_type = ProtoMsg.AuraFlagType.Aura_None;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"aura_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(ProtoMsg.AuraFlagType.Aura_None)]
    public ProtoMsg.AuraFlagType aura_type
    {
      get { return _aura_type; }
      set { _aura_type = value; }
    }
    private ulong _guild_id;
    /// <summary>
    /// Tag 20 gives the two-byte key A0 01, followed by the ulong varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"guild_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
    public ulong guild_id
    {
      get { return _guild_id; }
      set { _guild_id = value; }
    }
    private uint _title_id;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"title_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint title_id
    {
      get { return _title_id; }
      set { _title_id = value; }
    }
    private uint _gb_winsteak;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"gb_winsteak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint gb_winsteak
    {
      get { return _gb_winsteak; }
      set { _gb_winsteak = value; }
    }
    private uint _viplv;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"viplv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint viplv
    {
      get { return _viplv; }
      set { _viplv = value; }
    }
    private string _guild_name = "";
    /// <summary>
    /// Tag 25 as a length-delimited field gives the key (25 &lt;&lt; 3) | 2 = 202, encoded as CA
    /// 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string guild_name
    {
      get { return _guild_name; }
      set { _guild_name = value; }
    }
    /// <summary>
    /// Each list entry has its own extension object, so unknown fields are kept separately for each
    /// user.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetSceneUserInfo_SC")]
  public class stRetSceneUserInfo_SC : global::ProtoBuf.IExtensible
  {
    public stRetSceneUserInfo_SC() {}
    
    private uint _rtype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint rtype
    {
      get { return _rtype; }
      set { _rtype = value; }
    }
    /// <summary>
    /// The list is created once and the property has no setter. Callers add entries to it instead
    /// of assigning a list, and protobuf-net adds decoded entries into this same instance. Each
    /// entry is written in list order as a length-delimited submessage under key 0x12, and an empty
    /// list writes nothing. Reading into an instance that already holds entries appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<stSceneUserInfo> _suinfo = new global::System.Collections.Generic.List<stSceneUserInfo>();
    /// <summary>
    /// This repeated member has no IsRequired and no DefaultValueAttribute; its empty state is
    /// simply a list with no entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"suinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<stSceneUserInfo> suinfo
    {
      get { return _suinfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetSceneUserBatchSub_SC")]
  public class stRetSceneUserBatchSub_SC : global::ProtoBuf.IExtensible
  {
    public stRetSceneUserBatchSub_SC() {}
    
    /// <summary>
    /// IsPacked is not set, so each id is written as its own 0x08 key plus varint. The ids 1, 2 and
    /// 3 encode as 08 01 08 02 08 03. Like suinfo, the list is only filled in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _charid = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(1, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> charid
    {
      get { return _charid; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// charid is followed by three FixedSize float coordinates under keys 0x15, 0x1D and 0x25, each
  /// followed by 4 bytes. A zero coordinate is omitted, so the reader sees 0 for that axis.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stSyncSceneUserMove_CSC")]
  public class stSyncSceneUserMove_CSC : global::ProtoBuf.IExtensible
  {
    public stSyncSceneUserMove_CSC() {}
    
    private ulong _charid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
    public ulong charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    private float _destx;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"destx", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float destx
    {
      get { return _destx; }
      set { _destx = value; }
    }
    private float _desty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"desty", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float desty
    {
      get { return _desty; }
      set { _desty = value; }
    }
    private float _destz;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"destz", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float destz
    {
      get { return _destz; }
      set { _destz = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// This class declares no members. It encodes to an empty byte sequence unless its extension
  /// object holds fields captured on an earlier read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqBuyPhyPower_CS")]
  public class stReqBuyPhyPower_CS : global::ProtoBuf.IExtensible
  {
    public stReqBuyPhyPower_CS() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetBuyPhyPower_SC")]
  public class stRetBuyPhyPower_SC : global::ProtoBuf.IExtensible
  {
    public stRetBuyPhyPower_SC() {}
    
    /// <summary>
    /// The initializer and the attribute both name B_PHYPOWER_SUC, so a ret at that value is
    /// omitted and restored by the reader. A reply with that ret and a count of 0 encodes to zero
    /// bytes.
    /// </summary>
    private ProtoMsg.BUY_PHYPOWER_ER _ret = ProtoMsg.BUY_PHYPOWER_ER.B_PHYPOWER_SUC;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(ProtoMsg.BUY_PHYPOWER_ER.B_PHYPOWER_SUC)]
    public ProtoMsg.BUY_PHYPOWER_ER ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private uint _count;
    /// <summary>
    /// Tag 2 gives the key 0x10, so count = 3 is written as 10 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint count
    {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// This class has no members and, like stReqBuyPhyPower_CS, encodes to nothing beyond captured
  /// extension data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqCompSkillList_CS")]
  public class stReqCompSkillList_CS : global::ProtoBuf.IExtensible
  {
    public stReqCompSkillList_CS() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One element of the skills list in stRetCompSkillList_SC. Each element is written as its own
  /// length-delimited submessage.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stCompSkillMsg")]
  public class stCompSkillMsg : global::ProtoBuf.IExtensible
  {
    public stCompSkillMsg() {}
    
    private uint _skillid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint skillid
    {
      get { return _skillid; }
      set { _skillid = value; }
    }
    private uint _qualv;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"qualv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint qualv
    {
      get { return _qualv; }
      set { _qualv = value; }
    }
    private bool _onfmt = default(bool);
    /// <summary>
    /// Tag 3 as a varint gives the key 0x18, so onfmt = true is written as 18 01, and false is
    /// omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"onfmt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool onfmt
    {
      get { return _onfmt; }
      set { _onfmt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetCompSkillList_SC")]
  public class stRetCompSkillList_SC : global::ProtoBuf.IExtensible
  {
    public stRetCompSkillList_SC() {}
    
    /// <summary>
    /// The list is created once and has no setter, as with suinfo. Entries are written in order
    /// under key 0x0A, and decoded entries are appended to this instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<stCompSkillMsg> _skills = new global::System.Collections.Generic.List<stCompSkillMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<stCompSkillMsg> skills
    {
      get { return _skills; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// This class has a single uint member. A skillid of 0 is not written, so the message then
  /// encodes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqActCompSkill_CS")]
  public class stReqActCompSkill_CS : global::ProtoBuf.IExtensible
  {
    public stReqActCompSkill_CS() {}
    
    private uint _skillid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint skillid
    {
      get { return _skillid; }
      set { _skillid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
