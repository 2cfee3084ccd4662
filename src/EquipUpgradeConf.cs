/*
 * Reads one upgrade row: id, a 48-length name, upgrade_level, id_next_level, a 64-length
 * upgrade_material string, and autoStrengthenOrder last; each read must keep this order and
 * length.
 */
using UnityEngine;

public class EquipUpgradeConf
{
	public int id;
	public string name;
	public int upgrade_level;
	public int id_next_level;
	public string upgrade_material;
	public int autoStrengthenOrder;
	public EquipUpgradeConf(){}
	
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out id );
		binayUtil.readUTFBytes( out name, 48 );
		binayUtil.readUnsignedInt( out upgrade_level );
		binayUtil.readUnsignedInt( out id_next_level );
		binayUtil.readUTFBytes( out upgrade_material, 64 );
        binayUtil.readUnsignedInt(out autoStrengthenOrder);
	}
}
