/*
 * Parses the total reward reply: gold, exp and item count as uints, followed by that many items
 * read in order.
 */
using System.Collections.Generic;

public class HeroFubenTotalRewardModel
{
	//金币
	public uint gold;
	//经验
	public uint exp;
	//物品数量
	public uint count;
	public List<ItemSimpleInfo> rewardList;
	
	public HeroFubenTotalRewardModel(ByteArray data)
	{
		gold = data.ReadUnsignedInt();
		exp = data.ReadUnsignedInt();
		count = data.ReadUnsignedInt ();

		rewardList = new List<ItemSimpleInfo> ();
		for(uint i = 0; i < count; i++)
		{
			ItemSimpleInfo simple = new ItemSimpleInfo (data);
			rewardList.Add (simple);
		}
	}
}
