/*
 * Reads a 4-byte count, then builds that many GuildMemberInfo entries from the stream into
 * MemberList, which starts empty.
 */
using System.Collections.Generic;

public class Cmd_40605
{
    public List<GuildMemberInfo> MemberList = new List<GuildMemberInfo>();

    public Cmd_40605(ByteArray data)
    {
        uint count = data.ReadUnsignedInt();

        for (int i = 0; i < count; i++)
        {
            GuildMemberInfo info = new GuildMemberInfo(data);

            MemberList.Add(info);
        }
    }
}
