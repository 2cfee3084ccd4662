/*
 * Reads one equipment chongzhu row from binayUtil in a fixed order. It takes three integers
 * (strengthen_level, gold, diamond), then five 64-length strings from crit through crit_add, which
 * are kept as raw text.
 */
using UnityEngine;

public class EquipChongZhuConf
{
	public int strengthen_level;
	public int gold;
	public int diamond;
	public string crit;
	public string crit_def;
	public string combo;
	public string atk_speed;
	public string crit_add;
	public EquipChongZhuConf(){}
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out strengthen_level );
		binayUtil.readUnsignedInt( out gold );
		binayUtil.readUnsignedInt( out diamond );
		binayUtil.readUTFBytes( out crit, 64 );
		binayUtil.readUTFBytes( out crit_def, 64 );
		binayUtil.readUTFBytes( out combo, 64 );
		binayUtil.readUTFBytes( out atk_speed, 64 );
		binayUtil.readUTFBytes( out crit_add, 64 );
	}
}
