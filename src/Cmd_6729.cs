/*
 * Reads a 1-byte refresh result, then the 4-byte score and refresh time. GetError gives text only
 * for result 1 and an empty string otherwise.
 */
using UnityEngine;

public class Cmd_6729
{
    public int result;
	public int score;
	public int refreshTime;
	public Cmd_6729(ByteArray data)
	{
		result = (int)data.ReadUnsignedByte();
		score = (int)data.ReadUnsignedInt();
		refreshTime = (int)data.ReadUnsignedInt();
	}
	
	public string GetError()
    {
        switch (result)
        {
            case 1:
                return LanguageXml.GetLanguage("竞技场币不足！");
            default:
                return string.Empty;
        }

	}
}
