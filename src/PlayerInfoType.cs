/// <summary>
/// Whose info the player info screen shows: the player's own or another player's.
/// </summary>
public class PlayerInfoType
{
    public const int SELF = 0;
    public const int OTHER = 1;
}
