/// <summary>
/// One guild member: user id (64 bits), name (33 bytes), level and power (32 bits each).
/// </summary>
public class GuildMemberInfo
{
    public ulong UserID;
    public string UserName;
    public uint Level;
    public uint Force;

    public GuildMemberInfo(ByteArray data)
    {
        UserID = data.ReadUnsignedLong();
        UserName = data.ReadUTFBytes(33);
        Level = data.ReadUnsignedInt();
        Force = data.ReadUnsignedInt();
    }
}
