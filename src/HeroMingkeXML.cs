/*
 * Loads the hero engraving tables from XML into four static dictionaries and answers lookups on
 * them. Setup picks each Config child by its var attribute. The four kinds are slot unlock levels,
 * exp and gold per quality, exp needed per level, and fight point coefficients per attribute. Only
 * the first Setup parses; once the tables exist, later calls return at once. The getters return 0
 * or null for a missing key, and throw if Setup has not run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class HeroMingkeXML
{
    //锁 ：slot，unlockLv
    private static Dictionary<int, int> unlockDictionary;

    //炼化消费 ：quality，exp，gold
    private static Dictionary<int, HeroMingkeExpConf> expDictionary;

    //经验需求 ：level，exp
    private static Dictionary<int, int> needExpDictionary;

    private static Dictionary<int, float> attribute_type;


    public HeroMingkeXML()
    {

    }

    public static void Setup(string txt)
    {
        // The guard tests three of the four tables. All four are assigned together below, so after
        // one call any later call is skipped.
        if (null != unlockDictionary || null != expDictionary || null != needExpDictionary)//配表改动需要直接清除数据
        {
            return;
        }

        //创建文档
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        unlockDictionary = new Dictionary<int, int>();
        expDictionary = new	Dictionary<int, HeroMingkeExpConf>();
        needExpDictionary = new Dictionary<int, int>();
        attribute_type = new Dictionary<int, float>();

        XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Config").ChildNodes;
        // foreach casts every Config child to XmlElement, so a comment node there throws
        // InvalidCastException.
        foreach (XmlElement configNode in xmlNodes)
        {
            if (configNode.GetAttribute("var") == "engrave_unlock")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    // A repeated slot throws ArgumentException.
                    unlockDictionary.Add(Convert.ToInt32(item.GetAttribute("slot")),
                                                              Convert.ToInt32(item.GetAttribute("unlockLv")));
                }
            }
            else if (configNode.GetAttribute("var") == "engrave_exp")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    HeroMingkeExpConf conf = new HeroMingkeExpConf();
                    conf.quality = Convert.ToInt32(item.GetAttribute("quality"));
                    conf.exp = Convert.ToInt32(item.GetAttribute("exp"));
                    conf.needGold = Convert.ToInt32(item.GetAttribute("gold"));
                    expDictionary.Add(conf.quality, conf);
                }
            }
            else if (configNode.GetAttribute("var") == "engrave_level")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    // A level's expup value is what GetNeedExp returns for that level.
                    needExpDictionary.Add(Convert.ToInt32(item.GetAttribute("level")),
                                                                      Convert.ToInt32(item.GetAttribute("expup")));
                }
            }
            else if (configNode.GetAttribute("var") == "fight_point_coe")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    attribute_type.Add(Convert.ToInt32(item.GetAttribute("attr_type")),
                                       (float)Convert.ToDouble(item.GetAttribute("coe"), CultureInfo.InvariantCulture));
                }
            }
        }

    }



    //通过星铭铭刻槽位 拿到该解锁等级
    public static int GetUnlockLevel(int index)
    {
        // 0 for a slot not in the table.
        if (unlockDictionary.ContainsKey(index))
        {
            return unlockDictionary[index];
        }

        return 0;
    }

    //通过品质拿到每炼化卡要消费的经验值
    public static HeroMingkeExpConf GetExpConf(int quality)
    {
        if (expDictionary.ContainsKey(quality))
        {
            return expDictionary[quality];
        }

        return null;
    }

    //通过当前等级拿到升级所需经验
    public static int GetNeedExp(int level)
    {
        if (needExpDictionary.ContainsKey(level))
        {
            return needExpDictionary[level];
        }

        return 0;
    }

    /// <summary>
    /// 获得战斗力系数
    /// </summary>
    /// <param name="propertiesID">属性的Type</param>
    /// <returns>当没有时，会返回0</returns>
    public static float GetRateProperties(int propertiesID)
    {
        if (attribute_type.ContainsKey(propertiesID))
        {
            return attribute_type[propertiesID];
        }
        return 0;
    }
}

/// <summary>
/// 每点经验消费的金币和经验
/// </summary>
public class HeroMingkeExpConf
{
    public int quality;//品质
    public int exp;//经验
    public int needGold;//需要消费的金币
}
