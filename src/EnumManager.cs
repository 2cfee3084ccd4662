///战斗类型
public enum PvpTypeEnum
{
    /// <summary>
    /// Values are explicit and not in declaration order, so any code that stores or sends these
    /// numbers depends on each value, not on position; 200-range values are player-versus-player
    /// fights and 100-range values are online PVE fights.
    /// </summary>
    DEFAULT = 200,
    /// <summary>
    /// 切磋 质疑 3vs3
    /// </summary>
    MATCH_RACE = 201,
    /// <summary>
    /// 仇人报复
    /// </summary>
    ENEMY_REVENGE = 206,
    /// <summary>
    /// 押镖战斗
    /// </summary>
    CONVOY = 203,
    /// <summary>
    /// 三国战-战斗
    /// </summary>
    CAMP_WAR = 204,
    /// <summary>
    /// 领袖战战斗
    /// </summary>
    CAMP_LEADER = 205,
    /// <summary>
    /// 阵营对战
    /// </summary>
    CAMP = 202,
    /// <summary>
    /// 悬赏战斗
    /// </summary>
    CAMP_HUNT = 207,
    /// <summary>
    /// 堂口战
    /// </summary>
    GANG_WAR = 208,
    /// <summary>
    /// 联网PVE单人战斗
    /// </summary>
    ONLINE_PVE_DEFAULT = 100,
    ///联网PVE组队
    ONLINE_PVE_TEAM=101,
    ///联网PVE组队副本
    ONLINE_PVE_TEAM_TASK=102,
    ///联网PVE世界BOSS
    ONLINE_PVE_WORLD_BOSS = 103,
    /// <summary>
    /// 精英鸡才战报
    /// </summary>
    ONLINE_PVE_DY_ELITE = 104,
    /// <summary>
    /// BOSS无才战报
    /// </summary>
    ONLINE_PVE_DY_BOSS = 105,
};

///战斗类型枚举
public enum BattleTypeEnum
{
    /// <summary>
    /// Declaration order sets the values, NONE being 0, so inserting a member shifts every later
    /// value.
    /// </summary>
    NONE,
    //1.PVE 所有联网战斗都是PVE战斗
    PVP_ONLINE_PVE,
    //2.PVP 包括本地战斗
    PVP_ONLINE_PVP,
};

///场景操作类型
public enum MapMode
{
    //不能pk的场景
    forbidPK,
    //能够pk的场景
    allowPK,
};

///阵营包括中立阵营
public enum MapCampEnum
{
    /// <summary>
    /// Declaration order sets the values, none being 0; these run one higher than the matching
    /// CampRank and HeroCamp values, where erengu is 1 and wulinmeng is 2.
    /// </summary>
    none,
    erengu,
    wulinmeng,
    zhongli,
};

///功能npc类型
public enum NpcFuncType
{
    normal,
    business,
    task,
    active,
    pk,
    limitTimeTask,
    monster,
    /// <summary>
    /// campWar is pinned to 8, which leaves 7 unused after monster at 6; campLeader and the members
    /// after it count up from 9.
    /// </summary>
    campWar = 8,
    campLeader,
    criminal,
    robot,
    boss,
    chaseBoard,
    wander110,
    rewardBoard,
    drink,
    testFormation, // npc类型 试炼场
    teamWanted,//悬赏
    teamWantedMonster, //悬赏怪
    worldBossMonster,  // npc类型 世界BOSS 开始战斗按钮
    dongYingElite,  // 东陵
    dongYingBoss,	// 东陵
    // Further kinds that Npc.cs handles (head icons, world boss challenge, closed features)
    player,
    suFuJa,
    wanted,
    mission,
    exchange,
    eliteMonster,
    worldBoss,
};

///小地图标记类型
public enum LookAtType
{
    lookAt,
    zero,
    none,
};

///战斗分支
public enum FightWithOtherType
{
    qiecuo,
    pinzhan,
};

///战斗操作类型
public enum FightOperationType
{
    auto,
    noneAuto,
};

public enum PaopaoType
{
    ///系统类型
    SYSTEM = 1,
    ///用户类型
    USER = 2,
};

///聊天频道
public enum ChatChannel
{
    SYSTEM = 1,
    WORLD = 2,
    CAMP = 3,
    GUILD = 4,
    TEAM = 5,
    PRIVATE = 6,
    CURRENT = 7,
    PAOPAO = 8,
};

///地图场景操作类型
enum MapSyncType
{
    ///混合服务器
    SCENE_TYPE_MIX = 0,
    ///场景只线服务器
    SCENE_TYPE_ONLINE = 1,
    ///阵营战场景大地图小地图
    SCENE_TYPE_CAMP_WAR = 2,
    ///跟后台玩游戏模块
    SCENE_TYPE_SINGLE = 3,
    ///帮派战
    SCENE_TYPE_GANG_WAR = 4,
    /// <summary>
    /// The values skip 5 and 6, so code must not loop over a contiguous range of scene types.
    /// </summary>
    SCENE_ZHENYING = 7,
    SCENE_TYPE_OTHER = 100,
}

///平台类型
public enum BuildPlatform
{
    WebPlayer,
    Standalones,
    IOS,
    Android,
    WP8,
};

///动作属性类型
public enum MetaOp
{
    /// <summary>
    /// Each operation is a single bit so that several can be combined in one value; ALL is
    /// 1|2|4|16|32|8 = 63.
    /// </summary>
    None = 0,
    Add = 1,
    Sub = 2,
    Mul = 4,
    Div = 8,
    Eq = 16,
    Neg = 32,
    /// <summary>
    /// A new operation needs its own power of two and must also be added to ALL.
    /// </summary>
    ALL = Add | Sub | Mul | Eq | Neg | Div
};

///绘制图
public enum GraphDebugMode
{
    //0
    Areas,
    //1
    G,
    //2
    H,
    //3
    F,
    //4
    Penalty,
    //5
    Connections,
    //6
    Tags,
}

//网格动态更新线程
public enum GraphUpdateThreading
{
    UnityThread,
    SeparateThread,
    SeparateAndUnityInit
};

//节点属性枚举
public enum PathState{
  //Path is just created. It has not been assigned to the pathfinding system yet. It is processed by the Seeker.
  Created,
  //The path is waiting to be calculated.
  PathQueue,
  //The pathfinding system is currently calculating the path. It might be waiting to return to the queue later if e.g multithreading is enabled.
  Processing,
  //The path is calculated and waiting to be returned to the Seeker through a delegate.
  ReturnQueue,
  //The path has been returned to the Seeker. It can now be discarded.
  Returned
}

/// <summary>
/// Declaration order sets the values, NotCalculated being 0, which is therefore also the value of a
/// default-initialised field.
/// </summary>
public enum PathCompleteState
{
    //The path has not yet been fully calculated
    NotCalculated,
    //An error occurred when trying to calculate the path
    Error,
    //The path is complete
    Complete,
    //The path is not complete, it is partial
    Partial
}

//维系绘制状态枚举
public enum PathLog {
    None,
    Normal,
    Heavy,
    InGame,
    OnlyErrors,
}

public enum EffectPathType
{
    /// <summary>
    /// Only stay is given an explicit value; line and parabola count up from it as 1 and 2.
    /// </summary>
    stay = 0,
    line,
    parabola,
}

public enum EffectTargetType
{
    origin = 0,
    target,
    left,
    right,
    forward,
    back
}

public enum BufferEnum
{
    /// <summary>
    /// These members have no explicit values, so reordering them changes the number of every later
    /// member.
    /// </summary>
    ACTOR_SKILL_1_2,
    ACTOR_SKILL_1_3,
    ACTOR_SKILL_2_2,
    ACTOR_SKILL_2_3,
    ACTOR_SKILL_3,
    ACTOR_SKILL_4,
    ACTOR_SKILL_5,
    BI_SHA,
    IS_HIDE_PLAYER,
    IS_CLICKED_HETI_SKILL,
    IS_PlAYED_PURSUE,
    IS_PLAYER_NOT_ALIVE,
    IS_QUICK_FIGHT_OPEN,
    IS_SHOWED_AutoFight_TIPS,
    IS_Fight_ChatMode,
}

public enum CampTuiDir
{
    CAMP_LEFT,
    CAMP_RIGHT,
};

/// <summary>
/// 动画类型，Update迭代时处理
/// </summary>
public enum FadeInOutStatus
{
    /// <summary>
    /// The AfterCollision variants differ from In, Out and InOut only by waiting for a collision
    /// before they start.
    /// </summary>
    In,
    Out,
    InOut,
    In_OutAfterCollision,
    InAfterCollision,
    OutAfterCollision,
    InOutAfterCollision,
}


/// <summary>
/// 物品的使用类型，客户端设置，decapi不管
/// </summary>
public enum ItemUseType
{
    /// <summary>
    /// 批量
    /// </summary>
    BATCH = 1,
    /// <summary>
    /// 单个
    /// </summary>
    SINGLE = 2,

    /// <summary>
    /// 不可使用
    /// </summary>
    CAN_NOT_USE = 3,

    /// <summary>
    /// 打开英雄升级面板
    /// </summary>
    OPEN_HERO_LEVEL_UP = 4,

    /// <summary>
    /// 打开星魂界面
    /// </summary>
    OPEN_HERO_LEVEL_STAR = 5,

    /// <summary>
    /// 打开钻石界面
    /// </summary>
    OPEN_DIAMOND = 6,

    /// <summary>
    /// 打开装备界面
    /// </summary>
    OPEN_EQUIP = 7,

    /// <summary>
    /// 打开圣杯界面
    /// </summary>
    OPEN_HERO_LEVEL_JIEJI = 8,

    /// <summary>
    /// 打开精炼界面
    /// </summary>
    OPEN_REFINING = 9,

    /// <summary>
    /// 打开洗练界面
    /// </summary>
    OPEN_PURIFICATION = 10,

    /// <summary>
    /// 打开译电界面
    /// </summary>
    OPEN_CAMP = 11,
    /// <summary>
    /// 打开抽奖界面
    /// </summary>
    OPEN_CHOU_JIANG = 12,
    /// <summary>
    /// 打开转正界面
    /// </summary>
    OPEN_ChangePanel = 13,  
    /// <summary>
    /// 选择类型格式
    /// </summary>
    CHOICE_ITEM_PANEL = 14,//选择礼包类型 

    /// <summary>
    /// 查找好友界面
    /// </summary>
    OPEN_FINDONLINE_PLAYER = 15,

};

/// <summary>
/// 物品来源类型，客户端设置，decapi不管
/// </summary>
public enum ItemEnum
{
    /// <summary>
    /// 背包物品
    /// </summary>
    BAG = 0,
    /// <summary>
    /// 英雄碎片
    /// </summary>
    HERO_PART = 1,
    /// <summary>
    /// 装备碎片
    /// </summary>
    EQUIP = 2,
};

/// <summary>
/// 整个游戏的上层结构枚举
/// </summary>
public enum SceneEnum
{
    /// <summary>
    /// 表示主界面，登录场景
    /// </summary>
    CITY,

    /// <summary>
    /// 表示主界面了，登录场景
    /// </summary>
    BATTLE,

    /// <summary>
    /// 表示外边进来（非本界面转化过来的）
    /// </summary>
    ACTIVE,

    /// <summary>
    /// ROLE, RECRUIT and NullMap take the values 3, 4 and 5 from declaration order.
    /// </summary>
    ROLE,

    RECRUIT,

    NullMap,
}

public enum SecretBookAttribute
{
    ATTR_NONE,
    ATTR_PHYSIC_DMG,    //物理伤害
    ATTR_MAGIC_DMG,     //法术伤害
    ATTR_PHYSIC_DEF,    //物理防御
    ATTR_MAGIC_DEF,     //法术防御
    ATTR_HP,            //生命
    ATTR_ATK_SPEED,     //攻击速度
    ATTR_CHASE,         //追击
    ATTR_CRIT,          //暴击
    ATTR_CRIT_ADD,      //暴击伤害
    ATTR_CAPTIVE,       //俘获
    ATTR_SHOT,          //洗炼
    ATTR_DODGE,         //闪避
};

public enum SecretBookBagMode
{
    NORMAL,
    REWRITE,
    REWRITE_SURE,
};

public enum MapIDEnum
{
    /// <summary>
    /// Map ids are explicit and not ordered by value; the 500-range holds activity maps and the
    /// 100-range holds field maps.
    /// </summary>
    jingCheng = 100,
    nanHai = 130,//南海
    qiuCi = 133,
    eRenGu = 137,
    wuLingMeng = 136,
    cangLongLing = 138,
    zhenYingZhan = 500,
    menPaiZhan = 501,
    worldBoss = 502,
    dongYingRuQin = 503,
    yaBiao = 145,
};

public enum BuildType
{
    NONE = 0,
    /// <summary>
    /// The values skip 1 to 3, so a zero value means NONE rather than a real building.
    /// </summary>
    BAOXIANG = 4,
    COIN = 5,
}

///改名结果
enum CHANGE_NAME_ERR
{
    /// <summary>
    /// Declaration order sets the values, CHANGE_NAME_SUC being 0.
    /// </summary>
    CHANGE_NAME_SUC,
    CHANGE_NAME_RES,
    CHANGE_NAME_REPEAT,
    CHANGE_NAME_INVALID,
}

public enum CampRank
{
    erengu = 1,
    wulinmeng = 2,
}

public enum CampRankType
{
    rewardRank = 1,
    chaseRank = 2,
}

public enum ConnectionType
{
    Connection,
    ModifyNode,
}

public enum EventActorType
{
    /// <summary>
    /// NONE is -1, so APPEAR takes 0 and the move types follow in order; a default-initialised
    /// field therefore reads as APPEAR, not NONE.
    /// </summary>
    NONE = -1,
    APPEAR,
    DISAPPEAR,
    STAND,
    MOVE_TO_NPC,
    MOVE_TO_WAYPOINT,
    MOVE_TO_RANDOM,
    MOVE_TO_HERO,
}

public enum FormationType
{
    /// <summary>
    /// FU_BEN starts at 1 and the rest count up to MENG_PAI, which is 7; 0 is not a member.
    /// </summary>
    FU_BEN = 1,
    ZI_JIN,
    FANG_SHOU,
    YOU_LING_SHAN_ZHUANG,
    PI_PEI_SAI,
    SHOU_LING_ZHAN,
    MENG_PAI,
}

public enum FubenEnum
{
    PU_TONG = 1,
    JING_YING = 2,
    /// <summary>
    /// The values jump from 2 to 19, so the two test types are not adjacent to the normal ones.
    /// </summary>
    TEST_SINGLE = 19,
    TEST_TEAM = 20,
}

public enum FubenPanelOpenFlag
{
    NORMAL,
    TREASURE,
}

public enum HappyForestType
{
    jiu = 1,
    se,
    cai,
    qi,
}

public enum HeroAbilityType
{
    attack,
    defense,
    life,
    skill,
    team,
}

public enum HeroCamp
{
    erengu = 1,
    wulinmeng = 2,
}

public enum HeroPanelTag
{
    SHENG_JI = 1,
    JI_NENG,
    SHENG_JIE,
    SHENG_XING,
    XIU_LIAN,
}

public enum HeroSignType
{
    /// <summary>
    /// all is pinned to 201, and the five element signs follow as 202 to 206.
    /// </summary>
    all = 201,
    jin,
    mu,
    shui,
    huo,
    tu,
}

public enum Heuristic
{
    Manhattan,
    DiagonalManhattan,
    Euclidean,
    None,
}

public enum JewelShowPageType
{
    jewel_page = 1,
    fengling_page = 2,
}

public enum LayerConst
{
    Default,
    Map,
    NGUI,
    Hide,
    Interactive,
    Avatar,
}

public enum LuaEnumType
{
    /// <summary>
    /// Values start at 1, so 0 is not a member.
    /// </summary>
    AAA = 1,
    BBB,
    CCC,
    DDD,
}

/// <summary>
/// All is 3, which equals U3dObj | NetObj; it keeps that meaning only if U3dObj stays 1 and NetObj
/// stays 2.
/// </summary>
public enum ObjAmbig
{
    None,
    U3dObj,
    NetObj,
    All,
}

public enum PaopaoActiveType
{
    /// <summary>
    /// The values run from FRIEND at 1 to FRIEND_2 at 13.
    /// </summary>
    FRIEND = 1,
    LOVE,
    JOKE,
    COMPLAIN,
    BEG,
    FIGHT,
    GOLD,
    XS,
    STRENGTH,
    DIAMOND,
    RESOURCE,
    XIULIAN,
    FRIEND_2,
}

public enum PaopaoSendType
{
    NORMAL,
    FRIEND,
    GANG,
    ZY,
    RANDOM,
    TEDING,
}

public enum PaopaoTxtType
{
    systemTxt,
    otherTxt,
    myTxt,
}

public enum PopType
{
    TxtPop = 1,
    Rewardpop,
    EffectPop,
}

public enum RandomMoveCoordinates
{
    None,
    XY,
    XZ,
    YZ,
    XYZ,
}
