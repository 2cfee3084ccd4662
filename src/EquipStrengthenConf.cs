/*
 * Reads one strengthen row: two integers, strengthen_level and gold, in that order.
 */
using UnityEngine;

public class EquipStrengthenConf
{
	public int strengthen_level;
	public int gold;
	
	public EquipStrengthenConf(){}
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out strengthen_level );
		binayUtil.readUnsignedInt( out gold );
	}
}
