/// <summary>
/// A guild member's online flag.
/// </summary>
public enum PlayerOnlineEnum
{
    OFF = 0,
    ON = 1,
}
