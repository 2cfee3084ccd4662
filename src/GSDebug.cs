/// <summary>
/// Holds the game's Debug (a file aliases GSDebug.Debug as Debug); written to the engine's log.
/// </summary>
public class GSDebug
{
    public class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
