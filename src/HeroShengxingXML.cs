/*
 * Loads the star-up costs from the first hero_chip node into a static table keyed by star; only
 * the first Setup parses. GetShengxingConf returns null for a star that is not listed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

//英雄的升星
public class HeroShengxingXML
{
    //星级对应的碎片需求
    private static Dictionary<int, HeroShengxingConf> spendDictionary;

    public HeroShengxingXML()
    {
    }



    public static void Setup(string txt)
    {
        if (null != spendDictionary)//配表改动需要直接清除数据
        {
            return;
        }

        //创建文档
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        spendDictionary = new Dictionary<int, HeroShengxingConf>();

        XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach (XmlElement configNode in xmlNodes)
        {
            if (configNode.GetAttribute("var") == "hero_chip")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    HeroShengxingConf conf = new HeroShengxingConf();
                    conf.star = Convert.ToInt32(item.GetAttribute("star"));
                    conf.itemCnt = Convert.ToInt32(item.GetAttribute("chips"));
                    conf.needGold = Convert.ToInt32(item.GetAttribute("gold"));

                    // A repeated star throws ArgumentException.
                    spendDictionary.Add(conf.star, conf);

                }

                // Stops after the first hero_chip node, so later Config children are never read.
                return ;
            }
        }

    }

    //通过星级拿到英雄升星信息
    public static HeroShengxingConf GetShengxingConf(int star)
    {
        if (spendDictionary.ContainsKey(star))
        {
            return spendDictionary[star];
        }

        return null;
    }
}

public class HeroShengxingConf
{
    public int star;//星级
    public int itemCnt;//需要的道具消费，跟ID对应的道具找到之后，用它的数量
    public int needGold;//需求金币
}
