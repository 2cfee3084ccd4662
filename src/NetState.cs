/// <summary>
/// Six connection states, numbered implicitly from 0 (none) to 5 (logined).
/// </summary>
public enum NetState
{
    none,
    connecting,
    connected,
    disconnected,
    login,
    logined,
}
