/*
 * Reads one hero fuben row as four raw integers in order: id, fubenId, isShowReward and
 * fightPoint.
 */
using UnityEngine;
public class HeroFubenConf
{
	public int id;
	public int fubenId;
	public int isShowReward;
	public int fightPoint;
	
	public HeroFubenConf(){}
	
	public void Read( byte[] buf, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt( out  id);
		binayUtil.readUnsignedInt( out fubenId );
		binayUtil.readUnsignedInt( out isShowReward);

		binayUtil.readUnsignedInt( out fightPoint);
	}
}
