using System;
using System.Collections.Generic;

/// <summary>
/// Chat history per channel, fed by the chat message (6102, and system lines 6105 turns into
/// chat) and private messages (40112). Each channel keeps its last MAX_COUNT lines; private
/// lines are also kept per partner. New lines also go to the chat line of the main toolbar.
/// </summary>
public class ChatMessageManager
{
    public const int MAX_COUNT = 50;

    static private Dictionary<ChatChannel, List<ChatMessageInfo>> channelMap = new Dictionary<ChatChannel, List<ChatMessageInfo>>();

    static private Dictionary<ulong, List<ChatMessageInfo>> privateMap = new Dictionary<ulong, List<ChatMessageInfo>>();

    static public void OnChatMessage(Cmd_6102 cmd)
    {
        ChatMessageInfo info = new ChatMessageInfo();
        info.channel = (int)cmd.Channel;
        info.userID = cmd.UserID;
        info.userName = cmd.UserName != null ? cmd.UserName : string.Empty;
        info.content = cmd.Content != null ? cmd.Content : string.Empty;
        info.avatarID = (int)cmd.AvatarID;
        info.exp = (int)cmd.Exp;
        info.floor = (int)cmd.floor;
        info.icon = cmd.icon;
        info.image = cmd.image;
        AddTo(GetChannelInfoList((ChatChannel)cmd.Channel), info);
        ShowInToolbar(info);
    }

    static public void OnPrivateMessage(Cmd_40112 cmd)
    {
        ChatMessageInfo info = new ChatMessageInfo();
        info.channel = (int)ChatChannel.PRIVATE;
        info.userID = cmd.FromID;
        info.userName = cmd.FromName != null ? cmd.FromName : string.Empty;
        info.content = cmd.Content != null ? cmd.Content : string.Empty;
        info.avatarID = (int)cmd.FromAvatarID;
        info.level = cmd.FromeLevel;
        info.exp = (int)cmd.Exp;
        info.icon = cmd.icon;
        info.image = cmd.image;

        // The partner is the other side: the receiver for a line this player sent.
        ulong partner = (Global.ActorInfo != null && cmd.FromID == Global.ActorInfo.UserID) ? cmd.ToID : cmd.FromID;
        AddTo(GetChannelInfoList(ChatChannel.PRIVATE), info);
        AddTo(GetChannelInfoList(ChatChannel.PRIVATE, partner), info);
        ShowInToolbar(info);
    }

    /// <summary>
    /// The lines of a channel, oldest first (empty, never null).
    /// </summary>
    static public List<ChatMessageInfo> GetChannelInfoList(ChatChannel channel)
    {
        List<ChatMessageInfo> list;
        if (!channelMap.TryGetValue(channel, out list))
        {
            list = new List<ChatMessageInfo>();
            channelMap.Add(channel, list);
        }
        return list;
    }

    /// <summary>
    /// The private lines exchanged with one player (other channels ignore the id).
    /// </summary>
    static public List<ChatMessageInfo> GetChannelInfoList(ChatChannel channel, ulong userID)
    {
        if (channel != ChatChannel.PRIVATE)
        {
            return GetChannelInfoList(channel);
        }
        List<ChatMessageInfo> list;
        if (!privateMap.TryGetValue(userID, out list))
        {
            list = new List<ChatMessageInfo>();
            privateMap.Add(userID, list);
        }
        return list;
    }

    /// <summary>
    /// World chat needs a horn: offers the store page that sells it (chat error 9).
    /// </summary>
    static public void ShowBuyItemAlert()
    {
        Alert.Show(LanguageXml.GetLanguage("传音符不足，是否前往商城购买？"), () =>
        {
            ModuleManager.Show(ModuleEnum.UI_STORE);
        });
    }

    static public void Clear()
    {
        channelMap.Clear();
        privateMap.Clear();
    }

    static private void AddTo(List<ChatMessageInfo> list, ChatMessageInfo info)
    {
        list.Add(info);
        while (list.Count > MAX_COUNT)
        {
            list.RemoveAt(0);
        }
    }

    static private void ShowInToolbar(ChatMessageInfo info)
    {
        if (Toolbar.Instance != null && Toolbar.Instance.ChatInToolBar != null)
        {
            // The bar's label (ChatInToolbarLabel.SetText) reads a voice line between VOICE_TAG and
            // VOICE_END_TAG; a line as sent has no end tag, so the bar gets a copy that ends with it.
            if (info.content.IndexOf(VoiceManager.VOICE_TAG) == 0)
            {
                ChatMessageInfo voice = new ChatMessageInfo();
                voice.channel = info.channel;
                voice.userID = info.userID;
                voice.userName = info.userName;
                voice.level = info.level;
                voice.avatarID = info.avatarID;
                voice.content = info.content + VoiceManager.VOICE_END_TAG;
                info = voice;
            }
            Toolbar.Instance.ChatInToolBar.UpdateChat(info);
        }
    }
}
