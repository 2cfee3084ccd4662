public enum FactionType
{
    //报名期
    SINGUP,
    //预赛期
    PRELIMINARIES,
    //复赛
    INTERMEDIARY,
    //决赛
    FINALS,
    //比赛规则
    RULE
}
public enum FactionBounsEnum
{
    //10-28阵法
    FACTION_TYPE_1,
    //7-8阵法
    FACTION_TYPE_2,
    //6-15星英雄
    FACTION_TYPE_3,
    //15星英雄
    FACTION_TYPE_4,
    //派系螃蟹
    FACTION_TYPE_5,
    //派系金币
    FACTION_TYPE_6,
    //派系装备图纸
    FACTION_TYPE_7,
    //派系进阶石
    FACTION_TYPE_8,
    //派系钻石
    FACTION_TYPE_9,
    // Default lists that FactionItemBouns registers on creation
    ExchangeCoin,
    DragonPoint,
    ShowTime,
    CampaignExcelVit,
}
public interface FactionMessageInterface
{
    /// <summary>
    /// 请求进入战团
    /// </summary>
    /// <param name="e"></param>
	void stReqEnterGB_CSC(BaseEvent e);
	/// <summary>
	/// Handlers ending in _SC receive a server message wrapped in a BaseEvent; the ones ending in
	/// _CS send a request and mostly take the UI object that triggered them.
	/// </summary>
	void stReqGuildBattle_SC(BaseEvent e);
    /// <summary>
    /// 请求报名战团
    /// </summary>
    /// <param name="e"></param>
	void stReqGBReg_SC(BaseEvent e);
    /// <summary>
    /// 请求预赛阵容
    /// </summary>
    /// <param name="e"></param>
	void stRetGBPreEnter_SC(BaseEvent e);
    /// <summary>
    /// 请求预赛排行
    /// </summary>
    /// <param name="e"></param>
    void stRetGBpbt_SC(BaseEvent e);
    /// <summary>
    /// 服务器返回修改
    /// </summary>
    /// <param name="e"></param>
	void stRetGBEdit_SC(BaseEvent e);
    /// <summary>
    /// 预赛排行
    /// </summary>
    /// <param name="e"></param>
	void stRetGBPreRank_SC(BaseEvent e);
    /// <summary>
    /// 重赛排行
    /// </summary>
    /// <param name="e"></param>
	void stRetGBRepeat_SC(BaseEvent e);
    /// <summary>
    /// 决赛领奖信息
    /// </summary>
    /// <param name="e"></param>
	void stRetGBFinal_SC(BaseEvent e);
    /// <summary>
    /// 改变阵容
    /// </summary>
    /// <param name="e"></param>
	void stRetGBChangePos_SC(BaseEvent e);
    /// <summary>
    /// 玩家对决
    /// </summary>
    /// <param name="e"></param>
	void stGuildBattleUser_SC(BaseEvent e);
    /// <summary>
    /// 修改守擂成员
    /// </summary>
    /// <param name="e"></param>
	void stRetGBEditPos_SC(BaseEvent e);
	void stRetGBEditKick_SC(BaseEvent e);
	void stRetGBPreInfo_SC(BaseEvent e);
    /// <summary>
    /// 打开预赛轮次
    /// </summary>
    /// <param name="e">轮次标号</param>
	void stRetGBPreInfoMgr_SC(BaseEvent e);
	void stRetGBCheer_SC(BaseEvent e);
	/// <summary>
	/// This request and stReqGBPreInfo_CS take no argument, so they can be sent without any UI
	/// object.
	/// </summary>
	void stReqGuildBattle_CS();
	void stReqGBReg_CS(UnityEngine.GameObject e);
	void stRetGBPreEnter_CS(UnityEngine.GameObject e);
    /// <summary>
    /// 请求预赛积分榜
    /// </summary>
    /// <param name="e"></param>
	void stReqGBpb_CS(UnityEngine.GameObject e);
    /// <summary>
    /// 修改阵容
    /// </summary>
    /// <param name="e"></param>
	void stReqGBEdit_CS(UnityEngine.GameObject e);
	void stReqGBPreRank_CS(UnityEngine.GameObject e);
    /// <summary>
    /// 请求重赛排行
    /// </summary>
    /// <param name="e"></param>
	void stReqGBRepeat_CS(UnityEngine.GameObject e);
    /// <summary>
    /// 领取决赛奖励
    /// </summary>
    /// <param name="e"></param>
	void stRetGBFinal_CS(UnityEngine.GameObject e);
	void stRetGBChangePos_CS(UnityEngine.GameObject e);
	void stRetGBEditPos_CS(UnityEngine.GameObject e);
    /// <summary>
    /// 更换守擂人员
    /// </summary>
    /// <param name="e"></param>
	void stReqGBEditKick_CS(UnityEngine.GameObject e);
	void stReqGBCloseUI_CS(UnityEngine.GameObject e);
    /// <summary>
    /// 请求预赛信息
    /// </summary>
	void stReqGBPreInfo_CS();
	void stReqGBCheer_CS(UnityEngine.GameObject go);
}
