using System;
using ProtoBuf;

/// <summary>
/// Static face of the one ProtoExtend, which frames protobuf messages on commands 5150 (C#
/// messages) and 5153 (script messages). It is created, and its socket listeners registered, on
/// first use; SocketManager touches it when the socket layer starts.
/// </summary>
public static class ProtoManager
{
    private static ProtoExtend instance;

    public static ProtoExtend Instance
    {
        get
        {
            if (instance == null)
            {
                // Assigned before Setup, which registers with SocketManager and may come back here.
                instance = new ProtoExtend();
                instance.Setup();
            }
            return instance;
        }
    }

    public static void Send<T>(T msg) where T : IExtensible
    {
        Instance.Send<T>(msg);
    }

    public static bool HasMsgListener<T>() where T : IExtensible
    {
        return Instance.HasMsgListener<T>();
    }

    public static void AddMsgListener<T>(Action<BaseEvent> listener) where T : IExtensible
    {
        Instance.AddMsgListener<T>(listener);
    }

    public static void RemoveMsgListener<T>(Action<BaseEvent> listener) where T : IExtensible
    {
        Instance.RemoveMsgListener<T>(listener);
    }

    public static void RemoveAllMsgListener<T>(Action<BaseEvent> listener) where T : IExtensible
    {
        Instance.RemoveAllMsgListener<T>(listener);
    }
}
