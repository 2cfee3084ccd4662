/// <summary>
/// Enemy types of a battle started at an NPC: alone, or with the team.
/// </summary>
public class PKType
{
    public const int PVE = 1;
    public const int PVEN = 4;
}
