/// <summary>
/// Map process types of city maps where other players are not shown: the team waiting rooms
/// (own team, and facing the opponent) and the plain city.
/// </summary>
public class SceneProcess
{
    public const int TEAM_REDAY = 10;
    public const int TEAM_REDAY_OPPONENT = 11;
    public const int SIMPLEICITY = 12;
}
