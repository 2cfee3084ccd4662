using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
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
        internal static bool listenersSet;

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
    /// <summary>
    /// The start as example/Player runs it, for tests that need the game from its boot scene: a
    /// fresh engine (EngineLoop.Reset), a copy of src/StreamingAssets whose Main.xml points the
    /// login address at an in-process server stand-in (Server) and the CDN copy at itself, a fresh
    /// persistent data folder (PlayerPrefs), then PlayerHost.BootScene's scene with Main.
    /// Use: <c>using (Boot boot = new Boot()) { boot.ToLogin(); ... }</c>.
    /// </summary>
    internal sealed class Boot : IDisposable
    {
        public readonly GameServer.Server Server;
        /// <summary>The temp folder holding StreamingAssets/ and persistent/ (deleted on Dispose).</summary>
        public readonly string Folder;

        private readonly bool cityGuide;

        /// <summary>guidePlayed: marks the first guide battle played (SettingManager), so Main.Setup goes straight to the login screen.
        /// cityGuide: keeps the new-player guide of Xml/guide for the role; without it the guide list is emptied once the
        /// config is read, as for a player past the guide (a running guide holds map taps and battles, MapSelector, FightManager).</summary>
        public Boot(bool guidePlayed = true, string replyFile = null, bool cityGuide = false)
        {
            this.cityGuide = cityGuide;
            EngineLoop.Reset();
            ForgetDestroyedListeners();
            ForgetDestroyedModules();
            SocketManager.Close(false);
            Environment.CurrentDirectory = RepoRoot();
            Server = new GameServer.Server(0, replyFile);
            Server.Start();

            Folder = Path.Combine(Path.GetTempPath(), "GameBoot-" + Guid.NewGuid().ToString("N"));
            string streaming = Path.Combine(Folder, "StreamingAssets");
            Copy(Path.Combine(RepoRoot(), "src", "StreamingAssets"), streaming);
            string mainXml = Path.Combine(streaming, "Main.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(mainXml);
            foreach (XmlElement e in doc.SelectNodes("//*[@port or @debugPort1 or @debugPort2]"))
                foreach (string name in new[] { "port", "debugPort1", "debugPort2" })
                    if (e.HasAttribute(name))
                        e.SetAttribute(name, Server.Port.ToString());
            ((XmlElement)doc.SelectSingleNode("//content")).SetAttribute("cdnURL", streaming + "/");
            doc.Save(mainXml);

            Application.streamingAssetsPath = streaming;
            Application.persistentDataPath = Path.Combine(Folder, "persistent");
            Application.temporaryCachePath = Path.Combine(Folder, "cache");
            Application.quitRequested = false;
            // Main.xml's server names register once per process (the first name wins).
            ConfigManager.Instance.serverMap.Clear();
            // So does the guide table (GuideConfig's static lists); the guide's progress starts anew.
            foreach (string map in new[] { "guideMap", "notifyGuideMap" })
                ((System.Collections.IDictionary)typeof(GuideConfig).GetField(map, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            GuideConfig.funcGuideIdList.Clear();
            GuideManager.Instance.Clear();
            // A texture load that the last boot's Main was running ends with it, and its pending entry
            // would keep later requests for that texture waiting (a process has only one Main).
            ((System.Collections.IDictionary)typeof(TextureLoader).GetField("eventDictionary", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            SettingManager.Instance.IsPlayedFirstGuideFight = guidePlayed;
            SettingManager.Instance.IsShowNotify = false;   // a process shows the system notice once
            Engine.listenersSet = true;   // Main.Setup runs CmdListener.Setup

            PlayerHost.BootScene.Build();
        }

        private static readonly FieldInfo dispatcherListeners = typeof(EventDispatcher).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The managers' event dispatchers and SocketManager's listeners are static, and screens that listen
        /// to them (the main screen's task list, a task screen…) need not remove themselves: in a game they
        /// live as long as the process. EngineLoop.Reset destroys a whole scene, which a single start never
        /// does: drops the listeners of destroyed objects, so an earlier boot's screens neither get (and fail
        /// on) the events of this one nor keep its screens from listening.
        /// </summary>
        internal static void ForgetDestroyedListeners()
        {
            foreach (Type t in typeof(Main).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters)
                    continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(EventDispatcher).IsAssignableFrom(f.FieldType) || f.GetValue(null) == null)
                        continue;
                    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Action<BaseEvent>>> map =
                        (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Action<BaseEvent>>>)dispatcherListeners.GetValue(f.GetValue(null));
                    foreach (string type in new System.Collections.Generic.List<string>(map.Keys))
                    {
                        map[type].RemoveAll(Destroyed);
                        if (map[type].Count == 0)
                            map.Remove(type);
                    }
                }
            }
            foreach (FieldInfo f in socketListeners)
            {
                System.Collections.IDictionary map = (System.Collections.IDictionary)f.GetValue(null);
                foreach (object key in new System.Collections.ArrayList(map.Keys))
                {
                    Delegate all = (Delegate)map[key];
                    if (all == null || Array.TrueForAll(all.GetInvocationList(), d => !Destroyed(d)))
                        continue;
                    Delegate kept = null;
                    foreach (Delegate d in all.GetInvocationList())
                        if (!Destroyed(d))
                            kept = Delegate.Combine(kept, d);
                    if (kept == null)
                        map.Remove(key);
                    else
                        map[key] = kept;
                }
            }
        }

        /// <summary>ModuleManager's registry and cache of screens are static as well: drops the screens of a destroyed
        /// scene, so that a later boot makes its screens anew (a cached task screen would be reused dead).</summary>
        internal static void ForgetDestroyedModules()
        {
            List<ModuleEnum> cached = (List<ModuleEnum>)typeof(ModuleManager).GetField("cacheModuleList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (string name in new[] { "moduleDictionary", "cacheModuleDictionary" })
            {
                Dictionary<ModuleEnum, AppModule> map = (Dictionary<ModuleEnum, AppModule>)typeof(ModuleManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                foreach (ModuleEnum type in new List<ModuleEnum>(map.Keys))
                    if (map[type] == null)
                        map.Remove(type);
                if (name == "cacheModuleDictionary")
                    cached.RemoveAll(type => !map.ContainsKey(type));
            }
        }

        private static bool Destroyed(Delegate listener)
        {
            return listener.Target is UnityEngine.Object && (UnityEngine.Object)listener.Target == null;
        }

        /// <summary>The folder holding src/: found from this source file (builds under --artifacts-path), else from the working folder.</summary>
        public static string RepoRoot([CallerFilePath] string here = "")
        {
            for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(here)); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "src", "StreamingAssets")))
                    return d.FullName;
            return Application.FindRoot("StreamingAssets");
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from))
                Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>The next packet cmd the client sends (others skipped), running frames until it comes (5 s at most each).</summary>
        public ByteArray Expect(Peer peer, uint cmd)
        {
            while (true)
            {
                Assert.True(Run(() => peer.Available > 0, 5f), "no request " + cmd);
                ByteArray body;
                if (peer.Read(out body) == cmd)
                    return body;
            }
        }

        /// <summary>The next protobuf message T the client sends (ProtoExtend's 5150 frame), running frames until it comes.</summary>
        public T ExpectProto<T>(Peer peer) where T : ProtoBuf.IExtensible
        {
            while (true)
            {
                ByteArray body = Expect(peer, 5150u);
                if (body.ReadUTFBytes(45) != typeof(T).FullName)
                    continue;
                body.ReadUnsignedInt();
                ByteArray rest = new ByteArray();
                body.ReadBytes(rest, 0);
                return ProtoBuf.Serializer.Deserialize<T>(new System.IO.MemoryStream(rest.ToArray()));
            }
        }

        /// <summary>Runs frames of 1/30 s (as example/Player) until done holds; false when seconds of game time ran out first. each runs after every frame.</summary>
        public bool Run(Func<bool> done, float seconds, Action each = null)
        {
            for (int frame = 0; frame < seconds * PlayerHost.BootScene.FramesPerSecond; frame++)
            {
                if (done())
                    return true;
                PlayerHost.BootScene.Frame();
                if (!cityGuide && ConfigManager.Instance.IsParseConfComplete)
                    GuideConfig.funcGuideIdList.Clear();
                if (SocketManager.Instance.IsConnected)
                    Thread.Sleep(1);   // the socket thread's replies arrive in real time
                if (each != null)
                    each();
                DedupeSocketListeners();
            }
            return done();
        }

        private static readonly FieldInfo[] socketListeners =
        {
            typeof(SocketManager).GetField("cmdListeners", BindingFlags.NonPublic | BindingFlags.Static),
            typeof(SocketManager).GetField("eventListeners", BindingFlags.NonPublic | BindingFlags.Static),
        };

        /// <summary>
        /// Each boot's Main.Setup registers the socket listeners again (the managers are static), and
        /// SocketManager adds them up: keeps each listener once, as a single start in a process has it.
        /// </summary>
        private static void DedupeSocketListeners()
        {
            foreach (FieldInfo f in socketListeners)
            {
                System.Collections.IDictionary map = (System.Collections.IDictionary)f.GetValue(null);
                foreach (object key in new System.Collections.ArrayList(map.Keys))
                {
                    Delegate all = (Delegate)map[key];
                    Delegate[] list = all == null ? new Delegate[0] : all.GetInvocationList();
                    Delegate once = null;
                    foreach (Delegate d in list)
                        if (once == null || Array.IndexOf(once.GetInvocationList(), d) < 0)
                            once = Delegate.Combine(once, d);
                    if (once != null && once.GetInvocationList().Length != list.Length)
                        map[key] = once;
                }
            }
        }

        /// <summary>The login screen's server name label once it shows a name, else null.</summary>
        public static UILabel ServerNameLabel()
        {
            foreach (LoginPanel_First panel in UnityEngine.Object.FindObjectsOfType<LoginPanel_First>())
            {
                Transform t = panel.transform.Find("serverNameLabel");
                UILabel label = t == null ? null : t.GetComponent<UILabel>();
                if (label != null && !string.IsNullOrEmpty(label.text))
                    return label;
            }
            return null;
        }

        /// <summary>Runs to the login screen UI_LOGIN_FIRST showing its server name (asserts it within seconds of game time).</summary>
        public void ToLogin(float seconds = 60f, Action each = null)
        {
            Assert.True(Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_LOGIN_FIRST) && ServerNameLabel() != null, seconds, each),
                "no login screen with a server name after " + seconds + " s of game time");
        }

        public void Dispose()
        {
            SocketManager.Close(false);
            Server.Stop();
            EngineLoop.Reset();
            ForgetDestroyedListeners();   // for the tests without a boot that follow
            ForgetDestroyedModules();
            Toolbar.isLoadComplete = false;   // the resident main screen went with the scene
            Application.streamingAssetsPath = null;
            Application.persistentDataPath = null;
            Application.temporaryCachePath = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
