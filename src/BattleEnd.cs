/// <summary>
/// Reasons a battle ends, coded from 1 to 3.
/// </summary>
public class BattleEnd{

    /// <summary>
    ///     玩家逃跑
    /// </summary>
	public const int ESCAPE = 1;                 
    /// <summary>
    ///     一方全死
    /// </summary>
    public const int ALL_DEAD = 2;               
    /// <summary>
    ///     超过对战轮数
    /// </summary>
    public const int ROUND_MAX = 3;
}
