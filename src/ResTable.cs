/*
 * Lists the numeric identifiers that UI modules are keyed by, plus a small struct of string
 * settings for a module's child node. Every ModuleEnum member has an explicit value, so inserting
 * or reordering members changes no existing number. The values fall into separate numeric blocks
 * with gaps rather than one dense range. Because of those gaps, an int cast to ModuleEnum may name
 * no member: Enum.IsDefined tells the two cases apart, and ToString prints such a value as its
 * bare number.
 */
using UnityEngine;

public enum ModuleEnum
{
	/// <summary>
	/// Zero is default(ModuleEnum), so an unassigned field or a fresh array element of this type
	/// reads as UI_NONE.
	/// </summary>
	UI_NONE = 0,					//空界面 
	
	// 登录界面		
	UI_LOGIN_FIRST = 4,
	/// <summary>
	/// The login block runs 4, 5, 7, 8, 9 and leaves 6 unused, so stepping by one from
	/// UI_LOGIN_FIRST to UI_LOGIN_WAIT meets an undefined value.
	/// </summary>
	UI_LOGIN_INPUT = 5,
	UI_LOGIN_SERVER = 7,
	UI_LOGIN_ROLE = 8,
	UI_LOGIN_WAIT = 9,
	// 常驻界面
	UI_TOOL_BAR = 10,
	UI_MainHeroHead = 11,
	UI_MainMenu = 12,		
	UI_MainTaskAndTeam = 13,				     //新版本的主界面任务面板的面板	
	UI_CHAT_TOOLBAR = 14,				 	//聊天窗口部分

	// 战斗回放相关界面
	UI_BATTLE_AI_TEST = 2001,
	UI_BATTLE_RESULT = 2002,

	UI_FUBEN = 3001,
	UI_TASK = 3002,
	UI_DIALOGUE = 3003,
    UI_NPC_LOG = 3004,
	UI_TASK_TEMPLATE = 3005,
	UI_ACTOR_SKILL = 3006,
	/// <summary>
	/// 3007 is skipped between UI_ACTOR_SKILL and UI_ITEM_BAG.
	/// </summary>
	UI_ITEM_BAG = 3008,
	UI_PLAYER_INFO = 3009,
	UI_HERO = 3010,
	UI_HERO_JINJIE = 3011,
	UI_FORMATION = 3012,
	UI_LOTTERY_MAIN = 3013,
	UI_REINFORCEMENT = 3014,
	UI_REINFORCEMENT_JINJIE = 3015,
	UI_FUBEN_ENTER = 3016,
	UI_FUBEN_SAODANG = 3017,
	UI_XING_NENG = 3018,
	UI_HERO_ENGRAVE = 3019,
	UI_HERO_ENGRAVE_LIST = 3020,
	UI_HERO_ENGRAVE_MAIN = 3021,
	UI_CHAT = 3022,
	UI_CHAT_SETTING_PANEL = 3023,
	UI_MAIL = 3024,
	/// <summary>
	/// 3325 lies far from its neighbours 3024 and 3025, so Enum.GetValues and any sort by value put
	/// UI_MAIL_DETAIL after UI_PIPEI_SELECT_PVE (3139) and before UI_ALARM (4001), not next to
	/// UI_MAIL.
	/// </summary>
	UI_MAIL_DETAIL = 3325,
	UI_HERO_FUBEN = 3025,
	/// <summary>
	/// The run jumps from 3025 to 3036, leaving 3026 to 3035 unnamed.
	/// </summary>
	UI_HERO_FUBEN_REWARD_PREVIEW = 3036,
	UI_HERO_FUBEN_RADAR = 3037 ,
	UI_HERO_FUBEN_LEVEL_INFO = 3038,
	UI_HERO_FUBEN_TOTAL_REWARD = 3039,
	UI_GUILD_LIST = 3041,
	UI_GUILD_CREATE = 3042,
	UI_GUILD_INFO = 3043,
	UI_GUILD_VERIFY = 3044, 	   //竞结盟申请管理界面
	UI_GUILD_DONATE_RANK_PANEL = 3045, 
	UI_APP_OPEN = 3046, 
	UI_WELFARE	= 3047,
	UI_WELFARE_QIAN_DAO_INTRO = 3048, 
	UI_FRIEND = 3049,
	UI_FRIEND_ADD = 3050,
	UI_FRIEND_DELETE = 3051,
	UI_OPEN_SERVER_ZHAN_DOU_LI = 3053,
	UI_OPEN_SERVER_ZHAN_DOU_LI_INTRO = 3054,
	/// <summary>
	/// 3055 to 3090 are unused; this member opens a sparse group at 3091, 3094 and 3096 to 3100.
	/// </summary>
	UI_FORMATION_youlinshanzhuang = 3091,
	UI_ExploreRewardOnce = 3094,
	UI_NewFormation = 3096,
	UI_ExploreReward = 3097,
	UI_Explore = 3098,
	UI_ExploreRule = 3099,
	UI_ExploreShopNew = 3100,
	UI_EQUIP = 3103,
	UI_YS = 3104,
	UI_YSTips = 3105,
	UI_StoneCompose = 3106,
	UI_MaterialSource = 3107,
	UI_SelectEquip         = 3108,
	UI_Qualifying = 3109,	//技巧竞技场
	/// <summary>
	/// UI_Qualifying_success and UI_Qualifying_fail share one descriptive comment, as do
	/// UI_Qualifying_report and UI_Qualifying_score, yet each pair has two distinct values; go by
	/// the names and numbers, not the comments.
	/// </summary>
	UI_Qualifying_success = 3110,//技巧竞技场通关奖励 
	UI_Qualifying_fail = 3111,	//技巧竞技场通关奖励 
	UI_Qualifying_report = 3112,	//技巧竞技场评论报告
	UI_Qualifying_score = 3114,	//技巧竞技场评论报告
	UI_USE_ITEM_PANEL = 3116,	//圣器使用界面
	UI_SELL_ITEM_PANEL = 3117,	//出售物品界面
	UI_FORMATION_PREVIEW = 3119,	//选择装备和选择英雄的界面
	UI_PIPEI_FIRST=3120,	//randomGroup  匹配赛
	UI_PIPEI_SELECT=3121,//randomGroup
	UI_PIPEI_FORMATION=3122,//randomGroup
	UI_PIPEI_ENTER=3123,//randomGroup
	UI_PIPEI_SHOP=3124,//randomGroup
	UI_PIPEI_LEVEL=3125,//randomGroup
	UI_PIPEI_INVITE=3126,//randomGroup
	UI_PIPEI_ACCEPT=3127,//randomGroup
	UI_PIPEI_RULE=3128,//randomGroup
	UI_ACTOR_INFO=3129,
	UI_VIP						= 3130,
	UI_SYSTEM_NEWS				= 3131,
	UI_FIGHT_PANEL              = 3132,
	UI_FORCE_COMPARE            = 3133,
	UI_COMPARE_MINIMIZE         = 3134,
	UI_REWAEDS_PANEL 			= 3135,
	UI_FIGHT_RESLUT             = 3136,
	UI_SEVEN_GIFTS              = 3137,
	UI_ACTIVE_TIME              = 3138,
	/// <summary>
	/// UI_PIPEI_SELECT_PVE carries the randomGroup tag of the 3120 to 3128 members but sits at
	/// 3139, after 3129 to 3138, so a range check over 3120 to 3128 leaves it out.
	/// </summary>
	UI_PIPEI_SELECT_PVE = 3139,//randomGroup

	/// <summary>
	/// The 4000 block starts here; 4017 and 4022 are skipped further down.
	/// </summary>
	UI_ALARM = 4001,
	UI_ALERT = 4002,
	UI_ALARM_1 = 4003,
	UI_ALERT_1 = 4004,
	UI_PLAYER_TIP  = 4005,         //角色头像人物上的信息（等级，称号 VIP等级）
	UI_SYS_MSG_PANEL = 4006,
	UI_SCROLL_MSG_PANEL = 4007,
	UI_ITEM_DROP_TIPS = 4008,       //掉落信息
	UI_RECRUIT_PANEL = 4009,        //英雄招募主面板
	UI_SINGLE_RECRUIT_PANEL = 4010, //英雄单次招募面板 
	UI_ONE_RECRUIT_RESULT_PANEL = 4011,  //单次英雄招募结果展示  
	UI_TEN_RECRUIT_RESULT_PANEL=4012,
	UI_RECRUIT_HERO_PANEL = 4013,			 //10次招募展示英雄面板
	UI_HERO_PREVIEW_PANEL = 4014,       //英雄图鉴大图界面
	UI_GET_HERO_PANEL = 4015,         //获得新英雄界面
	UI_NEW_EQUIP= 4016,
	UI_ShortCutList = 4018,
	UI_ShortCutItem = 4019,
	UI_ITEM_TIPS = 4020,		   //设计的通用物品提示
	UI_FIT_SKILL_PANEL = 4021,         //装备和合体技能
	UI_CONNECT_ALARM = 4023,
	UI_LoadingBar = 4024,
	UI_Fight  = 4025,
	UI_YAOYIYAO = 4026,
	UI_HappyForest = 4027,
	UI_HappyEnd    = 4028,
	UI_GANG_FLAG_PANEL = 4029,   //帮派战映射面板
	UI_FORCE_ALARM = 4030,       //帮派战映射相关
	UI_Change_Strong = 4031,     //战力变化
	UI_Fast_help = 4032,         //帮派战提示
	UI_NPC_Active = 4033,        //东营入侵小红点和提示
	UI_GuideDialogPanel = 4034,   //指引对话界面
	UI_SelectCamp = 4035,         //选择阵营界面
	/// <summary>
	/// 4036 to 4038 share one comment, and UI_TOTAL_STORE at 4090 and UI_TotalStoreBuyPanel at 4193
	/// are separate members again.
	/// </summary>
	UI_STORE =4036,               //商店面板
	UI_Store_Buy = 4037,               //商店面板
	UI_Store_Mystery =4038,               //商店面板
	UI_HERO_HANDBOOK_PANEL = 4039,   //英雄图鉴
	UI_HERO_INFO_PANEL         = 4040,
	/// <summary>
	/// UI_SelectCamp, UI_CampPanel and UI_CAMP_TIME_COME carry the same descriptive comment but are
	/// three distinct values: 4035, 4041 and 4088.
	/// </summary>
	UI_CampPanel = 4041,         //选择阵营界面

	// NEW
	UI_ACTIVE = 4042,
	UI_HERO_ALL_STAR_INFO_PANEL = 4043, // 英雄面板
    /// <summary>
    /// UI_SKILL_INFO_PANEL (4044) and UI_HERO_SKILL_INFO_PANEL (4129) have the same comment but
    /// different values.
    /// </summary>
    UI_SKILL_INFO_PANEL = 4044, // 一般的技能面板
	UI_ProgressBar = 4045,          //进度条界面
	UI_GANG_TURNTABLE_PANEL = 4046,   //帮派抽奖面板
	UI_CampWarSignUp = 4047,           //阵营战报名界面

	UI_CampRewardScan = 4048,    //阵营战奖励面板（可以提出删掉放到action 一类的东西中）
	UI_CampResult = 4049,        //阵营战结算面板
	UI_CampPlayerList = 4050,    //阵营成员面板
	UI_GANG_SKILL_PANEL = 4051,  //帮派技能
	UI_LeaderHunt = 4052,//领袖战
	UI_LeaderHuntApply = 4053,
	UI_GANG_TRIAL_PANEL = 4054,//帮派试炼面板

	/// <summary>
	/// 4055 to 4057 are skipped, and after 4064 the next value is 4071.
	/// </summary>
	UI_CONVOY_WREST_PANEL	   = 4058,	// 押镖与截镖的首页
	UI_CONVOY_INFO_PANEL	   = 4059,	// 押镖与截镖
	UI_WREST_SEARCH_PANEL	   = 4060,	// 搜索
	UI_CONVOY_TEAM_PANEL	   = 4061,	// 队伍
	UI_CONVOY_RESULT_PANEL	   = 4062,	// 成功失败的界面，图片名 = 					"zhentan"
	UI_LeaderHuntElimination = 4063,
	UI_VIP_ITEM_TIPS           = 4064,      //VIP特权提升说明面板

	UI_RANKING_MAIN            = 4071,
	UI_ActiveTip                = 4072,     //推送界面
	UI_YOULINGSHANZHUANG = 4073,			// 地图-押镖
	UI_PET_MAIN				=4081,//宠物界面
    UI_GET_POWER_PANEL = 4082, //购买体力界面
	UI_RECRUIT_REWARD_PANEL = 4083, //积分兑换界面
	UI_EXAM_BATTLE_RESULT=4084, //科举答题面板
	UI_WORLD_MAP_PANEL=4085, //世界地图一级地图面板
	UI_BATTLE_RESULT_PIPEISAI = 4086,
	UI_RECRUIT_RESULT_PANEL = 4087,
	UI_CAMP_TIME_COME = 4088,  //选择阵营界面
	UI_BUFF_TIP_PANEL = 4089,
	UI_TOTAL_STORE = 4090,

	UI_ALERT_2 = 4091,
	UI_HERO_QUALIFICATION_PANEL = 4092,//英雄资质面板

	UI_LEVEL_UP_PANEL = 4093,                   //角色级升级等级
	UI_BaoShi = 4094,                       //抽卡界面 
	UI_JINGYING_FUBEN_RESULT_PANEL=4095,                   //精英副本结算界面
	/// <summary>
	/// UI_MonsterBattleResult repeats the comment of 4095 but has its own value, 4096.
	/// </summary>
	UI_MonsterBattleResult=4096,                   //精英副本结算界面
	
	UI_FUNCTION_NPC_DIALOG_PANEL=4097,       //功能性npc对话界面
	UI_BattleDieReborn=4098, //战斗死亡复活界面
	UI_GANG_TRIAL_RAIDS_RESULT_PANEL =4099, // 帮派试炼扫荡结果
	UI_CDKEY_EXCHANGE_PANEL=4100,// 兑换码兑换界面
	//客户端的连接界面
	UI_CONNECT_FAIL_PANEL  = 4101,

	/// <summary>
	/// The values from 4093 to 4107 run without a gap, counting UI_CONNECT_FAIL_PANEL at 4101 just
	/// above.
	/// </summary>
	UI_TASK_ITEM_TIPS = 4102,     // 任务物品提示界面
	UI_PAOPAO_BOX = 4103,              //泡泡互动箱子面板
	UI_PK_TIPS = 4104,           //PK对话
	UI_CHASE_BOARD = 4105,  //追击角色
	UI_REWARD_RANK = 4106, //酒馆功能NPC界面
	UI_EQUIP_INFO_PANEL  = 4107, //材料物品和装备物品的新版信息界面


	/// <summary>
	/// 4108 to 4129 are contiguous; 4130 is then skipped before UI_GANG_EXPLANATION_PANEL at 4131.
	/// </summary>
	UI_ENEMY_DELETE              = 4108,      //仇人删除提示
	UI_TEAM_PANEL				 = 4109,      //组队面板
	UI_ENEMY_BUFF_SELECT         = 4110,  //仇敌buff换取界面
	UI_TEAM_INVITE_PANEL         = 4111  ,           //查找玩家界面
	UI_WAIT_ENTER_TEAM_PANEL     = 4112,  //等待进入队伍界面
	UI_SET_TEAM_LEVEL_PANEL        = 4113,  // 设置队伍难易程度
	UI_YOULING_TURNTABLE         =4114,//邮灵宝箱
	UI_FLOWER_PANEL              =4115,   //鲜花
	UI_MoneyTreePanel            =4116    ,    //摇钱树界面
	UI_PLAYER_HANDLE_PANEL       =4117,      //请求好友与玩家操作界面
	UI_GUIDE_MASK                = 4118,          //引导说话的遮罩
	UI_FORMATION_COMPARE         = 4119,      //对比阵法
	UI_REWARD_LIST_PANEL         = 4120,          //奖励列表界面
	UI_HERO_UP_STAR_PANEL        = 4121,           //reinfor的界面
	UI_RES_RECOVERY_ALERT_PANEL  = 4122,
	UI_QUICK_FIGHT = 4123, //快速战斗面板
	UI_FIRST_RECHARGE_PANEL = 4124,
    UI_RECHARGE_RANK_RULE_PANEL = 4125,//充值排行规则面板
    UI_RECHARGE_RANK_PANEL = 4126,//充值排行面板
    UI_CONSUMPTION_PANEL = 4127,//带大最高消费面板
	UI_DRINK_ACTIVITY = 4128, //醉玲珑面板
	UI_HERO_SKILL_INFO_PANEL = 4129, // 一般的技能面板
	UI_GANG_EXPLANATION_PANEL = 4131,
	UI_DISTRIBUTION_REWARD_PANEL  = 4132,
	UI_DISTRIBUTION_RECORD_PANEL  = 4133,
	UI_HERO_FUBEN_TREASURE_PANEL	 = 4134,
	/// <summary>
	/// After 4134 the numbering jumps to 4144.
	/// </summary>
	UI_GangWars = 4144, // 帮派试炼所在帮战面板
	UI_FACTION_BATTLE = 4145,//派系战恢复界面
	UI_FACTION_PRELIMINARIES     =4146,//派系战预赛
	 // 四组队副本需要新功能
	 UI_TEAM_FUBEN_PANEL = 4147, // 组队副本首页
	 /// <summary>
	 /// The UI_TEAM_FUBEN_ members at 4147 to 4150 and 4152 surround UI_SecretBook at 4151, and
	 /// UI_TEAM_FUBEN_CREATE_PANEL sits apart at 4192.
	 /// </summary>
	 UI_TEAM_FUBEN_REWARD_PANEL = 4148, // 组队副本奖励预览
	 UI_TEAM_FUBEN_SEARCH_PANEL = 4149, // 组队副本搜索玩家

	 UI_TEAM_FUBEN_LEADER_PANEL = 4150, // 组队副本队长详情
	 UI_SecretBook=4151,	//秘籍界面
	UI_TEAM_FUBEN_WIN_PANEL  = 4152, // 组队副本过关界面
	 UI_TEST_NPC_DIALOG_PANEL = 4153, //试炼专用的npc面板
	 UI_TITLE_PANEL =4154, // 称号面板
	 UI_TEAM_LEVEL_SELECT_PANEL = 4155,
	 UI_PK_APPLY_PANEL = 4156,//pk应战面板
	 //三国战报名界面
	 UI_CAMP_SIGNONUP = 4170,
	 /// <summary>
	 /// 4157 to 4169 are unused before this pair at 4170 and 4171.
	 /// </summary>
	 UI_CAMP_SIGNONUP_RULE = 4171,

	 UI_CAMP_BATTLE = 4172,

	/// <summary>
	/// 4173 to 4177 and 4181 are unused around this block.
	/// </summary>
	UI_FORMATION_TUTORIAL_PANEL      = 4178,

	UI_QUALITIFY_RANK_PANEL = 4179,		// 技巧竞技排行榜
	UI_HERO_FUBEN_FORMATION = 4180,
	UI_ACTIVITIES_PANEL = 4182,			// 活动面板
	UI_QUALITIFY_RANK_RULE = 4183,		// 技巧竞技排行规则
	UI_AUTO_BUY_ALERT_PANEL = 4184,		// try to auto buy
	UI_RedStoreBuy = 4185,//购买的弹窗面板
	UI_SecretBookDetialInfo = 4186,		//秘籍详细信息界面
	UI_SYS_PICTURE_NOTIFY_PANEL       = 4187,
	UI_SYS_TEXT_NOTIFY_PANEL          =4188,
	UI_WORLD_BOSS_MAIN					= 4189,	// 世界BOSS首页
	UI_WORLD_BOSS_REWARD				= 4190,	// 世界BOSS奖励
	UI_WORLD_BOSS_RANK					= 4191,	// 世界BOSS排行榜
	UI_TEAM_FUBEN_CREATE_PANEL	      = 4192,	//旅途难度创建队伍界面
	UI_TotalStoreBuyPanel			= 4193,//商店购买面板

	/// <summary>
	/// 4194 is skipped; from 4195 the values run to 4202 without gaps.
	/// </summary>
	UI_TRIAL_DISTRIBUTION_PANEL =4195,

	UI_TARGETLEVEL = 4196,//等级目标

	UI_StrongerPanel = 4197,//背包怎么变强提示面板

	UI_RULE_PANEL = 4198,//规则面板

	UI_DONG_YING_DIALOG_PANEL = 4199,//东影入侵npc面板

	UI_DISTINGSHUED_PRIVILEGE = 4200,//显示显赫特权的界面

	UI_VIP_TEST = 4201,//显示VIP体验界面

	UI_GA_LOGO_PANEL = 4202,

	/// <summary>
	/// The final block covers 5000 to 5020 with no gap, and UI_LIANHUA_SELECT at 5020 is the
	/// largest value in the enum.
	/// </summary>
	UI_FACTION_COMBATAREA= 5000,
	UI_FACTION_COMBATATTACK=5001,
	UI_FACTION_COMBATDEFENCE=5002,
	UI_FACTION_COMBATRULE=5003,
	UI_FACTION_COMBATLEADERDEFENCE=5004,
	UI_FACTION_COMBATINFO=5005,
	UI_FACTION_COMBATWINORLOSE=5006,
	UI_FACTION_COMBATLOG=5007,
	UI_FACTION_RANKOFSEASON=5008,
	UI_ChangeNamePanel = 5009,			//改名界面

	UI_PaiweiRankReward = 5010,		//排位赛奖励预览面板

	UI_CHOICE_ITEM_PANEL = 5011,//快捷选择弹窗	

	UI_ItemAlert = 5012,        // 载花卡公告界面

	UI_ONLINE_GIFT_PANEL	 =5013,//在线礼包界面

	/// <summary>
	/// The five UI_Information_ members take 5014 to 5018 in a row, so UI_Information_Yellow plus
	/// an offset of 0 to 4 stays defined; for example, offset 2 gives 5016, UI_Information_Blue.
	/// </summary>
	UI_Information_Yellow = 5014,//黄色公告
	UI_Information_Pink =5015,
	UI_Information_Blue = 5016,
	UI_Information_Purple = 5017,
	UI_Information_Green =5018,

	UI_LIANHUA = 5019, // 联画面板
	UI_LIANHUA_SELECT = 5020, // 选择联画面板
}

/// <summary>
/// 界面子节点的显示配置
/// </summary>
public struct ModuleChild
{
	/// <summary>
	/// ModuleChild is a struct of strings, so default(ModuleChild) has all five fields null, and
	/// assigning it copies the five references.
	/// </summary>
	public string childName;
	public string font;
	public string labelContent;
	public string atlas;
	public string spriteName;
}
