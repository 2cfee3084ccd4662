/// <summary>
/// Side of a dungeon's units; monsters fight as the enemy team (BattleTeamType.ENEMY_TEAM).
/// </summary>
public enum CampType
{
    monster = 2,
}
