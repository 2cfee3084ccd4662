using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The one TCP connection to the server.
/// Packet frame, both directions: an 8-byte header, then the body.
///   bytes 0-3  uint body length (header not counted)
///   bytes 4-7  uint command id
///   bytes 8-   body (a ByteArray's bytes)
/// All numbers little-endian, as in ByteArray.
/// A background thread connects and reads; packets and connection events are queued and handed
/// out on the main thread from Main's update loop (Dispatch), each packet as a SocketEvent to the
/// listeners of its command. Connection events: "connect", "connectFailed" and "disconnect" (the
/// connection was lost, or Close(true)).
/// </summary>
public class SocketManager
{
    public const int HEADER_SIZE = 8;

    private static SocketManager instance;
    private static Dictionary<uint, Action<BaseEvent>> cmdListeners = new Dictionary<uint, Action<BaseEvent>>();
    private static Dictionary<string, Action<BaseEvent>> eventListeners = new Dictionary<string, Action<BaseEvent>>();
    private static Queue<SocketEvent> received = new Queue<SocketEvent>();

    /// <summary>
    /// True once the player is in the game: a lost connection then shows the connect-fail panel.
    /// </summary>
    public static bool IsReconnect = false;

    /// <summary>
    /// Set when the server kicked this account, so the close that follows is not taken for a lost
    /// connection. Cleared by the next Connect.
    /// </summary>
    public static bool isKickout = false;

    private TcpClient client;
    private NetworkStream stream;
    private bool isConnected;
    // Each Connect starts a new generation; a reader thread of an older one queues nothing.
    private int generation;
    private string ip = string.Empty;
    private int port;

    static SocketManager()
    {
        Main.RunInUpdate(Dispatch);
        // The protobuf layer rides on commands 5150/5153 and registers its listeners here.
        ProtoExtend proto = ProtoManager.Instance;
    }

    public static SocketManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SocketManager();
            }
            return instance;
        }
    }

    public bool IsConnected
    {
        get { return isConnected; }
    }

    public string IP
    {
        get { return ip; }
    }

    public int Port
    {
        get { return port; }
    }

    #region Connection

    /// <summary>
    /// Closes any open connection quietly, then connects to ip:port on a background thread;
    /// "connect" or "connectFailed" follows on the main thread.
    /// </summary>
    public static void Connect(string ip, int port)
    {
        SocketManager self = Instance;
        self.Close(false, "reconnect");
        isKickout = false;
        self.ip = ip;
        self.port = port;
        int gen;
        lock (received)
        {
            gen = ++self.generation;
        }
        Thread thread = new Thread(() => self.Run(ip, port, gen));
        thread.IsBackground = true;
        thread.Name = "SocketManager";
        thread.Start();
    }

    public static void Close(bool isDispatch)
    {
        Instance.Close(isDispatch, null);
    }

    /// <summary>
    /// Closes the connection. With isDispatch it counts as lost: "disconnect" is dispatched (see
    /// OnLost); without, the close is silent. Packets not yet dispatched are dropped.
    /// </summary>
    public void Close(bool isDispatch, string reason)
    {
        bool wasOpen;
        lock (received)
        {
            generation++;
            received.Clear();
            wasOpen = client != null;
            if (client != null)
            {
                client.Close();
                client = null;
                stream = null;
            }
        }
        isConnected = false;
        if (wasOpen)
        {
            Log("close [" + ip + ":" + port + "] " + (reason ?? string.Empty));
        }
        if (isDispatch)
        {
            OnLost();
        }
    }

    /// <summary>
    /// Back to the login screen: closes the connection and clears the game state.
    /// </summary>
    public static void BackToLoginPanel()
    {
        IsReconnect = false;
        Close(false);
        Main.Instance.Clear();
        ModuleManager.Show(ModuleEnum.UI_LOGIN_FIRST, null);
    }

    private static void OnLost()
    {
        DispatchEvent(new SocketEvent("disconnect"));
        if (IsReconnect && !isKickout)
        {
            IsReconnect = false;
            ModuleManager.Show(ModuleEnum.UI_CONNECT_FAIL_PANEL);
        }
    }

    private void Run(string ip, int port, int gen)
    {
        TcpClient tcp = new TcpClient();
        try
        {
            tcp.NoDelay = true;
            tcp.Connect(ip, port);
        }
        catch (Exception e)
        {
            tcp.Close();
            Enqueue(gen, new SocketEvent("connectFailed"), "connect failed [" + ip + ":" + port + "] " + e.Message);
            return;
        }
        NetworkStream ns = tcp.GetStream();
        lock (received)
        {
            if (gen != generation)
            {
                tcp.Close();
                return;
            }
            client = tcp;
            stream = ns;
        }
        Enqueue(gen, new SocketEvent("connect"), null);

        byte[] chunk = new byte[8192];
        ByteArray pending = new ByteArray();
        try
        {
            while (true)
            {
                int count = ns.Read(chunk, 0, chunk.Length);
                if (count <= 0)
                {
                    break;
                }
                pending.WriteBytes(chunk, 0, count);
                // A read may hold part of a packet or several packets.
                while (pending.BytesAvailable >= HEADER_SIZE)
                {
                    int start = pending.Position;
                    uint length = pending.ReadUnsignedInt();
                    uint cmd = pending.ReadUnsignedInt();
                    if (pending.BytesAvailable < length)
                    {
                        pending.Position = start;
                        break;
                    }
                    ByteArray body = new ByteArray();
                    if (length > 0)
                    {
                        pending.ReadBytes(body, (int)length);
                    }
                    body.Position = 0;
                    Enqueue(gen, new SocketEvent(cmd, body), null);
                }
                ByteArray rest = new ByteArray();
                if (pending.BytesAvailable > 0)
                {
                    rest.WriteBytes(pending, pending.Position);
                }
                pending = rest;
            }
        }
        catch (Exception)
        {
            // A read ended by Close, or the connection failed: both end the loop.
        }
        Enqueue(gen, new SocketEvent("disconnect"), "connection lost [" + ip + ":" + port + "]");
    }

    private void Enqueue(int gen, SocketEvent evt, string log)
    {
        lock (received)
        {
            if (gen == generation)
            {
                received.Enqueue(evt);
                if (log != null)
                {
                    Debug.Log(log);
                }
            }
        }
    }

    #endregion

    #region Dispatch

    /// <summary>
    /// Runs on the main thread once a frame: hands out everything received so far, in order.
    /// </summary>
    public static void Dispatch()
    {
        while (true)
        {
            SocketEvent evt;
            lock (received)
            {
                if (received.Count == 0)
                {
                    return;
                }
                evt = received.Dequeue();
            }
            if (evt.Data != null)
            {
                Instance.Log("<<<< [" + Instance.ip + ":" + Instance.port + "][" + evt.Cmd + "] " + evt.Data.Length + " bytes");
                DispatchCmd(evt);
            }
            else if (evt.Type == "connect")
            {
                Instance.isConnected = true;
                Debug.Log("connected [" + Instance.ip + ":" + Instance.port + "]");
                DispatchEvent(evt);
            }
            else if (evt.Type == "disconnect")
            {
                Instance.Close(true, "by the server");
            }
            else
            {
                DispatchEvent(evt);
            }
        }
    }

    private static void DispatchCmd(SocketEvent evt)
    {
        Action<BaseEvent> listeners;
        if (!cmdListeners.TryGetValue(evt.Cmd, out listeners) || listeners == null)
        {
            return;
        }
        foreach (Action<BaseEvent> listener in listeners.GetInvocationList())
        {
            // Each listener reads the body from its start.
            evt.Data.Position = 0;
            try
            {
                listener(evt);
            }
            catch (Exception e)
            {
                Debug.LogError("cmd " + evt.Cmd + " listener " + listener.Method.Name + ": " + e);
            }
        }
    }

    private static void DispatchEvent(SocketEvent evt)
    {
        Action<BaseEvent> listeners;
        if (eventListeners.TryGetValue(evt.Type, out listeners) && listeners != null)
        {
            listeners(evt);
        }
    }

    #endregion

    #region Listeners

    public static void AddCmdListener(uint cmd, Action<BaseEvent> listener)
    {
        Action<BaseEvent> listeners;
        cmdListeners.TryGetValue(cmd, out listeners);
        cmdListeners[cmd] = listeners + listener;
    }

    public static void AddCmdListener(int cmd, Action<BaseEvent> listener)
    {
        AddCmdListener((uint)cmd, listener);
    }

    public static void AddCmdListener(SocketCmdEnum cmd, Action<BaseEvent> listener)
    {
        AddCmdListener((uint)cmd, listener);
    }

    public static void RemoveCmdListener(uint cmd, Action<BaseEvent> listener)
    {
        Action<BaseEvent> listeners;
        if (cmdListeners.TryGetValue(cmd, out listeners))
        {
            listeners -= listener;
            if (listeners == null)
            {
                cmdListeners.Remove(cmd);
            }
            else
            {
                cmdListeners[cmd] = listeners;
            }
        }
    }

    public static void RemoveCmdListener(int cmd, Action<BaseEvent> listener)
    {
        RemoveCmdListener((uint)cmd, listener);
    }

    public static void RemoveCmdListener(SocketCmdEnum cmd, Action<BaseEvent> listener)
    {
        RemoveCmdListener((uint)cmd, listener);
    }

    public static bool HasCmdListener(uint cmd)
    {
        return cmdListeners.ContainsKey(cmd);
    }

    public static bool HasCmdListener(int cmd)
    {
        return HasCmdListener((uint)cmd);
    }

    public static bool HasCmdListener(SocketCmdEnum cmd)
    {
        return HasCmdListener((uint)cmd);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        Action<BaseEvent> listeners;
        eventListeners.TryGetValue(type, out listeners);
        eventListeners[type] = listeners + listener;
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        Action<BaseEvent> listeners;
        if (eventListeners.TryGetValue(type, out listeners))
        {
            eventListeners[type] = listeners - listener;
        }
    }

    #endregion

    #region Send

    /// <summary>
    /// Sends one packet whose body is the arguments in order, each written by its type: byte,
    /// sbyte, bool 1 byte; short, ushort 2; int, uint, float 4; long, ulong, double 8; an enum as
    /// its underlying type; string with a ushort byte count (ByteArray.WriteUTF); ByteArray and
    /// byte[] as their bytes.
    /// </summary>
    public static void Send(uint cmd, params object[] args)
    {
        ByteArray body = new ByteArray();
        if (args != null)
        {
            foreach (object arg in args)
            {
                WriteArg(body, arg);
            }
        }
        Instance.SendPacket(cmd, body);
    }

    public static void Send(int cmd, params object[] args)
    {
        Send((uint)cmd, args);
    }

    public static void Send(SocketCmdEnum cmd, params object[] args)
    {
        Send((uint)cmd, args);
    }

    public void Send(uint cmd, ByteArray data = null)
    {
        SendPacket(cmd, data ?? new ByteArray());
    }

    private static void WriteArg(ByteArray body, object arg)
    {
        if (arg is ByteArray)
        {
            body.WriteBytes(((ByteArray)arg).ToArray());
            return;
        }
        if (arg is byte[])
        {
            body.WriteBytes((byte[])arg);
            return;
        }
        if (arg is string)
        {
            body.WriteUTF((string)arg);
            return;
        }
        if (arg == null)
        {
            Debug.LogError("SocketManager.Send: null argument");
            return;
        }
        switch (Convert.GetTypeCode(arg))
        {
            case TypeCode.Boolean: body.WriteBoolean((bool)arg); break;
            case TypeCode.Byte: body.WriteUnsignedByte(Convert.ToByte(arg)); break;
            case TypeCode.SByte: body.WriteByte(Convert.ToSByte(arg)); break;
            case TypeCode.Int16: body.WriteShort(Convert.ToInt16(arg)); break;
            case TypeCode.UInt16: body.WriteUnsignedShort(Convert.ToUInt16(arg)); break;
            case TypeCode.Int32: body.WriteInt(Convert.ToInt32(arg)); break;
            case TypeCode.UInt32: body.WriteUnsignedInt(Convert.ToUInt32(arg)); break;
            case TypeCode.Int64: body.WriteLong(Convert.ToInt64(arg)); break;
            case TypeCode.UInt64: body.WriteUnsignedLong(Convert.ToUInt64(arg)); break;
            case TypeCode.Single: body.WriteFloat((float)arg); break;
            case TypeCode.Double: body.WriteDouble((double)arg); break;
            default:
                Debug.LogError("SocketManager.Send: cannot write " + arg.GetType());
                break;
        }
    }

    private void SendPacket(uint cmd, ByteArray body)
    {
        NetworkStream ns = stream;
        if (!isConnected || ns == null)
        {
            Debug.LogWarning("SocketManager.Send " + cmd + ": not connected");
            return;
        }
        byte[] data = body.ToArray();
        ByteArray packet = new ByteArray();
        packet.WriteUnsignedInt((uint)data.Length);
        packet.WriteUnsignedInt(cmd);
        packet.WriteBytes(data, 0, data.Length);
        Log(">>>> [" + ip + ":" + port + "][" + cmd + "] " + data.Length + " bytes");
        try
        {
            byte[] bytes = packet.ToArray();
            ns.Write(bytes, 0, bytes.Length);
        }
        catch (Exception e)
        {
            Debug.LogWarning("SocketManager.Send " + cmd + ": " + e.Message);
            Close(true, "send failed");
        }
    }

    private void Log(string message)
    {
        if (Global.IsDebug && Global.IsTraceSocketLog)
        {
            Debug.Log(message + "...." + DateTime.Now.ToLongTimeString());
        }
    }

    #endregion
}
