/*
 * Builds a two-level lookup of rebate rules. Each config/act element's funid selects an inner
 * table, and each of its property elements becomes a model keyed by pid, carrying value, desc and
 * award items. The raw text is kept so that lookups can re-parse it.
 */
using System.Collections.Generic;

public class RebateActivityXml : SingletonInstance<RebateActivityXml>
{
	private Dictionary<int, Dictionary<int, RebateActivityModel>> activitiesDic;
    private string orgTxt;

    public void Setup(string txt)
    {
        // Kept for GetRebateActivityModel, which runs Setup again with this text on every call.
        orgTxt = txt;

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);
        System.Xml.XmlNodeList actNodes = doc.SelectNodes("config/act");
        activitiesDic = new Dictionary<int, Dictionary<int, RebateActivityModel>>();
        Dictionary<int, RebateActivityModel> pidDic;
        System.Xml.XmlNodeList propertyNodes;

        foreach (System.Xml.XmlElement actNode in actNodes)
        {
            pidDic = new Dictionary<int, RebateActivityModel>();
            propertyNodes = actNode.SelectNodes("property");
            foreach (System.Xml.XmlElement propertyNode in propertyNodes)
            {
                RebateActivityModel m = new RebateActivityModel();
                m.type = int.Parse(propertyNode.GetAttribute("pid"));
                m.targetValue = int.Parse(propertyNode.GetAttribute("value"));
                m.desc = propertyNode.GetAttribute("desc");
                m.itemList = new List<ItemInfo>();
                System.Xml.XmlNodeList awardNodeList = propertyNode.SelectNodes("award");
                foreach (System.Xml.XmlElement awardNode in awardNodeList)
                {
                    ItemInfo item = new ItemInfo(null);
                    item.ID = int.Parse(awardNode.GetAttribute("id"));
                    item.Count = int.Parse(awardNode.GetAttribute("num"));
                    m.itemList.Add(item);
                }
                // pid is stored in the inherited type field and used as the inner key, so a pid
                // repeated within one act throws ArgumentException.
                pidDic.Add(m.type, m);
            }
            activitiesDic.Add(int.Parse(actNode.GetAttribute("funid")), pidDic);
        }
    }

    /// <summary>
    /// Setup must have been called first, or orgTxt is null and re-parsing fails; an unknown funId
    /// or pid throws KeyNotFoundException.
    /// </summary>
    public RebateActivityModel GetRebateActivityModel(int funId, int type)
    {
        Setup(orgTxt);
        return activitiesDic[funId][type];
    }
}

/// <summary>
/// 豪华返利
/// </summary>
public class RebateActivityModel : SevenDaysActiveModel
{
    public uint funId;
}
