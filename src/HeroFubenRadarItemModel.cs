/*
 * Holds one sweep row. It reads gold, exp and reward count as three uints, and HeroFubenRadarModel
 * fills rewardList and level afterwards.
 */
using System.Collections.Generic;

public class HeroFubenRadarItemModel
{
	//奖励金钱
	public uint gold;
	//奖励经验
	public uint exp;
	//奖励数量
	public uint rewardCount;
	//奖励物品列表
	public List<ItemSimpleInfo> rewardList;
	//关卡level
	public int level;

	public HeroFubenRadarItemModel(ByteArray data)
	{
		gold = data.ReadUnsignedInt ();
		exp = data.ReadUnsignedInt ();
		rewardCount = data.ReadUnsignedInt ();
		rewardList = new List<ItemSimpleInfo> ();
	}


}
