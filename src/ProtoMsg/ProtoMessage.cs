/*
 * Defines protobuf-net message contracts that turn into protobuf wire bytes and back. Each class
 * is a plain property bag, and the serializer finds each field by its ProtoMember tag number, not
 * by property name or declaration order. Optional scalar fields declare a default of zero or
 * false, so such values are left off the wire and read back as that default when absent. Repeated
 * fields are get-only lists that the serializer fills in place. Every class also implements
 * IExtensible with a lazily created extension store, so fields whose tags are not declared here
 * survive a read and a later write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ProtoMsg
{
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckMassiveShopRes_SC")]
  public partial class stAckMassiveShopRes_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor and then applies the
    /// fields found on the wire. An empty byte stream therefore decodes to all coin fields being 0.
    /// </summary>
    public stAckMassiveShopRes_SC() {}
    
    /// <summary>
    /// Tags 1 to 6 identify the coin fields on the wire. Renumbering one, or giving a used number
    /// to another field, makes peers on different builds read values into the wrong properties.
    /// </summary>
    private uint _camp_coins;
    /// <summary>
    /// TwosComplement writes the uint as a plain varint. A value of 0 equals the declared default
    /// and is not written, 300 takes two bytes after the tag, and the largest uint takes five.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"camp_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint camp_coins
    {
      get { return _camp_coins; }
      set { _camp_coins = value; }
    }
    private uint _guild_coins;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guild_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint guild_coins
    {
      get { return _guild_coins; }
      set { _guild_coins = value; }
    }
    /// <summary>
    /// match_coins is the only 64-bit field in this message, so it can hold values above 4294967295
    /// that the uint coin fields cannot. An unchecked cast to uint would drop its high 32 bits.
    /// </summary>
    private ulong _match_coins;
    /// <summary>
    /// A ulong varint can take up to ten bytes. A peer that declares tag 3 as a 32-bit type cannot
    /// hold values above the uint range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"match_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
    public ulong match_coins
    {
      get { return _match_coins; }
      set { _match_coins = value; }
    }
    private uint _jjc_coins;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"jjc_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint jjc_coins
    {
      get { return _jjc_coins; }
      set { _jjc_coins = value; }
    }
    private uint _xiulian_coins;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"xiulian_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint xiulian_coins
    {
      get { return _xiulian_coins; }
      set { _xiulian_coins = value; }
    }
    private uint _piece_coins;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"piece_coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint piece_coins
    {
      get { return _piece_coins; }
      set { _piece_coins = value; }
    }
    /// <summary>
    /// Stays null until protobuf-net asks for it with createIfMissing true, which happens when it
    /// reads a tag this class does not declare. The bytes it keeps are written out again on the
    /// next serialize.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// The explicit interface method hands the ref field to Extensible.GetExtensionObject, which
    /// creates the store on demand. When createIfMissing is false and nothing was stored, the
    /// result can be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqSetPVECompCount_CS")]
  public partial class stReqSetPVECompCount_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds one optional value. When pve_comp_cout is 0 the serialized message has no bytes, and a
    /// receiver cannot tell an explicit 0 from an absent field.
    /// </summary>
    public stReqSetPVECompCount_CS() {}
    
    /// <summary>
    /// Tag 1 here is scoped to this message only. stRetUserInfo_SC also uses tag 1 for a field of
    /// the same name, but each class is decoded on its own.
    /// </summary>
    private uint _pve_comp_cout;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pve_comp_cout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint pve_comp_cout
    {
      get { return _pve_comp_cout; }
      set { _pve_comp_cout = value; }
    }
    /// <summary>
    /// Unknown tags read into this request are kept here rather than discarded.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stRetUserInfo_SC")]
  public partial class stRetUserInfo_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Five optional fields, each omitted from the wire when it holds its zero or false default.
    /// </summary>
    public stRetUserInfo_SC() {}
    
    private uint _pve_comp_cout;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pve_comp_cout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint pve_comp_cout
    {
      get { return _pve_comp_cout; }
      set { _pve_comp_cout = value; }
    }
    /// <summary>
    /// auto_fight is a uint, not a bool, so it can carry any value up to 4294967295. Nothing here
    /// limits it to 0 and 1.
    /// </summary>
    private uint _auto_fight;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"auto_fight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint auto_fight
    {
      get { return _auto_fight; }
      set { _auto_fight = value; }
    }
    /// <summary>
    /// bt_skillid uses the same varint encoding. A value of 0 is indistinguishable from the field
    /// being absent.
    /// </summary>
    private uint _bt_skillid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bt_skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint bt_skillid
    {
      get { return _bt_skillid; }
      set { _bt_skillid = value; }
    }
    /// <summary>
    /// The Default format writes the bool as a varint 0 or 1. Because false equals the declared
    /// default it is skipped, so readers see false both when it was sent as false and when it was
    /// missing.
    /// </summary>
    private bool _quick_fight;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"quick_fight", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool quick_fight
    {
      get { return _quick_fight; }
      set { _quick_fight = value; }
    }
    /// <summary>
    /// create_time is an unsigned 32-bit value (0 to 4294967295) sent as a varint. No conversion or
    /// range check happens in this class.
    /// </summary>
    private uint _create_time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }
    /// <summary>
    /// Stores undeclared tags for this message so they round-trip unchanged.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckGetLiveNessRwd_SC")]
  public partial class stAckGetLiveNessRwd_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Three optional uint fields. An all-zero instance serializes to nothing, and callers reading
    /// ret cannot separate a sent 0 from a missing one.
    /// </summary>
    public stAckGetLiveNessRwd_SC() {}
    
    private uint _ret;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// phase is tag 2 here but tag 1 in stReqGetLiveNessRwd_CS. Tags are per message, so values
    /// move between the two only through the properties, never as raw bytes.
    /// </summary>
    private uint _phase;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"phase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint phase
    {
      get { return _phase; }
      set { _phase = value; }
    }
    /// <summary>
    /// state is tag 3, and like the other fields nothing here restricts its range.
    /// </summary>
    private uint _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Lazily created store for tags outside the three declared above.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqGetLiveNessRwd_CS")]
  public partial class stReqGetLiveNessRwd_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries only phase. A phase of 0 produces an empty message.
    /// </summary>
    public stReqGetLiveNessRwd_CS() {}
    
    /// <summary>
    /// Tag 1 for phase in this request. The acknowledging class places phase at tag 2, after ret.
    /// </summary>
    private uint _phase;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"phase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint phase
    {
      get { return _phase; }
      set { _phase = value; }
    }
    /// <summary>
    /// Extension store, null until an undeclared tag is read.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqAllActivityInfo_CS")]
  public partial class stReqAllActivityInfo_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declares no fields, so a new instance serializes to zero bytes. Only extension data kept
    /// from an earlier read is ever written.
    /// </summary>
    public stReqAllActivityInfo_CS() {}
    
    /// <summary>
    /// This store is the only state in the class.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityBaseInfo")]
  public partial class ActivityBaseInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Serves as the element type of stAckActivityInfo_SC.baseInfo. There, each entry is written as
    /// a length-delimited nested message under tag 1, so these tags 1 to 7 live inside that nested
    /// payload.
    /// </summary>
    public ActivityBaseInfo() {}
    
    /// <summary>
    /// act_id is the key shared by name with the single-activity messages below, but no code here
    /// links those records to this one.
    /// </summary>
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    private uint _status;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Nothing here checks finish_cnt against total_cnt, so either can arrive larger than the
    /// other.
    /// </summary>
    private uint _finish_cnt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"finish_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint finish_cnt
    {
      get { return _finish_cnt; }
      set { _finish_cnt = value; }
    }
    /// <summary>
    /// isOpen and reddot are bools with a false default. Only true values take space on the wire.
    /// </summary>
    private bool _isOpen;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isOpen
    {
      get { return _isOpen; }
      set { _isOpen = value; }
    }
    private bool _reddot;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"reddot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool reddot
    {
      get { return _reddot; }
      set { _reddot = value; }
    }
    /// <summary>
    /// liveness is an unsigned varint like the counters. Its relation to the liveness fields of
    /// stAckActivityInfo_SC is not expressed in this class.
    /// </summary>
    private uint _liveness;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"liveness", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint liveness
    {
      get { return _liveness; }
      set { _liveness = value; }
    }
    /// <summary>
    /// total_cnt uses tag 7, the highest in this message. Adding a field safely means choosing an
    /// unused number.
    /// </summary>
    private uint _total_cnt;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"total_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint total_cnt
    {
      get { return _total_cnt; }
      set { _total_cnt = value; }
    }
    /// <summary>
    /// Preserves unknown tags found inside each nested entry separately from the containing
    /// message.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckActivityInfo_SC")]
  public partial class stAckActivityInfo_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Mixes two repeated fields with three optional scalars. A new instance starts with empty,
    /// non-null lists.
    /// </summary>
    public stAckActivityInfo_SC() {}
    
    /// <summary>
    /// The list is created once and the property has no setter, so protobuf-net adds decoded
    /// entries to this same instance. Deserializing into an object that already holds entries
    /// appends to them rather than replacing them, and Clear is the way to reset.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ProtoMsg.ActivityBaseInfo> _baseInfo = new global::System.Collections.Generic.List<ProtoMsg.ActivityBaseInfo>();
    /// <summary>
    /// Each ActivityBaseInfo is written as its own tag-1 entry in list order. An empty list writes
    /// nothing and reads back as an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"baseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.ActivityBaseInfo> baseInfo
    {
      get { return _baseInfo; }
    }
  
    /// <summary>
    /// liveness_index and liveness_degree are plain optional uints with no link to the length of
    /// liveness_state.
    /// </summary>
    private uint _liveness_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"liveness_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint liveness_index
    {
      get { return _liveness_index; }
      set { _liveness_index = value; }
    }
    private uint _liveness_degree;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"liveness_degree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint liveness_degree
    {
      get { return _liveness_degree; }
      set { _liveness_degree = value; }
    }
    /// <summary>
    /// Same get-only pattern as baseInfo. Items accumulate on repeated merges into one instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _liveness_state = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// The list is not packed, so three values such as 1, 0, 2 become three separate tag-4 varints
    /// in that order. The 0 is written too, because omitting defaults applies only to single
    /// optional fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"liveness_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> liveness_state
    {
      get { return _liveness_state; }
    }
  
    /// <summary>
    /// isopenserver_day is sent only when true.
    /// </summary>
    private bool _isopenserver_day;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isopenserver_day", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isopenserver_day
    {
      get { return _isopenserver_day; }
      set { _isopenserver_day = value; }
    }
    /// <summary>
    /// Extension store for this message, independent of the stores inside each baseInfo entry.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqSingleActInfo_CS")]
  public partial class stReqSingleActInfo_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// One-field request. Sending act_id 0 yields an empty message.
    /// </summary>
    public stReqSingleActInfo_CS() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    /// <summary>
    /// Unknown tags in this request are preserved here.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckCriminalActInfo_SC")]
  public partial class stAckCriminalActInfo_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Four optional counters and IDs. finish_cnt is tag 3 and accept_cnt is tag 4 here.
    /// </summary>
    public stAckCriminalActInfo_SC() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    private uint _criminal_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"criminal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint criminal_id
    {
      get { return _criminal_id; }
      set { _criminal_id = value; }
    }
    /// <summary>
    /// stAckCriminalActAbort_SC swaps these two numbers (accept_cnt 3, finish_cnt 4). Copying
    /// between the classes must go by property name, because the bytes are not interchangeable.
    /// </summary>
    private uint _finish_cnt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"finish_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint finish_cnt
    {
      get { return _finish_cnt; }
      set { _finish_cnt = value; }
    }
    /// <summary>
    /// accept_cnt and finish_cnt are independent unsigned values with no ordering enforced.
    /// </summary>
    private uint _accept_cnt;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"accept_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint accept_cnt
    {
      get { return _accept_cnt; }
      set { _accept_cnt = value; }
    }
    /// <summary>
    /// Extension store created only when an undeclared tag appears.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqCriminalActStart_CS")]
  public partial class stReqCriminalActStart_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Two optional IDs under tags 1 and 2.
    /// </summary>
    public stReqCriminalActStart_CS() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    private uint _criminal_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"criminal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint criminal_id
    {
      get { return _criminal_id; }
      set { _criminal_id = value; }
    }
    /// <summary>
    /// Keeps undeclared tags from the incoming bytes.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckCriminalActStart_SC")]
  public partial class stAckCriminalActStart_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has the same tags and types as stReqCriminalActStart_CS, so the bytes of one decode cleanly
    /// as the other. The wire format does not record which class wrote them.
    /// </summary>
    public stAckCriminalActStart_SC() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    private uint _criminal_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"criminal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint criminal_id
    {
      get { return _criminal_id; }
      set { _criminal_id = value; }
    }
    /// <summary>
    /// Extension store, shared by neither this class nor its same-shaped request.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"rewardInfo")]
  public partial class rewardInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Element type of stAckCriminalActEnd_SC.rwdInfo. Each reward travels as a nested message
    /// holding up to two varints.
    /// </summary>
    public rewardInfo() {}
    
    private uint _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// itemNum 0 is omitted like any default, so a reward entry with itemId 5 and itemNum 0
    /// serializes as tag 1 only and reads back with itemNum 0.
    /// </summary>
    private uint _itemNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    /// <summary>
    /// Unknown tags inside a reward entry are kept per entry.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqCriminalActEnd_CS")]
  public partial class stReqCriminalActEnd_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// One-field request. An act_id of 0 leaves the payload empty.
    /// </summary>
    public stReqCriminalActEnd_CS() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    /// <summary>
    /// Extension store for this request.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckCriminalActEnd_SC")]
  public partial class stAckCriminalActEnd_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declaration order here does not match tag order, which is harmless because the tag number
    /// alone identifies each field on the wire.
    /// </summary>
    public stAckCriminalActEnd_SC() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    /// <summary>
    /// rwdInfo is tag 3 even though it is declared before finish_cnt (tag 2). The list is filled in
    /// place, so deserializing into a reused instance appends more rewards.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ProtoMsg.rewardInfo> _rwdInfo = new global::System.Collections.Generic.List<ProtoMsg.rewardInfo>();
    /// <summary>
    /// Each rewardInfo is written as a separate length-delimited tag-3 entry. An empty list writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"rwdInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ProtoMsg.rewardInfo> rwdInfo
    {
      get { return _rwdInfo; }
    }
  
    /// <summary>
    /// finish_cnt keeps tag 2 whatever its position in the class. Changing this number breaks peers
    /// that still use 2.
    /// </summary>
    private uint _finish_cnt;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"finish_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint finish_cnt
    {
      get { return _finish_cnt; }
      set { _finish_cnt = value; }
    }
    /// <summary>
    /// Extension store for this message, separate from those in each reward entry.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqCriminalActAbort_CS")]
  public partial class stReqCriminalActAbort_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same single-field shape as the other act_id requests, so the bytes are interchangeable with
    /// them.
    /// </summary>
    public stReqCriminalActAbort_CS() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    /// <summary>
    /// Preserves unknown tags in this request.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckCriminalActAbort_SC")]
  public partial class stAckCriminalActAbort_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Four optional uints. Its tag layout differs from stAckCriminalActInfo_SC despite the shared
    /// field names.
    /// </summary>
    public stAckCriminalActAbort_SC() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    private uint _criminal_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"criminal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint criminal_id
    {
      get { return _criminal_id; }
      set { _criminal_id = value; }
    }
    /// <summary>
    /// accept_cnt is tag 3 here, and tag 4 in stAckCriminalActInfo_SC.
    /// </summary>
    private uint _accept_cnt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"accept_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint accept_cnt
    {
      get { return _accept_cnt; }
      set { _accept_cnt = value; }
    }
    /// <summary>
    /// finish_cnt is tag 4 here, and tag 3 in stAckCriminalActInfo_SC.
    /// </summary>
    private uint _finish_cnt;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"finish_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint finish_cnt
    {
      get { return _finish_cnt; }
      set { _finish_cnt = value; }
    }
    /// <summary>
    /// Extension store, populated only by undeclared tags.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqPhyPowerAct_CS")]
  public partial class stReqPhyPowerAct_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries only act_id. The value 0 is indistinguishable from an absent field.
    /// </summary>
    public stReqPhyPowerAct_CS() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    /// <summary>
    /// Keeps undeclared tags for this request.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckKeJuActInfo_SC")]
  public partial class stAckKeJuActInfo_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Eight optional uints, tags 1 to 8. A default instance serializes to zero bytes.
    /// </summary>
    public stAckKeJuActInfo_SC() {}
    
    private uint _act_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint act_id
    {
      get { return _act_id; }
      set { _act_id = value; }
    }
    private uint _finish_cnt;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"finish_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint finish_cnt
    {
      get { return _finish_cnt; }
      set { _finish_cnt = value; }
    }
    private uint _accept_cnt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"accept_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint accept_cnt
    {
      get { return _accept_cnt; }
      set { _accept_cnt = value; }
    }
    /// <summary>
    /// quest_id is an opaque unsigned number here. No lookup or check is done in this class.
    /// </summary>
    private uint _quest_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint quest_id
    {
      get { return _quest_id; }
      set { _quest_id = value; }
    }
    /// <summary>
    /// leftCD is unsigned, so it cannot carry a negative remainder. A 0 reads the same as an absent
    /// field.
    /// </summary>
    private uint _leftCD;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leftCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint leftCD
    {
      get { return _leftCD; }
      set { _leftCD = value; }
    }
    /// <summary>
    /// reward_state is tag 6 here but tag 1 in stAckKeJuActGift_SC, so the field numbers differ
    /// between the two messages.
    /// </summary>
    private uint _reward_state;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reward_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint reward_state
    {
      get { return _reward_state; }
      set { _reward_state = value; }
    }
    /// <summary>
    /// coin and exp are independent 32-bit values with no bounds applied in this class.
    /// </summary>
    private uint _coin;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint coin
    {
      get { return _coin; }
      set { _coin = value; }
    }
    private uint _exp;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// Extension store for this message.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stReqKeJuActGift_CS")]
  public partial class stReqKeJuActGift_CS : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declares no fields, so it serializes to zero bytes unless extension data was kept from a
    /// read.
    /// </summary>
    public stReqKeJuActGift_CS() {}

    /// <summary>
    /// This lazily created store is the class's only state.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"stAckKeJuActGift_SC")]
  public partial class stAckKeJuActGift_SC : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds one field. A reward_state of 0 leaves the message empty on the wire.
    /// </summary>
    public stAckKeJuActGift_SC() {}
    
    /// <summary>
    /// Tag 1 in this message. The same field name is tag 6 in stAckKeJuActInfo_SC.
    /// </summary>
    private uint _reward_state;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint reward_state
    {
      get { return _reward_state; }
      set { _reward_state = value; }
    }
    /// <summary>
    /// Extension store, null until an unknown tag is read.
    /// </summary>
    private IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
