/*
 * Splits one target's HP change and combo total first across levels, then splits each level's
 * share across hits, and hands the pieces out front-first. SetSplitHpAndCombo(maxLevel) must run
 * before SetSplitHpAndCombo(level, count), which must run for a level before GetSplitHp or
 * GetSplitCombo read it. Pieces are removed as they are read, so the counts shrink with use.
 */
using UnityEngine;
using static Global;
using System.Collections.Generic;
public class FightBeAttackModel
{
    public GameObject enemy;
    public int blood;
    public int attacker;
    public bool isLastWave = true;
    public ActionAnimation attackAnimation;
    public ActionAnimation enemyActionAnimation;
    public BeAttackModel beAttackModel;
    public BattleSkillAttackInfo battleSkillAttackInfo;
    public int bloodTrueChange;
    public int totalChangeCombo;

    public int skillType;

    public int totalSplitHp;
    private List<int> splitLvHpList;
    private List<int> splitLvComboList;
    private Dictionary<int, List<int>> splitHpMap;
    private Dictionary<int, List<int>> splitComboMap;
    private int maxLevel;

    private bool isCanAddBuff;
    public bool IsCanAddBuff
    {
        get { return isCanAddBuff; }
        set { isCanAddBuff = value; }
    }

    /// <summary>
    /// Per-level lists are built only on the first call; a later call updates maxLevel but keeps
    /// the existing lists.
    /// </summary>
    public void SetSplitHpAndCombo(int maxLevel)
    {
        this.maxLevel = maxLevel;
        if (splitLvHpList == null)
        {
            SplitUtil.TrySplitNum(battleSkillAttackInfo.BloodChange, maxLevel,out splitLvHpList);
        }
        if (splitLvComboList == null)
        {
            SplitUtil.TrySplitNum(totalChangeCombo, maxLevel, out splitLvComboList);
        }
    }
    /// <summary>
    /// Needs the per-level lists from the other overload and a level within their range. Each level
    /// is split once, and totalSplitHp grows by the number of HP pieces for that level.
    /// </summary>
    public void SetSplitHpAndCombo(int level, int totalBeAttackCount)
    {
        if (splitHpMap == null)
        {
            splitHpMap = new Dictionary<int, List<int>>();
        }
        if (!splitHpMap.ContainsKey(level))
        {
            int levelHp = splitLvHpList[level];
            List<int> splitHpList;
            SplitUtil.TrySplitNum(levelHp, totalBeAttackCount, out splitHpList);
            splitHpMap.Add(level, splitHpList);
            totalSplitHp += splitHpList.Count;
        }

        {
            if (splitComboMap == null)
            {
                splitComboMap = new Dictionary<int, List<int>>();
            }
            if (!splitComboMap.ContainsKey(level))
            {
                int levelCombo = splitLvComboList[level];
                List<int> splitComboList;
                SplitUtil.TrySplitNum(levelCombo, totalBeAttackCount, out splitComboList);
                splitComboMap.Add(level, splitComboList);
            }
        }
    }


    /// <summary>
    /// Removes and returns the first piece, or 0 when none remain or nothing is split yet; a level
    /// never split throws KeyNotFoundException.
    /// </summary>
    public int GetSplitHp(int level)
    {
        if (splitHpMap == null)
        {
            return 0;
        }
        var splitList = splitHpMap[level];
        if (splitList.Count > 0)
        {

            var splitHp = splitList[0];
            splitList.RemoveAt(0);
            return splitHp;
        }
        return 0;
    }

    /// <summary>
    /// Returns a count, not a flag: the remaining HP pieces summed over levels 0 to maxLevel - 1,
    /// each of which must already be split.
    /// </summary>
    public int HasNextSplitHp()
    {
        if (splitHpMap == null)
        {
            return 0; ;
        }
        int count = 0;
        for (int i = 0; i < maxLevel; i++)
        {
            var splitList = splitHpMap[i];
            count += splitList.Count;
        }
        return count;
    }

    public int HasNextSplitHp(int level)
    {
        if (splitHpMap == null)
        {
            return 0; ;
        }
        var splitList = splitHpMap[level];
        return splitList.Count;
    }

    /// <summary>
    /// Like HasNextSplitHp(level), but returns 0 for a level not yet split.
    /// </summary>
    public int GetSplitLeftHp(int level)
    {
        if (splitHpMap == null)
        {
            return 0;
        }
        if (splitHpMap.ContainsKey(level))
        {
            List<int> splitList = splitHpMap[level];
            return splitList.Count;
        }
        else
        {
            return 0;
        }


    }

    /// <summary>
    /// Combo counterpart of GetSplitHp.
    /// </summary>
    public int GetSplitCombo(int level)
    {
        if (splitComboMap == null)
        {
            return 0;
        }
        var splitList = splitComboMap[level];
        if (splitList.Count > 0)
        {

            var splitHp = splitList[0];
            splitList.RemoveAt(0);
            return splitHp;
        }
        return 0;
    }

}
