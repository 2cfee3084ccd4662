/*
 * Decodes a two-field reply, with Type and Result each taking 2 bytes. GetError turns Result into
 * a localized message.
 */
using System;
using UnityEngine;

public class Cmd_40006
{    
    public uint Type;
    public uint Result;

    public Cmd_40006(ByteArray data)
    {
        Type = data.ReadUnsignedShort();
        Result = data.ReadUnsignedShort();
    }

    public string GetError()
    {
        // Codes 1 to 5 map to text looked up through LanguageXml; any other code, 0 included,
        // yields an empty string.
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("参数错误！");
            case 2:
                return LanguageXml.GetLanguage("其他错误！");
            case 3:
                return LanguageXml.GetLanguage("好友数量已达到上限！");
            case 4:
                return LanguageXml.GetLanguage("TA已经是你的好友了！");
            case 5:
                return LanguageXml.GetLanguage("仇敌不能加好友！");

            default:
                return string.Empty;
        }
    }
}
