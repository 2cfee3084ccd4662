/*
 * Reads a hero's id together with two lists, action ids and effect ids, each from a 128-length
 * string split on SPLIT_3.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroActionEffectConf
{
	public int heroId;
	public List<int> actionIdList;
	public List<int> effectIdList;
	
	public HeroActionEffectConf(){}
	
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out heroId );
		string actionStr;
		binayUtil.readUTFBytes( out actionStr, 128 );
		actionIdList = new List<int>();
		// Empty pieces are not skipped. Convert.ToInt32 throws FormatException on an empty string,
		// so an empty field or a trailing separator fails the read.
		string[] tempArray = actionStr.Split( Split.SPLIT_3 );
		foreach( string str in tempArray )
		{
			actionIdList.Add( System.Convert.ToInt32( str ) );
		}
		string effectStr;
		binayUtil.readUTFBytes( out effectStr, 128 );
		effectIdList = new List<int>();
		tempArray = effectStr.Split( Split.SPLIT_3 );
		foreach( string str in tempArray )
		{
			effectIdList.Add( System.Convert.ToInt32( str ) );
		}
	}
}
