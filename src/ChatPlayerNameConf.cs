using System;

/// <summary>
/// One row of the name parts that random chat names are built from. Row layout: first part
/// (32 bytes), second part (32 bytes); either may be empty.
/// </summary>
public class ChatPlayerNameConf
{
    public string firstName = string.Empty;
    public string secondName = string.Empty;

    public ChatPlayerNameConf() { }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUTFBytes(out firstName, 32);
        binayUtil.readUTFBytes(out secondName, 32);
    }
}
