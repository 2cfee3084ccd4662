/*
 * Parses chat-related messages from a ByteArray. Each constructor reads its fields in the exact
 * order they appear in the stream, so the read order defines the layout, not the field declaration
 * order. Types that carry a result code expose GetError. GetError turns the code into localized
 * text through LanguageXml.GetLanguage and returns an empty string for codes it does not handle.
 * The types share no state, and each instance is filled once at construction.
 */
using System;
using UnityEngine;

public class Cmd_6102
{
    public uint Channel;
    public UInt64 UserID = 0;
    public string UserName;
    public uint Vip = 0;
    public uint AvatarID = 0;
    public uint Exp;
    public string Content;
    public uint floor;//被踩的次数
    public UInt64 icon;
    public UInt64 image;
    public Cmd_6102(ByteArray data)
    {
        // A null buffer returns at once. UserID, Vip and AvatarID then stay 0 and the string
        // fields stay null.
        if (data == null)
            return;

        Channel = data.ReadUnsignedInt();
        UserID = data.ReadUnsignedLong();
        UserName = data.ReadUTFBytes(33);
        Vip = data.ReadUnsignedInt();
        AvatarID = data.ReadUnsignedInt();
        // Content is read before Exp even though Exp is declared first. Moving either read would
        // shift every later field.
        Content = data.ReadUTFBytes(101);
        Exp = data.ReadUnsignedInt();
        floor = data.ReadUnsignedInt();
        icon = data.ReadUnsignedLong();
        image = data.ReadUnsignedLong();
    }
}

public class Cmd_6103
{
    public uint result;
    public uint needLevel;

    public Cmd_6103(ByteArray data)
    {
        // result is a single byte while needLevel is four bytes wide; only codes 5 and 6 use
        // needLevel.
        result = data.ReadUnsignedByte();
        needLevel = data.ReadUnsignedInt();
    }

    public string GetError()
    {
        switch (result)
        {
            case 1:
                return LanguageXml.GetLanguage("你被禁言了！");
            case 2:
                return LanguageXml.GetLanguage("发言速度太快啦！");
            case 3:
                return LanguageXml.GetLanguage("频道错误！");
            case 4:
                return LanguageXml.GetLanguage("你还未加入任何门派！");
            case 5:
                // needLevel is placed between two localized pieces, so for needLevel 30 the number
                // sits in the middle of the joined text.
                return LanguageXml.GetLanguage("等级达到") + needLevel + LanguageXml.GetLanguage("才能在世界频道发言！");
            case 6:
                return LanguageXml.GetLanguage("等级达到") + needLevel + LanguageXml.GetLanguage("才能在阵营频道发言！");
            case 7:
                return LanguageXml.GetLanguage("被踩次数太多，过段时间才能在世界频道发言！");
            case 8:
                return LanguageXml.GetLanguage("被踩次数太多，过段时间才能在阵营频道发言！");
            // Code 9 has a side effect: it calls ChatMessageManager.ShowBuyItemAlert and returns
            // an empty string. Each call to GetError with this result opens the prompt again.
            case 9:
                ChatMessageManager.ShowBuyItemAlert();
                return string.Empty;
            case 10:
                return LanguageXml.GetLanguage("没有足够的元宝购买传音符！");
            case 11:
                return LanguageXml.GetLanguage("世界聊天发言太快！");
            default:
                return string.Empty;
        }
    }
}

//系统消息
public class Cmd_6105
{
    /// <summary>
    /// These are the values compared against MsgType. ERROR is declared apart from the others but
    /// fills the value 2 between NOTIFY and PAOPAO.
    /// </summary>
    public const uint SYSTEM = 0x0;
    public const uint NOTIFY = 0x1;
    public const uint PAOPAO = 0x3;
    public const uint MEN_PAI = 0x4;//门派消息
    public const uint NOTIFY_SELF = 5;//自身通知

    public const uint ERROR = 0x2;

    private const int MAX_LEN = 512;

    private uint msgType;   // MsgType
    private string msg;     // Msg

    public Cmd_6105(ByteArray data)
    {
        msgType = data.ReadUnsignedInt();
        // The message text is read with MAX_LEN, 512, as its length.
        msg = data.ReadUTFBytes(MAX_LEN);
    }

    public uint MsgType
    {
        get
        {
            return msgType;
        }
    }

    public string Msg
    {
        get
        {
            return msg;
        }
    }
}

public class Cmd_6111
{
    public bool isAutoBuyVoice;

    public Cmd_6111(ByteArray ba)
    {
        // size bytes are consumed and only the last one sets isAutoBuyVoice. The earlier ones are
        // still read so the stream stays aligned. For bytes 1,0,1 the flag is true from the third
        // byte. When size is 0 the loop never runs and the flag stays false.
        uint size = ba.ReadUnsignedInt();
        for (uint i = 0; i < size; i++)
        {
            uint isAuto = ba.ReadUnsignedByte();
            if (i == size - 1)
            {
                isAutoBuyVoice = isAuto == 1;
            }
        }
    }
}
