/// <summary>
/// Holds one story entry: id, name, address, step text, two reward strings and an introduction,
/// filled by Read in declaration order.
/// </summary>
public class BiographyStoryConf
{
	public int storyID;
	public string storyName;
	public string address;
	public string storyStep;
	public string reward;
	public string intimateReward;
	public string stroyIntr;

	public void Read (byte[] bytes, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt (out storyID);
		binayUtil.readUTFBytes (out storyName, 32);
		binayUtil.readUTFBytes (out address, 32);
		binayUtil.readUTFBytes (out storyStep, 32);
		binayUtil.readUTFBytes (out reward, 64);
		binayUtil.readUTFBytes (out intimateReward, 64);
		binayUtil.readUTFBytes (out stroyIntr, 256);
	}
}
