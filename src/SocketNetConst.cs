/// <summary>
/// Mail command ids: the odd numbers are requests and the even ones their replies.
/// </summary>
public class SocketNetConst
{
    public const uint CMD_40121 = 40121;
    public const uint CMD_40122 = 40122;
    public const uint CMD_40123 = 40123;
    public const uint CMD_40124 = 40124;
    public const uint CMD_40125 = 40125;
    public const uint CMD_40126 = 40126;
    public const uint CMD_40135 = 40135;
    public const uint CMD_40136 = 40136;
    public const uint CMD_40137 = 40137;
    public const uint CMD_40138 = 40138;
}
