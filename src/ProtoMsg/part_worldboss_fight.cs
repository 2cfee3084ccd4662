/*
 * Defines protobuf-net message contracts for using a skill and its result, a robot-info sync
 * carrying a list of stWBRobotInfo entries, and a state sync. Each class is a property bag whose
 * ProtoMember tags fix the wire layout. protobuf-net builds instances through the parameterless
 * constructors and keeps undeclared fields in each instance's extension object, so they survive a
 * read followed by a write.
 */
namespace ProtoMsg
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqWBUseSkill_CS")]
  public class stReqWBUseSkill_CS : global::ProtoBuf.IExtensible
  {
    public stReqWBUseSkill_CS() {}
    
    private uint _skill_id;
    /// <summary>
    /// Tag 1 gives the key 0x08. A skill_id of 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetWBUseSkill_SC")]
  public class stRetWBUseSkill_SC : global::ProtoBuf.IExtensible
  {
    public stRetWBUseSkill_SC() {}
    
    private uint _err_code;
    /// <summary>
    /// Every member here is a uint with default 0, and zeros are omitted, so a result with all four
    /// fields at 0 encodes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"err_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint err_code
    {
      get { return _err_code; }
      set { _err_code = value; }
    }
    private uint _skill_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    private uint _skill_dmg;
    /// <summary>
    /// Tag 3 gives the key 0x18, so skill_dmg = 1000 is written as 18 E8 07: 1000 &amp; 127 = 104
    /// becomes E8 once the continuation bit is set, and 1000 &gt;&gt; 7 = 7 becomes 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skill_dmg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint skill_dmg
    {
      get { return _skill_dmg; }
      set { _skill_dmg = value; }
    }
    private uint _left_sec;
    /// <summary>
    /// Tag 4 gives the key 0x20. A left_sec of 0 is indistinguishable from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"left_sec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint left_sec
    {
      get { return _left_sec; }
      set { _left_sec = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stSyncWBRobotInfo_SC")]
  public class stSyncWBRobotInfo_SC : global::ProtoBuf.IExtensible
  {
    public stSyncWBRobotInfo_SC() {}
    
    private uint _boss_skill_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"boss_skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint boss_skill_id
    {
      get { return _boss_skill_id; }
      set { _boss_skill_id = value; }
    }
    private uint _boss_dmg;
    /// <summary>
    /// Tag 2 gives the key 0x10. A boss_dmg of 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"boss_dmg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint boss_dmg
    {
      get { return _boss_dmg; }
      set { _boss_dmg = value; }
    }
    /// <summary>
    /// The list is created once and has no setter. Each entry is written in order as a
    /// length-delimited submessage under key 0x1A, and decoding appends to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<stWBRobotInfo> _rbinfo = new global::System.Collections.Generic.List<stWBRobotInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rbinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<stWBRobotInfo> rbinfo
    {
      get { return _rbinfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stSyncWorldBossState_SC")]
  public class stSyncWorldBossState_SC : global::ProtoBuf.IExtensible
  {
    public stSyncWorldBossState_SC() {}
    
    /// <summary>
    /// The initializer and the attribute both name WB_STATE_UNSTART and must stay equal. That value
    /// is omitted on write and restored from the initializer on read, so a message at this state
    /// encodes to zero bytes.
    /// </summary>
    private ProtoMsg.WB_STATE _wb_state = ProtoMsg.WB_STATE.WB_STATE_UNSTART;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wb_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(ProtoMsg.WB_STATE.WB_STATE_UNSTART)]
    public ProtoMsg.WB_STATE wb_state
    {
      get { return _wb_state; }
      set { _wb_state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
