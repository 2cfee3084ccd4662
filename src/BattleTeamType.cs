/// <summary>
/// Team numbers for the two battle sides, held as mutable static fields.
/// </summary>
public class BattleTeamType {
    public static int MY_TEAM = 1;                //自己队伍编号
    public static int ENEMY_TEAM = 2;             //敌方队伍编号
}
