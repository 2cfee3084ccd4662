/// <summary>
/// Reply to a paid shop refresh (6617): the result, then the whole new shop as in 6616.
/// </summary>
public class Cmd_6618
{
    public int res;
    public Cmd_6616 info;

    public Cmd_6618(ByteArray data)
    {
        res = (int)data.ReadUnsignedByte();
        if (res == 0)
        {
            info = new Cmd_6616(data);
        }
    }
}
