using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in, SocketManager and the managers are static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Plays the server on loopback: SocketManager connects to it, and it speaks the client's
    /// frame (uint body length, uint command id, body; little-endian).
    /// </summary>
    internal sealed class Peer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly TcpClient client;
        private readonly NetworkStream stream;

        public Peer()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            SocketManager.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            client = listener.AcceptTcpClient();
            client.NoDelay = true;
            stream = client.GetStream();
            stream.ReadTimeout = 5000;
            Pump(() => SocketManager.Instance.IsConnected);
        }

        public static byte[] Packet(uint cmd, byte[] body)
        {
            ByteArray packet = new ByteArray();
            packet.WriteUnsignedInt((uint)body.Length);
            packet.WriteUnsignedInt(cmd);
            packet.WriteBytes(body);
            return packet.ToArray();
        }

        public void Write(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Send(uint cmd, ByteArray body)
        {
            Write(Packet(cmd, body.ToArray()));
        }

        /// <summary>Sends a protobuf message as ProtoExtend frames it: command 5150, the type's full name in 45 bytes, uint length, body.</summary>
        public void SendProto<T>(T msg) where T : ProtoBuf.IExtensible
        {
            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize<T>(stream, msg);
            ByteArray body = new ByteArray();
            body.WriteUTFBytes(typeof(T).FullName, 45);
            body.WriteUnsignedInt((uint)stream.Length);
            body.WriteBytes(stream.ToArray());
            Send(5150, body);
        }

        /// <summary>The next packet the client sent: its command id, and its body.</summary>
        public uint Read(out ByteArray body)
        {
            ByteArray header = new ByteArray(ReadExactly(8));
            uint length = header.ReadUnsignedInt();
            uint cmd = header.ReadUnsignedInt();
            body = new ByteArray(ReadExactly((int)length));
            return cmd;
        }

        public int Available
        {
            get { return client.Available; }
        }

        private byte[] ReadExactly(int count)
        {
            byte[] bytes = new byte[count];
            for (int at = 0; at < count;)
            {
                int n = stream.Read(bytes, at, count - at);
                Assert.True(n > 0, "peer closed");
                at += n;
            }
            return bytes;
        }

        /// <summary>Dispatches what the client received, as Main.Update does each frame, until done holds (5 s at most).</summary>
        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                SocketManager.Dispatch();
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            SocketManager.Close(false);
            client.Close();
            listener.Stop();
        }
    }

    internal static class Engine
    {
        private static bool listenersSet;

        /// <summary>Registers the global socket listeners once, as Main.Setup does (each Setup adds another listener).</summary>
        public static void SetupListeners()
        {
            if (!listenersSet)
            {
                listenersSet = true;
                CmdListener.Setup();
            }
        }

        private static readonly FieldInfo updateList = typeof(Main).GetField("updateList", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>The logged-in role (3005's record: name, then user id), without its hero.</summary>
        public static void GivenActor(string name, ulong userID)
        {
            ByteArray info = new ByteArray();
            info.WriteUnsignedLong(0);
            info.WriteUTFBytes(name, 33);
            info.WriteUnsignedLong(userID);
            info.WriteBytes(new byte[600]);
            Global.ActorInfo = new Cmd_3005(info);
            Global.ActorHeroInfo = null;
        }

        /// <summary>Appends a hero record as the server writes it (see HeroInfo).</summary>
        public static ByteArray Hero(ByteArray b, ulong id, int heroId, int level, int star, int index,
            ulong expCurrent = 0, ulong exp = 0, int force = 0, int atk = 0, params int[] skills)
        {
            b.WriteUnsignedLong(id);
            foreach (int v in new[] { heroId, level, star, 7, index })   // 7: quality
                b.WriteUnsignedInt((uint)v);
            b.WriteUnsignedLong(expCurrent);
            b.WriteUnsignedLong(exp);
            foreach (int v in new[] { force, 900, 900, atk, 10, 11, 12, 13, 14, 15, 16, 17 })   // blood, attack .. control
                b.WriteUnsignedInt((uint)v);
            b.WriteUnsignedInt((uint)skills.Length);
            foreach (int s in skills)
                b.WriteUnsignedInt((uint)s);
            return b;
        }

        /// <summary>Runs the engine for the given game seconds in frames of step, each followed by Main's update list, as Main.Update runs it.</summary>
        public static void Run(float seconds, float step = 0.1f)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += step)
            {
                EngineLoop.Frame(step);
                Action list = (Action)updateList.GetValue(null);
                if (list != null)
                {
                    list();
                }
            }
        }
    }
}
