/*
 * Parses the fund and people sections of a Config XML into static tables keyed by index, plus the
 * fund's diamond cost and VIP limit. Each section is built twice into separate dictionaries
 * holding separate objects, so changing an entry in one table leaves the matching entry in the
 * other at its parsed values. All state is static; Setup replaces the dictionaries of each section
 * it finds and leaves sections it does not find as they were.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class OpenServerFundXml {

    /// <summary>
    /// Working tables keyed by the index attribute; the static-prefixed dictionaries below hold
    /// independent copies of the same entries.
    /// </summary>
    public static Dictionary<int, OpenServerFundConf> openServerFundConfDict;
    public static Dictionary<int, OpenServerWelfareConf> openServerWelfareConfDict;
    public static Dictionary<int, OpenServerFundConf> staticFundConfDict;
    public static Dictionary<int, OpenServerWelfareConf> staticWelfareConfDict;
    /// <summary>
    /// Read from the fund element's cost_diamond and vip_limit attributes; both keep their old
    /// values if Setup finds no fund section.
    /// </summary>
    public static int costDiamond;
    public static int vipLimit;

    public OpenServerFundXml() {

    }

    public static void Setup(string txt) {
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        XmlNodeList nodes = Root.SelectSingleNode("Config").ChildNodes;
        XmlElement node;
        // Sections are matched by LocalName and other child names are ignored; both checks run for
        // every child.
        foreach (XmlNode child in nodes) {
            if (child.LocalName == "fund") {
                node = (XmlElement)child;
                costDiamond = Convert.ToInt32(node.GetAttribute("cost_diamond"));
                vipLimit = Convert.ToInt32(node.GetAttribute("vip_limit"));
                openServerFundConfDict = new Dictionary<int, OpenServerFundConf>();
                staticFundConfDict = new Dictionary<int, OpenServerFundConf>();
                // Every child of fund is cast to XmlElement, so each must be an element, and each
                // index must be unique or Add throws.
                foreach (XmlElement fund_reward in child.ChildNodes) {
                    OpenServerFundConf openServerFundConf = new OpenServerFundConf();
                    openServerFundConf.describe = fund_reward.GetAttribute("describe");
                    openServerFundConf.index = Convert.ToInt32(fund_reward.GetAttribute("index"));
                    openServerFundConf.level = Convert.ToInt32(fund_reward.GetAttribute("level"));
                    openServerFundConf.rewardList = new List<ItemInfo>();
                    // rewards holds id:count pairs separated by '|'; e.g. "2001:10|2002:1" yields
                    // item 2001 with count 10 and item 2002 with count 1, and each pair is split
                    // on ':' twice, once for the id and once for the count.
                    string[] reward = fund_reward.GetAttribute("rewards").Split ('|');
                    for (int i = 0; i < reward.Length; i++) {
                        ItemInfo item = new ItemInfo(null);
                        item.ID = Convert.ToInt32(reward[i].Split(':')[0]);
                        item.Count = Convert.ToInt32(reward[i].Split(':')[1]);
                        openServerFundConf.rewardList.Add(item);
                    }
                    openServerFundConfDict.Add(openServerFundConf.index, openServerFundConf);
                }

                // A second pass over the same children builds fresh objects for
                // staticFundConfDict, so no OpenServerFundConf or reward list is shared between
                // the two fund tables.
                foreach (XmlElement fund_reward in child.ChildNodes) {
                    OpenServerFundConf openServerFundConf = new OpenServerFundConf();
                    openServerFundConf.describe = fund_reward.GetAttribute("describe");
                    openServerFundConf.index = Convert.ToInt32(fund_reward.GetAttribute("index"));
                    openServerFundConf.level = Convert.ToInt32(fund_reward.GetAttribute("level"));
                    openServerFundConf.rewardList = new List<ItemInfo>();
                    string[] reward = fund_reward.GetAttribute("rewards").Split ('|');
                    for (int i = 0; i < reward.Length; i++) {
                        ItemInfo item = new ItemInfo(null);
                        item.ID = Convert.ToInt32(reward[i].Split(':')[0]);
                        item.Count = Convert.ToInt32(reward[i].Split(':')[1]);
                        openServerFundConf.rewardList.Add(item);
                    }
                    staticFundConfDict.Add (openServerFundConf.index,openServerFundConf);
                }

            }

            // A people section produces the welfare tables; num is read for each entry alongside
            // index.
            if (child.LocalName == "people") {
                openServerWelfareConfDict = new Dictionary<int, OpenServerWelfareConf>();
                staticWelfareConfDict = new Dictionary<int, OpenServerWelfareConf>();
                foreach (XmlElement fund_reward in child.ChildNodes) {
                    OpenServerWelfareConf openServerWelfareConf = new OpenServerWelfareConf();
                    openServerWelfareConf.describe = fund_reward.GetAttribute("describe");
                    openServerWelfareConf.index = Convert.ToInt32(fund_reward.GetAttribute("index"));
                    openServerWelfareConf.num = Convert.ToInt32(fund_reward.GetAttribute("num"));
                    openServerWelfareConf.rewardList = new List<ItemInfo>();
                    string[] reward = fund_reward.GetAttribute("rewards").Split ('|');
                    for (int i = 0; i < reward.Length; i++) {
                        ItemInfo item = new ItemInfo(null);
                        item.ID = Convert.ToInt32(reward[i].Split(':')[0]);
                        item.Count = Convert.ToInt32(reward[i].Split(':')[1]);
                        openServerWelfareConf.rewardList.Add(item);
                    }
                    openServerWelfareConfDict.Add(openServerWelfareConf.index, openServerWelfareConf);

                    // Builds a second, separate copy of the same entry inside the same loop for
                    // staticWelfareConfDict, rather than in a second pass as the fund section
                    // does.
                    OpenServerWelfareConf temp = new OpenServerWelfareConf();
                    temp.describe = fund_reward.GetAttribute("describe");
                    temp.index = Convert.ToInt32(fund_reward.GetAttribute("index"));
                    temp.num = Convert.ToInt32(fund_reward.GetAttribute("num"));
                    temp.rewardList = new List<ItemInfo>();
                    string[] reward1 = fund_reward.GetAttribute("rewards").Split ('|');
                    for (int j = 0; j < reward1.Length; j++) {
                        ItemInfo item = new ItemInfo(null);
                        item.ID = Convert.ToInt32(reward1[j].Split(':')[0]);
                        item.Count = Convert.ToInt32(reward1[j].Split(':')[1]);
                        temp.rewardList.Add(item);
                    }
                    staticWelfareConfDict.Add (temp.index, temp);
                }

            }
        }

    }

}

/// <summary>
/// One fund reward tier, where level comes from the level attribute and rewardList from the parsed
/// rewards.
/// </summary>
public class OpenServerFundConf {
    public string describe = string.Empty;
    public int index;
    public int level;
    public List<ItemInfo> rewardList;
}

public class OpenServerWelfareConf {
    public string describe = string.Empty;
    public int index;
    public int num;
    public List<ItemInfo> rewardList;
}
