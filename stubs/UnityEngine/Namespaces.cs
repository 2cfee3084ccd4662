// The engine's stand-in (UnityEngine): the sub-namespaces src/ names — Events (UnityAction, UnityEvent),
// SceneManagement (SceneManager loads levels as Application.LoadLevel does), Assertions (Assert).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase { }
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        /// <summary>
        /// Only listeners added with AddListener are called here, while Unity's Invoke also runs
        /// the persistent listeners set up in the Inspector.
        /// </summary>
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }
    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return true; } }
        /// <summary>
        /// Every Scene, even a default one, reports itself loaded and valid here, while in Unity a
        /// default Scene is invalid.
        /// </summary>
        public bool IsValid() { return true; }
    }
    public static class SceneManager
    {
        public static int sceneCount { get { return 1; } }
        public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName, buildIndex = Application.loadedLevel }; }
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the level as a Single load does, while
        /// Unity keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Application.LoadLevel(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Application.LoadLevelAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Application.LoadLevelAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Application.LoadLevelAsync(sceneBuildIndex); }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception { public AssertionException(string message, string userMessage) : base(message + " " + userMessage) { } }
    public static class Assert
    {
        public static bool raiseExceptions;
        static void Fail(string what, string message)
        {
            if (raiseExceptions) throw new AssertionException(what, message);
            Debug.LogError("Assertion failed. " + what + " " + message);
        }
        public static void IsTrue(bool condition) { if (!condition) Fail("Value was False", null); }
        public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
        public static void IsFalse(bool condition) { if (condition) Fail("Value was True", null); }
        public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }
        public static void IsNull(object value) { if (!IsNullish(value)) Fail("Value was not Null", null); }
        public static void IsNull(object value, string message) { if (!IsNullish(value)) Fail("Value was not Null", message); }
        public static void IsNotNull(object value) { if (IsNullish(value)) Fail("Value was Null", null); }
        public static void IsNotNull(object value, string message) { if (IsNullish(value)) Fail("Value was Null", message); }
        public static void AreEqual<T>(T expected, T actual) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal.", null); }
        public static void AreEqual<T>(T expected, T actual, string message) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal.", message); }
        public static void AreNotEqual<T>(T expected, T actual) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal.", null); }
        public static void AreNotEqual<T>(T expected, T actual, string message) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal.", message); }
        static bool IsNullish(object v) { Object o = v as Object; return o != null ? !o : v == null; }
    }
}
