/*
 * Reads one loading tip: an integer id, then the tip text as a 90-length string.
 */
using UnityEngine;

public class LoadingTipsConf
{
	public int id;
	public string tips;
	public LoadingTipsConf(){}
	public void Read( byte[] bytes, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out id );
		binayUtil.readUTFBytes( out tips, 90 );
	}
}
