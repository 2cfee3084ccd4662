/// <summary>
/// A record pairing a level with its required skill stars, read in that order.
/// </summary>
public class XingNengConf
{

	public int level; //等级 
	public int needStar; //需要技能星

	public XingNengConf()
	{

	}

	public void Read(byte[] buf , BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt(out level);
		binayUtil.readUnsignedInt(out needStar);

	}
}
