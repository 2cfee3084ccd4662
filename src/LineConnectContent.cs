/// <summary>
/// Four connection content kinds, numbered implicitly from 0 (Invite) to 3 (Join).
/// </summary>
public enum LineConnectContent
{
    Invite,
    IM,
    Battle,
    Join,
}
