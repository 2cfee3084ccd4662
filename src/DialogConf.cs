/*
 * Reads one dialog row from binayUtil: the integer dialogId first, then dialogContent as a
 * 64-length string.
 */
using UnityEngine;

public class DialogConf
{
	public int dialogId;
	public string dialogContent;

	public DialogConf(){}
	
	public void Read( byte[] bytes, BinayUtil binayUtil )
	{
		binayUtil.readUnsignedInt( out dialogId );
		binayUtil.readUTFBytes( out dialogContent, 64 );
	}
}
