/// <summary>
/// One packet from the server: Type is the command id as text and Data the packet body. Connection
/// events ("connect", "disconnect", "connectFailed") carry no Data.
/// </summary>
public class SocketEvent : BaseEvent
{
    private uint _cmd;
    private ByteArray _data;

    public SocketEvent(string type) : base(type)
    {
    }

    public SocketEvent(uint cmd, ByteArray data) : base(cmd.ToString())
    {
        _cmd = cmd;
        _data = data;
    }

    public uint Cmd
    {
        get { return _cmd; }
    }

    public ByteArray Data
    {
        get { return _data; }
        set { _data = value; }
    }
}
