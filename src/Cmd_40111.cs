/*
 * Decodes a reply that names the target ToID and carries a one-byte Result. GetError turns Result
 * into localized text.
 */
using UnityEngine;

public class Cmd_40111
{   
    public ulong ToID;   
    public uint Result;

    public Cmd_40111(ByteArray data)
    {        
        ToID = data.ReadUnsignedLong();
        Result = data.ReadUnsignedByte();
    }

    public string GetError()
    {
        // Results 1 to 6 each map to a message through LanguageXml; any other value yields an
        // empty string.
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("你被禁言了！");
            case 2:
                return LanguageXml.GetLanguage("好友已经离线了！");
            case 3:
                return LanguageXml.GetLanguage("说话速度太快！");
            case 4:
                return LanguageXml.GetLanguage("只能和好友私聊！");
            case 5:
                return LanguageXml.GetLanguage("该玩家已被加入黑名单，不能私聊！");
            case 6:
                return LanguageXml.GetLanguage("对方已将您加入黑名单，不能私聊！");
            default:
                return string.Empty;
        }
    }
}
