/*
 * Decodes a guild reply: an 8-byte GuildID and a one-byte Result widened to int. GetError maps
 * Result to localized text.
 */
using UnityEngine;

public class Cmd_40603
{
    public ulong GuildID;
    public int Result;

    public Cmd_40603(ByteArray data)
    {
        GuildID = data.ReadUnsignedLong();
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        // Results 1 to 5 map to messages through LanguageXml; other values, 0 included, give an
        // empty string.
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("服务器找不到指定公会！");
            case 2:
                return LanguageXml.GetLanguage("公会成员达到上限！");
            case 3:
                return LanguageXml.GetLanguage("等级不够！");
            case 4:
                return LanguageXml.GetLanguage("已经加入了公会！");
            case 5:
                return LanguageXml.GetLanguage("退出门派12小时后才可以加入其他门派！");
            default:
                return string.Empty;
        }
    }
}
