/*
 * Decodes an 8-byte UserID and a one-byte Result. GetError maps 1 to a localized message and any
 * other value to an empty string.
 */
using UnityEngine;

public class Cmd_40607
{
    public ulong UserID;
    public int Result;

    public Cmd_40607(ByteArray data)
    {
        UserID = data.ReadUnsignedLong();
        Result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (Result)
        {
            case 1:
                return LanguageXml.GetLanguage("移除失败！");
            default:
                return string.Empty;
        }
    }
}
