// The engine's stand-in (UnityEngine): platform and device types (Android Java bridge, Handheld, movies, web camera…).
// They keep their state and do nothing else: calls into Java answer default values, movies do not play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        static T Default<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
        public void Call(string methodName, params object[] args) { }
        /// <summary>
        /// In Unity this calls the Java method and converts its result; this stub calls nothing and
        /// returns the type's default, or a fresh wrapper named java.lang.Object when an
        /// AndroidJavaObject is asked for.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return Default<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }
        public T Get<T>(string fieldName) { object v; return fields.TryGetValue(fieldName, out v) && v is T ? (T)v : Default<T>(); }
        public void Set<T>(string fieldName, T val) { fields[fieldName] = val; }
        public T GetStatic<T>(string fieldName) { return Get<T>(fieldName); }
        public void SetStatic<T>(string fieldName, T val) { Set(fieldName, val); }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) { return null; }
    }
    public class AndroidJavaRunnable { }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }
    public static class Handheld
    {
        public static bool use32BitDisplayBuffer = true;
        public static bool PlayFullScreenMovie(string path) { return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor) { return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
        public static void Vibrate() { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
        public static void ClearShaderCache() { }
    }

    public sealed class Ping
    {
        public readonly string ip;
        public Ping(string address) { ip = address; }
        /// <summary>
        /// Unity's Ping finishes asynchronously; here it is done at once.
        /// </summary>
        public bool isDone { get { return true; } }
        public int time { get { return ip == "127.0.0.1" ? 0 : -1; } }
        public void DestroyPing() { }
    }

    public sealed class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public WebCamTexture() { }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class Microphone
    {
        /// <summary>
        /// Unity lists the recording devices; this stub always reports none.
        /// </summary>
        public static string[] devices { get { return new string[0]; } }
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) { return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false); }
        public static void End(string deviceName) { }
        public static bool IsRecording(string deviceName) { return false; }
        public static int GetPosition(string deviceName) { return 0; }
    }
}
