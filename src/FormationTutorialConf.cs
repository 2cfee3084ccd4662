/*
 * Reads one formation tutorial row and expands its packed strings. Read takes type, a 30-length
 * name, a 30-length formation string, a 40-length skill string and a 900-length des in that order,
 * so des comes last even though it is declared earlier. FormationTutorialType holds the constants
 * BASE 0 and HIGH 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationTutorialConf
{
	public int type;
	public string name;
	public string des;
	public Dictionary<int,int> formationDic;
	public List<int> skillList;
	
	public FormationTutorialConf(){}
	
	public void Read( byte[] bytes, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out type );
		binayUtil.readUTFBytes( out name, 30 );
		string formationStr;
		binayUtil.readUTFBytes( out  formationStr, 30 );
		//位置-站位编号
		formationDic = new Dictionary<int, int>();
		string[] strArray = formationStr.Split( Split.SPLIT_3 );
		string[] strDetailArray;
		foreach( string str in strArray )
		{
			strDetailArray = str.Split( Split.SPLIT_4 );
			// The second part of each entry is the key and the first part is the value; a repeated
			// key throws ArgumentException.
			formationDic.Add( int.Parse( strDetailArray[1] ), int.Parse( strDetailArray[0] ) );
		}
		string skillStr;
		binayUtil.readUTFBytes( out skillStr, 40 );
		skillList = new List<int>();
		strArray = skillStr.Split( Split.SPLIT_4 );
		foreach( string str in strArray )
		{
			skillList.Add( int.Parse( str ) );
		}
		binayUtil.readUTFBytes( out des, 900 );
		
	}
}

public class FormationTutorialType
{
	public const int BASE = 0;
	public const int HIGH = 1;
	
}
