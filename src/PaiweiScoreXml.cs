/*
 * Loads ranked-mode settings from three sections of one Config XML: score rewards in document
 * order, a store keyed by pos, and daily rank reward bands. GetRankRewardItem searches those bands
 * for a rank. Setup needs all three sections to be present; it rebuilds the store and band tables
 * but appends to the score list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class PaiweiScoreXml : SingletonInstance<PaiweiScoreXml> {
    /// <summary>
    /// Created once with the instance and not cleared in Setup, so each call adds its score_reward
    /// entries after any earlier ones.
    /// </summary>
    List<ScoreXML> scoreList = new List<ScoreXML>();
    Dictionary<int, ScoreStoreXml> scoreStoreDic;
    public List<PaiweiRankRewardItem> paiweiRankRewardItemList;
    public PaiweiScoreXml() {
    }

    public void Setup(string txt) {
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        XmlNode config = Root.SelectSingleNode("Config");
        XmlElement node = config["score_reward"];
        foreach (XmlElement item in node) {
            ScoreXML xml = new ScoreXML(Convert.ToInt32(item.GetAttribute("pos")), Convert.ToInt32(item.GetAttribute("score")),
                    item.GetAttribute("items"));
            scoreList.Add(xml);
        }

        scoreStoreDic = new Dictionary<int, ScoreStoreXml>();
        node = config["pw_store"];
        foreach (XmlElement item in node) {
            int pos = Convert.ToInt32(item.GetAttribute("pos"));
            // pos serves as both the key and the id, price comes from the prize attribute, and a
            // repeated pos makes Add throw.
            scoreStoreDic.Add(pos, new ScoreStoreXml(pos, Convert.ToInt32(item.GetAttribute("prize")),
                    item.GetAttribute("items")));
        }

        paiweiRankRewardItemList = new List<PaiweiRankRewardItem>();
        node = config["pw_daily_rank_reward"];
        foreach (XmlElement item in node)
        {
            //解析排位的起始排名和结束排名
            PaiweiRankRewardItem rewardItem = new PaiweiRankRewardItem();
            string strRewardRank = item.GetAttribute("rank");
            string[] rankNums = strRewardRank.Split('-');
            string startRankStr = string.Empty;
            // A rank without '-' covers its start up to 10001; e.g. "1-10" gives 1..10, while "11"
            // gives 11..10001.
            string endRankStr = "10001";
            if (rankNums.Length <= 1)
            {
                startRankStr = rankNums[0];
            }
            else
            {
                startRankStr = rankNums[0];
                endRankStr = rankNums[1];
            }
            GeneralUtils.TryParseInt(startRankStr, out rewardItem.startRankIndex);
            GeneralUtils.TryParseInt(endRankStr, out rewardItem.endRankIndex);

            string newStrRewardItem = item.GetAttribute("item");
            // item holds two id:count pairs separated by ','; e.g. "1001:5,1002:3" gives itemId1
            // 1001, item1Count 5, itemId2 1002 and item2Count 3, and any third pair is ignored.
            string str1Item = newStrRewardItem.Split(',')[0];
            string str2Item = newStrRewardItem.Split(',')[1];
            string str1Item1 = str1Item.Split(':')[0];
            string str2Item1 = str1Item.Split(':')[1];
            string str3Item2 = str2Item.Split(':')[0];
            string str4Item2 = str2Item.Split(':')[1];
            GeneralUtils.TryParseInt(str1Item1, out rewardItem.itemId1);
            GeneralUtils.TryParseInt(str2Item1, out rewardItem.item1Count);
            GeneralUtils.TryParseInt(str3Item2, out rewardItem.itemId2);
            GeneralUtils.TryParseInt(str4Item2, out rewardItem.item2Count);

            paiweiRankRewardItemList.Add(rewardItem);
        }
        
    }

    /// <summary>
    /// Returns the first band in document order whose inclusive start and end contain the rank, so
    /// overlapping bands resolve to the earlier one; with no match, it returns the type's default
    /// value.
    /// </summary>
    public PaiweiRankRewardItem GetRankRewardItem(int rank)
    {
        for (int i = 0; i < paiweiRankRewardItemList.Count;i++ )
        {
            PaiweiRankRewardItem item = paiweiRankRewardItemList[i];
            if (item.startRankIndex <= rank && rank <= item.endRankIndex)
            {
                return item;
            }
        }
        return default(PaiweiRankRewardItem);
    }
      
    public List<ScoreXML> ScoreList {
        get {
            return scoreList;
        }
    }

    public Dictionary<int, ScoreStoreXml> ScoreStoreDic {
        get {
            return scoreStoreDic;
        }
    }
}


public class ScoreXML {
    public int pos;
    public int score;
    public string items;
    /// <summary>
    /// state is not set by the constructor or by Setup.
    /// </summary>
    public uint state;

    public ScoreXML (int _pos, int _score, string _items) {
        pos = _pos;
        score = _score;
        items = _items;
    }
}

public class ScoreStoreXml {
    public int id;
    public int price;
    public string item;

    public ScoreStoreXml(int id, int price, string item) {
        this.id = id;
        this.price = price;
        this.item = item;
    }

}
