/// <summary>
/// One chat line, or the partner of a private chat when passed to the chat screen.
/// </summary>
public class ChatMessageInfo
{
    public ulong userID;
    public string userName = string.Empty;
    public int channel;
    public string content = string.Empty;
    public int avatarID;
    public uint level;
    public ulong icon;
    public ulong image;
    /// <summary>
    /// Exp the message earned (answer events); 0 shows none.
    /// </summary>
    public int exp;
    /// <summary>
    /// Floor taken in a floor-grab event; 0 shows none.
    /// </summary>
    public int floor;

    public ChatMessageInfo()
    {
    }
}
