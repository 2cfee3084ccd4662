/// <summary>
/// The player's team joining state; NONE_STATE when not waiting to join.
/// </summary>
public class TeamState
{
    public const uint NONE_STATE = 0;
}
