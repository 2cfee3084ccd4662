/*
 * Reads the item costs of raising quality into a static table keyed by quality, once, and answers
 * lookups from it. Setup scans Config's children for the first one whose var attribute is
 * comp_upquality. Each of that element's children gives a quality and, under a vector child, the
 * objid and num of every required item.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class ReinforcementShengjieXML
{
    private static Dictionary<int, ReinforcementShengjieConf> spendDictionary;

    public static void Setup(string txt)
    {
        // A non-null table means a load already ran, even one that found no comp_upquality block
        // and left the table empty.
        if (spendDictionary != null)
        {
            return;
        }

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);

        spendDictionary = new Dictionary<int, ReinforcementShengjieConf>();

        System.Xml.XmlNode config = doc.SelectSingleNode("Config");
        System.Xml.XmlNodeList childList = config.ChildNodes;

        foreach (XmlElement eachNode in childList)
        {
            string type = eachNode.GetAttribute("var");
            if (type == "comp_upquality")
            {
                foreach (XmlElement subNode in eachNode.ChildNodes)
                {
                    ReinforcementShengjieConf shengjieConf = new ReinforcementShengjieConf();
                    shengjieConf.quality = Convert.ToInt32(subNode.GetAttribute("quality"));
                    shengjieConf.itemList = new List<ItemInfo>();

                    // Each quality entry must contain a vector element; without one
                    // SelectSingleNode gives null and reading ChildNodes throws.
                    System.Xml.XmlNodeList childList2 = subNode.SelectSingleNode("vector").ChildNodes;
                    foreach (XmlElement subSubNode in childList2)
                    {
                        ItemInfo itemInfo = new ItemInfo(null);
                        itemInfo.ID = Convert.ToInt32(subSubNode.GetAttribute("objid"));
                        itemInfo.Count = Convert.ToInt32(subSubNode.GetAttribute("num"));
                        shengjieConf.itemList.Add(itemInfo);
                    }
                    spendDictionary.Add(shengjieConf.quality, shengjieConf);
                }
                break;
            }
        }
	}

    /// <summary>
    /// Returns null for an unknown quality. If called before Setup, the table is null and
    /// ContainsKey throws NullReferenceException.
    /// </summary>
    public static ReinforcementShengjieConf GetShengjieConf(int quality)
    {
        if (spendDictionary.ContainsKey(quality))
        {
            return spendDictionary[quality];
        }
        return null;
    }
}

public class ReinforcementShengjieConf
{
    public int quality;
    public List<ItemInfo> itemList;
}
