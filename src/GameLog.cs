/// <summary>
/// The game's log, used in place of UnityEngine.Debug (a file aliases it as Debug); written to
/// the engine's log.
/// </summary>
public class GameLog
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
