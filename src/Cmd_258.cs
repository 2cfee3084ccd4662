/// <summary>
/// Reads a single unsigned 32-bit ServerTime value from the reply.
/// </summary>
public class Cmd_258
{
    public uint ServerTime;
    public Cmd_258(ByteArray data)
    {
        ServerTime = data.ReadUnsignedInt();
    }  
}
