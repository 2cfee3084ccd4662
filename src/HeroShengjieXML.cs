/*
 * Loads hero breakthrough costs and star bonuses from XML into two static dictionaries; only the
 * first Setup parses. up_quality rows become HeroShengjieConf entries keyed by quality, each with
 * an item list read from its vector child. hero_star_add rows map a star to its addp value.
 * GetShengjieConf returns null for an unknown quality, while GetHeroAddByStar throws for an
 * unknown star.
 */
using System;
using System.Collections.Generic;
using System.Xml;

//英雄的突破
public class HeroShengjieXML
{
    //当前level和当前quality对应的消费
    private static Dictionary<int,HeroShengjieConf>  spendDictionary;

    //某星级增加的rate
    private static Dictionary<int ,int> heroStarAdd;


    public HeroShengjieXML()
    {

    }

    public static void Setup(string txt)
    {
        // Only spendDictionary is tested, but heroStarAdd is created alongside it, so one call
        // fills both.
        if (null != spendDictionary)//配表改动需要直接清除数据
        {
            return;
        }

        //创建文档
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        spendDictionary = new Dictionary<int,HeroShengjieConf>() ;
        heroStarAdd = new Dictionary<int ,int>();

        XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach (XmlElement configNode in xmlNodes)
        {
            if (configNode.GetAttribute("var") == "up_quality")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    HeroShengjieConf conf = new HeroShengjieConf();
                    conf.quality = Convert.ToInt32(item.GetAttribute("quality")) ;
                    conf.level = Convert.ToInt32(item.GetAttribute("level"));
                    conf.itemList = new List<ItemInfo>() ;

                    // Each row needs a vector child; without one, SelectSingleNode returns null
                    // and this line throws.
                    XmlNodeList list = item.SelectSingleNode("vector").ChildNodes ;

                    foreach (XmlElement node in list)
                    {
                        ItemInfo itemInfo = new ItemInfo(null) ;
                        itemInfo.ID = Convert.ToInt32( node.GetAttribute("objid"));
                        itemInfo.Count = Convert.ToInt32(node.GetAttribute("num"));

                        conf.itemList.Add(itemInfo);
                    }

                    // Keyed by quality alone, with level stored only in the entry; two rows with
                    // the same quality throw.
                    spendDictionary.Add(conf.quality, conf);
                  
                }
             
            }
            else if (configNode.GetAttribute("var") == "hero_star_add")
            {
                foreach (XmlElement item in configNode.ChildNodes)
                {
                    heroStarAdd.Add(Convert.ToInt32(item.GetAttribute("star")), Convert.ToInt32(item.GetAttribute("addp")));
                }
            }
        }

    }

    //通过星级拿到该星级增加的AttrVal
    public static int GetHeroAddByStar(int star)
    {
        // Throws KeyNotFoundException for a star not in hero_star_add.
        return heroStarAdd[star];
    }

    //通过品质拿到突破所需的材料消费
    public static HeroShengjieConf GetShengjieConf(int quality)
    {
        if (spendDictionary.ContainsKey(quality))
        {
            return spendDictionary[quality];
        }

        return null;
    }
}

public class HeroShengjieConf
{
    public int quality;//品质
    public int level;//等级限制
    public List<ItemInfo> itemList;//道具消费列表
}
