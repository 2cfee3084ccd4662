/*
 * Parses a level reward reply: two bytes, two uints, a byte count, then that many items. With null
 * data every field keeps its default and rewardList stays null.
 */
using System.Collections.Generic;

public class HeroFubenRewardModel 
{
	//通关记录
	public uint historyMaxLevel;
	//当前关卡
	public uint curLevel;
	//金币
	public uint gold;
	//经验
	public uint exp;
	//物品列表
	public List<ItemSimpleInfo> rewardList;

	public HeroFubenRewardModel(ByteArray data)
	{
		if(data != null) {
			historyMaxLevel = data.ReadUnsignedByte();
			curLevel = data.ReadUnsignedByte();
			gold = data.ReadUnsignedInt();
			exp = data.ReadUnsignedInt();
			uint rewardCount = data.ReadUnsignedByte();
			rewardList = new List<ItemSimpleInfo>();
			for(uint i=0; i < rewardCount; i++){
				ItemSimpleInfo simpleInfo = new ItemSimpleInfo(data);
				rewardList.Add(simpleInfo);
			}
		}
	}
}
