/*
 * Reads a single 1-byte donation result. GetError maps 1 and 2 to localized messages and every
 * other value to an empty string.
 */
using UnityEngine;

public class Cmd_6503 {
    public int Result;

    public Cmd_6503(ByteArray data) {
        Result = (int)data.ReadUnsignedByte();
    }
    public string GetError()
    {
        switch (Result)
        {
     
            case 1:
                return LanguageXml.GetLanguage("货币不足！");
            case 2:
                return LanguageXml.GetLanguage("捐献已超每日上限！");

            default:
                return string.Empty;
        }

    }
}
