/*
 * Reads one hero zhaomu row: Type, Star and ItemID, then a 48-length mingke string. MingkeDict is
 * always created but filled only when Type is nonzero.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroZhaomuConf
{
    public int Type;   // 招募方式： 0为神龙battle召唤；1为夜店拜访
    public int Star;   // 武将星级
    public int ItemID;  // 物品ID
    public Dictionary<int, int> MingkeDict;

    public HeroZhaomuConf() { }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out Type);
        binayUtil.readUnsignedInt(out Star);
        binayUtil.readUnsignedInt(out ItemID);
        MingkeDict = new Dictionary<int, int>();
        string mingKeStr;
        binayUtil.readUTFBytes(out mingKeStr, 48);
        if (Type != 0)
        {
            // Each SPLIT_3 entry must split on SPLIT_1 into a key and a value, because empty
            // entries aren't skipped here. A repeated key throws ArgumentException.
            foreach (string it in mingKeStr.Split(Split.SPLIT_3))
            {
                MingkeDict.Add(int.Parse(it.Split(Split.SPLIT_1)[0]), int.Parse(it.Split(Split.SPLIT_1)[1]));
            }
        }
    }
}
