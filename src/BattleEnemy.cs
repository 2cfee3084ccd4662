/// <summary>
/// Battle mode codes. BATTLE_IMMEDIATE_PROCESS and FUBEN_MONSTER share the value 15, so a switch on
/// this type cannot hold cases for both.
/// </summary>
public class BattleEnemy {
    /// <summary>
    ///     PVE
    /// </summary>
	public const int PVE = 1;                       
    /// <summary>
    ///     PVP
    /// </summary>
    public const int PVP = 2;                       
    /// <summary>
    ///     非外网对战
    /// </summary>
    public const int PVE_EXAM = 3;                  
    /// <summary>
    ///     判官
    /// </summary>
    public const int PVE_PWS = 4;                  
    /// <summary>
    ///     阴灵山庄
    /// </summary>
    public const int YOU_LING_SHAN_ZHUANG = 5;    
    /// <summary>
    ///     快乐森林
    /// </summary>
    public const int HAPPY_FOREST = 6;              
    /// <summary>
    ///     跨服1V1
    /// </summary>
    public const int PVP_ONLINE = 7;                
    /// <summary>
    ///     营地NPC
    /// </summary>
    public const int PVE_CAMP_NPC = 8;              
    /// <summary>
    ///     营地怪物
    /// </summary>
    public const int PVE_CAMP_MONSTER = 9;         
    /// <summary>
    /// 修真界战斗
    /// </summary>
    public const int CRIMINAL = 10;     
    /// <summary>
    ///     宗门试炼
    /// </summary>
    public const int GUILD_TRAIL = 11;

    /// <summary>
    ///  新手引导战斗
    /// </summary>
    public const int BATTLE_IMMEDIATE = 12;

    /// <summary>
    /// 英雄漫天下 匹配赛战斗中(战斗没开始前) 
    /// </summary>
    public const int BATTLE_IMMEDIATE_PROCESS = 15;
    /// <summary>
    ///     扞旗死士
    /// </summary>
    public const int GANG_WREST = 13;
    /// <summary>
    ///     英雄漫天下 匹配赛战斗
    /// </summary>
    public const int PI_PEI_SAI_PVE = 14;
    /// <summary>
    /// 副本里的怪物战斗
    /// </summary>
    public const int  FUBEN_MONSTER=15;
    /// <summary>
    /// 多人匹配副本 战斗
    /// </summary>
    public const int FUBEN_MATCHING = 16;
    /// <summary>
    /// 单人副本
    /// </summary>
    public const int  SINGLE_FUBEN=17;
    /// <summary>
    /// 新门派战
    /// </summary>
    public const int NEW_MENPAI_ZHAN = 18;
    /// <summary>
    /// 复仇
    /// </summary>
    public const int REVENGE = 19;
    
    /// <summary>
    ///  是否为PVP 
    /// </summary>
    public static bool IsPVP(int enemyType)
    {
        // Only these three modes count as PVP. PVP_ONLINE and GANG_WREST are included; other
        // modes, such as REVENGE, are not.
        return (enemyType == BattleEnemy.PVP ||enemyType == BattleEnemy.PVP_ONLINE  || enemyType == BattleEnemy.GANG_WREST);
    }
    
}
