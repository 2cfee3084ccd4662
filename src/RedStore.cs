/*
 * Loads exchange-shop entries into a static table keyed by each entry's id attribute. Only
 * children of Config named redstore are read, and every element inside them becomes one
 * RedStoreConf, so several redstore blocks merge into one table.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class RedStoreXml
{
    public static Dictionary<int, RedStoreConf> redStoreConfDict;

    public static void Setup(string txt)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);

        // Each call replaces the table, so a second Setup discards the entries from the first.
        redStoreConfDict = new Dictionary<int, RedStoreConf>();

        System.Xml.XmlNode config = doc.SelectSingleNode("Config");
        System.Xml.XmlNodeList childList = config.ChildNodes;

        for (int i = 0; i < childList.Count; i ++)
        {
            System.Xml.XmlNode node = childList[i];
            if (node.LocalName == "redstore")
            {
                foreach (System.Xml.XmlElement element in node.ChildNodes)
                {
                    RedStoreConf redStoreConf = new RedStoreConf();
                    redStoreConf.index = Convert.ToInt32(element.GetAttribute("id"));
                    redStoreConf.itemID = Convert.ToInt32(element.GetAttribute("objid"));
                    redStoreConf.onceNum = Convert.ToInt32(element.GetAttribute("num"));
                    redStoreConf.totalNum = Convert.ToInt32(element.GetAttribute("exchangenum"));
                    redStoreConf.needRedPacket = Convert.ToInt32(element.GetAttribute("cost"));
                    // An id repeated in any redstore block makes Add throw ArgumentException.
                    redStoreConfDict.Add(redStoreConf.index, redStoreConf);
                }
            }
        }
    }
}

public class RedStoreConf
{
    public int index;
    public int itemID;
    public int onceNum;
    public int totalNum;
    public int needRedPacket;
    public int iconID;
}
