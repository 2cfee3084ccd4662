/// <summary>
/// Enemy types of a battle started at an NPC: a stage's own fight, or a boss-dungeon map's other
/// monsters, fought as wild monsters (BattleEnemyType.WILD_MONSTER).
/// </summary>
public class PKType
{
    public const int PVE = 1;
    public const int PVEN = 9;
}
