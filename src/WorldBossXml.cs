/*
 * Parses XML text into two buff price tables keyed by the count attribute. buy_gbuff children take
 * their cost from the gold attribute and fill coinItemList; buy_dbuff children take it from the
 * diamond attribute and fill goldItemList. Setup must run before GetXmlItemInfo, because the
 * tables are null until then. Calling Setup again replaces both tables.
 */
using System.Xml;
using System;
using System.Collections.Generic;

public class WorldBossXml : SingletonInstance<WorldBossXml>
{
	private Dictionary<int, WorldBossBuffItemInfo> coinItemList;
    private Dictionary<int, WorldBossBuffItemInfo> goldItemList;

	public void Setup(string txt)
	{
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(txt);

		// If there is no Config root, SelectSingleNode returns null and this line throws.
		XmlNodeList xnl= xml.SelectSingleNode("Config").ChildNodes;

        coinItemList = new Dictionary<int, WorldBossBuffItemInfo>();
        goldItemList = new Dictionary<int, WorldBossBuffItemInfo>();
		foreach (XmlNode xn in xnl)
        {
            if (xn.LocalName == "buy_gbuff")
            {
                // The typed foreach casts every child to XmlElement, so any other child node, such
                // as a comment, throws InvalidCastException.
                foreach (XmlElement xl in xn.ChildNodes)
                {
                    WorldBossBuffItemInfo itemData = new WorldBossBuffItemInfo();
                    itemData.count = Convert.ToInt32(xl.GetAttribute("count"));
                    itemData.cost = Convert.ToInt32(xl.GetAttribute("gold"));
                    itemData.addPercent = Convert.ToInt32(xl.GetAttribute("add_pct"));
                    itemData.perCent = Convert.ToInt32(xl.GetAttribute("perCent"));
                    // Dictionary.Add throws on a repeated count, so counts must be unique within
                    // each section.
                    coinItemList.Add(itemData.count, itemData);
                }
            }
            if (xn.LocalName == "buy_dbuff")
            {
                foreach (XmlElement xl in xn.ChildNodes)
                {
                    WorldBossBuffItemInfo itemData = new WorldBossBuffItemInfo();
                    itemData.count = Convert.ToInt32(xl.GetAttribute("count"));
                    itemData.cost = Convert.ToInt32(xl.GetAttribute("diamond"));
                    itemData.addPercent = Convert.ToInt32(xl.GetAttribute("add_pct"));
                    itemData.perCent = Convert.ToInt32(xl.GetAttribute("perCent"));
                    goldItemList.Add(itemData.count, itemData);
                }
            }
		}
	}

    /// <summary>
    /// A type of 0 reads coinItemList, and any other value reads goldItemList. An unknown count
    /// returns null. Example: count 3 with type 1 returns the buy_dbuff entry whose count is 3.
    /// </summary>
    public WorldBossBuffItemInfo GetXmlItemInfo(int count, int type)
    {
        if (type == 0)
        {
            if (coinItemList.ContainsKey(count))
            {
                return coinItemList[count];
            }
            else
            {
                return null;
            }
        }
        else
        {
            if (goldItemList.ContainsKey(count))
            {
                return goldItemList[count];
            }
            else
            {
                return null;
            }
        }
    }
}
