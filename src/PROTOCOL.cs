/// <summary>
/// Command ids named by feature. CS_CHAT is the chat request that ChatPanel sends as 6101u.
/// </summary>
public class PROTOCOL
{
    public const uint CS_CHAT = 6101;
}
