/// <summary>
/// Holds one battlefield row: name, grade, level bounds, reward strings, map id and three placing
/// rewards, filled by Read in stored order.
/// </summary>
public class BattleFieldConf
{
	public string name;
	public int grade;
	
	public int belowLevel;
	public int upLevel;
	
	
	public string reward;
	public string winReward;//胜利额外奖励
	public string draw_reward;//平局奖励
	
	public int mapID;
	
	public string rewardFirst;
	public string rewardSecond;
	public string rewardThird;

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		binayUtil.readUTFBytes (out name, 32);
		
		binayUtil.readUnsignedInt (out grade);
		binayUtil.readUnsignedInt (out belowLevel);
		binayUtil.readUnsignedInt (out upLevel);
		binayUtil.readUTFBytes (out reward, 64);
		// draw_reward is read before winReward, the reverse of their declaration order. Swapping
		// these two calls would exchange the values.
		binayUtil.readUTFBytes (out draw_reward, 64);
		binayUtil.readUTFBytes (out winReward, 64);
		binayUtil.readUnsignedInt (out mapID);
		binayUtil.readUTFBytes (out rewardFirst, 64);
		binayUtil.readUTFBytes (out rewardSecond, 64);
		binayUtil.readUTFBytes (out rewardThird, 64);
		
	}
}
