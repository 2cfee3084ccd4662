/*
 * Parses a reward config XML once into static lookup tables. award_one_day and award_ten_day
 * become two flat item lists. award_day and award_week become two tables keyed by level, where
 * each level holds its own item list. Setup must run before any property is read, because the
 * fields stay null until then; later Setup calls return at once, even when given different text.
 * The properties return the stored collections themselves, so a caller that edits one changes what
 * every other caller sees.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using System.Xml;
public class PipeisaiXMLInfo
{
    /// <summary>
    /// Set to true before parsing starts and nothing here resets it, so the tables are built only
    /// from the first text passed in.
    /// </summary>
    private static bool hasSetup = false;

    private static List<ItemInfo> oneWinList;

    private static List<ItemInfo> tenWinList;

    private static Dictionary<int, PipeisaiLevelBonusConf> levelDayDictionary;

    private static Dictionary<int, PipeisaiLevelBonusConf> levelWeekDictionary;

    private static List<PipeisaiShopItemConf> shopItemList;

    public static void Setup(string txt)
    {
        if (hasSetup)
        {
            return;
        }
        hasSetup = true;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(txt);

        oneWinList = new List<ItemInfo>();
        tenWinList = new List<ItemInfo>();
        levelDayDictionary = new Dictionary<int, PipeisaiLevelBonusConf>();
        levelWeekDictionary = new Dictionary<int, PipeisaiLevelBonusConf>();
        shopItemList = new List<PipeisaiShopItemConf>();

        // The root must be named config in lower case. SelectSingleNode is case-sensitive, so a
        // Config root gives null and the next lines throw NullReferenceException.
        XmlNode config = doc.SelectSingleNode("config");

        XmlNode oneWinNode = config.SelectSingleNode("award_one_day");
        XmlNode tenWinNode = config.SelectSingleNode("award_ten_day");
        XmlNode levelDayNode = config.SelectSingleNode("award_day");
        XmlNode levelWeekNode = config.SelectSingleNode("award_week");

        // 标准场单场奖励
        foreach (XmlElement itemNode in oneWinNode.ChildNodes)
        {
            // GetAttribute returns an empty string for a missing itemid or num, and
            // Convert.ToInt32 rejects that with FormatException, so every child element needs both
            // attributes.
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = Convert.ToInt32(itemNode.GetAttribute("itemid"));
            itemInfo.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
            oneWinList.Add(itemInfo);
        }

        // 标准场十场奖励
        foreach (XmlElement itemNode in tenWinNode.ChildNodes)
        {
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = Convert.ToInt32(itemNode.GetAttribute("itemid"));
            itemInfo.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
            tenWinList.Add(itemInfo);
        }

        // 每日积分等级奖励
        foreach (XmlElement levelBonusNode in levelDayNode.ChildNodes)
        {
            // Each child of award_day is one level entry, and its own children are the items
            // awarded at that level.
            PipeisaiLevelBonusConf bonusConf = new PipeisaiLevelBonusConf();
            bonusConf.level = Convert.ToInt32(levelBonusNode.GetAttribute("level"));
            bonusConf.itemList = new List<ItemInfo>();
            foreach (XmlElement itemNode in levelBonusNode.ChildNodes)
            {
                ItemInfo itemInfo = new ItemInfo(null);
                itemInfo.ID = Convert.ToInt32(itemNode.GetAttribute("itemid"));
                itemInfo.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                bonusConf.itemList.Add(itemInfo);
            }
            // Keyed by the level attribute; two entries with the same level make Add throw
            // ArgumentException.
            levelDayDictionary.Add(bonusConf.level, bonusConf);
        }

        // 每周积分等级奖励
        foreach (XmlElement levelBonusNode in levelWeekNode.ChildNodes)
        {
            // Same layout as the daily table but stored in its own dictionary, so one level may
            // appear in both.
            PipeisaiLevelBonusConf bonusConf = new PipeisaiLevelBonusConf();
            bonusConf.level = Convert.ToInt32(levelBonusNode.GetAttribute("level"));
            bonusConf.itemList = new List<ItemInfo>();
            foreach (XmlElement itemNode in levelBonusNode.ChildNodes)
            {
                ItemInfo itemInfo = new ItemInfo(null);
                itemInfo.ID = Convert.ToInt32(itemNode.GetAttribute("itemid"));
                itemInfo.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                bonusConf.itemList.Add(itemInfo);
            }
            levelWeekDictionary.Add(bonusConf.level, bonusConf);
        }
	}

    public static List<ItemInfo> OneWinList
    {
        get 
        { 
            return oneWinList;
        }
    }

    public static List<ItemInfo> TenWinList
    {
        get 
        { 
            return tenWinList;
        }
    }

    public static Dictionary<int, PipeisaiLevelBonusConf> LevelDayDictionary
    {
        get 
        { 
            return levelDayDictionary;
        }
    }

    public static Dictionary<int, PipeisaiLevelBonusConf> LevelWeekDictionary
    {
        get 
        { 
            return levelWeekDictionary;
        }
    }

    public static List<PipeisaiShopItemConf> ShopItemList
    {
        get 
        { 
            return shopItemList;
        }
    }
}

/// <summary>
/// One level's reward entry; level is also the key it is stored under in the day or week table.
/// </summary>
public class PipeisaiLevelBonusConf
{
    public int level;
    public List<ItemInfo> itemList;
}

public class PipeisaiShopItemConf
{
    public int itemID;
    public int itemCnt;
    public int itemPrice;
}
