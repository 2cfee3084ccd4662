/// <summary>
/// Enemy type of a team dungeon battle.
/// </summary>
public class FightType
{
    public const int TEAM_FUBEN = 17;
}
