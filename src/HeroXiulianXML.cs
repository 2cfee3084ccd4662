/*
 * Loads the cultivation cost of each level from hero_cult_cost rows into a static table; only the
 * first Setup parses. Contains lets a caller test a level before calling GetXiulianConf, which
 * returns null for a level that is not listed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

//英雄的修炼
public class HeroXiulianXML
{
    //当前等级对应的修炼配置 ：level，needPoint，限制等级
    private static Dictionary<int, HeroXiulianConf> confDictionary;

    public HeroXiulianXML()
    {
    }



    public static void Setup(string txt)
    {
        if (null != confDictionary)//配表改动需要直接清除数据
        {
            return;
        }

        //创建文档
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        confDictionary = new Dictionary<int, HeroXiulianConf>();

        XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach (XmlElement configNode in xmlNodes)
        {
            if (configNode.GetAttribute("var") == "hero_cult_cost")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    HeroXiulianConf conf = new HeroXiulianConf();
                    conf.level = Convert.ToInt32(item.GetAttribute("level"));
                    conf.needPoint = Convert.ToInt32(item.GetAttribute("cultpoint"));
                    conf.levelLimit = Convert.ToInt32(item.GetAttribute("lvlimit"));

                    // A repeated level throws ArgumentException.
                    confDictionary.Add(conf.level, conf);
                }
            }
        }

    }

    //level是否在修炼配置里
    public static bool Contains(int level)
    {
        // Throws NullReferenceException if Setup has not run.
        return confDictionary.ContainsKey(level);
    }

    //通过level拿到修炼配置信息
    public static HeroXiulianConf GetXiulianConf(int level)
    {
        if (confDictionary.ContainsKey(level))
        {
            return confDictionary[level];
        }

        return null;
    }
}


public class HeroXiulianConf
{
    public int level;//等级
    public int needPoint;//需要的修炼点数
    public int levelLimit;//等级限制，修炼点的系数百分比
}
