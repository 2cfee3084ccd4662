/*
 * Decodes a paged guild list: a cd value, an entry count, the current page and a one-byte
 * fromType, then count GuildInfo entries read in order.
 */
using System.Collections.Generic;

public class Cmd_40609
{
    public int cd;
    public uint curPage;
    public uint fromType;  // 0  公会大厅， 1 我的公会
    public List<GuildInfo> guildList = new List<GuildInfo>();

    public Cmd_40609(ByteArray data)
    {
        cd = (int)data.ReadUnsignedInt();
        uint count = data.ReadUnsignedInt();
        curPage = data.ReadUnsignedInt();
        fromType = data.ReadUnsignedByte();

        // The count is read before curPage and fromType, yet the entries only start after those
        // fields.
        for (int i = 0; i < count; i++)
        {
            GuildInfo info = new GuildInfo(data);

            guildList.Add(info);
        }
    }
}
