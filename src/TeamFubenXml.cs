/*
 * Loads team-dungeon settings. The daily run limits come from the first property element. Every
 * child of config with a mapid attribute becomes a dungeon id paired with its resId. The ids are
 * then ordered by level limit read from ConfigManager's fubenMap, so that map must already hold
 * each id.
 */
using System.Collections.Generic;

public class TeamFubenXml : SingletonInstance<TeamFubenXml>
{
    private int totalCommonCount; // 普通玩家每天纤梦次数
    private int friendTotalCount; // 好友每日纤梦次数

    private int count;
    private List<int> fubenIdList;
    private Dictionary<int, int> resIdDic;

    public void Setup(string txt)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);

        System.Xml.XmlNode config = doc.SelectSingleNode("config");
        // Only the first property element is read; max_count and friend_count must both be numeric
        // or int.Parse throws.
        System.Xml.XmlElement i_normalCount = config.SelectSingleNode("property") as System.Xml.XmlElement;
        totalCommonCount = int.Parse(i_normalCount.GetAttribute("max_count"));
        friendTotalCount = int.Parse(i_normalCount.GetAttribute("friend_count"));

        fubenIdList = new List<int>();
        resIdDic = new Dictionary<int, int>();
        foreach (System.Xml.XmlElement node in config.ChildNodes)
        {
            string fubenId = node.GetAttribute("mapid");
            // GetAttribute yields an empty string for a missing attribute, so children without
            // mapid are skipped; a repeated mapid makes Add throw.
            if (fubenId != string.Empty)
            {
                fubenIdList.Add(int.Parse(fubenId));
                resIdDic.Add(int.Parse(fubenId), int.Parse(node.GetAttribute("resId")));
            }
        }
        fubenIdList.Sort(Sort);
        // Cached once the list is sorted, so it reflects only the entries from the last Setup.
        count = fubenIdList.Count;
    }

    public int Count
    {
        get { return count; }
    }

    public int TotalCommonCount
    {
        get { return totalCommonCount; }
    }

    public int FriendTotalCount
    {
        get { return friendTotalCount; }
    }

    public List<int> FubenIdList
    {
        get { return fubenIdList; }
    }

    public Dictionary<int, int> ResIdDic
    {
        get { return resIdDic; }
    }

    /// <summary>
    /// Compares id2 to id1, which gives descending order: ids with level limits 30, 10 and 20 come
    /// out as 30, 20, 10.
    /// </summary>
    private int Sort(int id1, int id2)
    {
        return SingletonInstance<ConfigManager>.Instance.fubenMap[id2].LevelLimit.CompareTo(SingletonInstance<ConfigManager>.Instance.fubenMap[id1].LevelLimit);
    }
}
