/// <summary>
/// One guild of the guild list. Read as guild id (64 bits), name (33 bytes), flag (257 bytes),
/// level, captain name (33 bytes), members, member cap, camp (32 bits each) and whether the player
/// has applied (1 byte).
/// </summary>
public class GuildInfo
{
    public ulong GuildID;
    public string GuildName;
    public string GuildFlag;
    public uint Level;
    public string CaptainName;
    public uint UserNum;
    public uint MaxUserNum;
    public uint campType;
    public bool HasApply;

    public GuildInfo(ByteArray data)
    {
        GuildID = data.ReadUnsignedLong();
        GuildName = data.ReadUTFBytes(33);
        GuildFlag = data.ReadUTFBytes(257);
        Level = data.ReadUnsignedInt();
        CaptainName = data.ReadUTFBytes(33);
        UserNum = data.ReadUnsignedInt();
        MaxUserNum = data.ReadUnsignedInt();
        campType = data.ReadUnsignedInt();
        HasApply = data.ReadUnsignedByte() != 0;
    }
}
