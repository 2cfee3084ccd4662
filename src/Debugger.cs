/*
 * Logging entry points whose bodies are empty, so every call through them does nothing.
 */
using LuaInterface;

public static class Debugger
{
    public static void Log(string str, params object[] args)
    {
    }

    public static void LogWarning(string str, params object[] args)
    {
    }

    public static void LogError(string str, params object[] args)
    {
    }
}
