/*
 * Reads the two word parts of a gang name, each a 32-length string, front word first.
 */
using UnityEngine;

public class GangNameConf
{
    public string firstName;            //帮派名前面的词语
    public string secondName;           //帮派名后面的词语
	
	public GangNameConf(){}
	
	public void Read( byte[] buf, BinayUtil binayUtil )
	{
		binayUtil.readUTFBytes( out firstName, 32 );
        binayUtil.readUTFBytes(out secondName, 32);
	}
}
