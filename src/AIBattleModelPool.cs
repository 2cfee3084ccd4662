using System.Collections.Generic;

/// <summary>
/// Reuses the battle AI's BattleActionInfo objects between steps.
/// </summary>
public class AIBattleModelPool
{
    private Stack<BattleActionInfo> pool = new Stack<BattleActionInfo>();

    public BattleActionInfo GetBattleActionInfoFromPool()
    {
        return pool.Count > 0 ? pool.Pop() : new BattleActionInfo();
    }

    public void ReturnBattleActionInfoToPool(BattleActionInfo info)
    {
        if (info != null)
            pool.Push(info);
    }
}
