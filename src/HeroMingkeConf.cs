/*
 * Reads one mingke level row: Level, then one integer for each number in AttributeList, stored
 * under that number. Because Read follows the array order, changing AttributeList changes which
 * values map to which keys. GetValue returns 0 for any attribute outside the list; GetValue(11),
 * for example, gives 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroMingkeConf
{
    public int Level;  // 等级

    public Dictionary<int, int> ValueDictionary;

    public HeroMingkeConf() { }


    // 1:贞节 2:淫歹 3:刚正 4:卑鄙 5:恩怨 6:乖僻 7:生命 8:物攻 9:物防 10:技攻
    //  11:技防 12:将魂评价 
    private static int[] AttributeList = { 7, 8, 9, 10 };

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out Level);
        ValueDictionary = new Dictionary<int, int>();
        for (int i = 0; i < AttributeList.Length; i++)
        {
            int value;
            binayUtil.readUnsignedInt(out value);
            ValueDictionary.Add(AttributeList[i], value);
        }

    }

    public int GetValue(int attribute)
    {
        if (ValueDictionary.ContainsKey(attribute) == true)
        {
            return ValueDictionary[attribute];
        }
        return 0;
    }
}
