/*
 * Event that carries a private chat message payload, keyed by a type string.
 */
using UnityEngine;
using ProtoMsg;

public class ChatEvent : BaseEvent
{
    public Cmd_40112 info;
    public ChatEvent(string type, Cmd_40112 cmd) : base(type)
    {
        info = cmd;
    }
    public static string PRIVATE_CHAT_SUCESS = "privateChatSuscess";
}
