//通知性指引实际窗口类
public class NotifyGuideType
{

    //装备
    public const int GUIDE_EQUIP_QH = 0; //装备，首次强化
    public const int GUIDE_EQUIP_JJ = 1; //装备，首次进阶
    //武将
    public const int GUIDE_HERO_STAR = 2; //武将，首次升星
    public const int GUIDE_HERO_LEVELUP = 3; //武将，首次升级
    //任务
    public const int GUIDE_TASK_BRANCE = 4; //主线任务，步骤一 - 开启新章节
    //军团
    public const int GUIDE_COMP_SKILL = 5; //加入军团，技能
    //招募
    public const int GUIDE_CHOU_JIANG = 6; //抽蛋
    //考试
    public const int GUIDE_KAOSHI = 7; //考试
    //宝石
    public const int GUIDE_BAO_SHI = 8; //强化宝石
    //任务
    public const int GUIDE_TASK_DAILY = 9; //日常任务
    public const int GUIDE_TASK_XS = 10; //训练-随机任务
	//副本
	public const int GUIDE_JY_FUBEN = 11; //精英副本
	//排位赛
	public const int GUIDE_PAIWEI_MATCH = 12; //排位赛玩法开启
   	/// <summary>
   	/// Ids are switched on in GuideUtils.GetNotifyGuideFuncId, so changing a value changes which
   	/// functional guide it maps to.
   	/// </summary>
   	public const int GUIDE_YLSZ = 13;//元老赏赐
	//武将训练
	public const int GUIDE_HERO_XL = 14;//武将训练
   	public const int GUIDE_FENG_LING = 15;//沉睡封灵界面
	public const int GUIDE_TILI_LESS = 16; //当体力剩余小于30时指引
	public const int GUIDE_DSCJ = 17;//世界杯开启
	public const int GUIDE_GANG = 18;//加入军团引导
	public const int GUIDE_PIPEI_MATCH = 19;//匹配赛进入
    public const int GUIDE_TASK_CAMP = 20;//克己复礼
    public const int GUIDE_TIAN_FU = 21;//天赋
    public const int GUIDE_HERO_FOUR = 22;//四品将
    public const int GUIDE_CHAT_PAOPAO = 23;//聊天泡泡
    public const int GUIDE_TASK_PAOPAO = 24;//任务泡泡
    public const int GUIDE_XS_PAOPAO = 25;//训练泡泡
    public const int GUIDE_PINZHAN_PAOPAO = 26;//品战泡泡
    public const int GUIDE_JIA_SHU = 27;//攻击驾属
    public const int GUIDE_LXF = 28;//连携阵
    public const int GUIDE_HML = 29;//厚谋论

    public const int GUIDE_SM = 30;//伤盟关闭弹出操作
    public const int GUIDE_FUBEN_FIVE = 31;
    public const int GUIDE_GANG_SOUND = 32;
    public const int GUIDE_DUAN_ZAO = 33;
    public const int GUIDE_RONG_LIAN= 34;
	/// <summary>
	/// GUIDE_KUAIHUO_LIN maps to functional guide 29 in GuideUtils.
	/// </summary>
	public const int GUIDE_KUAIHUO_LIN= 35;
	public const int GUIDE_MIJI_CANWU= 36;//参悟密计引导
	public const int GUIDE_GAME_GOAL =37;//  主线副本达到10-12,并且双面龙关闭时
	public const int GUIDE_BE_STRONGER =38;//  打开强化界面
}
