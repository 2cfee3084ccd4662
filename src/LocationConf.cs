/*
 * Reads one location row: id, three area strings, then longitude and latitude, which are stored as
 * 16-length strings and converted to floats by GeneralUtils.TryParseFloat.
 */
using UnityEngine;

//贩卖部归属地配表
public class LocationConf
{
	//9999	网络	郑州	郑州电信	113.75	34.56	 	 
	public int id;
	public string area1;
	public string area2;
	public string area3;
	public float longitude;
	public float latitude;
	public bool isDefault;
	
	public LocationConf(){}
	
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out id );
		binayUtil.readUTFBytes( out area1, 16 );
		binayUtil.readUTFBytes( out area2, 16 );
		binayUtil.readUTFBytes( out area3, 32 );
		string str = string.Empty;
		binayUtil.readUTFBytes( out str, 16 );
		GeneralUtils.TryParseFloat( str, out longitude );
		str = string.Empty;
		binayUtil.readUTFBytes( out str, 16 );
		GeneralUtils.TryParseFloat( str, out latitude );
		int temp;
		binayUtil.readUnsignedInt( out temp );
		// isDefault is stored as an integer and turned into its decimal string before
		// GeneralUtils.TryParseBool converts it.
		GeneralUtils.TryParseBool( temp.ToString(), out isDefault );
	}
}
