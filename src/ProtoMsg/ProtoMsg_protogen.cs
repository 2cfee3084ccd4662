/*
 * Declares enumerations that protobuf-net writes into messages as integers. Each type carries a
 * ProtoContract name, and each member carries a ProtoEnum name and number. In every member the
 * attribute Value equals the C# constant, so the number sent on the wire is the number code
 * compares against. The types share no state and need no call order. Several result enums use zero
 * for their success member, while a few kind enums start at one and have no zero member.
 */
namespace ProtoMsg
{
  
    /// <summary>
    /// Values start at 1, so default(STORE_ITEM_TYPE), which is 0, matches no named member; code
    /// reading an unassigned field must not assume it is S_ITEM_NORMAL.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"STORE_ITEM_TYPE")]
    public enum STORE_ITEM_TYPE
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"S_ITEM_NORMAL", Value=1)]
      S_ITEM_NORMAL = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"S_ITEM_SPECIAL", Value=2)]
      S_ITEM_SPECIAL = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"S_ITEM_MYSTERY", Value=3)]
      S_ITEM_MYSTERY = 3
    }
  
    /// <summary>
    /// Like STORE_ITEM_TYPE it starts at 1 and has no zero member, so a default value falls outside
    /// both named members.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SU_E_TYPE")]
    public enum SU_E_TYPE
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"SU_E_TYPE_PARAM", Value=1)]
      SU_E_TYPE_PARAM = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SU_E_TYPE_SYS", Value=2)]
      SU_E_TYPE_SYS = 2
    }
  
    /// <summary>
    /// Zero is U_STATUS_NORMAL, so a default value reads as that status; the other members run from
    /// 1 to 6 with no gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"USER_SCENE_STATUS")]
    public enum USER_SCENE_STATUS
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"U_STATUS_NORMAL", Value=0)]
      U_STATUS_NORMAL = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"U_STATUS_PVP", Value=1)]
      U_STATUS_PVP = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"U_STATUS_PVE", Value=2)]
      U_STATUS_PVE = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"U_STATUS_CHOUJIANG", Value=3)]
      U_STATUS_CHOUJIANG = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"U_STATUS_COPYSCENE", Value=4)]
      U_STATUS_COPYSCENE = 4,

      /// <summary>
      /// Peers decode by number alone, so a new status should take the next free number, 7, rather
      /// than reuse one of these.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name = @"U_STATUS_PIPEISAI", Value = 5)]
      U_STATUS_PIPEISAI = 5,

      [global::ProtoBuf.ProtoEnum(Name = @"U_STATUS_CAMPBATTLE", Value = 6)]
      U_STATUS_CAMPBATTLE = 6
    }
  
    /// <summary>
    /// Only the values 0 and 1 are named; default(USER_STATE) is USER_STATE_UNJION.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"USER_STATE")]
    public enum USER_STATE
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"USER_STATE_UNJION", Value=0)]
      USER_STATE_UNJION = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USER_STATE_JIONED", Value=1)]
      USER_STATE_JIONED = 1
    }
  
    /// <summary>
    /// Zero is USE_SKILL_ER_SUC and 1 to 10 are the other outcomes, so a result that is never
    /// assigned equals USE_SKILL_ER_SUC.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"USE_SKILL_ER")]
    public enum USE_SKILL_ER
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_SUC", Value=0)]
      USE_SKILL_ER_SUC = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_PARA", Value=1)]
      USE_SKILL_ER_PARA = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_SYS", Value=2)]
      USE_SKILL_ER_SYS = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_POWER", Value=3)]
      USE_SKILL_ER_POWER = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_CD", Value=4)]
      USE_SKILL_ER_CD = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_REPEAT", Value=5)]
      USE_SKILL_ER_REPEAT = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_DEAD", Value=6)]
      USE_SKILL_ER_DEAD = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_STUN", Value=7)]
      USE_SKILL_ER_STUN = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_SLEEP", Value=8)]
      USE_SKILL_ER_SLEEP = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_FMAGIC", Value=9)]
      USE_SKILL_ER_FMAGIC = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"USE_SKILL_ER_CHAOS", Value=10)]
      USE_SKILL_ER_CHAOS = 10
    }
  
    /// <summary>
    /// As in USE_SKILL_ER, zero is the _SUC member, so an unassigned result compares equal to
    /// WB_OP_ERR_SUC.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WB_OP_ERR")]
    public enum WB_OP_ERR
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_ERR_SUC", Value=0)]
      WB_OP_ERR_SUC = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_ERR_SYS", Value=1)]
      WB_OP_ERR_SYS = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_ERR_PARAM", Value=2)]
      WB_OP_ERR_PARAM = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_ERR_FIGHTING", Value=3)]
      WB_OP_ERR_FIGHTING = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_ERR_NOT_READY", Value=4)]
      WB_OP_ERR_NOT_READY = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_ERR_OUT_TIME", Value=5)]
      WB_OP_ERR_OUT_TIME = 5
    }
  
    /// <summary>
    /// Starts at 1 with no zero member; C# casts any integer, such as 3, to WB_OP_TYPE without
    /// error, so a received value may match neither member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WB_OP_TYPE")]
    public enum WB_OP_TYPE
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_SET_ROBOT", Value=1)]
      WB_OP_SET_ROBOT = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_OP_JION_BATTLE", Value=2)]
      WB_OP_JION_BATTLE = 2
    }
  
    /// <summary>
    /// Members are numbered in the order WB_STATE_UNSTART, WB_STATE_STARTING, WB_STATE_OVER, so a
    /// test such as state &lt; WB_STATE_OVER covers the first two.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WB_STATE")]
    public enum WB_STATE
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_STATE_UNSTART", Value=0)]
      WB_STATE_UNSTART = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_STATE_STARTING", Value=1)]
      WB_STATE_STARTING = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WB_STATE_OVER", Value=2)]
      WB_STATE_OVER = 2
    }
  
    /// <summary>
    /// Only two codes are named; zero is WORLD_BOSS_ERR_SUCESS, and any value other than 0 or 1 is
    /// undefined.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WORLD_BOSS_ERR")]
    public enum WORLD_BOSS_ERR
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"WORLD_BOSS_ERR_SUCESS", Value=0)]
      WORLD_BOSS_ERR_SUCESS = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WORLD_BOSS_ERR_NOTINTIME", Value=1)]
      WORLD_BOSS_ERR_NOTINTIME = 1
    }
  
    /// <summary>
    /// Six stages numbered 0 to 5 in declaration order, with CampRacingState_None as the zero
    /// default; changing an existing number would change what peers decode.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"enumCampRacingState")]
    public enum enumCampRacingState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"CampRacingState_None", Value=0)]
      CampRacingState_None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CampRacingState_Register", Value=1)]
      CampRacingState_Register = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CampRacingState_Entering", Value=2)]
      CampRacingState_Entering = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CampRacingState_Runing", Value=3)]
      CampRacingState_Runing = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CampRacingState_Close", Value=4)]
      CampRacingState_Close = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CampRacingState_End", Value=5)]
      CampRacingState_End = 5
    }
  
    /// <summary>
    /// Same pattern as enumCampRacingState with five stages, 0 to 4, and DongYingBattleState_None
    /// as zero.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"enumDongYingBattleState")]
    public enum enumDongYingBattleState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBattleState_None", Value=0)]
      DongYingBattleState_None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBattleState_Prepare", Value=1)]
      DongYingBattleState_Prepare = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBattleState_Running", Value=2)]
      DongYingBattleState_Running = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBattleState_Close", Value=3)]
      DongYingBattleState_Close = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBattleState_End", Value=4)]
      DongYingBattleState_End = 4
    }
  
    /// <summary>
    /// Three states, 0 to 2; DongYingBossState_Idle is the zero default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"enumDongYingBossState")]
    public enum enumDongYingBossState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBossState_Idle", Value=0)]
      DongYingBossState_Idle = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBossState_Pking", Value=1)]
      DongYingBossState_Pking = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DongYingBossState_Die", Value=2)]
      DongYingBossState_Die = 2
    }
}
