/*
 * Holds a 1-byte reward-claim result; GetError returns localized text for 1 and an empty string
 * for anything else.
 */
using UnityEngine;

public class Cmd_6731 {
    public int result;
    public Cmd_6731(ByteArray data)
	{
		result = (int)data.ReadUnsignedByte();
	}
	
	public string GetError()
    {
        switch (result)
        {
            case 1:
                return LanguageXml.GetLanguage("每日段位奖励已经领取过了！");
            default:
                return string.Empty;
        }
	}
}
