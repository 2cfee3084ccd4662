/*
 * Holds one row of a binary config table. Read takes an ID and three fixed-width text fields, and
 * for a nonzero ID turns them into two integer lists and a key-to-value table. GetSkillID then
 * picks an entry from that table by quality.
 */
using System;
using System.Collections.Generic;

//神魄分解
//神魄刷新逻辑表
//神魄武将分配表
public class ReinforcementConf
{
    public int ID; //ID
    public List<int> AttributeList = new List<int>();//可刷新属性分配:filedTypes_概率_最小_最大id|小id
    public List<int> HeroList = new List<int>();//武将ID 概率 属性000,101 数量100 等级100
    public Dictionary<int, int> skillDictionary = new Dictionary<int, int>();//分配出神魄的概率(1 10 40 49)

    public ReinforcementConf()
    {
    }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out ID);	
		string attrs;
        binayUtil.readUTFBytes(out attrs, 32);
		string heros;
        binayUtil.readUTFBytes(out heros, 32);
		string skills;
        binayUtil.readUTFBytes(out skills, 48);

        // All three strings are read even for ID 0, which keeps the reader aligned with the
        // record; only the parsing is skipped.
        if (ID != 0)
        {
            string[] attrsArr = attrs.Split(Split.SPLIT_3);
            foreach (string arr in attrsArr)
            {   
               AttributeList.Add(Convert.ToInt32(arr));
            }

            string[] herosArr = heros.Split(Split.SPLIT_3);
            foreach (string arr in herosArr)
            {
                HeroList.Add(Convert.ToInt32(arr));
            }
            string[] skillArr = skills.Split(Split.SPLIT_3);
            foreach (string arr in skillArr)
            {
                // Each piece needs two parts around Split.SPLIT_1, and a repeated key makes Add
                // throw.
                skillDictionary.Add(Convert.ToInt32(arr.Split(Split.SPLIT_1)[0]), Convert.ToInt32(arr.Split(Split.SPLIT_1)[1]));
            }
        }
    }

    /// <summary>
    /// Returns the value of the smallest key not below quality: keys 1, 10, 40, 49 with quality 15
    /// give 40. If no key qualifies, start stays 0 and key 0 is looked up.
    /// </summary>
    public int GetSkillID(int quality)
    {
        int start = 0;
        foreach (int qualityLevel in skillDictionary.Keys)
        {
            if (qualityLevel >= quality)
            {
                if (start == 0)
                {
                    start = qualityLevel;
                }
                start = Math.Min(qualityLevel, start);
            }
        }
        return skillDictionary[start];
    }
}
