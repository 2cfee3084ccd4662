/*
 * Wraps protobuf-net messages in a framed binary envelope for SocketManager and routes incoming
 * frames back out. Each outgoing frame holds the message name in a field sized by MSG_NAME_LENGTH,
 * then the payload length as an unsigned int, then the payload. Send uses command 5150 and
 * SendMsgFromLua uses 5153. Incoming 5150 frames become a ProtoEvent and go through a private
 * dispatcher keyed by type full name, while 5153 frames go to NetworkManager.ReceiveMessage. Setup
 * must run before any send.
 */
using UnityEngine;
using System;
using System.IO;
using ProtoBuf;

public class ProtoEvent : BaseEvent
{
    private ByteArray _data;

    public ProtoEvent(string type) : base(type)
    {
    }

    public ByteArray Data
    {
        get { return _data; }
        set { _data = value; }
    }

    /// <summary>
    /// Copies the held bytes into a fresh stream and rewinds it to zero so the deserializer starts
    /// at the first byte, then decodes them as T. It throws if Data was never set.
    /// </summary>
    public T GetData<T>() where T : IExtensible
    {
        byte[] fillArgs = _data.Bytes;
        MemoryStream m = new MemoryStream();
        m.Write(fillArgs, 0, fillArgs.Length);
        m.Position = 0;

        return (T)ProtoBuf.Serializer.Deserialize<T>(m);
    }

    /// <summary>
    /// Drops the payload and blanks the type so the instance can be refilled. When the payload is
    /// already null, only the type is reset.
    /// </summary>
    public void Clear()
    {
        if (_data != null)
        {
            _data.Clear();
            _data = null;
        }
        _type = string.Empty;
    }
}

public class ProtoExtend
{
    /// <summary>
    /// Width passed to both the name write and the name read, so both ends of the socket must agree
    /// on it. Longer names are refused before sending.
    /// </summary>
    private const int MSG_NAME_LENGTH = 45;
    private EventDispatcher _msgDispatcher = new EventDispatcher();
    private ProtoEvent cacheProtoEvent;
    /// <summary>
    /// One buffer reused by every send and cleared at the start of each. It is created only in
    /// Setup, so sending before Setup fails on null.
    /// </summary>
    private ByteArray cacheByte;

    public ProtoExtend()
    {

    }

    public void Setup()
    {
        SocketManager.AddCmdListener(5153, OnReceiveMsgToLua);
        SocketManager.AddCmdListener(5150, OnReceiveMsg);
        cacheProtoEvent = new ProtoEvent("ProtoEvent");
        cacheByte = new ByteArray();
    }

    public void SendMsgFromLua(string fullName, byte[] bytes)
    {
        if (fullName.Length > MSG_NAME_LENGTH)
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("协议名字超过既定长度35"));
        }
        else
        {
            cacheByte.Clear();
            ByteArray sendByte = cacheByte;
            sendByte.WriteUTFBytes(fullName, MSG_NAME_LENGTH);
            sendByte.WriteUnsignedInt((uint)bytes.Length);
            sendByte.WriteBytes(bytes, 0);
            Log(">>>> [" + SocketManager.Instance.IP + ":" + SocketManager.Instance.Port + "][Protobuf:" + fullName + "]");

            SocketManager.Send(5153, sendByte);
        }
    }

    public void Send<T>(T msg) where T : IExtensible
    {
        Type t = typeof(T);

        // Full names such as ProtoMsg.stReqBattleTurnAtkPKG_CS (33 characters) pass this check.
        // Anything over 45 characters is logged and dropped.
        if (t.FullName.Length > MSG_NAME_LENGTH)
        {
            UnityEngine.Debug.Log(LanguageXml.GetLanguage("协议名字超过既定长度35"));
            return;
        }

        // Serializes to memory first, because the length field must be written ahead of the
        // payload.
        Stream stream = new MemoryStream();
        Serializer.Serialize<T>(stream, msg);
        byte[] bytes = new byte[stream.Length];
        stream.Position = 0;
        stream.Read(bytes, 0, (int)stream.Length);

        cacheByte.Clear();
        ByteArray sendByte = cacheByte;
        sendByte.WriteUTFBytes(t.FullName, MSG_NAME_LENGTH);
        sendByte.WriteUnsignedInt((uint)bytes.Length);
        sendByte.WriteBytes(bytes, 0);
        Log(">>>> [" + SocketManager.Instance.IP + ":" + SocketManager.Instance.Port + "][Protobuf:" + t.FullName + "]");

        SocketManager.Send(5150, sendByte);
    }

    private void OnReceiveMsgToLua(BaseEvent obj)
    {
        SocketEvent evt = (SocketEvent)obj;

        ByteArray dataByte = evt.Data;
        string fullName = dataByte.ReadUTFBytes(MSG_NAME_LENGTH);
        // The length field is read and discarded only to step past it.
        dataByte.ReadUnsignedInt();

        Log("<<<< [" + SocketManager.Instance.IP + ":" + SocketManager.Instance.Port + "][Protobuf:" + fullName + "]");
        NetworkManager.ReceiveMessage(fullName, dataByte.Bytes);
    }

    private void OnReceiveMsg(BaseEvent obj)
    {
        SocketEvent evt = (SocketEvent)obj;

        ByteArray dataByte = evt.Data;
        string fullName = dataByte.ReadUTFBytes(MSG_NAME_LENGTH);
        dataByte.ReadUnsignedInt();

        // The event type is the name taken from the frame, and that is what DispatchEvent matches
        // against listeners added through AddMsgListener<T>.
        ProtoEvent ee = new ProtoEvent(fullName);
        ee.Data = dataByte;

        Log("<<<< [" + SocketManager.Instance.IP + ":" + SocketManager.Instance.Port + "][Protobuf:" + ee.Type + "]");

        DispathcMsg(ee);
    }

    private void Log(string message)
    {
        if (Global.IsDebug && Global.IsTraceSocketLog)
        {
            Debug.Log(message + "...." + System.DateTime.Now.ToLongTimeString());
        }
    } 

    public bool HasMsgListener<T>() where T : IExtensible
    {
        Type t = typeof(T);
        return _msgDispatcher.HasEventListener(t.FullName);
    }

    public void AddMsgListener<T>(Action<BaseEvent> listener) where T : IExtensible
    {
        Type t = typeof(T);
        _msgDispatcher.AddEventListener(t.FullName, listener);
    }

    public void RemoveMsgListener<T>(Action<BaseEvent> listener) where T : IExtensible
    {
        Type t = typeof(T);
        _msgDispatcher.RemoveEventListener(t.FullName, listener);
    }

    public void RemoveAllMsgListener<T>(Action<BaseEvent> listener) where T : IExtensible
    {
        Type t = typeof(T);
        _msgDispatcher.RemoveAllEventListener(t.FullName);
    }

    public void DispathcMsg(ProtoEvent evt)
    {
        _msgDispatcher.DispatchEvent(evt);
    }
}
