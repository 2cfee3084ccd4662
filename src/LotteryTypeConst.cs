using UnityEngine;

/// <summary>
/// 抽卡常量
/// </summary>
public class LotteryTypeConst
{
    /// <summary>
    /// COIN and DAIMOND are currencies, and the RECRUIT values are draw counts. The value 1 appears
    /// in both groups, so compare only within a group.
    /// </summary>
    public static uint COIN = 1;
    public static uint DAIMOND = 2;

    public static uint RECRUIT_ONE = 1;
    public static uint RECRUIT_TEN = 10;
}
