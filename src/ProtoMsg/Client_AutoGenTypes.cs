/*
 * Declares the integer codes that protobuf-net maps onto message fields: operation kinds, result
 * and error codes, category selectors and status phases. Each enum carries a ProtoContract name,
 * and each member a ProtoEnum name and value; in every enum here those attribute names and values
 * repeat the C# member names and constants. Protocol Buffers writes an enum field as its integer,
 * so both ends of the connection must agree on the numbers, not on the C# spelling. Enums whose
 * members begin at 1 have no named member for 0, which is the value of any unset variable of that
 * type.
 */
using ProtoBuf;

namespace ProtoMsg
{

/// <summary>
/// The ProtoContract Name fixes the enum's name as protobuf-net reports it, for example in a
/// generated schema, so renaming the C# type alone leaves that name unchanged. Members run 1 to 3
/// with no 0, so a default-initialised value names no operation, and a switch over it needs a
/// fallback branch.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "CompSkillOpType")]
public enum CompSkillOpType
{
    /// <summary>
    /// The attribute Value and the C# constant are kept equal here and in every member below, so
    /// changing one without the other leaves the two disagreeing about the number that represents
    /// the member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name = "OP_COMPSKILL_ACT", Value = 1)]
    OP_COMPSKILL_ACT = 1,
    [global::ProtoBuf.ProtoEnum(Name = "OP_COMPSKILL_UPQA", Value = 2)]
    OP_COMPSKILL_UPQA = 2,
    [global::ProtoBuf.ProtoEnum(Name = "OP_COMPSKILL_EQUIP", Value = 3)]
    OP_COMPSKILL_EQUIP = 3
} 

/// <summary>
/// Values run 1 to 3 with no member for 0, so an unset damage kind falls outside every named case
/// rather than reading as DMG_TYPE_NORMAL.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "DAMAGER_TYPE")]
public enum DAMAGER_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "DMG_TYPE_NORMAL", Value = 1)]
    DMG_TYPE_NORMAL = 1,
    [global::ProtoBuf.ProtoEnum(Name = "DMG_TYPE_CRIT", Value = 2)]
    DMG_TYPE_CRIT = 2,
    [global::ProtoBuf.ProtoEnum(Name = "DMG_TYPE_DODGE", Value = 3)]
    DMG_TYPE_DODGE = 3
} 

/// <summary>
/// Only a single member, 0, exists here, so any nonzero number received for this type has no name
/// and shows only as its raw integer.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ENEMY_ERR_TYPE")]
public enum ENEMY_ERR_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "ENEMY_ERR_SUCESS", Value = 0)]
    ENEMY_ERR_SUCESS = 0
} 

/// <summary>
/// Zero is the success code and 1 to 6 are failures with no gaps, so a nonzero test alone separates
/// failure from success; 5 and 6 differ only by the AUTO part of their names.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "EQUIP_ATTR_OP_ERR")]
public enum EQUIP_ATTR_OP_ERR
{
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_ERR_SUC", Value = 0)]
    EQUIP_ATTR_OP_ERR_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_NOT_ENOUGH_RC", Value = 1)]
    EQUIP_ATTR_OP_NOT_ENOUGH_RC = 1,
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_MAX_LEVEL", Value = 2)]
    EQUIP_ATTR_OP_MAX_LEVEL = 2,
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_ALL_LOCK", Value = 3)]
    EQUIP_ATTR_OP_ALL_LOCK = 3,
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_ERR_BAOHU_RC", Value = 4)]
    EQUIP_ATTR_OP_ERR_BAOHU_RC = 4,
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_ERR_LACK_MONEY", Value = 5)]
    EQUIP_ATTR_OP_ERR_LACK_MONEY = 5,
    [global::ProtoBuf.ProtoEnum(Name = "EQUIP_ATTR_OP_ERR_AUTO_LACK_MONEY", Value = 6)]
    EQUIP_ATTR_OP_ERR_AUTO_LACK_MONEY = 6
} 

/// <summary>
/// The success code is 0 and failures run 1 to 7 with no gaps. For example, a received 4 reads as
/// ERR_TYPE_REPEATED.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ERRBOOK_TYPE")]
public enum ERRBOOK_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "ERR_OK", Value = 0)]
    ERR_OK = 0,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_NOT_EXISTS", Value = 1)]
    ERR_NOT_EXISTS = 1,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_NOT_OPEN", Value = 2)]
    ERR_NOT_OPEN = 2,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_IN_SLOT", Value = 3)]
    ERR_IN_SLOT = 3,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_TYPE_REPEATED", Value = 4)]
    ERR_TYPE_REPEATED = 4,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_NOT_USE_LEVEL", Value = 5)]
    ERR_NOT_USE_LEVEL = 5,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_REPLACE_ATTR_FULL", Value = 6)]
    ERR_REPLACE_ATTR_FULL = 6,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GOLD_NOT_ENOUGH", Value = 7)]
    ERR_GOLD_NOT_ENOUGH = 7
} 

/// <summary>
/// Holds just two members, 0 and 1, so any other number received here names neither.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ERROR_FIRST_CHAGER_GETREW")]
public enum ERROR_FIRST_CHAGER_GETREW
{
    [global::ProtoBuf.ProtoEnum(Name = "ERR_FIRST_CHARGE_SUCESS", Value = 0)]
    ERR_FIRST_CHARGE_SUCESS = 0,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_FIRST_CHARGE_STATE", Value = 1)]
    ERR_FIRST_CHARGE_STATE = 1
} 

/// <summary>
/// Zero is success and failures run 1 to 15 with no gaps. These numbers differ from the similarly
/// named NEW_GUILD_BATTLE_ERRCODE members, so the two types must not be cast into each other.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ERROR_GUILD_BATTLE")]
public enum ERROR_GUILD_BATTLE
{
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_SUCESS", Value = 0)]
    ERR_GUILD_BATTLE_SUCESS = 0,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_REG_ERRTIME", Value = 1)]
    ERR_GUILD_BATTLE_REG_ERRTIME = 1,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_REG_REPEAT", Value = 2)]
    ERR_GUILD_BATTLE_REG_REPEAT = 2,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PRETIME", Value = 3)]
    ERR_GUILD_BATTLE_PRETIME = 3,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PRE_NOREG", Value = 4)]
    ERR_GUILD_BATTLE_PRE_NOREG = 4,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PRE_REPEAT", Value = 5)]
    ERR_GUILD_BATTLE_PRE_REPEAT = 5,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PRE_CHANGEPOS", Value = 6)]
    ERR_GUILD_BATTLE_PRE_CHANGEPOS = 6,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PRE_ROOM_FULL", Value = 7)]
    ERR_GUILD_BATTLE_PRE_ROOM_FULL = 7,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PRE_COUNT", Value = 8)]
    ERR_GUILD_BATTLE_PRE_COUNT = 8,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_REG_POSITION", Value = 9)]
    ERR_GUILD_BATTLE_REG_POSITION = 9,
    /// <summary>
    /// EDIT_STATE is 10 here but 2 in NEW_GUILD_BATTLE_ERRCODE, and PB_STATE below is 11 here but 3
    /// there; converting one type's integer into the other would change the meaning.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_EDIT_STATE", Value = 10)]
    ERR_GUILD_BATTLE_EDIT_STATE = 10,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PB_STATE", Value = 11)]
    ERR_GUILD_BATTLE_PB_STATE = 11,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_EDIT_SELF", Value = 12)]
    ERR_GUILD_BATTLE_EDIT_SELF = 12,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_EDIT_TIME", Value = 13)]
    ERR_GUILD_BATTLE_EDIT_TIME = 13,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_PB_TIME", Value = 14)]
    ERR_GUILD_BATTLE_PB_TIME = 14,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_GUILD_BATTLE_ACTIVE", Value = 15)]
    ERR_GUILD_BATTLE_ACTIVE = 15
} 

/// <summary>
/// Only failure codes 1 and 2 are listed; no member has the value 0.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ERROR_SEND_FLOWER")]
public enum ERROR_SEND_FLOWER
{
    [global::ProtoBuf.ProtoEnum(Name = "ERROR_SEND_FLOWER_LESS_REC", Value = 1)]
    ERROR_SEND_FLOWER_LESS_REC = 1,
    [global::ProtoBuf.ProtoEnum(Name = "ERROR_SEND_FLOWER_LESS_DIAMOND", Value = 2)]
    ERROR_SEND_FLOWER_LESS_DIAMOND = 2
} 

/// <summary>
/// Two members only, 0 for success and 1 for the error state; any other received number has no
/// name.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ERR_VIP7")]
public enum ERR_VIP7
{
    [global::ProtoBuf.ProtoEnum(Name = "ERR_VIP7_SUCESS", Value = 0)]
    ERR_VIP7_SUCESS = 0,
    [global::ProtoBuf.ProtoEnum(Name = "ERR_VIP7_ERRSTATE", Value = 1)]
    ERR_VIP7_ERRSTATE = 1
} 

/// <summary>
/// Zero is success and failures run 1 to 4 with no gaps. For example, a received 3 reads as
/// EXC_REDITEM_OUT_TIME.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "EXCHANGE_REDITEM_ERR")]
public enum EXCHANGE_REDITEM_ERR
{
    [global::ProtoBuf.ProtoEnum(Name = "EXC_REDITEM_SUC", Value = 0)]
    EXC_REDITEM_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "EXC_REDITEM_LACK_RED_ENV", Value = 1)]
    EXC_REDITEM_LACK_RED_ENV = 1,
    [global::ProtoBuf.ProtoEnum(Name = "EXC_REDITEM_UPLIMIT", Value = 2)]
    EXC_REDITEM_UPLIMIT = 2,
    [global::ProtoBuf.ProtoEnum(Name = "EXC_REDITEM_OUT_TIME", Value = 3)]
    EXC_REDITEM_OUT_TIME = 3,
    [global::ProtoBuf.ProtoEnum(Name = "EXC_REDITEM_ERR_ID", Value = 4)]
    EXC_REDITEM_ERR_ID = 4
} 

/// <summary>
/// Zero is success, 1 and 2 are the listed failures; a nonzero value always means one of the
/// non-success cases or an unnamed number.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ErrBlack")]
public enum ErrBlack
{
    [global::ProtoBuf.ProtoEnum(Name = "BLACK_ERR_SUCESS", Value = 0)]
    BLACK_ERR_SUCESS = 0,
    [global::ProtoBuf.ProtoEnum(Name = "BLACK_ERR_REPEAT", Value = 1)]
    BLACK_ERR_REPEAT = 1,
    [global::ProtoBuf.ProtoEnum(Name = "BLACK_ERR_MAX_SIZE", Value = 2)]
    BLACK_ERR_MAX_SIZE = 2
} 

/// <summary>
/// Zero is OK and failures run 1 to 7 with no gaps, so every named value fits in 0 to 7.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "ErrHappyForestType")]
public enum ErrHappyForestType
{
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_OK", Value = 0)]
    Err_HappyForest_OK = 0,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_CD", Value = 1)]
    Err_HappyForest_CD = 1,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_FBCNT", Value = 2)]
    Err_HappyForest_FBCNT = 2,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_PHY", Value = 3)]
    Err_HappyForest_PHY = 3,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_Verify", Value = 4)]
    Err_HappyForest_Verify = 4,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_CFG", Value = 5)]
    Err_HappyForest_CFG = 5,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_VIP", Value = 6)]
    Err_HappyForest_VIP = 6,
    [global::ProtoBuf.ProtoEnum(Name = "Err_HappyForest_FIRST", Value = 7)]
    Err_HappyForest_FIRST = 7
} 

/// <summary>
/// Values run 1 to 4 with no 0, so any zero-based table indexed by this type must subtract 1:
/// FLOWER_TYPE_3 lands in slot 2, and FLOWER_TYPE_4 lands in slot 3.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "FLOWER_TYPE")]
public enum FLOWER_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "FLOWER_TYPE_1", Value = 1)]
    FLOWER_TYPE_1 = 1,
    [global::ProtoBuf.ProtoEnum(Name = "FLOWER_TYPE_2", Value = 2)]
    FLOWER_TYPE_2 = 2,
    [global::ProtoBuf.ProtoEnum(Name = "FLOWER_TYPE_3", Value = 3)]
    FLOWER_TYPE_3 = 3,
    [global::ProtoBuf.ProtoEnum(Name = "FLOWER_TYPE_4", Value = 4)]
    FLOWER_TYPE_4 = 4
} 

/// <summary>
/// Zero is success and failures run 1 to 3 with no gaps. For example, a received 1 reads as
/// GET_REBATE_REPEATE.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "GET_REBATE_ACT_ERR")]
public enum GET_REBATE_ACT_ERR
{
    [global::ProtoBuf.ProtoEnum(Name = "GET_REBATE_SUC", Value = 0)]
    GET_REBATE_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "GET_REBATE_REPEATE", Value = 1)]
    GET_REBATE_REPEATE = 1,
    [global::ProtoBuf.ProtoEnum(Name = "GET_REBATE_CONDITION", Value = 2)]
    GET_REBATE_CONDITION = 2,
    [global::ProtoBuf.ProtoEnum(Name = "GET_REBATE_PARAM", Value = 3)]
    GET_REBATE_PARAM = 3
}

/// <summary>
/// Phases are numbered 0 to 4 with no gaps, and 0 is GUILD_BATTLE_CLOSE, so an unset status reads
/// as the closed phase rather than as an unnamed value.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "GUILD_BATTLE_STATUS")]
public enum GUILD_BATTLE_STATUS
{
    [global::ProtoBuf.ProtoEnum(Name = "GUILD_BATTLE_CLOSE", Value = 0)]
    GUILD_BATTLE_CLOSE = 0,
    [global::ProtoBuf.ProtoEnum(Name = "GUILD_BATTLE_REGISTER", Value = 1)]
    GUILD_BATTLE_REGISTER = 1,
    [global::ProtoBuf.ProtoEnum(Name = "GUILD_BATTLE_PRE", Value = 2)]
    GUILD_BATTLE_PRE = 2,
    [global::ProtoBuf.ProtoEnum(Name = "GUILD_BATTLE_EDIT", Value = 3)]
    GUILD_BATTLE_EDIT = 3,
    [global::ProtoBuf.ProtoEnum(Name = "GUILD_BATTLE_PK", Value = 4)]
    GUILD_BATTLE_PK = 4
} 

/// <summary>
/// Unlike most error enums in this file, this one has no success member at 0; the listed codes run
/// 1 to 5 with no gaps.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "HOLIDAY_ACT_ERRCODE")]
public enum HOLIDAY_ACT_ERRCODE
{
    [global::ProtoBuf.ProtoEnum(Name = "HOLIDAY_ACT_ERR_GETAW_STATE", Value = 1)]
    HOLIDAY_ACT_ERR_GETAW_STATE = 1,
    [global::ProtoBuf.ProtoEnum(Name = "HOLIDAY_ACT_ERR_VIP_LEVEL", Value = 2)]
    HOLIDAY_ACT_ERR_VIP_LEVEL = 2,
    [global::ProtoBuf.ProtoEnum(Name = "HOLIDAY_ACT_ERR_VIP_PACKNUM", Value = 3)]
    HOLIDAY_ACT_ERR_VIP_PACKNUM = 3,
    [global::ProtoBuf.ProtoEnum(Name = "HOLIDAY_ACT_ERR_VIP_DIAMOND", Value = 4)]
    HOLIDAY_ACT_ERR_VIP_DIAMOND = 4,
    [global::ProtoBuf.ProtoEnum(Name = "HOLIDAY_ACT_ERR_NOTINTIME", Value = 5)]
    HOLIDAY_ACT_ERR_NOTINTIME = 5
} 

/// <summary>
/// Zero is NO_CHANGE, so an unset or default value of this type reads as no change; the two change
/// sources follow as 1 and 2.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "HP_CHANGE_TYPE")]
public enum HP_CHANGE_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "NO_CHANGE", Value = 0)]
    NO_CHANGE = 0,
    [global::ProtoBuf.ProtoEnum(Name = "BUFF_CHANGE", Value = 1)]
    BUFF_CHANGE = 1,
    [global::ProtoBuf.ProtoEnum(Name = "SKILL_CHANGE", Value = 2)]
    SKILL_CHANGE = 2
} 

/// <summary>
/// Zero is MAP_ENTRY_USER, so an unset entry type reads as a user entry; a reader cannot tell an
/// unset field from an explicit user entry by this value alone.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "MapEntryType")]
public enum MapEntryType
{
    [global::ProtoBuf.ProtoEnum(Name = "MAP_ENTRY_USER", Value = 0)]
    MAP_ENTRY_USER = 0,
    [global::ProtoBuf.ProtoEnum(Name = "MAP_ENTRY_CBNPC", Value = 1)]
    MAP_ENTRY_CBNPC = 1,
    [global::ProtoBuf.ProtoEnum(Name = "MAP_ENTRY_FBNPC", Value = 2)]
    MAP_ENTRY_FBNPC = 2
} 

/// <summary>
/// Codes run 1 to 7 with no member for 0. The shared names EDIT_STATE and PB_STATE carry 2 and 3
/// here but 10 and 11 in ERROR_GUILD_BATTLE.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "NEW_GUILD_BATTLE_ERRCODE")]
public enum NEW_GUILD_BATTLE_ERRCODE
{
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_NOTINTIME", Value = 1)]
    NEW_GB_ERR_NOTINTIME = 1,
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_EDIT_STATE", Value = 2)]
    NEW_GB_ERR_EDIT_STATE = 2,
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_PB_STATE", Value = 3)]
    NEW_GB_ERR_PB_STATE = 3,
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_ATK_NUM", Value = 4)]
    NEW_GB_ERR_ATK_NUM = 4,
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_ENTERROOM_ERRPOS", Value = 5)]
    NEW_GB_ERR_ENTERROOM_ERRPOS = 5,
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_EMPTY_ROUND", Value = 6)]
    NEW_GB_ERR_EMPTY_ROUND = 6,
    [global::ProtoBuf.ProtoEnum(Name = "NEW_GB_ERR_NEW_CREATE_GUILD", Value = 7)]
    NEW_GB_ERR_NEW_CREATE_GUILD = 7
} 

/// <summary>
/// Zero is OP_PET_TYPE_UPDATE, so an unset operation reads as an update; the other operations run 1
/// to 4 with no gaps.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "OP_PET_TYPE")]
public enum OP_PET_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "OP_PET_TYPE_UPDATE", Value = 0)]
    OP_PET_TYPE_UPDATE = 0,
    [global::ProtoBuf.ProtoEnum(Name = "OP_PET_TYPE_RECRUIT", Value = 1)]
    OP_PET_TYPE_RECRUIT = 1,
    [global::ProtoBuf.ProtoEnum(Name = "OP_PET_TYPE_UPSTAR", Value = 2)]
    OP_PET_TYPE_UPSTAR = 2,
    [global::ProtoBuf.ProtoEnum(Name = "OP_PET_TYPE_BATTLE", Value = 3)]
    OP_PET_TYPE_BATTLE = 3,
    [global::ProtoBuf.ProtoEnum(Name = "OP_PET_TYPE_FELLOW", Value = 4)]
    OP_PET_TYPE_FELLOW = 4
} 

/// <summary>
/// Zero is success and failures run 1 to 5 with no gaps. For example, a received 3 reads as
/// PET_OP_ERR_STAR_IS_FULL.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "PET_OP_ERR")]
public enum PET_OP_ERR
{
    [global::ProtoBuf.ProtoEnum(Name = "PET_OP_ERR_SUC", Value = 0)]
    PET_OP_ERR_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "PET_OP_ERR_SYS", Value = 1)]
    PET_OP_ERR_SYS = 1,
    [global::ProtoBuf.ProtoEnum(Name = "PET_OP_ERR_CHIP_NOT_ENOUGH", Value = 2)]
    PET_OP_ERR_CHIP_NOT_ENOUGH = 2,
    [global::ProtoBuf.ProtoEnum(Name = "PET_OP_ERR_STAR_IS_FULL", Value = 3)]
    PET_OP_ERR_STAR_IS_FULL = 3,
    [global::ProtoBuf.ProtoEnum(Name = "PET_OP_ERR_COIN_NOT_ENOUGH", Value = 4)]
    PET_OP_ERR_COIN_NOT_ENOUGH = 4,
    [global::ProtoBuf.ProtoEnum(Name = "PET_OP_ERR_NOT_EXISTS", Value = 5)]
    PET_OP_ERR_NOT_EXISTS = 5
} 

/// <summary>
/// Rank categories run 1 to 19 with no gaps and no 0, so a range check of 1 to 19 covers every
/// named category. For example, 20 or 0 names none.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "RANK_TYPE")]
public enum RANK_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "RANK_LEVEL", Value = 1)]
    RANK_LEVEL = 1,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_FIGHT", Value = 2)]
    RANK_FIGHT = 2,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_HEROS", Value = 3)]
    RANK_HEROS = 3,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_HERO_FIGHT", Value = 4)]
    RANK_HERO_FIGHT = 4,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_GUILD_FIGHT", Value = 5)]
    RANK_GUILD_FIGHT = 5,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_CAMP_WLM_FIGHT", Value = 6)]
    RANK_CAMP_WLM_FIGHT = 6,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_CAMP_ERG_FIGHT", Value = 7)]
    RANK_CAMP_ERG_FIGHT = 7,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_PWS", Value = 8)]
    RANK_PWS = 8,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_YL", Value = 9)]
    RANK_YL = 9,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_KS", Value = 10)]
    RANK_KS = 10,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_FUBEN_PT", Value = 11)]
    RANK_FUBEN_PT = 11,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_HERO_MAIN_FIGHT", Value = 12)]
    RANK_HERO_MAIN_FIGHT = 12,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_CAMP_ERG_KILLNUM", Value = 13)]
    RANK_CAMP_ERG_KILLNUM = 13,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_CAMP_WLM_KILLNUM", Value = 14)]
    RANK_CAMP_WLM_KILLNUM = 14,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_CHAT_FLOWER", Value = 15)]
    RANK_CHAT_FLOWER = 15,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_MATCH", Value = 16)]
    RANK_MATCH = 16,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_SHILIAN", Value = 17)]
    RANK_SHILIAN = 17,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_WORLD_BOSS", Value = 18)]
    RANK_WORLD_BOSS = 18,
    [global::ProtoBuf.ProtoEnum(Name = "RANK_NEW_GUILD_BATTLE", Value = 19)]
    RANK_NEW_GUILD_BATTLE = 19
} 

/// <summary>
/// Zero is success and failures run 1 to 5. TOO_FAR is 4 here but 1 in RSP_OTHER_CHAL_RET, and
/// SELF_STATE is 1 here but 2 there, so the two result types are not interchangeable by number.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "REQ_CHALLENGE_RET")]
public enum REQ_CHALLENGE_RET
{
    [global::ProtoBuf.ProtoEnum(Name = "RET_CHAL_SUC", Value = 0)]
    RET_CHAL_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "RET_CHAL_SELF_STATE", Value = 1)]
    RET_CHAL_SELF_STATE = 1,
    [global::ProtoBuf.ProtoEnum(Name = "RET_CHAL_TARGET_STATE", Value = 2)]
    RET_CHAL_TARGET_STATE = 2,
    [global::ProtoBuf.ProtoEnum(Name = "RET_CHAL_TOO_OFEN", Value = 3)]
    RET_CHAL_TOO_OFEN = 3,
    [global::ProtoBuf.ProtoEnum(Name = "RET_CHAL_TOO_FAR", Value = 4)]
    RET_CHAL_TOO_FAR = 4,
    [global::ProtoBuf.ProtoEnum(Name = "RET_CHAL_MAP_FORBID", Value = 5)]
    RET_CHAL_MAP_FORBID = 5
} 

/// <summary>
/// Zero is success and failures run 1 to 13 with no gaps, the widest failure range among the result
/// enums here.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "RET_ACP_TYPE")]
public enum RET_ACP_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_SUC", Value = 0)]
    RET_ACP_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_SELF_DEAD", Value = 1)]
    RET_ACP_SELF_DEAD = 1,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_TARGET_DEAD", Value = 2)]
    RET_ACP_TARGET_DEAD = 2,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_SELF_STATUS", Value = 3)]
    RET_ACP_SELF_STATUS = 3,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_TARGET_STATUS", Value = 4)]
    RET_ACP_TARGET_STATUS = 4,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_LEVEL_PROTECT", Value = 5)]
    RET_ACP_LEVEL_PROTECT = 5,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_ERROR_PLAYER", Value = 6)]
    RET_ACP_ERROR_PLAYER = 6,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_SAME_CAMP", Value = 7)]
    RET_ACP_SAME_CAMP = 7,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_IN_MATCH", Value = 8)]
    RET_ACP_IN_MATCH = 8,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_IN_BATTING", Value = 9)]
    RET_ACP_IN_BATTING = 9,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_PEACE_MAP", Value = 10)]
    RET_ACP_PEACE_MAP = 10,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_SELF_LV_LIMIT", Value = 11)]
    RET_ACP_SELF_LV_LIMIT = 11,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_TARGET_LV_LIMIT", Value = 12)]
    RET_ACP_TARGET_LV_LIMIT = 12,
    [global::ProtoBuf.ProtoEnum(Name = "RET_ACP_TARGET_LOSE_LIMIT", Value = 13)]
    RET_ACP_TARGET_LOSE_LIMIT = 13
} 

/// <summary>
/// Zero is success and failures run 1 to 4 with no gaps; TIMEOUT at 4 has no counterpart in
/// REQ_CHALLENGE_RET, where 4 is TOO_FAR.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "RSP_OTHER_CHAL_RET")]
public enum RSP_OTHER_CHAL_RET
{
    [global::ProtoBuf.ProtoEnum(Name = "RET_RSP_CHAL_SUC", Value = 0)]
    RET_RSP_CHAL_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "RET_RSP_CHAL_TOO_FAR", Value = 1)]
    RET_RSP_CHAL_TOO_FAR = 1,
    [global::ProtoBuf.ProtoEnum(Name = "RET_RSP_CHAL_SELF_STATE", Value = 2)]
    RET_RSP_CHAL_SELF_STATE = 2,
    [global::ProtoBuf.ProtoEnum(Name = "RET_RSP_CHAL_TARGET_STATE", Value = 3)]
    RET_RSP_CHAL_TARGET_STATE = 3,
    [global::ProtoBuf.ProtoEnum(Name = "RET_RSP_CHAL_TIMEOUT", Value = 4)]
    RET_RSP_CHAL_TIMEOUT = 4
} 

/// <summary>
/// Values run 1 to 3 with no 0. ADD and SUB share the numbers 1 and 2 with SCENE_USER_OP_TYPE, but
/// 3 is DEL here and UPDATE there.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "SCENE_PNPC_TYPE")]
public enum SCENE_PNPC_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_PNPC_ADD", Value = 1)]
    SCENE_PNPC_ADD = 1,
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_PNPC_SUB", Value = 2)]
    SCENE_PNPC_SUB = 2,
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_PNPC_DEL", Value = 3)]
    SCENE_PNPC_DEL = 3
} 

/// <summary>
/// Zero is SCENE_USER_OP_INIT, so an unset operation reads as the init case; ADD, SUB and UPDATE
/// follow as 1, 2 and 3.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "SCENE_USER_OP_TYPE")]
public enum SCENE_USER_OP_TYPE
{
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_USER_OP_INIT", Value = 0)]
    SCENE_USER_OP_INIT = 0,
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_USER_OP_ADD", Value = 1)]
    SCENE_USER_OP_ADD = 1,
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_USER_OP_SUB", Value = 2)]
    SCENE_USER_OP_SUB = 2,
    [global::ProtoBuf.ProtoEnum(Name = "SCENE_USER_OP_UPDATE", Value = 3)]
    SCENE_USER_OP_UPDATE = 3
} 

/// <summary>
/// Zero is success and failures run 1 to 10 with no gaps. For example, a received 6 reads as
/// B_ERR_VIP_LEVEL, and 11 names no member.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = "STORE_BUY_ERR")]
public enum STORE_BUY_ERR
{
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_SUC", Value = 0)]
    B_ERR_SUC = 0,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_LACK_YB", Value = 1)]
    B_ERR_LACK_YB = 1,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_SOLD_OUT", Value = 2)]
    B_ERR_SOLD_OUT = 2,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_UPPER_LIMIT", Value = 3)]
    B_ERR_UPPER_LIMIT = 3,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_OUT_OF_TIME", Value = 4)]
    B_ERR_OUT_OF_TIME = 4,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_ITEM_ID", Value = 5)]
    B_ERR_ITEM_ID = 5,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_VIP_LEVEL", Value = 6)]
    B_ERR_VIP_LEVEL = 6,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_SYSTEM", Value = 7)]
    B_ERR_SYSTEM = 7,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_NO_MYSTERY", Value = 8)]
    B_ERR_NO_MYSTERY = 8,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_MYSTERY_LEAVE", Value = 9)]
    B_ERR_MYSTERY_LEAVE = 9,
    [global::ProtoBuf.ProtoEnum(Name = "B_ERR_BUYED", Value = 10)]
    B_ERR_BUYED = 10
} 

}
