
/// <summary>
/// 用于处理服务器通用的 提示消息
/// </summary>
public class ComonErrorMsgListener
{
    public ComonErrorMsgListener()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6199, OnCmd6199);
    }

    /// <summary>
    /// Reads a flag, then a level, from a _6199 message. Only flag 1 shows a short popup built from
    /// two localized strings around the level; other flags are read and ignored.
    /// </summary>
    static void OnCmd6199(BaseEvent be)
    {
        ByteArray data = ((SocketEvent)be).Data;
        uint flag = data.ReadUnsignedInt();
        uint level = data.ReadUnsignedInt();

        if(flag == 1)
        {
            PopGetItem.ShowSimplePop(string.Concat(LanguageXml.GetLanguage("等级达到"),level,LanguageXml.GetLanguage("级后开启")),1.5f);
        }
    }
}
