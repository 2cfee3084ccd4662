// Stands in for the game's login server and game server: one console program on 127.0.0.1.
// It speaks the client's own framing (SocketManager: an 8-byte header, uint body length then uint
// command id, little-endian, then the body; ProtoExtend: commands 5150/5153 carry a 45-byte message
// name, a uint length and the protobuf body), logs every packet it gets (a message with its scalar
// fields), sends the heartbeat 514 every few seconds, answers the login sequence and sends what a
// reply file lists. No game rules.
//
// Start:  dotnet run --project stubs/GameServer -- [port] [replyFile]
//         port: default 7777, the login port that src/StreamingAssets/Main.xml names.
//
// Built-in answers (the login sequence; each body in the layout of the client class that reads it):
//   1384 -> 1640 (Cmd_1640: one server, id 1, open)
//   360  -> 1128 (Cmd_1128: this server's own loopback address and port, the account typed)
//   3003 -> 3005 (Cmd_3005: the account's role, or for a new account an actor named after the
//                 account with UserID 0, which sends the client to role creation)
//   3004 -> 3005 (the created role: the name, sex and camp sent, UserID set, level 1, map 100)
//   stReqChangeScene_CS -> stRetChangeScene_SC (ret 0, the map asked for)
//   30824, 3000, 770 (the heartbeat's answer), stLoadSceneOver_CS and the rest: logged only.
//
// Reply file: one rule a line; blank lines and lines starting with # are skipped.
//   <request> -> <reply>
// <request> is a command id the client sends (6154) or a protobuf message name (stReqX_CS).
// Several lines for one request send several replies, in order. A request listed in the file gets
// only the file's replies, a login command too (e.g. `360 -> 872 ubyte:4` fails the verify).
// <reply> is either
//   a command id and its body fields in order, each type:value, written by the ByteArray method
//   of that name: bool byte ubyte short ushort int uint long ulong float double;
//   utf:text (WriteUTF, ushort count then text); utfN:text (WriteUTFBytes(text, N), N bytes wide);
//   hex:0a0b (raw bytes). e.g.  6154 -> 6155 uint:1 ushort:2 utf33:name
// or a protobuf message name (ProtoMsg class) and field=value pairs for its properties: numbers,
//   bool, text, enum names; a repeated field takes values separated by commas; name.sub=value sets
//   a field of a nested message, name[0].sub=value one of a repeated message field.
//   e.g.  stReqX_CS -> stRetX_SC ret=0 list[0].id=5
// Text values are URL-decoded (a space is %20).
// A <reply> typed on the console is sent at once to every connected client (`3010` kicks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ProtoMsg;

namespace GameServer
{
    public class Server
    {
        public const int DEFAULT_PORT = 7777;
        public const uint SERVER_ID = 1;
        public const uint CITY_MAP = 100;
        private const int MSG_NAME_LENGTH = 45;
        private const int HEARTBEAT_MS = 3000;

        private class Client
        {
            public int Id;
            public TcpClient Tcp;
            public NetworkStream Stream;
            public string Account = string.Empty;
            public uint ServerID = SERVER_ID;
        }

        private class Role
        {
            public string Name;
            public ulong UserID;
            public uint Sex;
            public uint Camp;
        }

        private readonly Dictionary<string, List<string>> replies = new Dictionary<string, List<string>>();
        private readonly Dictionary<string, Role> roles = new Dictionary<string, Role>();
        private readonly List<Client> clients = new List<Client>();
        private readonly int askedPort;
        private TcpListener listener;
        private Timer heartbeat;
        private int nextClientId;
        private uint nextLoginTempID = 1;

        /// <summary>
        /// Each log line, also written to the console.
        /// </summary>
        public event Action<string> Logged;

        public int Port { get; private set; }

        public string IP { get; private set; }

        /// <summary>
        /// port 0 takes a free port (see Port once started).
        /// </summary>
        public Server(int port, string replyFile)
        {
            askedPort = port;
            if (replyFile != null)
            {
                foreach (string raw in File.ReadAllLines(replyFile))
                {
                    AddReply(raw);
                }
            }
        }

        /// <summary>
        /// Adds one reply file line.
        /// </summary>
        public void AddReply(string line)
        {
            line = line.Trim();
            int arrow = line.IndexOf("->", StringComparison.Ordinal);
            if (line.Length == 0 || line.StartsWith("#") || arrow < 0)
            {
                return;
            }
            string key = ShortName(line.Substring(0, arrow).Trim());
            lock (replies)   // a test adds replies while the client's thread reads them
            {
                if (!replies.ContainsKey(key))
                {
                    replies[key] = new List<string>();
                }
                replies[key].Add(line.Substring(arrow + 2).Trim());
            }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, askedPort);
            listener.Start();
            IPEndPoint end = (IPEndPoint)listener.LocalEndpoint;
            IP = end.Address.ToString();
            Port = end.Port;
            heartbeat = new Timer(_ => Push("514"), null, HEARTBEAT_MS, HEARTBEAT_MS);
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
            Log("listening on " + IP + ":" + Port);
        }

        public void Stop()
        {
            heartbeat.Dispose();
            listener.Stop();
            lock (clients)
            {
                foreach (Client c in clients)
                {
                    c.Tcp.Close();
                }
                clients.Clear();
            }
        }

        /// <summary>
        /// Sends one reply (in the reply file's form) to every connected client.
        /// </summary>
        public void Push(string reply)
        {
            Client[] all;
            lock (clients)
            {
                all = clients.ToArray();
            }
            foreach (Client c in all)
            {
                SendReply(c, reply);
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                tcp.NoDelay = true;
                Client c = new Client { Id = Interlocked.Increment(ref nextClientId), Tcp = tcp, Stream = tcp.GetStream() };
                lock (clients)
                {
                    clients.Add(c);
                }
                Log("#" + c.Id + " connected");
                Thread reader = new Thread(() => ReadLoop(c));
                reader.IsBackground = true;
                reader.Start();
            }
        }

        private void ReadLoop(Client c)
        {
            try
            {
                byte[] header = new byte[8];
                while (ReadFull(c.Stream, header))
                {
                    ByteArray h = new ByteArray(header);
                    uint length = h.ReadUnsignedInt();
                    uint cmd = h.ReadUnsignedInt();
                    byte[] body = new byte[length];
                    if (!ReadFull(c.Stream, body))
                    {
                        break;
                    }
                    Handle(c, cmd, new ByteArray(body));
                }
            }
            catch (Exception e)
            {
                Log("#" + c.Id + " " + e.Message);
            }
            lock (clients)
            {
                clients.Remove(c);
            }
            c.Tcp.Close();
            Log("#" + c.Id + " closed");
        }

        private static bool ReadFull(NetworkStream stream, byte[] bytes)
        {
            int at = 0;
            while (at < bytes.Length)
            {
                int n = stream.Read(bytes, at, bytes.Length - at);
                if (n <= 0)
                {
                    return false;
                }
                at += n;
            }
            return true;
        }

        private void Handle(Client c, uint cmd, ByteArray body)
        {
            string key = cmd.ToString();
            if (cmd == 5150 || cmd == 5153)
            {
                key = ShortName(body.ReadUTFBytes(MSG_NAME_LENGTH));
                body.ReadUnsignedInt();
                Log("#" + c.Id + " <<< " + cmd + " " + key + " (" + body.BytesAvailable + " bytes)" + Fields(key, body.Bytes));
            }
            else
            {
                Log("#" + c.Id + " <<< " + cmd + " (" + body.Length + " bytes)");
            }
            List<string> listed;
            lock (replies)
            {
                listed = replies.TryGetValue(key, out listed) ? new List<string>(listed) : null;
            }
            if (listed != null)
            {
                foreach (string reply in listed)
                {
                    SendReply(c, reply);
                }
                return;
            }
            switch (key)
            {
                case "1384":
                    ByteArray list = new ByteArray();
                    list.WriteUnsignedInt(1);
                    list.WriteUnsignedShort(SERVER_ID);
                    list.WriteUnsignedInt(0);
                    list.WriteUnsignedByte(0);
                    Send(c, 1640, list);
                    break;
                case "360":
                    body.Position = 2;
                    c.Account = body.ReadUTFBytes(48);
                    ByteArray info = new ByteArray();
                    info.WriteUnsignedInt(0);
                    info.WriteUnsignedInt(nextLoginTempID++);
                    info.WriteUTFBytes(IP, 16);
                    info.WriteUnsignedShort((uint)Port);
                    info.WriteUTFBytes(c.Account, 48);
                    info.WriteBytes(new byte[256]);
                    info.WriteUnsignedInt(0);
                    info.WriteUnsignedInt(0);
                    Send(c, 1128, info);
                    break;
                case "3003":
                    body.Position = 12;
                    c.ServerID = body.ReadUnsignedShort();
                    c.Account = body.ReadUTFBytes(48);
                    Role role;
                    lock (roles)
                    {
                        roles.TryGetValue(c.Account, out role);
                    }
                    Send(c, 3005, role != null ? Actor(c, role) : Actor(c, new Role { Name = c.Account }));
                    break;
                case "3004":
                    Role created = new Role { Name = body.ReadUTFBytes(33), Sex = body.ReadUnsignedByte(), Camp = body.ReadUnsignedByte() };
                    lock (roles)
                    {
                        created.UserID = 10000 + (ulong)roles.Count + 1;
                        roles[c.Account] = created;
                    }
                    Log("#" + c.Id + " role '" + created.Name + "' sex " + created.Sex + " camp " + created.Camp + " for '" + c.Account + "'");
                    Send(c, 3005, Actor(c, created));
                    break;
                case "stReqChangeScene_CS":
                    stReqChangeScene_CS req = ProtoBuf.Serializer.Deserialize<stReqChangeScene_CS>(new MemoryStream(body.Bytes));
                    stRetChangeScene_SC ret = new stRetChangeScene_SC();
                    ret.ret = 0;
                    ret.map_id = req.map_id;
                    SendProto(c, ret);
                    break;
            }
        }

        /// <summary>
        /// The Cmd_3005 body, then the 32 flag words BufferManager.Setup reads after it. A role
        /// with no UserID is a new account's actor.
        /// </summary>
        private ByteArray Actor(Client c, Role role)
        {
            bool isNew = role.UserID == 0;
            ByteArray ba = new ByteArray();
            ba.WriteUnsignedLong(0);
            ba.WriteUTFBytes(role.Name, 33);
            ba.WriteUnsignedLong(role.UserID);
            ba.WriteUnsignedByte(role.Sex);
            ba.WriteUnsignedInt(0);                     // Hp
            ba.WriteUnsignedShort(isNew ? 0u : 1u);     // Level
            ba.WriteUnsignedShort(0);                   // VipLevel
            ba.WriteUnsignedLong(0);                    // Exp
            ba.WriteUnsignedLong(1000);                 // MaxExp (the level's exp to the next level)
            ba.WriteUnsignedInt(0);                     // Force
            ba.WriteUnsignedInt(0);                     // RechargeNum
            ba.WriteUnsignedInt(0);                     // Diamand (two words)
            ba.WriteUnsignedInt(0);
            ba.WriteUnsignedInt(0);                     // Gold
            ba.WriteUnsignedInt(0);                     // Power
            ba.WriteUnsignedInt(0);                     // MaxPower
            ba.WriteUnsignedShort(0);                   // BuyPowerTime
            ba.WriteUnsignedInt(0);                     // LastGetPowerTime
            ba.WriteUnsignedShort(c.ServerID);
            ba.WriteUnsignedInt(isNew ? 0u : CITY_MAP); // MapID
            ba.WriteFloat(0);
            ba.WriteFloat(0);
            ba.WriteFloat(0);
            ba.WriteUnsignedLong(0);                    // GuildID
            ba.WriteUTFBytes(string.Empty, 33);         // GuildName
            ba.WriteUTFBytes(string.Empty, 257);        // GuildFlag
            ba.WriteUnsignedByte(0);                    // GuildJob
            ba.WriteUnsignedInt(role.Camp);
            ba.WriteUnsignedInt(0);                     // SealLevel
            ba.WriteUnsignedInt(0);                     // HeroChangeFaceId
            ba.WriteUnsignedInt(0);                     // ChangeFaceCd
            ba.WriteBoolean(false);                     // IsShowFace
            ba.WriteUnsignedInt(0);                     // titleId
            ba.WriteUnsignedLong(0);                    // icon
            ba.WriteUnsignedLong(0);                    // image
            ba.WriteBytes(new byte[32 * 4]);            // BufferManager flags
            return ba;
        }

        #region Replies

        private void SendReply(Client c, string reply)
        {
            try
            {
                string[] parts = reply.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                uint cmd;
                if (uint.TryParse(parts[0], out cmd))
                {
                    ByteArray ba = new ByteArray();
                    for (int i = 1; i < parts.Length; i++)
                    {
                        WriteField(ba, parts[i]);
                    }
                    Send(c, cmd, ba);
                    return;
                }
                Type type = typeof(stRetChangeScene_SC).Assembly.GetType("ProtoMsg." + ShortName(parts[0]));
                if (type == null)
                {
                    throw new ArgumentException("no message " + parts[0]);
                }
                object msg = Activator.CreateInstance(type);
                for (int i = 1; i < parts.Length; i++)
                {
                    int eq = parts[i].IndexOf('=');
                    SetPath(msg, parts[i].Substring(0, eq), Uri.UnescapeDataString(parts[i].Substring(eq + 1)));
                }
                SendProto(c, msg);
            }
            catch (Exception e)
            {
                Log("bad reply '" + reply + "': " + e.Message);
            }
        }

        private static void WriteField(ByteArray ba, string field)
        {
            int colon = field.IndexOf(':');
            string type = field.Substring(0, colon);
            string v = Uri.UnescapeDataString(field.Substring(colon + 1));
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case "bool": ba.WriteBoolean(v == "1" || v.ToLowerInvariant() == "true"); break;
                case "byte": ba.WriteByte(int.Parse(v, inv)); break;
                case "ubyte": ba.WriteUnsignedByte(uint.Parse(v, inv)); break;
                case "short": ba.WriteShort(int.Parse(v, inv)); break;
                case "ushort": ba.WriteUnsignedShort(uint.Parse(v, inv)); break;
                case "int": ba.WriteInt(int.Parse(v, inv)); break;
                case "uint": ba.WriteUnsignedInt(uint.Parse(v, inv)); break;
                case "long": ba.WriteLong(long.Parse(v, inv)); break;
                case "ulong": ba.WriteUnsignedLong(ulong.Parse(v, inv)); break;
                case "float": ba.WriteFloat(float.Parse(v, inv)); break;
                case "double": ba.WriteDouble(double.Parse(v, inv)); break;
                case "utf": ba.WriteUTF(v); break;
                case "hex": ba.WriteBytes(Convert.FromHexString(v)); break;
                default:
                    if (!type.StartsWith("utf"))
                    {
                        throw new ArgumentException("unknown field type " + type);
                    }
                    ba.WriteUTFBytes(v, int.Parse(type.Substring(3), inv));
                    break;
            }
        }

        /// <summary>
        /// Sets path (a, a.b, a[0].b) on a protobuf message to the text value.
        /// </summary>
        private static void SetPath(object msg, string path, string value)
        {
            int dot = path.IndexOf('.');
            string head = dot < 0 ? path : path.Substring(0, dot);
            string rest = dot < 0 ? null : path.Substring(dot + 1);
            int index = -1;
            int bracket = head.IndexOf('[');
            if (bracket >= 0)
            {
                index = int.Parse(head.Substring(bracket + 1, head.IndexOf(']') - bracket - 1));
                head = head.Substring(0, bracket);
            }
            PropertyInfo p = msg.GetType().GetProperty(head);
            if (p == null)
            {
                throw new ArgumentException(msg.GetType().Name + " has no field " + head);
            }
            Type t = p.PropertyType;
            if (index >= 0)
            {
                IList items = (IList)p.GetValue(msg);
                Type item = t.GetGenericArguments()[0];
                while (items.Count <= index)
                {
                    items.Add(Activator.CreateInstance(item));
                }
                SetPath(items[index], rest, value);
            }
            else if (rest != null)
            {
                object child = p.GetValue(msg);
                if (child == null)
                {
                    child = Activator.CreateInstance(t);
                    p.SetValue(msg, child);
                }
                SetPath(child, rest, value);
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList items = (IList)p.GetValue(msg);
                foreach (string v in value.Split(','))
                {
                    items.Add(Parse(v, t.GetGenericArguments()[0]));
                }
            }
            else
            {
                p.SetValue(msg, Parse(value, t));
            }
        }

        private static object Parse(string v, Type t)
        {
            if (t.IsEnum)
            {
                return Enum.Parse(t, v, true);
            }
            if (t == typeof(bool))
            {
                return v == "1" || v.ToLowerInvariant() == "true";
            }
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Send

        private void SendProto(Client c, object msg)
        {
            MemoryStream m = new MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize(m, msg);
            byte[] bytes = m.ToArray();
            ByteArray ba = new ByteArray();
            ba.WriteUTFBytes(msg.GetType().FullName, MSG_NAME_LENGTH);
            ba.WriteUnsignedInt((uint)bytes.Length);
            ba.WriteBytes(bytes, 0, bytes.Length);
            Send(c, 5150, ba, msg.GetType().Name);
        }

        private void Send(Client c, uint cmd, ByteArray body, string name = null)
        {
            byte[] data = body.ToArray();
            ByteArray packet = new ByteArray();
            packet.WriteUnsignedInt((uint)data.Length);
            packet.WriteUnsignedInt(cmd);
            packet.WriteBytes(data, 0, data.Length);
            byte[] bytes = packet.ToArray();
            try
            {
                lock (c)
                {
                    c.Stream.Write(bytes, 0, bytes.Length);
                }
                if (cmd != 514)
                {
                    Log("#" + c.Id + " >>> " + cmd + (name != null ? " " + name : string.Empty) + " (" + data.Length + " bytes)");
                }
            }
            catch (Exception e)
            {
                Log("#" + c.Id + " send " + cmd + " failed: " + e.Message);
            }
        }

        #endregion

        /// <summary>
        /// The scalar fields of a protobuf message that has any (e.g. a move's destx/desty/destz).
        /// </summary>
        private static string Fields(string name, byte[] bytes)
        {
            Type type = typeof(stRetChangeScene_SC).Assembly.GetType("ProtoMsg." + name);
            if (type == null || bytes.Length == 0)
            {
                return string.Empty;
            }
            object msg = ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(bytes));
            string text = string.Empty;
            foreach (PropertyInfo p in type.GetProperties())
            {
                if (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string))
                {
                    text += " " + p.Name + "=" + Convert.ToString(p.GetValue(msg), CultureInfo.InvariantCulture);
                }
            }
            return text;
        }

        private static string ShortName(string name)
        {
            return name.StartsWith("ProtoMsg.") ? name.Substring("ProtoMsg.".Length) : name;
        }

        private void Log(string line)
        {
            line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
            Console.WriteLine(line);
            Action<string> logged = Logged;
            if (logged != null)
            {
                logged(line);
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : Server.DEFAULT_PORT;
            Server server = new Server(port, args.Length > 1 ? args[1] : null);
            server.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    server.Push(line.Trim());
                }
            }
            // No console (started in the background): serve until killed.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
