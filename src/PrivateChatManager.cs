/*
 * Sends private chat messages to the server as command 40110 and turns its replies into feedback.
 * A 40112 reply is parsed and re-dispatched as a ChatEvent through the static dispatcher, while a
 * 40111 reply shows its error text in a short popup. Replies are handled only after Setup
 * registers the socket listeners.
 */
using System;
using UnityEngine;

/// <summary>
/// 私聊管理器
/// </summary>
public class PrivateChatManager
{
    private static PrivateChatManager instance;
    /// <summary>
    /// Static, so listeners added here are shared no matter which instance sends or receives.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();
    public static PrivateChatManager Instance
    {
        get
        {
            if (instance == null)
                instance = new PrivateChatManager();
            return instance;
        }
    }

    public PrivateChatManager()
    {
    }

    public void Setup()
    {
        SocketManager.AddCmdListener(40111, OnCmd_40111);
        SocketManager.AddCmdListener(40112, OnCmd_40112);
    }

    private void OnCmd_40112(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        Cmd_40112 getChat = new Cmd_40112(evt.Data);
        // Listeners registered for PRIVATE_CHAT_SUCESS receive the parsed Cmd_40112 reply.
        PrivateChatManager.DispathcEvent(new ChatEvent(ChatEvent.PRIVATE_CHAT_SUCESS, getChat));
    }

    private void OnCmd_40111(BaseEvent e)
    {
        SocketEvent evt = e as SocketEvent;
        Cmd_40111 chat = new Cmd_40111(evt.Data);
        PopGetItem.ShowSimplePop(chat.GetError(),1.5f);
    }

    public void ChatWithUser(RelationInfo info,string msg)
    {
        if (info == null) return;
        ByteArray ba = new ByteArray();
        ba.WriteUTFBytes(msg, 101);
        SocketManager.Send(40110, info.UserID,ba);
        // The recipient goes into recent contacts right after sending, with empty text, without
        // waiting for any reply.
        RelationshipManager.Instance.AddToRecent(info, string.Empty);
    }

    public void ChatWithUser(RelationInfo info, SingleVoiceModel voice)
    {  
        // A voice message goes out as text, for example id 7 and time 3 give VOICE_TAG + "7||3".
        string msg = VoiceManager.VOICE_TAG + voice.id + "||" + voice.time;
        ByteArray ba = new ByteArray();
        ba.WriteUTFBytes(msg, 101);
        SocketManager.Send(40110, info.UserID, ba);
        RelationshipManager.Instance.AddToRecent(info, string.Empty);
    }

    #region 事件机制
    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
    #endregion
}
