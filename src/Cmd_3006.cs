/// <summary>
/// Reads a one-byte ErrorCode from the reply.
/// </summary>
public class Cmd_3006
{    
    public uint ErrorCode;
    public Cmd_3006(ByteArray data)
    {
        ErrorCode = data.ReadUnsignedByte();
    }
}
