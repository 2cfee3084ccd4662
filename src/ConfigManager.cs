/*
 * Loads the client's configuration tables and keeps them in memory so the rest of the game can
 * look them up. Setup asks Main to fetch each named binary table or XML document; each request
 * raises a total counter, and each loader callback runs the matching parser, raises a finished
 * counter and sets IsParseConfComplete once the two meet, which also drives Progress. Most binary
 * parsers follow one pattern: a row count in the first four bytes, then one Read per row, with
 * rows stored in a dictionary or list and rows whose key is zero or negative usually skipped. Most
 * XML texts are handed to other classes' Setup methods. The lookup helpers then search these maps,
 * and two parsers read maps filled by earlier tables, so they rely on those tables having been
 * parsed first.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using UnityEngine;

/// <summary>
/// Shared through SingletonInstance&lt;ConfigManager&gt;; code in this class also reaches it as
/// ConfigManager.Instance, as getCurrentPlayerLevelFubenID does.
/// </summary>
public class ConfigManager : SingletonInstance<ConfigManager>
{
    /// <summary>
    /// Unlike the table fields below, this map is created when the object is built, because
    /// ParseServerConf adds servers to it one at a time instead of replacing it with a freshly
    /// parsed table.
    /// </summary>
    public Dictionary<int, ServerConf> serverMap = new Dictionary<int, ServerConf>();
    /// <summary>
    /// Table fields like this one start as null and are replaced wholesale by their parser, so
    /// reading one before its table has been loaded gives null and its lookups throw
    /// NullReferenceException.
    /// </summary>
    public Dictionary<int, PieceSplitConf> pieceSplitMap = null;
    public Dictionary<int, HeroAbilityConf> heroAbilityConfMap = null;
    /// <summary>
    /// Filled by ParseAppOpenTips as a list in table order, so repeated ids are kept rather than
    /// rejected.
    /// </summary>
    public List<AppOpenTipsConf> appOpenTipsConfList;
    /// <summary>
    /// Filled by ParseLocationConf; every GetLocation* method scans this list linearly and falls
    /// back to its first entry.
    /// </summary>
    public List<LocationConf> locationConfList;

    /// <summary>
    /// Raised by one in each ParseConf or ParseXml callback after its parser returns; together with
    /// _totalConf it drives Progress and CheckParseConfComplete.
    /// </summary>
    private float _currentParseConfComplete = 0f;
    /// <summary>
    /// Raised by one each time a table load is requested. Both counters are floats so Progress
    /// divides without integer truncation.
    /// </summary>
    private float _totalConf = 0f;

    /// <summary>
    /// Each GetLocationList overload stores its most recent result here; every call assigns a brand
    /// new list, so a list handed out earlier is not changed by later calls.
    /// </summary>
    public List<string> locationName1List;
    public List<string> locationName2List;
    public List<string> locationName3List;

    /// <summary>
    /// Share of requested tables whose parser has finished. Example: 30 tables done out of 120
    /// requested gives 0.25. Before any request both counters are zero, and 0f/0f gives NaN rather
    /// than 0.
    /// </summary>
    public float Progress
    {
        get { return _currentParseConfComplete / _totalConf; }
    }

    private bool isParseConfComplete = false;

    /// <summary>
    /// Set to true by CheckParseConfComplete once every requested table has been parsed; the public
    /// setter also lets other code reset or force the flag.
    /// </summary>
    public bool IsParseConfComplete
    {
        get { return isParseConfComplete; }
        set { isParseConfComplete = value; }
    }

    /// <summary>
    /// Keyed by the row's ID; filled by ParseNpcOfFirstFightConf, which skips rows whose ID is 0 or
    /// less.
    /// </summary>
    public Dictionary<int, NpcOfFirstFightConf> npcOfFirstFightConfMap = null;

    /// <summary>
    /// Built together with BiographyConfMap by ParseNpcBiographyConf: this map has one entry per
    /// NPC row, the other one grouped entry per biography listing its NPC ids.
    /// </summary>
    private Dictionary<int, NpcBiographyConf> NpcBiographyConfMap = null;//npc表
    private Dictionary<int, BiographyConf> BiographyConfMap = null;//传记表

    /// <summary>
    /// Every row of the news table in table order, with no id filter; GetSysNotifyConf scans it by
    /// type.
    /// </summary>
    private List<ActiveSysMsgConf> activeNews = null;

    public Dictionary<int, PetConf> petMap = null;

    /// <summary>
    /// Keyed by dialogId with no filter; RandomDialog indexes it directly.
    /// </summary>
    private Dictionary<int, DialogConf> dialogMap = null;

    public Dictionary<int, BattleScoreLevelConf> BattleScoreLevelConfDict = null;

    public Dictionary<int, PaopaoConf> PaopaoConfDict = null;

    public Dictionary<int, PaopaoVoiceConf> PaopaoVoiceConfDict = null;

    public Dictionary<int, KeyValueConf> KeyValueConfDict = null;

    /// <summary>
    /// Keyed by id; GetFubenRewardConf uses the indexer, so an unknown id throws.
    /// </summary>
    private Dictionary<int, FubenRewardConf> fubenRwdDic = null;

    public Dictionary<int, ChatFloorConf> ChatFloorConfDict = null;

    /// <summary>
    /// Keyed by the row's level cast to uint, to match the uint parameter of GetRefiningConfig.
    /// </summary>
    private Dictionary<uint, RefiningConf> refiningConfDic = null;     //洗炼

    /// <summary>
    /// Keyed by the rate field rather than by an id; GetPurificationConfig returns null for a rate
    /// not present.
    /// </summary>
    private Dictionary<int, PurificationConf> purificationConfDic = null;   //净化

    /// <summary>
    /// Keyed by ID, but GetFubenLuckyRewardConf searches the values by item type, quality and
    /// reward type rather than by key.
    /// </summary>
    private Dictionary<int, FubenLuckyRewardConf> fubenLuckyConfMap = null;

    /// <summary>
    /// Only the tips text of each loading-tips row is kept, not the row object.
    /// </summary>
    private List<string> loadingTipsList = null;

    private List<ActiveTimeConf> activeTimeConf = null;  //开启时间

    /// <summary>
    /// A single object read from the whole ybToGold document, not a per-row map.
    /// </summary>
    private ExchangeGoldConf exchangeGoldConf = null;

    private Dictionary<int, BattleFieldConf> battleFieldMap = null;//竞技场段位

    /// <summary>
    /// Built from the itemstore document; getStoreItemInfoById reads its totalIDType entries.
    /// </summary>
    public StoreItemConf storeItemConf;//商城里的信息集合

    private System.Collections.Generic.Dictionary<int, HeroActionEffectConf> heroActionEffectConfDic = null;

    public Dictionary<int, ToysRewards> toysRewardsConfMap = null;

    public Dictionary<int, BuffConf> buffConfMap = null;

    /// <summary>
    /// Keyed by each rank row's start value; getRobitRankConfByRank turns consecutive starts into
    /// rank bands.
    /// </summary>
    public Dictionary<int, RobitRankConf> robitMap = null;

    /// <summary>
    /// NPC ids gathered from the fubens listed by the robot rank rows, without duplicates.
    /// </summary>
    public List<int> robitNpcList = null;

    /// <summary>
    /// When several rows share a strengthen_level, the last one read is kept; compare chongzhuMap,
    /// which keeps the first.
    /// </summary>
    public Dictionary<int, EquipStrengthenConf> strengthenMap = null;

    public Dictionary<int, EquipUpgradeConf> equipUpgradeMap = null;

    public Dictionary<int, EquipChongZhuConf> chongzhuMap = null;

    public Dictionary<int, SealLevelConf> SealsMap = null;

    public Dictionary<int, Stone> StonesMap = null;

    public Dictionary<int, YSConf> ysMap = null;

    public Dictionary<int, EquipConf> equipMap = null;

    public Dictionary<int, SabcAwardConf> sabcdMap = null;

    public Dictionary<int, TaskDialogueConf> maintaskdialogMap = null;

    public Dictionary<int, TaskConf> maintaskMap = null;

    /// <summary>
    /// Filled from rows with stepType 30: campNpcMap for taskType 7 and rewardNpcMap for taskType
    /// 4, each mapping the number before the first '#' in stepParameter to that row's task id.
    /// </summary>
    public Dictionary<int, int> campNpcMap = null;
    public Dictionary<int, int> rewardNpcMap = null;

    /// <summary>
    /// The first row of the task table that was accepted into maintaskMap, in table order.
    /// </summary>
    public TaskConf firstTask;

    /// <summary>
    /// Name parts from the name table; GetRandomName picks one nickname and two parts from the girl
    /// or boy lists.
    /// </summary>
    List<string> girlName1List = null;
    List<string> girlName2List = null;
    List<string> boyName1List = null;
    List<string> boyName2List = null;
    List<string> nickNameList = null;

    /// <summary>
    /// Sizes of the name-part lists, cached at the end of ParseNameConf and used as the bounds for
    /// Random.Next in GetRandomName.
    /// </summary>
    int girlName1Count = 0;
    int girlName2Count = 0;
    int boyName1Count = 0;
    int boyName2Count = 0;
    int nicNameCount = 0;

    /// <summary>
    /// Names already handed out by GetRobotRandomName; replaced with an empty list each time the
    /// name table is parsed.
    /// </summary>
    public List<string> robotUsedNameList = null;

    private static readonly System.Random nameRandom = new System.Random();

    private List<string> gangFirstNameList = null;   //名字的第一段
    private List<string> gangSecondNameList = null; //名字的第二段

    /// <summary>
    /// Every fuben row with a non-zero ID; testSingleMap and testTeamMap below hold some of the
    /// same objects again, keyed by LevelLimit instead of ID.
    /// </summary>
    public Dictionary<int, FubenConf> fubenMap = null;
    //单人竞技场副本
    public Dictionary<int, FubenConf> testSingleMap = null;
    //组队竞技场副本
    public Dictionary<int, FubenConf> testTeamMap = null;
    public Dictionary<int, HeroConf> heroConfMap = null;
    /// <summary>
    /// Counted by ParseHeroConf from rows with isOpen set and exposed through AllOpenHeroCount.
    /// </summary>
    private uint allOpenHeroCount;
    public Dictionary<int, HeroMingkeConf> heroMingkeConfDictionary = null;
    public Dictionary<int, SkillConf> skillMap = null;
    public Dictionary<int, SkillHeroConf> skillHeroDic = null;
    public Dictionary<int, SkillDesConf> skillDesMap = null;
    /// <summary>
    /// Keyed by the first six decimal digits of each SkillProcConf id, so several rows share one
    /// list, in the order they were read.
    /// </summary>
    public Dictionary<int, List<SkillProcConf>> skillProcMap = null;
    public Dictionary<int, NpcConf> npcMap = null;
    /// <summary>
    /// Filled from NpcConf.fubenId; a second NPC naming the same fubenId makes ParseNpcConf throw
    /// on Add.
    /// </summary>
    public Dictionary<int, int> npcBattleMap = null;//一个副本只有一个对应的NPC ID
    public Dictionary<int, MapElementConf> mapElementConfMap = null;
    public Dictionary<int, ItemConf> itemConfMap = null;
    public Dictionary<int, ReinforcementConf> reinforcementConfMap = null;
    public Dictionary<int, XingNengConf> xingNengConfMap = null;
    public Dictionary<int, HeroFubenConf> heroFubenConfMap = null;
    public Dictionary<int, AppOpenConf> appOpenConfMap = null;
    /// <summary>
    /// Rows of the app-open table with a non-zero teamType, in table order; GetTeamActiveConf
    /// returns the first match.
    /// </summary>
    public List<AppOpenConf> teamActiveFunList = null;//主界面上的组队报名活动
    /// <summary>
    /// Ids of app-open rows with a non-zero newTag.
    /// </summary>
    public List<int> showNewAppList = null;
    public Dictionary<int, BuildConf> buildMap = null;
    public Dictionary<int, MapConf> mapConfMap = null;

    public Dictionary<int, ActiveConf> mapConfActive = null;
    public Dictionary<int, ActivenessConf> activenessDict = null;

    public Dictionary<int, SecretBookConf> SecretBookConfDict = null;
    public Dictionary<int, SecretBookAttributeConf> SecretBookAttributeConfDict = null;
    public Dictionary<int, SecretBookExpConf> SecretBookExpConfDict = null;
    public Dictionary<int, SecretBookOpenConf> secretBookOpenConfDict = null;

    /// <summary>
    /// Keyed by the row's attriID cast to the SecretBookAttribute enum rather than by an int.
    /// </summary>
    public Dictionary<SecretBookAttribute, SecretBookColorConf> secretBookColorConfDict = null;
    public Dictionary<int, HappyForestFubenRewardConf> happyForestFuebnRewardDict = null;

    // Vip表
    public Dictionary<int, VipConf> vipConfDictionary = null;

    /// <summary>
    /// Largest level over every VIP row read, starting from 1; rows left out of vipConfDictionary
    /// still count.
    /// </summary>
    public int maxVipLevel;//VIP表中最高级别

    public Dictionary<int, TitleConf> titleConfDictionary = null;

    /// <summary>
    /// baseFormationTutorialList holds rows of type 0 and hiheFormationTutorialList rows of type 1;
    /// rows of any other type are dropped.
    /// </summary>
    public List<FormationTutorialConf> baseFormationTutorialList = null;

    public List<FormationTutorialConf> hiheFormationTutorialList = null;

    // 目标等级配置
    public Dictionary<int, TargetLevelConf> TargetLevelConfDictionary = null;

    // 匹配布阵
    public Dictionary<int, MatchingLineUpConf> MatchingConfDictionary = null;

    //功能引导
    public Dictionary<int, StrongerConf> StrongerConfDict = null;

    /// <summary>
    /// Keyed by module name; when two module elements share a name, the first one wins.
    /// </summary>
    public Dictionary<string, ModuleXml> moduleXmlMap = null;

    /// <summary>
    /// Only queues loads: each ParseConf or ParseXml call raises the request counter and hands a
    /// parser to the loader, and the parsing runs later in the loader callbacks.
    /// ParseToysRewardsConf reads maintaskMap and ParseRobitRankConf reads fubenMap, and the fuben
    /// and task tables are requested before either of them here.
    /// </summary>
    public  void Setup()
    {
        ParseConf("name", ParseNameConf);
        //副本
        ParseConf("fuben", ParseFubenConf);
        //英雄        
        ParseConf("hero", ParseHeroConf);
        //英雄命格
        ParseConf("heroMingke", ParseHeroMingkeConf);
        //技能
        ParseConf("skill", ParseSkillConf);
        //技能说明
        ParseConf("skillDes", ParseSkillDesConf);
        //技能效果
        ParseConf("skillProc", ParseSkillProcConf);
        //NPC
        ParseConf("npc", ParseNpcConf);
        //主线任务
        ParseConf("task", ParseMainTaskConf);
        //任务对白
        ParseConf("taskDialog", ParseMainTaskDialogConf);
        //评价奖励
        ParseConf("SabcdAward_task", ParseSabcdConf);
        //装备
        ParseConf("equip", ParseEqpConf);
        //道具
        ParseConf("item", ParseItemConf);
        //宝石
        ParseConf("stone", ParseStonesConf);
        //封灵
        ParseConf("seal", ParseSealsConf);
        //玉石
        ParseConf("ys", ParseYSConf);
        //增援
        ParseConf("reinforcement", ParseReinforcementConf);
        //装备重铸表
        ParseConf("equipChongZhu", ParseChongZhuConf);
        //装备强化表
        ParseConf("equipStrengthen", ParseStrengthenConf);
        //装备升级表
        ParseConf("equipUpgrade", ParseEquipUpgradeConf);
        //性能等级表
        ParseConf("xingneng", ParseXingNengConf);
        //机器人段位表
        ParseConf("robitRank", ParseRobitRankConf);
        //英雄挖宝副本
        ParseConf("heroFuben", ParseHeroFubenConf);
        //奖励表
        ParseConf("toysRewards", ParseToysRewardsConf);
        //buff表
        ParseConf("buff", ParseBuffConf);
        //英雄行为表(播放音效表)
        ParseConf("heroActionEffect", ParseHeroActionEffectConf);
        //功能开启表
        ParseConf("appOpen", ParseAppOpenConf);
        //建筑表
        ParseConf("build", ParseBuildConf);
        //帮派名称
        ParseConf("gangName", ParseGangNameConf);
        //地图表格
        ParseConf("map", ParseMapConf);
        //活动表
        ParseConf("ActiveTotal", ParseActiveConf);
        //竞技场
        ParseConf("battleField", ParseBattleFieldConf);
        //VIP
        ParseConf("vip", ParseVipConf);
        //名将传
        ParseConf("npcBiography", ParseNpcBiographyConf);
        //系统公告
        ParseConf("ActiveNews", ParseactiveSysConf);
        //活动开启时间
        ParseConf("ActiveTime", ParseActiveTimeConf);
        //宠物
        ParseConf("pet", ParsePetConf);
        //剧情对话
        ParseConf("dialog", ParseDialogConf);
        //加载界面TIP
        ParseConf("loadingTips", ParseLoadingTipsConf);
        //战力等级
        ParseConf("battleScoreLevel", ParseBattleScoreLevelConf);
        //聊天气泡
        ParseConf("paopao", ParsePaopaoConf);
        //聊天语音
        ParseConf("paopaoVoice", ParsePaopaoVoiceConf);
        //洗炼解锁
        ParseConf("refining", ParseRefiningConf);
        //净化解锁
        ParseConf("purification", ParsePurificationConf);
        //幸运奖励
        ParseConf("luckyReward", ParseFubenLuckyRewardConf);
        //聊天攻略
        ParseConf("chatFloor", ParseChatFloorConf);
        //副本奖励
        ParseConf("fubenReward", ParseFubenRewardConf);
        //键值
        ParseConf("keyValue", ParseKeyValueConf);
        //活跃度
        ParseConf("Activeness", ParseActivenessConf);
        //天书功能
        ParseConf("SecretBook", ParseSecretBookConf);
        //天书属性
        ParseConf("SecretBookAttribute", ParseSecretBookAttributeConf);
        //天书专精
        ParseConf("SecretBookExp", ParseSecretBookExpConf);
        //天书开启
        ParseConf("SecretBookOpen", ParseSecretBookOpenConf);

        ParseConf("SecretBookColor", ParseSecretBookColorConf);
        //称号表
        ParseConf("title", ParseTitleConf);
        //子系统功能引导表
        ParseConf("formationTutorial", ParseFormationTutorialComf);
        //无尽之乐奖励
        ParseConf("HappyForestReward", ParseHappyForestFubenRewardConf);
        //目标等级
        ParseConf("TargetLvel", ParseTargetLevelComf);
        //一键匹配布阵
        ParseConf("MatchingLineUp", ParseMatchingConf);
        //强化战力提示
        ParseConf("Stronger", ParseStrongerConf);
        //技能和武将对应表
        ParseConf("SkillHero", ParseSkillHeroConf);
        //爆机吐槽
        ParseConf("ChatPlayerName", ParseChatPlayerNameConf);
        //第一次战斗具体对话
        ParseConf("npcOfFirstFight", ParseNpcOfFirstFightConf);
        //阵营战规则
        ParseConf("FactionCombatRule", ParseFactionCombatRuleConf);
        //导入地方地名
        ParseConf("location", ParseLocationConf);
        //碎片丹药分解
        ParseConf("pieceSplit", ParsePieceSplit);
        //英雄能力
        ParseConf("heroAbility", ParseHeroAbility);

        ParseConf("appOpenTips", ParseAppOpenTips);

        //文本表
        ParseXml("language", LanguageXml.Setup);
        //模块加载xml
        ParseXml("moduleGridPreload", SingletonInstance<ModuleGridPreloadXml>.Instance.Setup);
        //结交人物表
        ParseXml("MapConfig", ParseMapElementConf);
        //商城表
        ParseXml("itemstore", ParseStoreItemConf);
        //元宝兑换银两表
        ParseXml("ybToGold", ParseExchangeGoldConf);
        //引导表        
        ParseXml("guide", ParseGuideConf);

        ParseXml("guild", ParseGuildConf);
        //帮派试炼
        ParseXml("guildTrail", ParseGuildTrailConf);
        //帮派运镖
        ParseXml("guild_convey", ParseGuildConvoyConf);
        //充值表
        ParseXml("sysMassive", ParseSysMassive);
        //英雄
        ParseXml("heroMassive", ParseHeroMassive);
        //技能
        ParseXml("userskill", ParseUserSkillConf);
        //天降惊喜表
        ParseXml("match", ParseMatchConf);
        //VIP充值表
        ParseXml("vipTaoCan", ParseVipTaoCanConf);
        //英雄积分表
        ParseXml("paiweiscore", ParsePaiweiScoreConf);

        ParseXml("welf", ParseWelfConf);
        //七天登录表
        ParseXml("seven_login", ParseSevenLogin);
        //品阵表
        ParseXml("pinzhan", ParsePinZhan);
        //开服活动表
        ParseXml("openserver_act", ParseOpenServer);
        //积分商城
        ParseXml("massiveShop", ParseTotalStore);

        ParseXml("simulateDialog", ParseDialong);

        ParseXml("happy_forest", ParseHappyForest);

        ParseXml("buff", ParseBuffRepeatType);
        //七日活动
        ParseXml("7dayjoy", ParseSevenDaysActive);
        //帮助tips
        ParseXml("helpTipsIcon", ParseHelpTips);

        ParseXml("gangLogo", ParseGangLogo);
        //好友求助表
        ParseXml("miss_team", ParseTeamFuben);
        //开服返利
        ParseXml("osrebate", ParseRechargeRebate);
        //感恩活动表
        ParseXml("huikui", ParseThanksgivingActivity);
        //阵营战表
        ParseXml("guildbattle", ParseGangWarReward);

        ParseXml("qualitify_reward", ParseQualitifyReward);

        ParseXml("redstore", ParseRedStore);

        ParseXml("fanli", ParseRebateActivity);

        ParseXml("investfund", ParseOpenServerFund);
        //世界BOSS
        ParseXml("world_boss", ParseWorldBoss);
        //每日首充
        ParseXml("dayfirstrecharge", ParseDayFirstRecharge);
        //规则表
        ParseXml("rule", SingletonInstance<RuleXml>.Instance.Setup);

        // Module definitions go into moduleXmlMap through ParseModuleXml.
        ParseXml("Module", ParseModuleXml);

        //VIP7尊享表
        ParseXml("vip7", ParseVip7Conf);

        ParseXml("choujiang", SingletonInstance<ChouJiangXml>.Instance.Setup);

        ParseXml("newguildbattle", SingletonInstance<FactionCombatXml>.Instance.Setup);

        ParseXml("merge_server_act", SingletonInstance<PriceXml>.Instance.Setup);


        ParseXml("holiday_act", SingletonInstance<HolidayXml>.Instance.Setup);
        //在线奖励
        ParseXml("online_rew", SingletonInstance<OnlineGiftXml>.Instance.Setup);

        ParseXml("resrecover", ParseResRecover);
    }

    /// <summary>
    /// Rows with id 0 or less are dropped; the rest stay in table order in a list rather than a
    /// map, so repeated ids are all kept.
    /// </summary>
    private void ParseAppOpenTips(byte[] obj)
    {
        appOpenTipsConfList = new List<AppOpenTipsConf>();
        // The row count is the first four bytes read as an Int32 in the platform's byte order; the
        // same BinayUtil object is then handed to every row's Read along with the whole buffer.
        int num = BitConverter.ToInt32(obj, 0);
        BinayUtil BU = new BinayUtil(obj);
        for (int i = 0; i < num; i++)
        {
            AppOpenTipsConf conf = new AppOpenTipsConf();
            conf.Read(obj, BU);
            if (conf.id > 0)
            {
                appOpenTipsConfList.Add(conf);
            }

        }
    }


    /// <summary>
    /// Rows with id above 0 go into the map; Dictionary.Add throws ArgumentException when a
    /// positive id repeats. The row count from the header is logged first.
    /// </summary>
    private void ParseHeroAbility(byte[] obj)
    {
        heroAbilityConfMap = new Dictionary<int, HeroAbilityConf>();
        int num = BitConverter.ToInt32(obj, 0);
        BinayUtil BU = new BinayUtil(obj);
        Debug.Log("ParseHeroAbility length " + num);
        for (int i = 0; i < num; i++)
        {
            
            HeroAbilityConf conf = new HeroAbilityConf();
            conf.Read(obj, BU);
            if (conf.id> 0)
            {
                heroAbilityConfMap.Add(conf.id, conf);
            }
         
        }
    }


    private void ParsePieceSplit(byte[] obj)
    {
        // Keyed by id; rows with id 0 or less are skipped and a repeated positive id throws on
        // Add.
        pieceSplitMap = new Dictionary<int, PieceSplitConf>();
        int num = BitConverter.ToInt32(obj, 0);
        BinayUtil BU = new BinayUtil(obj);
        for (int i = 0; i < num; i++)
        {
            PieceSplitConf conf = new PieceSplitConf();
            conf.Read(obj, BU);
            if (conf.id > 0)
            {
                pieceSplitMap.Add(conf.id, conf);
            }
        }
    }

    //解析地名地图
    private void ParseLocationConf(byte[] obj)
    {
        // Rows with id 0 or less are skipped; the list keeps table order, which decides both the
        // order of names returned by GetLocationList and which row the fallbacks pick.
        locationConfList = new List<LocationConf>();
        int num = BitConverter.ToInt32(obj, 0);
        BinayUtil BU = new BinayUtil(obj);
        for (int i = 0; i < num; i++)
        {
            LocationConf conf = new LocationConf();
            conf.Read(obj, BU);
            if (conf.id > 0)
            {
                locationConfList.Add(conf);
            }

        }
    }

    //获取地名，1级地名
    public List<string> GetLocationList()
    {
        // Distinct area1 values in the order they first appear. Example: rows (A,x), (B,y), (A,z)
        // give [A, B]. The list is rebuilt on every call and also stored in locationName1List.
        locationName1List = new List<string>();
        for (int i = 0; i < locationConfList.Count; i++)
        {
            LocationConf conf = locationConfList[i];
            if (locationName1List.IndexOf(conf.area1) < 0)
            {
                locationName1List.Add(conf.area1);
            }
        }
        return locationName1List; 
    }

    //获取地名，2级地名
    public List<string> GetLocationList(string area1)
    {
        // Distinct area2 values among rows whose area1 equals the argument, in first-seen order;
        // an unknown area1 gives an empty list.
        locationName2List = new List<string>();
        for (int i = 0; i < locationConfList.Count; i++)
        {
            LocationConf conf = locationConfList[i];
            if (conf.area1 == area1)
            {
                if (locationName2List.IndexOf(conf.area2) < 0)
                {
                    locationName2List.Add(conf.area2);
                }
            }
        }
        return locationName2List;
    }

    //获取地名，3级地名
    public List<string> GetLocationList(string area1, string area2)
    {
        // Distinct area3 values among rows matching both area1 and area2; an unmatched pair gives
        // an empty list.
        locationName3List = new List<string>();
        for (int i = 0; i < locationConfList.Count; i++)
        {
            LocationConf conf = locationConfList[i];

            if (conf.area1 == area1 && conf.area2 == area2)
            {
                if (locationName3List.IndexOf(conf.area3) < 0)
                {
                    locationName3List.Add(conf.area3);
                }
            }
        }
        return locationName3List;
    }

    /// <summary>
    /// Returns the id of the row matching all three names, or of the table's first row when nothing
    /// matches, since GetLocationConf falls back to it.
    /// </summary>
    public int GetLocationId(string name1, string name2, string name3)
    {
        return GetLocationConf(name1, name2, name3).id;
    }

    /// <summary>
    /// Linear search for the row whose three area names all equal the arguments, compared with
    /// string equality.
    /// </summary>
    public LocationConf GetLocationConf(string name1, string name2, string name3)
    {
        for (int i = 0; i < locationConfList.Count; i++)
        {
            LocationConf lc = locationConfList[i];
            if (lc.area1 == name1 && lc.area2 == name2 && lc.area3 == name3)
            {
                return lc;
            }
        }
        // With no match the first row is returned, so callers cannot tell a fallback from a real
        // match; with an empty table this index throws ArgumentOutOfRangeException.
        return locationConfList[0];
    }

    /// <summary>
    /// Same linear search by id, with the same first-row fallback when the id is absent.
    /// </summary>
    public LocationConf GetLocationConf(int id)
    {
        for (int i = 0; i < locationConfList.Count; i++)
        {
            LocationConf lc = locationConfList[i];
            if (lc.id == id)
            {
                return lc;
            }
        }
        return locationConfList[0];
    }


    /// <summary>
    /// Returns the first row flagged isDefault in table order, else the first row of the table.
    /// </summary>
    public LocationConf GetDefaultLocationConf()
    {
        for (int i = 0; i < locationConfList.Count; i++)
        {
            LocationConf lc = locationConfList[i];
            if (lc.isDefault)
            {
                return lc;
            }
        }
        return locationConfList[0];
    }

    private void ParseResRecover(string obj)
    {
        // The text goes straight to the ResRecoverXml singleton's Setup.
        SingletonInstance<ResRecoverXml>.Instance.Setup(obj);
    }

    #region 阵营战的规则

    /// <summary>
    /// The whole table is read as one object into the FactionCombatRuleConf singleton, which gets
    /// the full buffer and a fresh BinayUtil rather than a per-row loop.
    /// </summary>
    public void ParseFactionCombatRuleConf(byte[] bytes)
    {
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        SingletonInstance<FactionCombatRuleConf>.Instance.Read(bytes,BU);
    }
    #endregion

    #region 第一次战斗具体对话

    //第一次战斗具体对话
    private void ParseNpcOfFirstFightConf(byte[] obj)
    {
        // Keyed by the uppercase ID field; rows with ID 0 or less are skipped, and a repeated
        // positive ID throws on Add.
        npcOfFirstFightConfMap = new Dictionary<int, NpcOfFirstFightConf>();
        int num = BitConverter.ToInt32(obj, 0);
        BinayUtil BU = new BinayUtil(obj);
        for (int i = 0; i < num; i++)
        {
            NpcOfFirstFightConf conf = new NpcOfFirstFightConf();
            conf.Read(obj, BU);
            if (conf.ID > 0)
            {
                npcOfFirstFightConfMap.Add(conf.ID, conf);
            }
        }
    }

    #endregion

    private void ParseDayFirstRecharge(string txt)
    {
        SingletonInstance<DayFirstRechargeXml>.Instance.Setup(txt);
    }

    private void ParseWorldBoss(string txt)
    {
        SingletonInstance<WorldBossXml>.Instance.Setup(txt);
    }

    private void ParseOpenServerFund(string txt)
    {
        OpenServerFundXml.Setup(txt);
    }

    private void ParseRebateActivity(string txt)
    {
        SingletonInstance<RebateActivityXml>.Instance.Setup(txt);
    }

    private void ParseQualitifyReward(string txt)
    {
        SingletonInstance<QualitifyRewardXml>.Instance.Setup(txt);
    }

    private void ParseRedStore(string txt)
    {
        RedStoreXml.Setup(txt);
    }

    private void ParseGangWarReward(string txt)
    {
        SingletonInstance<GangWarXml>.Instance.Setup(txt);
    }

    /// <summary>
    /// Two singletons each read the same document text.
    /// </summary>
    private void ParseThanksgivingActivity(string txt)
    {
        SingletonInstance<ThanksgivingActivityXml>.Instance.Setup(txt);
        SingletonInstance<ThanksgivingActivityXml2>.Instance.Setup(txt);
    }

    private void ParseRechargeRebate(string txt)
    {
        SingletonInstance<RechargeRebateXml>.Instance.Setup(txt);
    }

    private void ParseTeamFuben(string txt)
    {
        SingletonInstance<TeamFubenXml>.Instance.Setup(txt);
    }

    private void ParseGangLogo(string txt)
    {
        SingletonInstance<GangLogoXml>.Instance.Setup(txt);
    }

    private void ParseHelpTips(string txt)
    {
        HelpTipsXml.Setup(txt);
    }

    private void ParseSevenDaysActive(string txt)
    {
        SingletonInstance<SevenDaysActiveXml>.Instance.Setup(txt);
    }

    private void ParseBuffRepeatType(string txt)
    {
        SingletonInstance<BuffRepeatTypeXML>.Instance.Setup(txt);
    }

    private void ParseHappyForest(string txt)
    {
        HappyForestXML.Setup(txt);
    }
    private void ParseDialong(string txt)
    {
        SingletonInstance<DialogContentXml>.Instance.Setup(txt);

    }

    private void ParsePinZhan(string txt)
    {
        SingletonInstance<PinZhanXML>.Instance.Setup(txt);

    }

    private void ParseOpenServer(string txt)
    {
        OpenServerXML.Setup(txt);
    }

    private void ParseSevenLogin(string txt)
    {
        SingletonInstance<SevenLoginGiftsXML>.Instance.Setup(txt);

    }

    private void ParseTotalStore(string txt)
    {
        TotalStoreXML.Setup(txt);
    }

    private void ParsePaiweiScoreConf(string txt)
    {
        SingletonInstance<PaiweiScoreXml>.Instance.Setup(txt);
    }

    private void ParseWelfConf(string txt)
    {
        WelfareXML.Setup(txt);
    }

    private void ParseGuildConf(string txt)
    {
        SingletonInstance<GuildXml>.Instance.Setup(txt);
    }

    private void ParseGuildTrailConf(string txt)
    {
        SingletonInstance<GangTrialXml>.Instance.Setup(txt);
    }

    private void ParseGuildConvoyConf(string txt)
    {
        SingletonInstance<GangConvoyXml>.Instance.Setup(txt);
    }

    /// <summary>
    /// One document configures three classes; each Setup receives the full text.
    /// </summary>
    private void ParseSysMassive(string txt)
    {
        BuyPowerXML.Setup(txt);
        HeroMingkeXML.Setup(txt);
        ScenePVPXml.Setup(txt);
    }

    /// <summary>
    /// Five classes read the same hero document, each receiving the full text.
    /// </summary>
    private void ParseHeroMassive(string txt)
    {
        HeroShengjieXML.Setup(txt);
        HeroShengxingXML.Setup(txt);
        HeroXiulianXML.Setup(txt);
        ReinforcementShengjieXML.Setup(txt);
        BattleSpeedConstXml.Setup(txt);
    }

    private void ParseUserSkillConf(string txt)
    {
        ActorSkillXML.Setup(txt);
    }

    private void ParseMatchConf(string txt)
    {
        PipeisaiXMLInfo.Setup(txt);
    }

    private void ParseVipTaoCanConf(string txt)
    {
        VipRechargeXML.Setup(txt);
    }

    private void ParseVip7Conf(string txt)
    {
        DistinguishedPrivilegeXML.Setup(txt);
    }

    /// <summary>
    /// Registers one binary table: the request is counted now, and the completion only after
    /// function has parsed the bytes in the loader callback. If function throws, the finished count
    /// is not raised, so IsParseConfComplete stays false and Progress stays below 1.
    /// </summary>
    private void ParseConf(string name, Action<byte[]> function)
    {
        _totalConf += 1f;

        // The callback's tag argument is not passed on; only the loaded bytes reach the parser.
        Main.Instance.StartLoadBytes(name, "Conf", (bytes, tag) =>
        {
            function(bytes);

            _currentParseConfComplete += 1f;

            CheckParseConfComplete();
        });
    }

    /// <summary>
    /// Same counting as ParseConf, but the loader is asked for a text resource under the "Xml" tag
    /// and the parser receives a string.
    /// </summary>
    private void ParseXml(string name, Action<string> function)
    {
        _totalConf += 1f;

        Main.Instance.StartLoadXml(name, "Xml", (txt, tag) =>
        {
            function(txt);

            _currentParseConfComplete += 1f;

            CheckParseConfComplete();
        });
    }

    /// <summary>
    /// Only ever sets the flag to true; using &gt;= rather than == still sets it if the finished
    /// count goes past the total.
    /// </summary>
    private void CheckParseConfComplete()
    {
        if (_currentParseConfComplete >= _totalConf)
        {
            isParseConfComplete = true;
        }
    }

    /// <summary>
    /// 名将传
    /// </summary>
    /// <param name="bytes"></param>
    private void ParseNpcBiographyConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Both maps are rebuilt together. Each NPC row with npcID above 0 is stored, and its
        // biographyID either joins an existing BiographyConf's NPCList or creates one named from
        // this row. Example: rows (npc 5, bio 1) and (npc 7, bio 1) give one BiographyConf 1 with
        // NPCList [5, 7]; the second row's biographyName is not used.
        NpcBiographyConfMap = new Dictionary<int, NpcBiographyConf>();
        BiographyConfMap = new Dictionary<int, BiographyConf>();
        int num = System.BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            NpcBiographyConf conf = new NpcBiographyConf();
            conf.Read(bytes, BU);
            if (conf.npcID > 0)
            {
                // A repeated positive npcID throws here before the biography grouping runs.
                NpcBiographyConfMap.Add(conf.npcID, conf);
                //传记表         
                if (BiographyConfMap.ContainsKey(conf.biographyID))
                {
                    BiographyConfMap[conf.biographyID].NPCList.Add(conf.npcID);
                }
                else
                {
                    BiographyConf biographyconf = new BiographyConf();
                    biographyconf.biographyID = conf.biographyID;
                    biographyconf.biographyName = conf.biographyName;
                    biographyconf.NPCList.Add(conf.npcID);
                    BiographyConfMap.Add(conf.biographyID, biographyconf);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns the live map, not a copy, so changes made by a caller affect every other user.
    /// </summary>
    public Dictionary<int, BiographyConf> getBiographyMap()
    {
        return BiographyConfMap;
    }

    public Dictionary<int, NpcBiographyConf> getNpcBiographyMap()
    {
        return NpcBiographyConfMap;
    }

    private void ParseactiveSysConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Every row is kept in table order, with no id filter.
        activeNews = new List<ActiveSysMsgConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ActiveSysMsgConf conf = new ActiveSysMsgConf();
            conf.Read(bytes, BU);
            activeNews.Add(conf);
        }
        #endregion
    }

    private void ParsePetConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Only id 0 is skipped here, so negative ids are stored; a repeated id throws on Add.
        petMap = new Dictionary<int, PetConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            PetConf conf = new PetConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                petMap.Add(conf.id, conf);
            }
        }

        #endregion
    }

    private void ParseDialogConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // No filter: every row goes in, and a repeated dialogId throws ArgumentException.
        dialogMap = new Dictionary<int, DialogConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            DialogConf conf = new DialogConf();
            conf.Read(bytes, BU);
            dialogMap.Add(conf.dialogId, conf);
        }

        #endregion
    }

    private void ParseBattleScoreLevelConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Keyed by level; getBattleScoreLevel expects these keys to run 1, 2, 3 and so on.
        BattleScoreLevelConfDict = new Dictionary<int, BattleScoreLevelConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            BattleScoreLevelConf conf = new BattleScoreLevelConf();
            conf.Read(bytes, BU);
            if (conf.level > 0)
            {
                BattleScoreLevelConfDict.Add(conf.level, conf);
            }
        }

        #endregion
    }


    private void ParsePaopaoConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by the bubble type rather than an id; rows with type 0 or less are skipped.
        PaopaoConfDict = new Dictionary<int, PaopaoConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            PaopaoConf conf = new PaopaoConf();
            conf.Read(bytes, BU);
            
            if (conf.type > 0)
            {
                PaopaoConfDict.Add(conf.type, conf);
            }
        }
        #endregion
    }

    private void ParsePaopaoVoiceConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Keyed by id; rows with id 0 or less are skipped.
        PaopaoVoiceConfDict = new Dictionary<int, PaopaoVoiceConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            PaopaoVoiceConf conf = new PaopaoVoiceConf();
            conf.Read(bytes, BU);

            if (conf.id > 0)
            {
                PaopaoVoiceConfDict.Add(conf.id, conf);
            }
        }
        #endregion
    }

    private void ParseKeyValueConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Keyed by the key field; rows with key 0 or less are skipped.
        KeyValueConfDict = new Dictionary<int, KeyValueConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            KeyValueConf conf = new KeyValueConf();
            conf.Read(bytes, BU);

            if (conf.key > 0)
            {
                KeyValueConfDict.Add(conf.key, conf);
            }
        }
        #endregion
    }

    private void ParseFubenRewardConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Keyed by id, skipping only id 0.
        fubenRwdDic = new Dictionary<int, FubenRewardConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);

        for (int i = 0; i < num; i++)
        {
            FubenRewardConf conf = new FubenRewardConf();

            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                fubenRwdDic.Add(conf.id, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// Uses the indexer, so an id not in the table throws KeyNotFoundException instead of returning
    /// null.
    /// </summary>
    public FubenRewardConf GetFubenRewardConf(int id)
    {
        return fubenRwdDic[id];
    }


    private void ParseChatFloorConf(byte[] bytes)
    {

        #region 根据字节数组解码
        // Keyed by floor number; rows with floor 0 or less are skipped.
        ChatFloorConfDict = new Dictionary<int, ChatFloorConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ChatFloorConf conf = new ChatFloorConf();
            conf.Read(bytes, BU);
            if (conf.floor > 0)
            {
                ChatFloorConfDict.Add(conf.floor, conf);
            }
        }
        #endregion



    }

    /// <summary>
    /// True only for floors that have a row in the chat-floor table.
    /// </summary>
    public bool GetIsReardFloor(int floor)
    {
        return ChatFloorConfDict.ContainsKey(floor);
    }

    private void ParseRefiningConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Rows with level 0 or less are skipped, so the uint cast below always gets a positive
        // value.
        refiningConfDic = new Dictionary<uint, RefiningConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            RefiningConf conf = new RefiningConf();
            conf.Read(bytes, BU);
            if (conf.level > 0)
            {
                refiningConfDic.Add((uint)conf.level, conf);
            }
        }
        #endregion
    }


    /// <summary>
    /// Uses the indexer, so a level without a row throws KeyNotFoundException.
    /// </summary>
    public RefiningConf GetRefiningConfig(uint level)
    {
        return refiningConfDic[level];
    }

    private void ParsePurificationConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Keyed by rate; two rows with the same positive rate make Add throw.
        purificationConfDic = new Dictionary<int, PurificationConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            PurificationConf conf = new PurificationConf();
            conf.Read(bytes, BU);
            if (conf.rate > 0)
                purificationConfDic.Add(conf.rate, conf);
        }

        #endregion
    }

    private void ParseFubenLuckyRewardConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Every row is added with no filter; a repeated ID throws.
        fubenLuckyConfMap = new Dictionary<int, FubenLuckyRewardConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            #region 根据字节数组解码
            FubenLuckyRewardConf conf = new FubenLuckyRewardConf();
            conf.Read(bytes, BU);
            fubenLuckyConfMap.Add(conf.ID, conf);
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Linear scan returning the first row whose itemType, quality and rewardType all match, in
    /// dictionary enumeration order, or null when none does.
    /// </summary>
    public FubenLuckyRewardConf GetFubenLuckyRewardConf(int itemType, int quality, int rewardType)
    {
        for (var it = fubenLuckyConfMap.Values.GetEnumerator(); it.MoveNext(); )
        {

            var temp = it.Current;

            if (temp.itemType == itemType && temp.quality == quality && temp.rewardType == rewardType)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Checks the key first, so an unknown rate gives null rather than an exception.
    /// </summary>
    public PurificationConf GetPurificationConfig(int rate)
    {
        if (!purificationConfDic.ContainsKey(rate))
        {
            return null;
        }
        return purificationConfDic[rate];
    }

    /// <summary>
    /// Expects levels keyed 1..N with rising score_range. A score of 0 maps to level 1; otherwise
    /// it returns the level just below the first one whose score_range exceeds the score, and level
    /// N when none does. Example: ranges 0, 1000 and 5000 for levels 1 to 3 and a score of 1500:
    /// level 3 is the first above, so level 2 is returned.
    /// </summary>
    public BattleScoreLevelConf getBattleScoreLevel(int score)
    {
        if (score == 0)
        {
            return BattleScoreLevelConfDict[1];
        }
        foreach (int temp in BattleScoreLevelConfDict.Keys)
        {
            if (score < BattleScoreLevelConfDict[temp].score_range)
            {
                return BattleScoreLevelConfDict[temp - 1];
            }
        }
        return BattleScoreLevelConfDict[BattleScoreLevelConfDict.Count];
    }
    #region LoadingTips

    private void ParseLoadingTipsConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Only the tips text is kept, one entry per row, with no filter.
        loadingTipsList = new List<string>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            LoadingTipsConf conf = new LoadingTipsConf();
            conf.Read(bytes, BU);
            loadingTipsList.Add(conf.tips);
        }
        #endregion
    }
    /// <summary>
    /// Returns an empty string before the tips table has been parsed; otherwise the tip at the
    /// index RandomUtil.Random(0, Count) gives.
    /// </summary>
    public string LoadingTips
    {
        get
        {
            if (loadingTipsList == null)
            {
                return string.Empty;
            }
            return loadingTipsList[RandomUtil.Random(0, loadingTipsList.Count)];
        }
    }
    #endregion



    // 根据剧情id 随机出一个dialog
    public string RandomDialog(List<int> dialogIdList)
    {
        // Picks one id from the caller's list, then returns that dialog's text; an id missing from
        // dialogMap throws KeyNotFoundException, and an empty list cannot yield an id.
        int id = dialogIdList[RandomUtil.Random(0, dialogIdList.Count)];
        DialogConf conf = dialogMap[id];


        return conf.dialogContent;
    }


    public List<ActiveSysMsgConf> ActiveNews
    {
        get { return activeNews; }
    }

    /// <summary>
    /// Returns the first row with the given type in table order, or null.
    /// </summary>
    public ActiveSysMsgConf GetSysNotifyConf(int type)
    {
        foreach (ActiveSysMsgConf conf in activeNews)
        {
            if (conf.type == type)
                return conf;
        }
        return null;
    }

    private void ParseActiveTimeConf(byte[] bytes)
    {
        #region 根据字节数组解码

        activeTimeConf = new List<ActiveTimeConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ActiveTimeConf conf = new ActiveTimeConf();
            conf.Read(bytes, BU);
            activeTimeConf.Add(conf);
        }
        #endregion
    }

    public List<ActiveTimeConf> ActiveTimeConfig
    {
        get { return activeTimeConf; }
    }

    #region 兑换银两表
    /// <summary>
    /// The whole document is read into one ExchangeGoldConf; LoadXml throws XmlException on
    /// malformed text.
    /// </summary>
    private void ParseExchangeGoldConf(string txt)
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(txt);
        exchangeGoldConf = new ExchangeGoldConf();
        exchangeGoldConf.read(xml);
    }

    /// <summary>
    /// Parses the guide document and hands the XmlDocument itself to GuideConfig.Setup.
    /// </summary>
    private void ParseGuideConf(string txt)
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(txt);
        GuideConfig.Setup(xml);
    }

    public ExchangeGoldConf getExchangeGoldConf()
    {
        return exchangeGoldConf;
    }
    #endregion

    #region 竞技场
    public void ParseBattleFieldConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by grade; rows with grade 0 or less are skipped.
        battleFieldMap = new Dictionary<int, BattleFieldConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            BattleFieldConf conf = new BattleFieldConf();
            conf.Read(bytes, BU);
            if (conf.grade > 0)
            {
                battleFieldMap.Add(conf.grade, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns the live map rather than a copy.
    /// </summary>
    public Dictionary<int, BattleFieldConf> getBattleFieldMap()
    {
        return battleFieldMap;
    }
    #endregion

    #region 商城表

    public void ParseStoreItemConf(string txt)
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(txt);
        // The whole store document is read into one StoreItemConf that replaces any earlier one.
        storeItemConf = new StoreItemConf();
        storeItemConf.read(xml);
    }

    /// <summary>
    /// Builds a new storeItemInfo on each call with num 0, configured from the entry for id in
    /// storeItemConf.totalIDType.
    /// </summary>
    public storeItemInfo getStoreItemInfoById(int id)
    {
        storeItemInfo info = new storeItemInfo();
        info.ID = id;
        info.num = 0;
        info.setConf(storeItemConf.totalIDType[id]);
        return info;
    }
    #endregion

    private void ParseGangNameConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Empty first and second parts are skipped independently, so the two lists can end up with
        // different lengths.
        gangFirstNameList = new List<string>();
        gangSecondNameList = new List<string>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            GangNameConf conf = new GangNameConf();
            conf.Read(bytes, BU);
            //只有一个字时，第二个字为0
            if (conf.firstName != string.Empty)
            {
                gangFirstNameList.Add(conf.firstName);
            }
            if (conf.secondName != string.Empty)
            {
                gangSecondNameList.Add(conf.secondName);
            }
        }

        #endregion
    }

    /// <summary>
    /// Joins one randomly chosen first part with one randomly chosen second part.
    /// </summary>
    public string RandomGangName
    {
        get
        {
            int index1 = RandomUtil.Random(0, gangFirstNameList.Count - 1);
            int index2 = RandomUtil.Random(0, gangSecondNameList.Count - 1);
            return gangFirstNameList[index1] + gangSecondNameList[index2];
        }
    }

    #region 英雄行为音效表
    private void ParseHeroActionEffectConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Keyed by heroId with no filter; a repeated heroId throws on Add.
        heroActionEffectConfDic = new Dictionary<int, HeroActionEffectConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            HeroActionEffectConf conf = new HeroActionEffectConf();
            conf.Read(bytes, BU);
            heroActionEffectConfDic.Add(conf.heroId, conf);
        }

        #endregion
    }

    /// <summary>
    /// Returns null for a hero with no row.
    /// </summary>
    public HeroActionEffectConf GetHeroAcitonEffectConf(int heroId)
    {
        if (heroActionEffectConfDic.ContainsKey(heroId))
        {
            return heroActionEffectConfDic[heroId];
        }
        return null;
    }
    #endregion

    #region 奖励表

    public void ParseToysRewardsConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Rows whose guanka_no is 0 or is also a main task id are skipped; that check reads
        // maintaskMap, so the task table must already be parsed or it throws
        // NullReferenceException.
        toysRewardsConfMap = new Dictionary<int, ToysRewards>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ToysRewards conf = new ToysRewards();
            conf.Read(bytes, BU);

            //把主线对应的挖宝关卡去掉
            if (conf.guanka_no == 0 || maintaskMap.ContainsKey(conf.guanka_no))
                continue;

            // Keyed by guanka_no; a repeated number throws on Add.
            toysRewardsConfMap.Add(conf.guanka_no, conf);
        }
        #endregion
    }


    public ToysRewards getToysRewardsByID(int toysID)
    {
        if (toysRewardsConfMap.ContainsKey(toysID))
        {
            return toysRewardsConfMap[toysID];
        }
        return null;
    }
    #endregion

    public void ParseBuffConf(byte[] bytes)
    {
        #region 根据字节数组解码    

        // Keyed by ID, skipping only ID 0.
        buffConfMap = new Dictionary<int, BuffConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            BuffConf conf = new BuffConf();
            conf.Read(bytes, BU);

            if (conf.ID != 0)
            {
                buffConfMap.Add(conf.ID, conf);
            }

        }
        #endregion
    }

    #region 机器人段位表

    public void ParseRobitRankConf(byte[] bytes)
    {
        #region 根据字节数组解码

        // Only the first row for each positive start is kept. For each kept row, every fuben id in
        // funbenIdList is looked up in fubenMap and its groupNpcList ids are merged into
        // robitNpcList without duplicates.
        robitMap = new Dictionary<int, RobitRankConf>();
        robitNpcList = new List<int>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            RobitRankConf conf = new RobitRankConf();
            conf.Read(bytes, BU);
            if (!robitMap.ContainsKey(conf.start) && conf.start > 0)
            {
                robitMap.Add(conf.start, conf);

                //加入本地存在的机器人NPC
                foreach (int fubenId in conf.funbenIdList)
                {
                    // Needs fubenMap already filled; a fuben id missing from it throws
                    // KeyNotFoundException.
                    List<int> list = fubenMap[fubenId].groupNpcList;
                    foreach (int id in list)
                    {
                        if (!robitNpcList.Contains(id))
                            robitNpcList.Add(id);
                    }
                }
            }
        }
        #endregion
    }
    public RobitRankConf getRobitRankConfByRank(int rank)
    {
        // Copies the rows into a list in dictionary enumeration order and treats that order as
        // ascending by start; ranks outside every band give null.
        List<RobitRankConf> tem = new List<RobitRankConf>();
        foreach (KeyValuePair<int, RobitRankConf> keyValue in robitMap)
        {
            tem.Add(keyValue.Value);
        }
        for (int i = 0; i < tem.Count; i++)
        {
            RobitRankConf conf = tem[i];
            int start = conf.start;
            // Each band ends one before the next row's start, and the last band ends at 9998.
            // Example: starts 1, 11 and 51 give bands 1–10, 11–50 and 51–9998, so rank 30 returns
            // the second row.
            int end = i != tem.Count - 1 ? tem[i + 1].start : 9999;
            end -= 1;
            if (rank >= start && rank <= end)
            {
                return conf;
            }
        }
        return null;
    }
    #endregion

    #region 装备强化表
    public void ParseStrengthenConf(byte[] bytes)
    {
        #region 根据字节数组解码        
        // A later row with the same strengthen_level replaces the earlier one, so the last row
        // read wins.
        strengthenMap = new Dictionary<int, EquipStrengthenConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            EquipStrengthenConf conf = new EquipStrengthenConf();
            conf.Read(bytes, BU);
            if (strengthenMap.ContainsKey(conf.strengthen_level))
            {
                strengthenMap.Remove(conf.strengthen_level);
            }
            strengthenMap.Add(conf.strengthen_level, conf);
        }
        #endregion
    }
    /// <summary>
    /// Returns the row with the largest strengthen_level not above the given level. Example: rows
    /// for levels 0, 10 and 20 and a level of 15 give the level-10 row; a level below every row
    /// gives null.
    /// </summary>
    public EquipStrengthenConf getEquipStrengthenConfByLevel(int strengthLevel)
    {
        EquipStrengthenConf relEquip = null;
        int lastStrengthLevel = int.MinValue;
        foreach (KeyValuePair<int, EquipStrengthenConf> keyValue in strengthenMap)
        {
            if (strengthLevel >= keyValue.Value.strengthen_level && keyValue.Value.strengthen_level > lastStrengthLevel)
            {
                lastStrengthLevel = keyValue.Value.strengthen_level;
                relEquip = keyValue.Value;
            }
        }
        return relEquip;
    }
    #endregion

    #region 装备升级表
    public void ParseEquipUpgradeConf(byte[] bytes)
    {
        #region 根据字节数组解码        
        // Only the first row for each id is kept; later duplicates are ignored rather than
        // throwing.
        equipUpgradeMap = new Dictionary<int, EquipUpgradeConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);        
        for (int i = 0; i < num; i++)
        {
            EquipUpgradeConf conf = new EquipUpgradeConf();
            conf.Read(bytes, BU);
            if (!equipUpgradeMap.ContainsKey(conf.id))
            {
                equipUpgradeMap.Add(conf.id, conf);
            }

        }
        #endregion
    }
    /// <summary>
    /// Returns the row with the largest id not above equipID. Example: ids 100 and 200 with equipID
    /// 150 give row 100; an equipID below every id gives null.
    /// </summary>
    public EquipUpgradeConf getEquipUpgradeConfByID(int equipID)
    {
        EquipUpgradeConf relEquip = null;
        int lastEquipID = int.MinValue;
        foreach (KeyValuePair<int, EquipUpgradeConf> keyValue in equipUpgradeMap)
        {
            if (equipID >= keyValue.Value.id && keyValue.Value.id > lastEquipID)
            {
                lastEquipID = keyValue.Value.id;
                relEquip = keyValue.Value;
            }
        }
        return relEquip;
    }
    #endregion

    #region 装备重铸表
    public void ParseChongZhuConf(byte[] bytes)
    {
        #region 根据字节数组解码        
        // The first row for each strengthen_level is kept, unlike strengthenMap where the last row
        // wins.
        chongzhuMap = new Dictionary<int, EquipChongZhuConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            EquipChongZhuConf conf = new EquipChongZhuConf();
            conf.Read(bytes, BU);
            if (!chongzhuMap.ContainsKey(conf.strengthen_level))
            {
                chongzhuMap.Add(conf.strengthen_level, conf);
            }
        }
        #endregion
    }
    /// <summary>
    /// Same floor lookup as getEquipStrengthenConfByLevel: the row with the largest
    /// strengthen_level at or below the argument, or null.
    /// </summary>
    public EquipChongZhuConf getEquipChongZhuConfByLevel(int strengthLevel)
    {
        EquipChongZhuConf relEquip = null;
        int lastStrengthLevel = int.MinValue;
        foreach (KeyValuePair<int, EquipChongZhuConf> keyValue in chongzhuMap)
        {
            if (strengthLevel >= keyValue.Value.strengthen_level && keyValue.Value.strengthen_level > lastStrengthLevel)
            {
                lastStrengthLevel = keyValue.Value.strengthen_level;
                relEquip = keyValue.Value;
            }
        }
        return relEquip;
    }


    /// <summary>
    /// Returns the last comma-separated value of crit, crit_def, combo, atk_speed and crit_add, in
    /// that order, for the matching reforge row. Example: a crit of "5,10,20" contributes 20. A
    /// trailing comma or a non-numeric last value makes int.Parse throw; no matching row gives
    /// null.
    /// </summary>
    public List<int> castMax(int strengthLevel)
    {
        EquipChongZhuConf conf = getEquipChongZhuConfByLevel(strengthLevel);
        if (conf == null)
            return null;
        List<int> relList = new List<int>();
        string[] tempStr = conf.crit.Split(',');
        relList.Add(int.Parse(tempStr[tempStr.Length - 1]));
        tempStr = conf.crit_def.Split(',');
        relList.Add(int.Parse(tempStr[tempStr.Length - 1]));
        tempStr = conf.combo.Split(',');
        relList.Add(int.Parse(tempStr[tempStr.Length - 1]));
        tempStr = conf.atk_speed.Split(',');
        relList.Add(int.Parse(tempStr[tempStr.Length - 1]));
        tempStr = conf.crit_add.Split(',');
        relList.Add(int.Parse(tempStr[tempStr.Length - 1]));
        return relList;
    }

    #endregion

    #region 封灵表
    public void ParseSealsConf(byte[] bytes)
    {
        #region 根据字节数组解码       
        // Keyed by fengling_level; a later row with the same level replaces the earlier one.
        SealsMap = new Dictionary<int, SealLevelConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SealLevelConf conf = new SealLevelConf();
            conf.Read(bytes, BU);
            if (SealsMap.ContainsKey(conf.fengling_level))
            {
                SealsMap.Remove(conf.fengling_level);
            }
            SealsMap.Add(conf.fengling_level, conf);
        }
        #endregion
    }
    /// <summary>
    /// On a miss it logs a localized message through LanguageXml and returns null.
    /// </summary>
    public SealLevelConf getSealByLevel(int Level)
    {
        if (SealsMap.ContainsKey(Level))
        {
            return SealsMap[Level];
        }
        Debug.Log(LanguageXml.GetLanguage("Seal表里没有这条！！！"));
        return null;
    }
    #endregion

    #region 宝石配置

    public void ParseStonesConf(byte[] bytes)
    {
        #region 根据字节数组解码       
        // Keyed by id; only the first row for each id is kept.
        StonesMap = new Dictionary<int, Stone>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            Stone conf = new Stone();
            conf.Read(bytes, BU);
            if (!StonesMap.ContainsKey(conf.id))
            {
                StonesMap.Add(conf.id, conf);                
            }
        }
        #endregion
    }

    public Stone getStoneByID(int Id)
    {
        if (StonesMap.ContainsKey(Id))
        {
            return StonesMap[Id];
        }
        Debug.Log(LanguageXml.GetLanguage("Stone表里没有这条任务！！！"));
        return null;
    }

    /// <summary>
    /// Logs every stone row's main fields, separated by slashes.
    /// </summary>
    public void printStones()
    {
        foreach (KeyValuePair<int, Stone> dicpair in StonesMap)
        {
            Stone stone = dicpair.Value;
            Debug.Log(stone.id + "/" + stone.name + "/" + stone.stoneLevel + "/" + stone.nextID + "/" + stone.stoneType + "/" + stone.addProperty + "/" + stone.composeNums);
        }
    }

    #endregion

    #region 玉石配置

    public void ParseYSConf(byte[] bytes)
    {
        #region 根据字节数组解码       
        // Keyed by id; only the first row for each id is kept.
        ysMap = new Dictionary<int, YSConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            YSConf conf = new YSConf();
            conf.Read(bytes, BU);
            if (!ysMap.ContainsKey(conf.id))
            {
                ysMap.Add(conf.id, conf);                
            }
        }
        #endregion
    }

    /// <summary>
    /// On a miss it logs a localized message and returns null.
    /// </summary>
    public YSConf getYSByID(int ysID)
    {
        if (ysMap.ContainsKey(ysID))
        {
            return ysMap[ysID];
        }
        Debug.Log(LanguageXml.GetLanguage("ys表里没有这条任务！！！"));
        return null;
    }

    /// <summary>
    /// Logs every jade row's fields, separated by double slashes.
    /// </summary>
    public void printYS()
    {
        foreach (KeyValuePair<int, YSConf> dicpair in ysMap)
        {
            YSConf conf = dicpair.Value;
            Debug.Log(conf.id + "//" + conf.name + "//" + conf.level + "//" + conf.quality + "//" + conf.type
                + "//" + conf.mainPro + "//" + conf.decChipId + "//" + conf.desGetGold + "//" + conf.desChipNums + "//" + conf.otherAttr);
        }
    }

    #endregion

    #region 装备表
    public void ParseEqpConf(byte[] bytes)
    {
        #region 根据字节数组解码       
        // Keyed by id; only the first row for each id is kept.
        equipMap = new Dictionary<int, EquipConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            EquipConf conf = new EquipConf();
            conf.Read(bytes, BU);
            if (!equipMap.ContainsKey(conf.id))
            {
                equipMap.Add(conf.id, conf);                
            }
        }
        #endregion
    }
    /// <summary>
    /// Logs each equipment row's id, name, upgrade data and material.
    /// </summary>
    public void printEquips()
    {
        foreach (KeyValuePair<int, EquipConf> dicpair in equipMap)
        {
            EquipConf equip = dicpair.Value;
            Debug.Log(equip.id + "/" + equip.name + "/" + equip.upgrade_level + "/" + equip.attribute
                + "/" + equip.id_next_level + "/" + equip.upgrade_material);
        }
    }
    /// <summary>
    /// On a miss it logs a localized message and returns null.
    /// </summary>
    public EquipConf getEqupByID(int equipId)
    {
        if (equipMap.ContainsKey(equipId))
        {
            return equipMap[equipId];
        }
        Debug.Log(LanguageXml.GetLanguage("Equip表里没有这条任务！！！"));
        return null;
    }
    #endregion

    #region 主线任务评价奖励表
    public void ParseSabcdConf(byte[] bytes)
    {
        #region 根据字节数组解码   
        // Keyed by grade; only the first row for each grade is kept.
        sabcdMap = new Dictionary<int, SabcAwardConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SabcAwardConf conf = new SabcAwardConf();
            conf.Read(bytes, BU);
            if (!sabcdMap.ContainsKey(conf.grade))
            {
                sabcdMap.Add(conf.grade, conf);                
            }
        }
        #endregion
    }
    #endregion

    #region 任务对话表
    public void ParseMainTaskDialogConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by taskID; only the first dialog row for each task is kept.
        maintaskdialogMap = new Dictionary<int, TaskDialogueConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            TaskDialogueConf conf = new TaskDialogueConf();
            conf.Read(bytes, BU);
            if (!maintaskdialogMap.ContainsKey(conf.taskID))
            {
                maintaskdialogMap.Add(conf.taskID, conf);                
            }
        }
        #endregion
    }
    /// <summary>
    /// On a miss it logs a localized message and returns null.
    /// </summary>
    public TaskDialogueConf getTaskDialogueConfByTaskID(int taskId)
    {
        if (maintaskdialogMap.ContainsKey(taskId))
        {
            return maintaskdialogMap[taskId];
        }
        Debug.Log(LanguageXml.GetLanguage("任务对话表没有这条！！！"));
        return null;
    }
    #endregion

    #region 主线任务表
    public void ParseMainTaskConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // The task map and both jump maps are rebuilt together from one pass over the rows.
        maintaskMap = new Dictionary<int, TaskConf>();
        campNpcMap = new Dictionary<int, int>();
        rewardNpcMap = new Dictionary<int, int>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        bool firstTaskFlag = true;
        for (int i = 0; i < num; i++)
        {
            TaskConf conf = new TaskConf();
            conf.Read(bytes, BU);
            //----获取跳转任务
            if (conf.stepType == 30 && conf.taskType == 7)
            {
                // Takes the number before the first '#'; for example "1203#2" gives 1203. A
                // non-numeric part throws, and Add throws when two such rows share that number.
                // These two maps are filled before the taskID check, so rows with taskID 0 still
                // contribute.
                int jumpId = int.Parse(conf.stepParameter.Split('#')[0]);
                campNpcMap.Add(jumpId, conf.taskID);
            }
            if (conf.stepType == 30 && conf.taskType == 4)
            {
                int npcId = int.Parse(conf.stepParameter.Split('#')[0]);
                rewardNpcMap.Add(npcId, conf.taskID);
            }
            // Only the first row for each positive taskID is kept.
            if (!maintaskMap.ContainsKey(conf.taskID) && conf.taskID > 0)
            {
                maintaskMap.Add(conf.taskID, conf);
                // The first accepted row becomes firstTask; the flag stops later rows from
                // replacing it.
                if (firstTaskFlag)
                {
                    firstTaskFlag = false;
                    firstTask = conf;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Collects tasks of taskType 1 whose limitLevel is at or below the given level, in dictionary
    /// enumeration order.
    /// </summary>
    public List<TaskConf> getAllMainTaskbyLevel(int level)
    {
        List<TaskConf> taskList = new List<TaskConf>();
        foreach (KeyValuePair<int, TaskConf> keyValue in maintaskMap)
        {
            if (keyValue.Value.taskType == 1 && level >= keyValue.Value.limitLevel)
            {
                taskList.Add(keyValue.Value);
            }
        }
        return taskList;
    }

    /// <summary>
    /// On a miss it logs the localized message with the id appended and returns null.
    /// </summary>
    public TaskConf getTaskByID(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId];
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有任务") + taskId);
        return null;
    }


    /// <summary>
    /// The int accessors below return -1 for a task not in the table, after logging a localized
    /// message.
    /// </summary>
    public int taskSetNpcId(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].setNPCid;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return -1;
    }

    public int taskStepType(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].stepType;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return -1;
    }

    /// <summary>
    /// For a missing task the string accessors return localized error text instead of an empty
    /// string, so callers cannot tell it from real data by emptiness.
    /// </summary>
    public string taskStepParameters(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].stepParameter;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return LanguageXml.GetLanguage("获取步骤参数失败！！！");
    }

    public string taskName(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].taskName;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return LanguageXml.GetLanguage("获取任务名称失败！！！");
    }

    /// <summary>
    /// Reads the count after the first '#' in stepParameter. Example: "1203#3" gives 3, while a
    /// parameter with no '#' gives 1; a non-numeric count throws.
    /// </summary>
    public int taskCompleteNums(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            string[] parameterStr = maintaskMap[taskId].stepParameter.Split('#');
            return parameterStr.Length == 1 ? 1 : int.Parse(parameterStr[1]);
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return -1;
    }

    public string mainTaskTarget(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].taskDesition;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return LanguageXml.GetLanguage("获取任务目标失败！！！");
    }

    public int mainTaskLaunchNpcId(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].getNPCid;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return -1;
    }

    public string mainTaskDes(int taskId)
    {
        if (maintaskMap.ContainsKey(taskId))
        {
            return maintaskMap[taskId].taskDescripe;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return LanguageXml.GetLanguage("获取主线任务描述失败！！！");
    }

    /// <summary>
    /// A missing task gives int.MaxValue, so canReceiveByLevel is false for every level.
    /// </summary>
    public int taskLimitLevel(int taksID)
    {
        if (maintaskMap.ContainsKey(taksID))
        {
            return maintaskMap[taksID].limitLevel;
        }
        Debug.Log(LanguageXml.GetLanguage("任务表没有这条任务！！！"));
        return int.MaxValue;
    }

    /// <summary>
    /// True when the player's level reaches the task's limitLevel; an unknown task never qualifies.
    /// </summary>
    public bool canReceiveByLevel(int level, int taskID)
    {
        return level >= taskLimitLevel(taskID) ? true : false;
    }

    #endregion

    /// <summary>
    /// 处理服务器实体
    /// </summary>
    /// <param name="id"></param>
    /// <param name="showid"></param>
    /// <param name="name"></param>
    public void ParseServerConf(int id, int showid, string name)
    {
        // The first entry for each server id wins; later calls with the same id are ignored.
        if (!serverMap.ContainsKey(id))
        {
            ServerConf conf = new ServerConf();
            conf.Read(id, showid, name);
            serverMap.Add(id, conf);
        }
    }

    public void ParseNameConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Each row can add to any of the five part lists, with empty strings skipped per column.
        // The lists are rebuilt together, and robotUsedNameList is reset, so names given out
        // before a reparse can be handed out again.
        girlName1List = new List<string>();
        girlName2List = new List<string>();
        boyName1List = new List<string>();
        boyName2List = new List<string>();
        nickNameList = new List<string>();
        robotUsedNameList = new List<string>();


        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            NameConf conf = new NameConf();
            conf.Read(bytes, BU);
            //只有一个字时，第二个字为0
            if (conf.GrilName_1 != string.Empty)
            {
                girlName1List.Add(conf.GrilName_1);
            }
            if (conf.GrilName_2 != string.Empty)
            {
                girlName2List.Add(conf.GrilName_2);
            }
            if (conf.BoyName_1 != string.Empty)
            {
                boyName1List.Add(conf.BoyName_1);
            }
            if (conf.BoyName_2 != string.Empty)
            {
                boyName2List.Add(conf.BoyName_2);
            }
            if (conf.nickName != string.Empty)
            {
                nickNameList.Add(conf.nickName);
            }
        }
        #endregion

        // Counts are cached once after parsing, which GetRandomName passes to Random.Next as
        // exclusive upper bounds.
        girlName1Count = girlName1List.Count;
        girlName2Count = girlName2List.Count;
        boyName1Count = boyName1List.Count;
        boyName2Count = boyName2List.Count;
        nicNameCount = nickNameList.Count;
    }

    /// <summary>
    /// 随机生成一个名字
    /// </summary>
    /// <param name="sex">1：男，2：女</param>
    /// <returns></returns>
    public string GetRandomName(uint sex)
    {
        // One shared System.Random serves every call. Each part is picked independently from a list that
        // must not be empty, or indexing throws.
        System.Random r = nameRandom;
        // The result is nickname + first part + second part; sex 2 uses the girl lists and any
        // other value the boy lists.
        string nickName = nickNameList[r.Next(nicNameCount)];
        if (sex == 2)//女
        {           
            return nickName + girlName1List[r.Next(girlName1Count)] + girlName2List[r.Next(girlName2Count)];
        }
        else//男
        {            
            return nickName + boyName1List[r.Next(boyName1Count)] + boyName2List[r.Next(boyName2Count)];
        }
    }

    /// <summary>
    /// 获取机器人的名称，不能与本地其他机器人重复
    /// </summary>
    /// <param name="sex"></param>
    /// <returns></returns>
    public string GetRobotRandomName(uint sex)
    {
        // Draws a name, and if it was already given to a robot, draws again by calling itself; a
        // new name is recorded before being returned, so later robots get different names.
        string name = GetRandomName(sex);
        if (robotUsedNameList.Contains(name))
        {
            name = GetRobotRandomName(sex);
        }
        else
        {
            robotUsedNameList.Add(name);
        }
        return name;
    }



    /// <summary>
    /// 处理英雄竞技场、单人竞技场、组队竞技场副本
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseFubenConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Every non-zero ID goes into fubenMap; rows of Type 19 also go into testSingleMap and
        // Type 20 into testTeamMap, keyed by LevelLimit, so two such rows of one type with the
        // same LevelLimit make Add throw.
        fubenMap = new Dictionary<int, FubenConf>();
        testSingleMap = new Dictionary<int, FubenConf>();
        testTeamMap = new Dictionary<int, FubenConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            FubenConf conf = new FubenConf();
            conf.Read(bytes, BU);

            if (conf.ID != 0)
            {
                fubenMap.Add(conf.ID, conf);

                if (conf.Type == 19)
                {
                    testSingleMap.Add(conf.LevelLimit, conf);
                }
                else if (conf.Type == 20)
                {
                    testTeamMap.Add(conf.LevelLimit, conf);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Linear scan for the first fuben with that Type and a LevelLimit equal to heroLevel, in
    /// enumeration order; null if none.
    /// </summary>
    public FubenConf GetFubenConf(int fubenType, int heroLevel)
    {
        foreach (var temp in fubenMap.Values)
        {
            if (temp.Type == fubenType && temp.LevelLimit == heroLevel)
            {
                return temp; ;
            }
        }
        return null;
    }

    /// <summary>
    /// 处理英雄
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseHeroConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Rebuilds heroConfMap and recounts allOpenHeroCount from rows with isOpen set, skipping
        // id 0.
        allOpenHeroCount = 0;
        heroConfMap = new Dictionary<int, HeroConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            HeroConf conf = new HeroConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                heroConfMap.Add(conf.id, conf);
                if (conf.isOpen)
                {
                    allOpenHeroCount++;
                }
            }
        }
        allOpenHeroCount--;
        #endregion
    }

    public uint AllOpenHeroCount
    {
        get { return allOpenHeroCount; }
    }

    /// <summary>
    /// 获取可以招募的英雄的列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<HeroConf> GetRecruitHeroList(uint type)
    {
        // Type 1 lists heroes with a non-zero silver price and type 2 those with a non-zero gold
        // price, each sorted by that price from low to high; any other type gives an empty list.
        List<HeroConf> heroList = new List<HeroConf>();

        if (type == 1)
        {
            foreach (HeroConf hc in heroConfMap.Values)
            {
                if (hc.silver != 0)
                {
                    heroList.Add(hc);
                }
            }
            heroList.Sort(sortOnSilver);

        }
        else if (type == 2)
        {
            foreach (HeroConf hc in heroConfMap.Values)
            {
                if (hc.gold != 0)
                {
                    heroList.Add(hc);
                }
            }
            heroList.Sort(sortOnGold);
        }
        return heroList;
    }

    /// <summary>
    /// Comparison for List.Sort: a negative result puts hc1 first, giving ascending silver price.
    /// </summary>
    private int sortOnSilver(HeroConf hc1, HeroConf hc2)
    {
        return hc1.silver - hc2.silver;
    }

    /// <summary>
    /// Same comparison on the gold price.
    /// </summary>
    private int sortOnGold(HeroConf hc1, HeroConf hc2)
    {
        return hc1.gold - hc2.gold;
    }

    /// <summary>
    /// 处理英雄命格
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseHeroMingkeConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by Level, skipping level 0.
        heroMingkeConfDictionary = new Dictionary<int, HeroMingkeConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            HeroMingkeConf conf = new HeroMingkeConf();
            conf.Read(bytes, BU);

            if (conf.Level != 0)
            {
                heroMingkeConfDictionary.Add(conf.Level, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// 处理技能
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseSkillConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by ID, skipping ID 0.
        skillMap = new Dictionary<int, SkillConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SkillConf conf = new SkillConf();
            conf.Read(bytes, BU);

            if (conf.ID != 0)
            {
                skillMap.Add(conf.ID, conf);
            }
        }
        #endregion
    }
    public void ParseSkillHeroConf(byte[] bytes)
    {
        // Keyed by skillId with no filter; a repeated skillId throws on Add.
        skillHeroDic = new Dictionary<int, SkillHeroConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for(var i = 0; i < num; i++)
        {
            SkillHeroConf conf = new SkillHeroConf();
            conf.Read(bytes, BU);
            skillHeroDic.Add(conf.skillId, conf);          
        }
    }

    /// <summary>
    /// 处理技能说明
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseSkillDesConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by ID, skipping ID 0.
        skillDesMap = new Dictionary<int, SkillDesConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SkillDesConf conf = new SkillDesConf();
            conf.Read(bytes, BU);

            if (conf.ID != 0)
            {
                skillDesMap.Add(conf.ID, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// 根据技能id返回技能描述
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public string GetSkillDesBySkillId(int skillId)
    {
        // Returns an empty string when the skill has no description row.
        if (skillDesMap.ContainsKey(skillId))
        {
            SkillDesConf conf = skillDesMap[skillId];
            return conf.Intro;
        }
        return string.Empty;
    }

    /// <summary>
    /// 处理技能效果
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseSkillProcConf(byte[] bytes)
    {
        #region 根据字节数组解码
        skillProcMap = new Dictionary<int, List<SkillProcConf>>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SkillProcConf conf = new SkillProcConf();
            conf.Read(bytes, BU);

            // The key is the first six characters of the id's decimal form. Example: id 10010102
            // gives key 100101. An id with fewer than six characters makes Substring throw, and a
            // negative id keeps its minus sign in the key.
            string s = conf.id.ToString();
            int key = int.Parse(s.Substring(0, 6));
            List<SkillProcConf> list;

            // Rows with the same key are appended to one shared list, keeping table order.
            if (skillProcMap.ContainsKey(key))
            {
                list = skillProcMap[key];
            }
            else
            {
                list = new List<SkillProcConf>();
                skillProcMap.Add(key, list);
            }

            list.Add(conf);
        }
        #endregion
    }
    /// <summary>
    /// 处理NPC
    /// </summary>
    /// <param name="bytes"></param>
    /// 
    public void ParseNpcConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Rebuilds npcMap and npcBattleMap together.
        npcMap = new Dictionary<int, NpcConf>();
        npcBattleMap = new Dictionary<int, int>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            NpcConf conf = new NpcConf();
            conf.Read(bytes, BU);

            // npcBattleMap is filled before the ID check, so a row with a positive fubenId but ID
            // 0 still maps that fuben to 0.
            if (conf.fubenId > 0)
            {
                npcBattleMap.Add(conf.fubenId, conf.ID);
            }
            if (conf.ID != 0)
            {
                npcMap.Add(conf.ID, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// Logs each NPC's ID, name and actionId.
    /// </summary>
    public void printNPCCONF()
    {
        foreach (KeyValuePair<int, NpcConf> dicpair in npcMap)
        {
            Debug.Log((dicpair.Value).ID + "===" + (dicpair.Value).name + "===" + (dicpair.Value).actionId);
        }
    }

    /// <summary>
    /// Swaps the third digit of npcID for playerLevel / 10 - 1 and returns the fubenId of the NPC
    /// with that new id. Example: npcID 12345 at level 35 gives index 2, "1245" after the removal
    /// and "12245" after the insert. A level under 10 inserts "-1", which int.Parse rejects, and an
    /// id with no row makes the fubenId read throw NullReferenceException.
    /// </summary>
    public int getCurrentPlayerLevelFubenID(int npcID, int playerLevel)
    {
        int id = npcID;
        string idStr = id.ToString();
        int index = playerLevel / 10 - 1;
        string atFirst = idStr.Remove(2, 1);
        string atLastStr = atFirst.Insert(2, index.ToString());
        int atLast = int.Parse(atLastStr);
        
        NpcConf conf = ConfigManager.Instance.getNpcConfByID(atLast);

        return conf.fubenId;
    }


    /// <summary>
    /// Returns null when the NPC id is not in the table.
    /// </summary>
    public NpcConf getNpcConfByID(int npcID)
    {
        if (npcMap.ContainsKey(npcID))
        {
            return npcMap[npcID];
        }
        return null;
    }
    public void ParseMapElementConf(string txt)
    {
        #region 根据字节数组解码
        // Each child of the root element becomes one MapElementConf keyed by its id; a repeated id
        // throws on Add.
        mapElementConfMap = new Dictionary<int, MapElementConf>();
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(txt);
        XmlNodeList xmlNodes = xml.SelectSingleNode("root").ChildNodes;
        // foreach casts each child node to XmlElement, so a comment or text node directly under
        // root throws InvalidCastException.
        foreach (XmlElement xe in xmlNodes)
        {
            MapElementConf conf = new MapElementConf();
            conf.read(xe);
            mapElementConfMap.Add(conf.id, conf);
        }
        #endregion
    }

    /// <summary>
    /// 处理道具
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseItemConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by ID, skipping ID 0.
        itemConfMap = new Dictionary<int, ItemConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ItemConf conf = new ItemConf();
            conf.Read(bytes, BU);

            if (conf.ID != 0)
            {
                itemConfMap.Add(conf.ID, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns null when the item id is not in the table.
    /// </summary>
    public ItemConf getItemByID(int id)
    {
        if (itemConfMap.ContainsKey(id))
        {
            return itemConfMap[id];
        }
        return null;
    }

    public void ParseReinforcementConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by ID, skipping ID 0.
        reinforcementConfMap = new Dictionary<int, ReinforcementConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ReinforcementConf conf = new ReinforcementConf();
            conf.Read(bytes, BU);

            if (conf.ID != 0)
            {
                reinforcementConfMap.Add(conf.ID, conf);
            }
        }
        #endregion
    }
    /// <summary>
    /// 性能表
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseXingNengConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by level, skipping level 0.
        xingNengConfMap = new Dictionary<int, XingNengConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            XingNengConf conf = new XingNengConf();
            conf.Read(bytes, BU);

            if (conf.level != 0)
            {
                xingNengConfMap.Add(conf.level, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// 英雄挖宝副本表
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseHeroFubenConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by id, skipping id 0.
        heroFubenConfMap = new Dictionary<int, HeroFubenConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            HeroFubenConf conf = new HeroFubenConf();
            conf.Read(bytes, BU);

            if (conf.id != 0)
            {
                heroFubenConfMap.Add(conf.id, conf);
            }
        }
        #endregion
    }

    public void ParseAppOpenConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Besides the main map, rows with a non-zero teamType are collected in teamActiveFunList
        // and ids with a non-zero newTag in showNewAppList, both in table order.
        appOpenConfMap = new Dictionary<int, AppOpenConf>();
        teamActiveFunList = new List<AppOpenConf>();//主界面上的组队报名活动
        showNewAppList = new List<int>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            AppOpenConf conf = new AppOpenConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                appOpenConfMap.Add(conf.id, conf);
                //获取组队报名的活动的配置
                if (conf.teamType != 0)
                {
                    teamActiveFunList.Add(conf);
                }

                //仅在首次开启的时候标记New
                if (conf.newTag != 0)
                {
                    showNewAppList.Add(conf.id);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns the first team activity row with that teamType, or null.
    /// </summary>
    public AppOpenConf GetTeamActiveConf(int teamType)
    {
        foreach (AppOpenConf conf in teamActiveFunList)
        {
            if (conf.teamType == teamType)
            {
                return conf;
            }
        }
        return null;
    }

    public void ParseBuildConf(byte[] bytes)
    {
        // Keyed by id, skipping id 0.
        buildMap = new Dictionary<int, BuildConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            BuildConf conf = new BuildConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                buildMap.Add(conf.id, conf);
            }
        }
    }

    /// <summary>
    /// Returns null when the building id is not in the table.
    /// </summary>
    public BuildConf getBuildConfByID(int buildId)
    {
        if (buildMap.ContainsKey(buildId))
        {
            return buildMap[buildId];
        }
        return null;
    }

    public void ParseMapConf(byte[] bytes)
    {
        // Keyed by id, skipping id 0.
        mapConfMap = new Dictionary<int, MapConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            MapConf conf = new MapConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                mapConfMap.Add(conf.id, conf);
            }
        }
    }

    /// <summary>
    /// 根据阵营返回相应的地图
    /// </summary>
    /// <param name="camp"></param>
    /// <returns></returns>
    public int GetCampMap(int camp)
    {
        // Returns the id of the first map whose processType equals the camp, in enumeration order,
        // or 0 when none matches.
        Dictionary<int, MapConf>.ValueCollection mapConfigs = mapConfMap.Values;
        foreach (MapConf conf in mapConfigs)
        {
            if (conf.processType == camp)
            {
                return conf.id;
            }
        }
        return 0;
    }

    public void ParseActiveConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by act_id, skipping act_id 0.
        mapConfActive = new Dictionary<int, ActiveConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ActiveConf conf = new ActiveConf();
            conf.Read(bytes, BU);

            if (conf.act_id != 0)
            {
                mapConfActive.Add(conf.act_id, conf);
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns null when the activity id is not in the table.
    /// </summary>
    public ActiveConf getActiveConfByID(int act_id)
    {
        if (mapConfActive.ContainsKey(act_id))
        {
            return mapConfActive[act_id];
        }
        return null;
    }

    void ParseActivenessConf(byte[] bytes)
    {
        #region 根据字节数组解码
        // Keyed by index, skipping index 0.
        activenessDict = new Dictionary<int, ActivenessConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ActivenessConf conf = new ActivenessConf();
            conf.Read(bytes, BU);

            if (conf.index != 0)
            {
                activenessDict.Add(conf.index, conf);
            }
        }
        #endregion
    }


    void ParseSecretBookConf(byte[] bytes)
    {
        #region 
        // Keyed by baseid, skipping baseid 0.
        SecretBookConfDict = new Dictionary<int, SecretBookConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil binay = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SecretBookConf conf = new SecretBookConf();
            conf.Read(bytes, binay);
            if (conf.baseid != 0)
            {
                SecretBookConfDict.Add(conf.baseid, conf);
            }
        }
        #endregion
    }

    void ParseSecretBookAttributeConf(byte[] bytes)
    {
        #region 
        // Keyed by quality, skipping quality 0.
        SecretBookAttributeConfDict = new Dictionary<int, SecretBookAttributeConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil binay = new BinayUtil(bytes);
        for (int i=0; i< num; i++)
        {
            SecretBookAttributeConf conf = new SecretBookAttributeConf();
            conf.Read(bytes, binay);
            if (conf.quality != 0)
            {
                SecretBookAttributeConfDict.Add(conf.quality, conf);
            }
        }
        #endregion
    }

    void ParseSecretBookExpConf(byte[] bytes)
    {
        #region 
        // Keyed by breakthroughLevel, skipping level 0.
        SecretBookExpConfDict = new Dictionary<int, SecretBookExpConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil binay = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SecretBookExpConf conf = new SecretBookExpConf();
            conf.Read(bytes, binay);
            if (conf.breakthroughLevel != 0)
            {
                SecretBookExpConfDict.Add(conf.breakthroughLevel, conf);
            }
        }
        #endregion
    }

    void ParseSecretBookOpenConf(byte[] bytes)
    {
        #region
        // Keyed by secretBookType, skipping type 0.
        secretBookOpenConfDict = new Dictionary<int, SecretBookOpenConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil binay = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SecretBookOpenConf conf = new SecretBookOpenConf();
            conf.Read(bytes, binay);
            if (conf.secretBookType != 0)
            {
                secretBookOpenConfDict.Add(conf.secretBookType, conf);
            }
        }
        #endregion
    }

    void ParseSecretBookColorConf(byte[] bytes)
    {
        #region 
        // Rows with attriID 0 are skipped; the rest are keyed by attriID cast to
        // SecretBookAttribute, so a value with no named enum member is still stored.
        secretBookColorConfDict = new Dictionary<SecretBookAttribute, SecretBookColorConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil binay = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            SecretBookColorConf conf = new SecretBookColorConf();
            conf.Read(bytes, binay);
            if (conf.attriID != 0)
            {
                secretBookColorConfDict.Add((SecretBookAttribute)conf.attriID, conf);
            }
        }
        #endregion
    }

    void ParseHappyForestFubenRewardConf (byte[] bytes)
    {
        #region 
        // Keyed by fubenID; rows with fubenID 0 or less are skipped.
        happyForestFuebnRewardDict = new Dictionary<int, HappyForestFubenRewardConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            HappyForestFubenRewardConf conf = new HappyForestFubenRewardConf();
            conf.Read(bytes, BU);
            if (conf.fubenID > 0)
            {
                happyForestFuebnRewardDict.Add(conf.fubenID, conf);
            }
        }
        #endregion
    }

    public void ParseVipConf(byte[] bytes)
    {
        #region 根据字节数组解码
        vipConfDictionary = new Dictionary<int, VipConf>();

        // Starts at 1, so the result is at least 1 even when every row has a lower level.
        maxVipLevel = 1;

        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            VipConf conf = new VipConf();
            conf.Read(bytes, BU);

            // Only rows with a positive powerBuyTime are stored, keyed by level; a repeated level
            // among them throws.
            if (conf.powerBuyTime > 0)
            {
                vipConfDictionary.Add(conf.level, conf);
            }
            
            // Checked for every row, stored or not, so maxVipLevel can name a level missing from
            // vipConfDictionary.
            if (maxVipLevel < conf.level)
            {
                maxVipLevel = conf.level;
            }
        }
        #endregion
    }

    /// <summary>
    /// 称号表
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseTitleConf(byte[] bytes)
    {
        // Keyed by id, skipping id 0.
        titleConfDictionary = new Dictionary<int, TitleConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            TitleConf conf = new TitleConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                titleConfDictionary.Add(conf.id, conf);
            }
        }
    }

    public void ParseFormationTutorialComf(byte[] bytes)
    {
        // Rows of type 0 go to the base list and type 1 to the other list; any other type is
        // dropped.
        baseFormationTutorialList = new List<FormationTutorialConf>();
        hiheFormationTutorialList = new List<FormationTutorialConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            FormationTutorialConf conf = new FormationTutorialConf();
            conf.Read(bytes, BU);
            //BaseFormationTutorialList 0 HiheFormationTutorialList 1
            if (conf.type == 0)
            {
                baseFormationTutorialList.Add(conf);
            }
            else if(conf.type == 1){
                hiheFormationTutorialList.Add(conf);
            }
            
        }
    }

    public void ParseTargetLevelComf(byte[] bytes)
    {
        // Keyed by Id, skipping Id 0.
        TargetLevelConfDictionary = new Dictionary<int, TargetLevelConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            TargetLevelConf conf = new TargetLevelConf();
            conf.Read(bytes, BU);
            if (conf.Id != 0)
            {
                TargetLevelConfDictionary.Add(conf.Id,conf);
            }
        }
    }

    public void ParseMatchingConf(byte[] bytes)
    {
        // Keyed by id, skipping id 0.
        MatchingConfDictionary = new Dictionary<int, MatchingLineUpConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            MatchingLineUpConf conf = new MatchingLineUpConf();
            conf.Read(bytes, BU);
            if (conf.id != 0)
            {
                MatchingConfDictionary.Add(conf.id, conf);
            }
        }
    }

    public void ParseStrongerConf(byte[] bytes)
    {
        // Keyed by index, skipping index 0.
        StrongerConfDict = new Dictionary<int, StrongerConf>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            StrongerConf conf = new StrongerConf();
            conf.Read(bytes, BU);
            if (conf.index != 0)
            {
                StrongerConfDict.Add(conf.index, conf);
            }
        }
    }

    public void ParseModuleXml(string txt)
    {
        // Each child of root is cast to XmlElement and read into a ModuleXml; a later element with
        // a module name already seen is ignored.
        moduleXmlMap = new Dictionary<string, ModuleXml>();
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(txt);
        XmlNodeList xmlNodes = xml.SelectSingleNode("root").ChildNodes;
        for (int i = 0; i < xmlNodes.Count; i++)
        {
            XmlElement module = (XmlElement)xmlNodes[i];
            ModuleXml conf = new ModuleXml();
            conf.Read(module);
            if (!moduleXmlMap.ContainsKey(conf.moduleName))
            {
                moduleXmlMap.Add(conf.moduleName, conf);
            }
        }
    }

    /// <summary>
    /// 爆机吐槽
    /// </summary>
    /// <param name="bytes"></param>
    public void ParseChatPlayerNameConf(byte[] bytes)
    {
        // firstName is kept even when empty, so firstNameList has one entry per row, while empty
        // secondName values are skipped.
        firstNameList = new List<string>();
        secondNameList = new List<string>();
        int num = BitConverter.ToInt32(bytes, 0);
        BinayUtil BU = new BinayUtil(bytes);
        for (int i = 0; i < num; i++)
        {
            ChatPlayerNameConf conf = new ChatPlayerNameConf();
            conf.Read(bytes, BU);
            
            firstNameList.Add(conf.firstName);
            if (conf.secondName != string.Empty)
            {
                secondNameList.Add(conf.secondName);
            }
        }

        // Counts cached for GetRandomChatName, which uses them as the upper bounds given to
        // RandomUtil.Random.
        firstNameCount = firstNameList.Count;
        secondNameCount = secondNameList.Count;
    }

    /// <summary>
    /// Name parts for GetRandomChatName, separate from the gang and player name lists.
    /// </summary>
    private List<string> firstNameList = null;   //爆机吐槽名字的第一段
    private List<string> secondNameList = null; //爆机吐槽名字的第二段
    private int firstNameCount = 0;
    private int secondNameCount = 0;

    /// <summary>
    /// Joins a randomly chosen first part with a randomly chosen second part from the chat-name
    /// lists.
    /// </summary>
    public string GetRandomChatName
    {
        get
        {
            int index1 = RandomUtil.Random(0, firstNameCount);

            int index2 = RandomUtil.Random(0, secondNameCount);

           return firstNameList[index1] + secondNameList[index2];
        }
    }

}
