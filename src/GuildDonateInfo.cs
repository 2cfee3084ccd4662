/// <summary>
/// One member's guild donations: name (33 bytes), today's and all-time contribution (32 bits
/// each).
/// </summary>
public class GuildDonateInfo
{
    public string UserName;
    public int ContributeToday;
    public int ContributeHistroy;

    public GuildDonateInfo(ByteArray data)
    {
        UserName = data.ReadUTFBytes(33);
        ContributeToday = (int)data.ReadUnsignedInt();
        ContributeHistroy = (int)data.ReadUnsignedInt();
    }
}
