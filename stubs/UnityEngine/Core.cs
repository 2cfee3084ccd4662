// The engine's stand-in (UnityEngine): Time, Debug (to standard output), Application (paths the host may set, levels),
// Screen (1920x1080), Input (nothing held unless the host passes input), PlayerPrefs (kept in a file), coroutine
// yield instructions, attributes, and small device/platform types that only keep state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for engine statics whose values are writable fields, or properties set from inside
    /// this assembly, where Unity's are mostly read-only and come from the device;
    /// Application.platform, for one, starts as Android. Input keeps host-queued key changes apart
    /// until BeginFrame turns them into the held, down and up sets, all under one lock. Level
    /// numbers come from LevelIndex in the order names are first seen, and loading goes through
    /// EngineLoop.RequestLevel. PlayerPrefs caches its parsed file and reloads it whenever
    /// persistentDataPath names another folder.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static bool inFixedTimeStep { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333333f;
        public static int captureFramerate;
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = smoothDeltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild = true;
        public static bool developerConsoleVisible;
        static void Write(LogType type, string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(prefix + text);
            Application.RaiseLog(text, type == LogType.Exception ? Environment.StackTrace : "", type);
        }
        public static void Log(object message) { Write(LogType.Log, "", message); }
        /// <summary>
        /// The context object is ignored here; Unity uses it to select that object when the message
        /// is clicked in the Console.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, "", message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, "", string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, "Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, "Warning: ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, "Warning: ", string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, "Error: ", message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, "Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, "Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, "Exception: ", exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, "Exception: ", exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", ""); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, "Assertion failed: ", message); }
        /// <summary>
        /// DrawLine, DrawRay and Break do nothing here, while Unity draws the line or ray in the
        /// Scene view and Break pauses the Editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static void RegisterLogCallback(LogCallback handler) { logMessageReceived = handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceived = handler; }
        internal static void RaiseLog(string text, string stack, LogType type)
        {
            LogCallback h = logMessageReceived;
            if (h != null) try { h(text, stack, type); } catch (Exception) { }
        }

        static string streaming, persistent, temporary, data;
        /// <summary>The folder holding src/ (found by walking up from the current directory, then from the program's folder), or null.</summary>
        public static string FindRoot(string sub)
        {
            foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "src", sub))) return d.FullName;
            return null;
        }
        static string Under(string sub)
        {
            string root = FindRoot(sub);
            return root == null ? Path.Combine(Environment.CurrentDirectory, "src", sub) : Path.Combine(root, "src", sub);
        }
        static string Temp(string sub) { string p = Path.Combine(Path.GetTempPath(), "GameClient", sub); Directory.CreateDirectory(p); return p; }
        /// <summary>src/StreamingAssets unless the host sets another folder.</summary>
        public static string streamingAssetsPath { get { return streaming ?? (streaming = Under("StreamingAssets")); } set { streaming = value; } }
        /// <summary>A folder under the system temp folder unless the host sets another.</summary>
        public static string persistentDataPath { get { return persistent ?? (persistent = Temp("persistent")); } set { persistent = value; if (value != null) Directory.CreateDirectory(value); } }
        public static string temporaryCachePath { get { return temporary ?? (temporary = Temp("cache")); } set { temporary = value; if (value != null) Directory.CreateDirectory(value); } }
        public static string dataPath { get { return data ?? (data = Path.GetDirectoryName(streamingAssetsPath)); } set { data = value; } }

        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isPlaying = true;
        public static bool isWebPlayer;
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static string version = "1.0";
        public static string unityVersion = "4.7.2f1";
        public static string bundleIdentifier = "com.game.client";
        public static string identifier { get { return bundleIdentifier; } }
        public static string productName = "Game";
        public static string companyName = "Game";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
        /// <summary>Set by Quit; the host ends its loop when it sees it.</summary>
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
        /// <summary>
        /// Only logs the address, where Unity opens it in the browser or a matching app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Writes no file, unlike Unity, which saves a PNG of the screen under that name.
        /// </summary>
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }

        static readonly List<string> levels = new List<string>();
        internal static int LevelIndex(string name) { int i = levels.IndexOf(name); if (i < 0) { levels.Add(name); i = levels.Count - 1; } return i; }
        /// <summary>
        /// An index never reached through LevelIndex gives the name "Level" plus the index, where
        /// Unity takes it from the scenes in the build settings; levelCount likewise counts only
        /// names seen so far, with a floor of 1.
        /// </summary>
        static string LevelName(int index) { return index >= 0 && index < levels.Count ? levels[index] : "Level" + index; }
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static int levelCount { get { return Math.Max(1, levels.Count); } }
        public static bool isLoadingLevel { get { return EngineLoop.pendingLevel != null; } }
        public static void LoadLevel(string name) { EngineLoop.RequestLevel(name); }
        public static void LoadLevel(int index) { EngineLoop.RequestLevel(LevelName(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestLevel(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineLoop.RequestLevel(LevelName(index)); }
        public static float GetStreamProgressForLevel(string name) { return 1f; }
        public static float GetStreamProgressForLevel(int index) { return 1f; }
        public static bool CanStreamedLevelBeLoaded(string name) { return true; }
        public static bool CanStreamedLevelBeLoaded(int index) { return true; }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 160f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static bool fullScreen = true;
        public static bool showCursor = true;
        public static bool lockCursor;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        /// <summary>
        /// refreshRate is always 60 and resolutions holds only this one entry, while Unity lists
        /// the display's real modes; SetResolution just stores the numbers.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition, rawPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }
    public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }
    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

    /// <summary>Reports no key, button or touch unless the host passes them: SetKey, SetMouseButton, SetButton,
    /// mousePosition, SetAxis, touches, inputString. A change shows as Down/Up during the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>(), queuedUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string queuedString = "";
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static Touch[] touches = new Touch[0];
        public static string inputString { get; private set; } = "";
        public static bool multiTouchEnabled = true;
        public static bool simulateMouseWithTouches = true;
        public static bool imeIsSelected;
        public static string compositionString = "";
        public static Vector2 compositionCursorPos;
        public static IMECompositionMode imeCompositionMode;
        public static Vector3 acceleration;
        public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

        // host side
        public static void SetKey(KeyCode key, bool pressed) { lock (held) { if (pressed) queuedDown.Add(key); else queuedUp.Add(key); } }
        public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
        /// <summary>Names a virtual button ("Fire1", "Cancel"…) after a key, for GetButton.</summary>
        public static void SetButton(string buttonName, KeyCode key) { lock (held) buttons[buttonName] = key; }
        public static void SetAxis(string axisName, float value) { lock (held) axes[axisName] = value; }
        public static void AddInputString(string text) { lock (held) queuedString += text; }
        internal static void BeginFrame()
        {
            lock (held)
            {
                down.Clear(); up.Clear();
                foreach (KeyCode k in queuedDown) if (held.Add(k)) down.Add(k);
                foreach (KeyCode k in queuedUp) if (held.Remove(k) || queuedDown.Contains(k)) up.Add(k);
                queuedDown.Clear(); queuedUp.Clear();
                inputString = queuedString; queuedString = "";
            }
        }
        internal static void Reset() { lock (held) { held.Clear(); down.Clear(); up.Clear(); queuedDown.Clear(); queuedUp.Clear(); axes.Clear(); inputString = ""; queuedString = ""; touches = new Touch[0]; mousePosition = Vector3.zero; } }

        public static bool GetKey(KeyCode key) { lock (held) return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { lock (held) return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { lock (held) return up.Contains(key); }
        public static bool GetKey(string name) { KeyCode k; return Key(name, out k) && GetKey(k); }
        public static bool GetKeyDown(string name) { KeyCode k; return Key(name, out k) && GetKeyDown(k); }
        public static bool GetKeyUp(string name) { KeyCode k; return Key(name, out k) && GetKeyUp(k); }
        /// <summary>
        /// Names are matched against KeyCode names with spaces removed and case ignored, so "left
        /// shift" gives LeftShift; an unknown name gives false here, where Unity throws an
        /// ArgumentException.
        /// </summary>
        static bool Key(string name, out KeyCode k) { return Enum.TryParse(name.Replace(" ", ""), true, out k); }
        static bool Button(string name, out KeyCode k) { lock (held) return buttons.TryGetValue(name, out k); }
        /// <summary>
        /// A button name never set by SetButton gives false, unlike Unity, which throws an
        /// ArgumentException for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { KeyCode k; return Button(buttonName, out k) && GetKey(k); }
        public static bool GetButtonDown(string buttonName) { KeyCode k; return Button(buttonName, out k) && GetKeyDown(k); }
        public static bool GetButtonUp(string buttonName) { KeyCode k; return Button(buttonName, out k) && GetKeyUp(k); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis never set returns 0 instead of throwing as Unity does, and the value comes back
        /// exactly as set, without Unity's smoothing, so GetAxisRaw gives the same result.
        /// </summary>
        public static float GetAxis(string axisName) { float v; lock (held) return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool anyKey { get { lock (held) return held.Count > 0; } }
        public static bool anyKeyDown { get { lock (held) return down.Count > 0; } }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static void ResetInputAxes() { lock (held) { held.Clear(); axes.Clear(); } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35,
        Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64, LeftBracket = 91, Backslash = 92, RightBracket = 93,
        Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112,
        Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122, Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316,
        SysReq = 317, Break = 318, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333
    }

    /// <summary>Values kept in PlayerPrefs.txt under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (values != null && loadedFrom == file) return values;
                values = new Dictionary<string, object>();
                loadedFrom = file;
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        if (p[0] == "i") values[key] = int.Parse(v);
                        else if (p[0] == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                        else values[key] = v;
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
        static void Set(string key, object value) { lock (typeof(PlayerPrefs)) { Values[key] = value; Save(); } }
        static object Get(string key) { object v; lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out v) ? v : null; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v = Get(key); return v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Get(key) != null; }
        public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) { Values.Remove(key); Save(); } }
        public static void DeleteAll() { lock (typeof(PlayerPrefs)) { Values.Clear(); Save(); } }
        public static void Save()
        {
            lock (typeof(PlayerPrefs))
            {
                StringBuilder b = new StringBuilder();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                    b.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
                }
                File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
            }
        }
    }

    // ---- coroutines ----
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal string m_method;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();
        internal object m_wait;
        internal float m_until;
        internal int m_frame;
        internal bool m_done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
    /// <summary>
    /// keepWaiting is always false here, while Unity's stays true until the seconds have passed in
    /// unscaled time; the count is kept only in m_seconds.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float m_seconds;
        public WaitForSecondsRealtime(float time) { m_seconds = time; }
        public override bool keepWaiting { get { return false; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        bool m_done;
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Progress is 0 until Complete or Done, then 1, with none of the values in between that
        /// Unity reports while loading.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public int priority;
        public bool allowSceneActivation = true;
        internal void Complete() { m_done = true; }
        internal AsyncOperation Done() { m_done = true; return this; }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    /// <summary>
    /// SpaceAttribute, TextAreaAttribute, MultilineAttribute and ContextMenu drop their arguments,
    /// while Unity keeps them in public fields such as height, minLines, maxLines, lines and
    /// menuItem.
    /// </summary>
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }

    // ---- device ----
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    /// <summary>
    /// All values are fixed defaults except processorCount, which is read from the machine running
    /// the process; Unity reads each one from the device.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "00000000000000000000000000000000";
        public static string deviceModel = "Stand-in device";
        public static string deviceName = "stand-in";
        public static DeviceType deviceType = DeviceType.Handheld;
        public static string operatingSystem = "Android OS 4.4";
        public static int systemMemorySize = 2048;
        public static int graphicsMemorySize = 512;
        public static int processorCount = Environment.ProcessorCount;
        public static string processorType = "ARM";
        public static string graphicsDeviceName = "Stand-in GPU";
        public static string graphicsDeviceVersion = "OpenGL ES 2.0";
        public static int graphicsShaderLevel = 30;
        public static bool supportsImageEffects = true;
        public static bool supportsRenderTextures = true;
        public static int maxTextureSize = 4096;
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// The old name is dropped, unlike Unity, which exposes it as oldName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
