/*
 * Parses a guild-creation reply: an 8-byte guild id, a fixed 33-byte name field, then a 1-byte
 * result that GetError turns into text.
 */
using UnityEngine;

public class Cmd_6501 
{
    public ulong GuildID;
    public string GuildName;
    public int Result;
    public Cmd_6501(ByteArray data)
    {
        GuildID = data.ReadUnsignedLong();
        GuildName = data.ReadUTFBytes(33);
        Result = (int)data.ReadUnsignedByte();
        
    }

    /// <summary>
    /// Results 1 to 6 map to localized reasons. Any other value, 0 included, yields string.Empty,
    /// so an empty string means there is no message to show.
    /// </summary>
    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("玩家等级不足！");
           
            case 2:
                return LanguageXml.GetLanguage("元宝不足！");
            case 3:
                return LanguageXml.GetLanguage("门派名称已存在！");
            case 4:
                return LanguageXml.GetLanguage("门派名称非法！");
            case 5:
                return LanguageXml.GetLanguage("请先加入阵营！");
            case 6:
                return LanguageXml.GetLanguage("退出门派12小时后才可以加入其他门派！");
            default:
                return string.Empty;
        }

    }
}
