/*
 * Parses a reset reply as three bytes: error code, current level and reset count. The constructor
 * does not set rewardList.
 */
using System.Collections.Generic;

public class HeroFubenResetModel
{
    //错误码
    public uint errorCode;
	//当前关卡
	public uint curLevel;
	//重置次数
	public uint resetCount;
	//系统奖励
	public List<ItemSimpleInfo> rewardList;

	public HeroFubenResetModel(ByteArray data)
	{
		errorCode = data.ReadUnsignedByte ();
		curLevel = data.ReadUnsignedByte ();
		resetCount = data.ReadUnsignedByte ();
	}

}
