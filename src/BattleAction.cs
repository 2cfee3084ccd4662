/// <summary>
/// Battle action type codes. They are not contiguous: COME_IN_FIGHTING is 101, and PURSUE_SKILL (9)
/// is listed last.
/// </summary>
public class BattleAction{

    /// <summary>
    /// 初次进入时的出手
    /// </summary>
	public const int COME_IN_FIRST = 1;         
    /// <summary>
    /// buff攻击
    /// </summary>
    public const int BUFF_ATTACK = 2;           
    /// <summary>
    /// buff同步
    /// </summary>
    public const int BUFF_SYNC = 3;             
    /// <summary>
    /// 被动技能
    /// </summary>
    public const int PASSIVE_SKILL = 4;         
    /// <summary>
    /// 输出技能
    /// </summary>
    public const int CLICK_SKILL = 5;           
    /// <summary>
    /// 施法技能
    /// </summary>
    public const int CAST_SKILL = 6;            
    /// <summary>
    /// 回合治疗
    /// </summary>
    public const int ROUND_CURE = 7;            
    /// <summary>
    /// 战斗结束
    /// </summary>
    public const int BATTLE_END = 8;            
    /// <summary>
    /// 第三行和第四行（中远程）进入时已有的动作
    /// </summary>
    public const int COME_IN_FIGHTING = 101;     
    /// <summary>
    /// 连续技能
    /// </summary>
    public const int PURSUE_SKILL = 9;             
}
