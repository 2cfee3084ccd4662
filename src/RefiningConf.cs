/*
 * Holds one refining level, with its cost pair and five per-mille bonuses read from binary in
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

//人物培养表对应结构
public class RefiningConf {
    public int level;   //等级
    public List<int> costItemList;   // 5104001 | 200间隔当两个精炼数之内　null则无法精炼
    public List<int> propList;
    /// <summary>
    /// 物攻千分比
    /// </summary>
    public int firstAttactk;
    /// <summary>
    /// 暴击率千分比
    /// </summary>
    public int crit;
    /// <summary>
    /// 暴击伤害千分比
    /// </summary>
    public int critDamage;
    /// <summary>
    /// 突破千分比
    /// </summary>
    public int batter;
    /// <summary>
    /// 控制千分比
    /// </summary>
    public int control;

    public void Read(byte[] buf, BinayUtil binayUtil) {
        binayUtil.readUnsignedInt(out level);
        string costItemStr;
        binayUtil.readUTFBytes(out costItemStr, 12);
        // A level of 0 or an empty cost string leaves costItemList null. Otherwise exactly the
        // first two pieces after splitting on Split.SPLIT_4 are converted; fewer than two pieces
        // throws, and extra pieces are ignored.
        if (level != 0 && costItemStr != string.Empty) {
            costItemList = new List<int>();
            string[] cost = costItemStr.Split(Split.SPLIT_4);
            costItemList.Add(System.Convert.ToInt32(cost[0]));
            costItemList.Add(System.Convert.ToInt32(cost[1]));
        }
        binayUtil.readUnsignedInt(out firstAttactk);
        binayUtil.readUnsignedInt(out crit);
        binayUtil.readUnsignedInt(out critDamage);
        binayUtil.readUnsignedInt(out batter);
        binayUtil.readUnsignedInt(out control);
        // propList is rebuilt on each Read in a fixed order: index 0 is firstAttactk, 1 is crit, 2
        // is critDamage, 3 is batter and 4 is control.
        propList = new List<int>();
        propList.Add(firstAttactk);
        propList.Add(crit);
        propList.Add(critDamage);
        propList.Add(batter);
        propList.Add(control);
    }
}
