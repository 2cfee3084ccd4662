/// <summary>
/// Decodes a private message between two players. The sender block is read first, then the
/// recipient block, each with an ID, a 33-byte name, a 2-byte VIP and a 4-byte avatar. Then come
/// Exp, a 101-byte Content string, both levels and two 8-byte values.
/// </summary>
public class Cmd_40112
{
    public ulong FromID;
    public string FromName;
    public uint FromVip;
    public uint FromAvatarID;

    public ulong ToID;
    public string ToName;
    public uint ToVip;
    public uint ToAvatarID;

    public uint Exp;
    public string Content;

    public uint FromeLevel;
    public uint ToLevel;

    public ulong icon;
    public ulong image;

    public Cmd_40112(ByteArray data)
    {
        FromID = data.ReadUnsignedLong();
        FromName = data.ReadUTFBytes(33);
        FromVip = data.ReadUnsignedShort();
        FromAvatarID = data.ReadUnsignedInt();

        ToID = data.ReadUnsignedLong();
        ToName = data.ReadUTFBytes(33);
        ToVip = data.ReadUnsignedShort();
        ToAvatarID = data.ReadUnsignedInt();

        Exp = data.ReadUnsignedInt();
        Content = data.ReadUTFBytes(101);

        // The levels come after Content, even though VIP and avatar sit inside each player's
        // block.
        FromeLevel = data.ReadUnsignedInt();
        ToLevel = data.ReadUnsignedInt();

        icon = data.ReadUnsignedLong();
        image = data.ReadUnsignedLong();
    }
}
