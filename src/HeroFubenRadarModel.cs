/*
 * Parses a sweep reply into per-level rows plus a flat reward pool, then hands each row its
 * rewards from that pool.
 */
using System.Collections.Generic;

public class HeroFubenRadarModel
{
	//错误码
	public uint errorCode;
	//当前关卡
	public uint curLevel;
	//扫荡关卡总数
	public uint levelCount;
	//物品总数
	public uint itemCount;
	//起始关卡id
	public uint startLevel;
	//扫荡条目列表
	public List<HeroFubenRadarItemModel> radarList;
	//总奖励
	public List<ItemSimpleInfo> totalRewardList;

	public HeroFubenRadarModel(ByteArray data)
	{
		// The read order must match the payload: three bytes, a uint item count, a start byte,
		// then levelCount row headers, then itemCount items.
		errorCode = data.ReadUnsignedByte ();
		curLevel = data.ReadUnsignedByte ();
		levelCount = data.ReadUnsignedByte ();
		itemCount = data.ReadUnsignedInt ();
		startLevel = data.ReadUnsignedByte ();

		radarList = new List<HeroFubenRadarItemModel> ();
		for(int i = 0; i < levelCount; i++)
		{
			HeroFubenRadarItemModel model = new HeroFubenRadarItemModel(data);
			// Levels are numbered from 1 by row position, not from startLevel.
			model.level = i + 1;
			radarList.Add (model);
		}

		totalRewardList = new List<ItemSimpleInfo> ();
		for(int i = 0; i < itemCount; i++)
		{
			ItemSimpleInfo info = new ItemSimpleInfo(data);
			totalRewardList.Add (info);
		}

		// Rewards are dealt from the front of the pool: rows with rewardCount 2 and 1 take items
		// 0-1 and 2.
		for(int i = 0; i < radarList.Count; i++)
		{
			HeroFubenRadarItemModel model = radarList[i];
			for(int j = 0; j < model.rewardCount; j++)
			{
				ItemSimpleInfo info = totalRewardList[0];
				model.rewardList.Add (info);
				totalRewardList.Remove (info);
			}
		}
	}

}
