/*
 * Parses two small messages: a requester name read as a fixed-length string of 33, and a one-byte
 * result whose code 1 maps to localized text.
 */
using UnityEngine;

public class Cmd_60679
{
    public string userName;

    public Cmd_60679(ByteArray data)
    {
        userName = data.ReadUTFBytes(33);
    }
}

public class Cmd_60680
{
    public int result;

    public Cmd_60680(ByteArray data)
    {
        result = (int)data.ReadUnsignedByte();
    }

    public string GetError()
    {
        switch (result)
        {
            case 1:
                return LanguageXml.GetLanguage("对方已经取消了跟你的切磋！");
            default:
                return string.Empty;
        }
    }
}
