/// <summary>
/// Holds one battle-score level row: level number, score_range, color text and description, read in
/// that order.
/// </summary>
public class BattleScoreLevelConf
{
	public int level;
	public int score_range;
	public string color;
	public string levelDesc;

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		
		binayUtil.readUnsignedInt (out level);
	
		binayUtil.readUnsignedInt (out score_range);
		binayUtil.readUTFBytes (out color, 16);
		binayUtil.readUTFBytes (out levelDesc, 16);
	}
}
