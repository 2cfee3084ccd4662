/*
 * Reads the welfare gifts XML text into two static lists, the level gifts and the power gifts,
 * each row with its unlock value and reward items parsed by ParseItems. Setup must run before the
 * getters give anything but empty lists, and each call replaces both lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The welfare gifts table (Xml "welf"):
/// config/dengji/item level="10" reward="id:count|id:count" for level gifts and
/// config/zhandouli/item force="5000" reward="..." for power gifts, kept in file order.
/// </summary>
public class WelfareXML
{
    private static List<WelfareDengjiConf> dengjiList = new List<WelfareDengjiConf>();
    private static List<WelfareZhandouliConf> zhandouliList = new List<WelfareZhandouliConf>();

    public static void Setup(string txt)
    {
        XmlDocument root = new XmlDocument();
        root.LoadXml(txt);
        // A new list on each Setup, so loading twice replaces the rows instead of appending to
        // them.
        dengjiList = new List<WelfareDengjiConf>();
        foreach (XmlElement node in root.SelectNodes("config/dengji/item"))
        {
            WelfareDengjiConf conf = new WelfareDengjiConf();
            conf.level = UInt32.Parse(node.GetAttribute("level"));
            conf.itemList = ParseItems(node.GetAttribute("reward"));
            dengjiList.Add(conf);
        }
        zhandouliList = new List<WelfareZhandouliConf>();
        foreach (XmlElement node in root.SelectNodes("config/zhandouli/item"))
        {
            WelfareZhandouliConf conf = new WelfareZhandouliConf();
            conf.force = UInt32.Parse(node.GetAttribute("force"));
            conf.itemList = ParseItems(node.GetAttribute("reward"));
            zhandouliList.Add(conf);
        }
    }

    /// <summary>
    /// "id:count" entries joined by '|'; an empty text gives no items.
    /// </summary>
    public static List<ItemInfo> ParseItems(string text)
    {
        List<ItemInfo> list = new List<ItemInfo>();
        if (string.IsNullOrEmpty(text))
            return list;
        foreach (string str in text.Split('|'))
        {
            string[] info = str.Split(':');
            // A count left out defaults to 1: "1001:5|1002" gives items 1001 x5 and 1002 x1.
            list.Add(new ItemInfo(int.Parse(info[0]), info.Length > 1 ? int.Parse(info[1]) : 1));
        }
        return list;
    }

    public static List<WelfareDengjiConf> GetDengjiList()
    {
        // The live list is returned, not a copy; after a later Setup, a reference held from before
        // still shows the old rows.
        return dengjiList;
    }

    public static List<WelfareZhandouliConf> GetZhandouliList()
    {
        return zhandouliList;
    }
}
