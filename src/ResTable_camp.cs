/// <summary>
/// Declares small result, resource and page enums and a reward-row struct. Most members carry
/// explicit values, so their numbers stay fixed if members are reordered.
/// </summary>
public enum NewMenpaizhanResult
{
	win,
	fail,
	escape,
}

public enum RecoveryResType
{
	exp = 1,
	menpaibi = 2,
	camp = 3,
	zhujuesuipian = 4,
	xiuliandian = 5,
	zijinbi = 6,
	pipeibi = 7,
	honor = 8,
}

public enum DPStateEnum
{
	EveryWeek = 10,
	RoleLevel = 4,
	WuJueMiZHuan = 1, //秘籍转盘
	KnightCollect = 2,
	GemTheKing = 3,
	MonthPresent = 11,
	/// <summary>
	/// Max takes the value after MonthPresent, which is 12; it is not a count of the members.
	/// </summary>
	Max
};

//OpenServerFundType
public enum OpenServerFundType
{
	openServerFundPage = 0,
	allPeopleWelfare = 1,
};

public enum OpenServerPanelPage
{
	ZHAN_DOU_LI = 0,
RECHARAGE_RANK=1,
CONSUMPTION=2,
DAY_RECHARGE=3,
}

/// <summary>
/// 派系战542奖励预览面板排位赛奖励预览面板数据结构
/// </summary>
public struct PaiweiRankRewardItem
{
	public int startRankIndex;
	public int endRankIndex;
	public int itemId1;
	public int item1Count;
	public int itemId2;
	public int item2Count;
}
