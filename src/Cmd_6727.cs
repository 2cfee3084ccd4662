/*
 * Parses a shop purchase reply: a 1-byte result, then the 4-byte score and item id. GetError maps
 * results 1 to 3 to localized reasons and any other value to an empty string.
 */
using UnityEngine;

public class Cmd_6727
{
    public int result;
	public int score;
    public int itemID;
	public Cmd_6727(ByteArray data)
	{
		result = (int)data.ReadUnsignedByte();
		score = (int)data.ReadUnsignedInt();
		itemID = (int)data.ReadUnsignedInt();
	}
	
	public string GetError()
    {
        switch (result)
        {
            case 1:
                return LanguageXml.GetLanguage("竞技场币不足！");
            case 2:
                return LanguageXml.GetLanguage("商品已经售完！");
			case 3:
				return LanguageXml.GetLanguage("匹配赛等级不足！");
            default:
                return string.Empty;
        }

	}
}
