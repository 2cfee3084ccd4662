/*
 * Declares the numeric codes that the messages use. These are protobuf-net enums whose ProtoEnum
 * Value gives the number written on the wire, plus one static class of int constants.
 * CompSkillOpError is the type of stRetCompSkillOpEr_SC.err_code. On the wire an enum travels as
 * its number, never its name, so renaming a member is harmless to peers but changing a value is
 * not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace ProtoMsg
{
    /// <summary>
    /// These are const ints, not an enum, so no type restricts a variable to 4, 6 or 7. C# copies
    /// const values into each caller at compile time, so changing one requires recompiling every
    /// assembly that uses it.
    /// </summary>
    public static class enumMapProcessType
    {
        public const int ProcessType_MultiSiteActiveMap = 4;
        public const int ProcessType_EliteActiveMap = 6;
        public const int ProcessType_PkTeamBattle = 7;
    }

    [ProtoContract(Name = @"stBattleTemplate")]
    public enum stBattleTemplate
    {
        /// <summary>
        /// Each ProtoEnum Value repeats the C# value beside it. The two must be changed together to
        /// keep the wire number and the in-code number in step.
        /// </summary>
        [ProtoEnum(Name = @"CampCreep_Type", Value = 8)]
        CampCreep_Type = 8,
        [ProtoEnum(Name = @"CampNpc_Type", Value = 20)]
        CampNpc_Type = 20
    }

    [ProtoContract(Name = @"StatisticsType")]
    public enum StatisticsType
    {
        [ProtoEnum(Name = @"camp_kill_level", Value = 0)]
        camp_kill_level = 0
    }

    [ProtoContract(Name = @"SYS_CMD")]
    public enum SYS_CMD
    {
        [ProtoEnum(Name = @"SYS_SET_RESOURCE", Value = 6155)]
        SYS_SET_RESOURCE = 6155
    }

    [ProtoContract(Name = @"STORE_ITEM_KIND")]
    public enum STORE_ITEM_KIND
    {
        [ProtoEnum(Name = @"S_ITEM_NORMAL_HALF", Value = 1)]
        S_ITEM_NORMAL_HALF = 1,
        [ProtoEnum(Name = @"S_ITEM_LIMIT_ACCOUNT", Value = 2)]
        S_ITEM_LIMIT_ACCOUNT = 2,
        [ProtoEnum(Name = @"S_ITEM_LIMIT_USER", Value = 3)]
        S_ITEM_LIMIT_USER = 3
    }

    [ProtoContract(Name = @"SALE_ITEM_TYPE")]
    public enum SALE_ITEM_TYPE
    {
        [ProtoEnum(Name = @"SALE_ITEM_TYPE_NORMAL", Value = 0)]
        SALE_ITEM_TYPE_NORMAL = 0
    }

    [ProtoContract(Name = @"GOALGUIDANCE_OP_TYPE")]
    public enum GOALGUIDANCE_OP_TYPE
    {
        [ProtoEnum(Name = @"ECommand_AlreadUnlock", Value = 2)]
        ECommand_AlreadUnlock = 2
    }

    [ProtoContract(Name = @"FuncTypeEnum")]
    public enum FuncTypeEnum
    {
        /// <summary>
        /// The members are listed out of numeric order. Every value is explicit, so the order of
        /// declaration has no effect on their numbers.
        /// </summary>
        [ProtoEnum(Name = @"ActivitySiegeBossMonster", Value = 22)]
        ActivitySiegeBossMonster = 22,
        [ProtoEnum(Name = @"ActivitySiegeBossHuman", Value = 21)]
        ActivitySiegeBossHuman = 21
    }

    [ProtoContract(Name = @"EJINBIAN")]
    public enum EJINBIAN
    {
        /// <summary>
        /// The values run contiguously from 1 to 11 with no zero member, so default(EJINBIAN) is 0
        /// and matches no name.
        /// </summary>
        [ProtoEnum(Name = @"EJINBIAN_TYPE_FIRST_RECHARGE", Value = 1)]
        EJINBIAN_TYPE_FIRST_RECHARGE = 1,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_TODAY_RECHARGE", Value = 2)]
        EJINBIAN_TYPE_TODAY_RECHARGE = 2,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_SUPPLY_ARENA", Value = 3)]
        EJINBIAN_TYPE_SUPPLY_ARENA = 3,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_ALL_AREAN", Value = 4)]
        EJINBIAN_TYPE_ALL_AREAN = 4,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_FREE_GOLD", Value = 5)]
        EJINBIAN_TYPE_FREE_GOLD = 5,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_27_HEROS", Value = 6)]
        EJINBIAN_TYPE_27_HEROS = 6,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_7_HEROS", Value = 7)]
        EJINBIAN_TYPE_7_HEROS = 7,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_PVE_FUBEN", Value = 8)]
        EJINBIAN_TYPE_PVE_FUBEN = 8,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_MULTI_FUBEN", Value = 9)]
        EJINBIAN_TYPE_MULTI_FUBEN = 9,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_WUQIJIANG", Value = 10)]
        EJINBIAN_TYPE_WUQIJIANG = 10,
        [ProtoEnum(Name = @"EJINBIAN_TYPE_DAILY_RECHARGE", Value = 11)]
        EJINBIAN_TYPE_DAILY_RECHARGE = 11
    }

    [ProtoContract(Name = @"DAY_RECHARGE_STATE")]
    public enum DAY_RECHARGE_STATE
    {
        [ProtoEnum(Name = @"CAN_BE_RECEIVED", Value = 0)]
        CAN_BE_RECEIVED = 0
    }

    [ProtoContract(Name = @"ATK_PKG_ER")]
    public enum ATK_PKG_ER
    {
        [ProtoEnum(Name = @"ATK_PKG_SUC", Value = 0)]
        ATK_PKG_SUC = 0
    }

    [ProtoContract(Name = @"BATTLE_OP_ER")]
    public enum BATTLE_OP_ER
    {
        [ProtoEnum(Name = @"B_O_ER_SELF_SUC", Value = 0)]
        B_O_ER_SELF_SUC = 0
    }

    [ProtoContract(Name = @"BUY_PHYPOWER_ER")]
    public enum BUY_PHYPOWER_ER
    {
        /// <summary>
        /// B_PHYPOWER_SUC and B_PHYPOWER_SUCESS are both 0 and compare equal. Calling ToString on 0
        /// returns one of the two names, and which one is not guaranteed, so code should compare
        /// values, not name strings.
        /// </summary>
        [ProtoEnum(Name = @"B_PHYPOWER_SUC", Value = 0)]
        B_PHYPOWER_SUC = 0,
        [ProtoEnum(Name = @"B_PHYPOWER_SUCESS", Value = 0)]
        B_PHYPOWER_SUCESS = 0,
        [ProtoEnum(Name = @"B_PHYPOWER_LACK_YB", Value = 1)]
        B_PHYPOWER_LACK_YB = 1,
        [ProtoEnum(Name = @"B_PHYPOWER_LACK_COUNT", Value = 2)]
        B_PHYPOWER_LACK_COUNT = 2,
        [ProtoEnum(Name = @"B_PHYPOWER_FULL", Value = 3)]
        B_PHYPOWER_FULL = 3,
        [ProtoEnum(Name = @"B_PHYPOWER_SYS", Value = 4)]
        B_PHYPOWER_SYS = 4
    }

    [ProtoContract(Name = @"CompSkillOpError")]
    public enum CompSkillOpError
    {
        /// <summary>
        /// Codes start at 1, so Enum.IsDefined(typeof(CompSkillOpError), 0) is false, and an unset
        /// err_code falls outside every named case.
        /// </summary>
        [ProtoEnum(Name = @"COMPSKILL_ERR_PARAM", Value = 1)]
        COMPSKILL_ERR_PARAM = 1,
        [ProtoEnum(Name = @"COMPSKILL_ERR_SYSTEM", Value = 2)]
        COMPSKILL_ERR_SYSTEM = 2,
        [ProtoEnum(Name = @"COMPSKILL_ERR_OBJ", Value = 3)]
        COMPSKILL_ERR_OBJ = 3,
        [ProtoEnum(Name = @"COMPSKILL_ERR_HERO", Value = 4)]
        COMPSKILL_ERR_HERO = 4,
        [ProtoEnum(Name = @"COMPSKILL_ERROR_QAHERO", Value = 5)]
        COMPSKILL_ERROR_QAHERO = 5,
        [ProtoEnum(Name = @"COMPSKILL_ERROR_QAFULL", Value = 6)]
        COMPSKILL_ERROR_QAFULL = 6
    }

    [ProtoContract(Name = @"AuraFlagType")]
    public enum AuraFlagType
    {
        /// <summary>
        /// Aura_None is 0 and is therefore the value of an unassigned AuraFlagType field.
        /// </summary>
        [ProtoEnum(Name = @"Aura_None", Value = 0)]
        Aura_None = 0,
        [ProtoEnum(Name = @"Aura_Money_Tree", Value = 1)]
        Aura_Money_Tree = 1,
        [ProtoEnum(Name = @"Aura_Camp_Party", Value = 2)]
        Aura_Camp_Party = 2
    }
}
