/*
 * Parses a store config once into a static map from store kind to its list of ChildStoreConf
 * entries. Setup walks the children of the Config root, and for each recognised element name it
 * reads every child node into one entry. The six branches differ in which attributes hold price,
 * position and item: some use an "id:num" pair, some use separate attributes. Later Setup calls
 * are ignored once the map exists, and getTotalStroeXMLInfo returns null until the first call.
 */
using System;
using System.Xml;
using System.Collections.Generic;

// 所有商店
public class TotalStoreXML
{
    /// <summary>
    /// Each value keys at most one list, because Setup uses Add and a second element of the same
    /// kind would throw.
    /// </summary>
    public enum STORE_TYPE
    {
        zhenYing = 0,
        menPai = 1,
		ziJin = 2,
        shanZhuang = 3,
        piPei = 4,
        suipian = 5
    }

    /// <summary>
    /// Static and shared by the whole process; stays null until Setup starts parsing.
    /// </summary>
    private static Dictionary<TotalStoreXML.STORE_TYPE, List<ChildStoreConf>> totalStoreXMLInfo;

    /// <summary>
    /// Returns the live dictionary, so a caller's changes are seen by every later reader.
    /// </summary>
    public static Dictionary<TotalStoreXML.STORE_TYPE, List<ChildStoreConf>> getTotalStroeXMLInfo()
    {
        return totalStoreXMLInfo;
    }

    public static void Setup(string txt)
    {
        // Only the first call parses, even if later text differs. The map is assigned before the
        // loop, so a failure inside the loop still blocks any retry.
        if (totalStoreXMLInfo != null)
            return;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        totalStoreXMLInfo = new Dictionary<TotalStoreXML.STORE_TYPE, List<ChildStoreConf>>();
        // SelectSingleNode returns null without a Config root, making .ChildNodes throw; the
        // XmlElement cast in foreach throws on comment or text children.
        XmlNodeList configElem = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach (XmlElement elem in configElem)
        {
			 
			#region 山庄商店
			// Elements whose name matches none of the six branches are skipped silently.
			if(elem.LocalName == "xl_score_shop")
			{
				List<ChildStoreConf> childStoreConfList = new List<ChildStoreConf> ();
				XmlNodeList nodeList = elem.ChildNodes ;
				foreach (XmlElement node in nodeList) {
					ChildStoreConf childStoreConfInfo = new  ChildStoreConf();
					
					childStoreConfInfo.type = STORE_TYPE.shanZhuang;
					// Position comes from the pos attribute here, unlike the match and guild
					// shops, which number entries by document order.
					childStoreConfInfo.index = Convert.ToInt32 (node.GetAttribute ("pos"));
					// This shop reads its price from score.
					childStoreConfInfo.prize = Convert.ToInt32 (node.GetAttribute ("score"));
                    // The item attribute holds "id:num", so "1001:5" gives itemId 1001 and itemNum
                    // 5; with no colon, [1] throws IndexOutOfRangeException.
                    string items = node.GetAttribute("item");
                    childStoreConfInfo.itemId = int.Parse(items.Split(':')[0]);
                    childStoreConfInfo.itemNum = int.Parse(items.Split(':')[1]);
                    childStoreConfInfo.openLevel = Convert.ToInt32(node.GetAttribute("openLevel"));

					childStoreConfList.Add(childStoreConfInfo);
				}
				
				// A second xl_score_shop element makes Add throw ArgumentException.
				totalStoreXMLInfo.Add (STORE_TYPE.shanZhuang ,childStoreConfList);
			}
            #endregion

            #region 资金商店
            if (elem.LocalName == "pw_store")
            {
                List<ChildStoreConf> childStoreConfList = new List<ChildStoreConf>();
                XmlNodeList nodeList = elem.ChildNodes;
                foreach (XmlElement node in nodeList)
                {
                    ChildStoreConf childStoreConfInfo = new ChildStoreConf();
                    childStoreConfInfo.type = STORE_TYPE.ziJin;
                    childStoreConfInfo.index = Convert.ToInt32(node.GetAttribute("pos"));
                    // Price comes from prize, and the pair sits in the plural items attribute,
                    // unlike the score shop above.
                    childStoreConfInfo.prize = Convert.ToInt32(node.GetAttribute("prize"));
                    string items = node.GetAttribute("items");
                    childStoreConfInfo.itemId = int.Parse(items.Split(':')[0]);
                    childStoreConfInfo.itemNum = int.Parse(items.Split(':')[1]);
                    childStoreConfInfo.openLevel = Convert.ToInt32(node.GetAttribute("openLevel"));
                    
                    childStoreConfList.Add(childStoreConfInfo);
                }

                totalStoreXMLInfo.Add(STORE_TYPE.ziJin, childStoreConfList);
            }
            #endregion

            #region 皮配商店
            if (elem.LocalName == "match_shop")
            {
                List<ChildStoreConf> childStoreConfList = new List<ChildStoreConf>();
                XmlNodeList nodeList = elem.ChildNodes;

                // A running counter, so the first child gets 0 and entries stay in file order.
                int index = 0;

                foreach (XmlElement node in nodeList)
                {
                    ChildStoreConf childStoreConfInfo = new ChildStoreConf();

                    childStoreConfInfo.type = STORE_TYPE.piPei;
                    childStoreConfInfo.index = index;
                    childStoreConfInfo.prize = Convert.ToInt32(node.GetAttribute("score"));
                    // Item id and count are separate item and num attributes here, not an "id:num"
                    // pair.
                    childStoreConfInfo.itemId = Convert.ToInt32(node.GetAttribute("item"));
                    childStoreConfInfo.itemNum = Convert.ToInt32(node.GetAttribute("num"));
                    // Only this branch fills pipei_lv, from the level attribute; other entries
                    // leave it 0.
                    childStoreConfInfo.pipei_lv = Convert.ToInt32(node.GetAttribute("level"));
                    childStoreConfInfo.openLevel = Convert.ToInt32(node.GetAttribute("openLevel"));

                    childStoreConfList.Add(childStoreConfInfo);

                    index++;
                }

                totalStoreXMLInfo.Add(STORE_TYPE.piPei, childStoreConfList);
            }
            #endregion

            #region 门派商店
            if(elem.LocalName == "guildshop")
            {
                List<ChildStoreConf> childStoreConfList = new List<ChildStoreConf>();
                XmlNodeList nodeList = elem.ChildNodes;

                // Same numbering by order as the match shop; the pos attribute isn't read.
                int index = 0;

                foreach (XmlElement node in nodeList)
                {
                    ChildStoreConf childStoreConfInfo = new ChildStoreConf();

                    childStoreConfInfo.type = STORE_TYPE.menPai;
                    childStoreConfInfo.index = index;
                    // Guild entries read price from score and set no level field other than
                    // openLevel.
                    childStoreConfInfo.prize = Convert.ToInt32(node.GetAttribute("score"));
                    childStoreConfInfo.itemId = Convert.ToInt32(node.GetAttribute("item"));
                    childStoreConfInfo.itemNum = Convert.ToInt32(node.GetAttribute("num"));
                    childStoreConfInfo.openLevel = Convert.ToInt32(node.GetAttribute("openLevel"));

                    childStoreConfList.Add(childStoreConfInfo);

                    index++;
                }

                totalStoreXMLInfo.Add(STORE_TYPE.menPai, childStoreConfList);
            }
            #endregion

            #region 阵营声望商店
			if (elem.LocalName == "camp_shop") {
			
				List<ChildStoreConf> childStoreConfList = new List<ChildStoreConf> ();
				XmlNodeList nodeList = elem.ChildNodes ;
				foreach (XmlElement node in nodeList) {
					ChildStoreConf childStoreConfInfo = new  ChildStoreConf();
					
					childStoreConfInfo.type = STORE_TYPE.zhenYing;
					// Camp entries take their position from pos, like the score and fund shops.
					childStoreConfInfo.index = Convert.ToInt32 (node.GetAttribute ("pos"));
                    string items = node.GetAttribute("items");
                    childStoreConfInfo.itemId = int.Parse(items.Split(':')[0]);
                    childStoreConfInfo.itemNum = int.Parse(items.Split(':')[1]);
					childStoreConfInfo.prize = Convert.ToInt32 (node.GetAttribute ("prize"));
					// Only camp entries set zhangong_lvl; every other kind keeps the default 0.
					childStoreConfInfo.zhangong_lvl = Convert.ToInt32 (node.GetAttribute ("zhangong_lvl"));
                    childStoreConfInfo.openLevel = Convert.ToInt32(node.GetAttribute("openLevel"));
					
					childStoreConfList.Add(childStoreConfInfo);
				}
				
				totalStoreXMLInfo.Add (STORE_TYPE.zhenYing ,childStoreConfList);
			}
            #endregion

            #region 碎片商店
             if (elem.LocalName == "piece_shop")
            {
                List<ChildStoreConf> childStoreConfList = new List<ChildStoreConf>();
                XmlNodeList nodeList = elem.ChildNodes;
                
                foreach (XmlElement node in nodeList)
                {
                    ChildStoreConf childStoreConfInfo = new ChildStoreConf();
                    childStoreConfInfo.type = STORE_TYPE.ziJin;
                    // Reads the same attributes as pw_store: pos, prize and an "id:num" items
                    // pair.
                    childStoreConfInfo.index = Convert.ToInt32(node.GetAttribute("pos"));
                    childStoreConfInfo.prize = Convert.ToInt32(node.GetAttribute("prize"));
                    string items = node.GetAttribute("items");
                    childStoreConfInfo.itemId = int.Parse(items.Split(':')[0]);
                    childStoreConfInfo.itemNum = int.Parse(items.Split(':')[1]);
                    childStoreConfInfo.openLevel = Convert.ToInt32(node.GetAttribute("openLevel"));

                    childStoreConfList.Add(childStoreConfInfo);
                }

                // Keyed as suipian in the map, whatever type each entry carries.
                totalStoreXMLInfo.Add(STORE_TYPE.suipian, childStoreConfList);
            }
            #endregion
        }

    }
}

/// <summary>
/// One purchasable slot; fields a store kind doesn't read keep their default 0.
/// </summary>
public class ChildStoreConf
{
    public TotalStoreXML.STORE_TYPE type;
    /// <summary>
    /// Taken from the pos attribute or from document order, depending on the store kind.
    /// </summary>
    public int index;
    /// <summary>
    /// The cost, read from score or prize depending on the store kind.
    /// </summary>
    public int prize;
    public int itemId;
    public int itemNum;
    public int zhangong_lvl;
    public int pipei_lv;
    /// <summary>
    /// The only level field read by all six branches.
    /// </summary>
    public int openLevel;

    public ChildStoreConf()
    {

    }

}
