/*
 * Reads one equipment row in a fixed order: id, a 32-length name, upgrade_level, a 64-length
 * attribute string, id_next_level, then the 64-length upgrade_material and upgrade_change strings,
 * all kept unparsed.
 */
using UnityEngine;

public class EquipConf
{
	public int id;
	public string name;
	public int upgrade_level;
	public string attribute;
	public int id_next_level;
	public string upgrade_material;
	public string upgrade_change;
	
	public EquipConf(){}
	
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out id );
		binayUtil.readUTFBytes( out name, 32 );
		binayUtil.readUnsignedInt( out upgrade_level );
		binayUtil.readUTFBytes( out attribute, 64 );
		binayUtil.readUnsignedInt( out id_next_level );
		binayUtil.readUTFBytes( out upgrade_material, 64 );
        binayUtil.readUTFBytes(out upgrade_change, 64);
	}
}
