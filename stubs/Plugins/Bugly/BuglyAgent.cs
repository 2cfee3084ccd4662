// Stand-in for the Bugly crash-report agent: keeps the app id and whether exception reporting is on.
// Nothing is captured or uploaded.
public static class BuglyAgent
{
    public static string AppId { get; private set; }
    public static bool IsInitialized { get; private set; }
    public static bool ExceptionHandlerEnabled { get; private set; }

    public static void InitWithAppId(string appId)
    {
        AppId = appId;
        IsInitialized = true;
    }

    public static void EnableExceptionHandler()
    {
        ExceptionHandlerEnabled = true;
    }
}
