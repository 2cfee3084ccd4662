using UnityEngine;

/// <summary>
/// Reward type codes returned by GetTriggerRewardTypeByRandom. 0 means no band was hit.
/// </summary>
public class AITriggerRewardType
{
    /// <summary>
    /// 没有触发类型
    /// </summary>
    public const int NO_TRIGGER_TYPE = 0;

    /// <summary>
    /// 多怪物类型
    /// </summary>
    public const int MULTI_MONSTER_TYPE = 1;

    /// <summary>
    /// 波次怪物类型
    /// </summary>
    public const int WAVE_MONSTER_TYPE = 2;
}
