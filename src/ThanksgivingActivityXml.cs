/*
 * Parses the Thanksgiving event XML. Each config/week element holds act_type elements, and each
 * act_type becomes one group of goal models stored under a week_act string key, with its desc kept
 * as the group's display name. Models reuse the seven-day goal fields and also record their week
 * and act ids. Unlike the seven-day table, the text is parsed only when Setup is called.
 */
using System.Collections.Generic;

/// <summary>
/// 感恩节活动配置表
/// </summary>
public class ThanksgivingActivityXml : SingletonInstance<ThanksgivingActivityXml>
{
	/// <summary>
	/// Each value list holds exactly one dictionary, built from a single act_type element.
	/// </summary>
	private Dictionary<string, List<Dictionary<string, ThanksgivingActivityModel>>> aactivitiesDic;
    private Dictionary<string, string> activityNameDic;

    public void Setup(string txt)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);
        System.Xml.XmlNodeList weekNodes = doc.SelectNodes("config/week");
        aactivitiesDic = new Dictionary<string, List<Dictionary<string, ThanksgivingActivityModel>>>();
        activityNameDic = new Dictionary<string, string>();

        foreach (System.Xml.XmlElement weekNode in weekNodes)
        {
            int weekId = int.Parse(weekNode.GetAttribute("id"));
            System.Xml.XmlNodeList actNodes = weekNode.SelectNodes("act_type");
            foreach (System.Xml.XmlElement actNode in actNodes)
            {
                System.Xml.XmlNodeList propertyNodes = actNode.SelectNodes("property");
                List<Dictionary<string, ThanksgivingActivityModel>> list = new List<Dictionary<string, ThanksgivingActivityModel>>();
                int actId = int.Parse(actNode.GetAttribute("id"));
                // The position counter restarts for each act_type, so keys are unique only within
                // one group.
                int postfix = 0;
                Dictionary<string, ThanksgivingActivityModel> modelDic = new Dictionary<string, ThanksgivingActivityModel>();
                foreach (System.Xml.XmlElement propertyNode in propertyNodes)
                {
                    ThanksgivingActivityModel m = new ThanksgivingActivityModel();
                    m.weekActivityType = weekId;
                    m.activityType = actId;
                    m.type = int.Parse(propertyNode.GetAttribute("type"));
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
                    // Keys join type and position; properties of types 28, 28 and 32 give 28_0,
                    // 28_1 and 32_2.
                    modelDic.Add(m.type + "_" + postfix, m);
                    postfix++;
                }
                list.Add(modelDic);
                // Week and act ids are joined with an underscore, and a repeated pair throws
                // ArgumentException. The uint lookups below build the same string, so week 2, act
                // 5 is found as 2_5.
                activityNameDic.Add(weekId + "_" + actId, actNode.GetAttribute("desc"));
                aactivitiesDic.Add(weekId + "_" + actId, list);
            }
        }
    }

    public string GetActivityName(uint weekActivityType, uint activityType)
    {
        // An unknown week/act pair throws KeyNotFoundException.
        return activityNameDic[weekActivityType + "_" + activityType];
    }

    public List<Dictionary<string, ThanksgivingActivityModel>> GetWeekActivity(uint weekActivityType, uint activityType)
    {
        return aactivitiesDic[weekActivityType + "_" + activityType];
    }

    /// <summary>
    /// Searches each dictionary in the group for the type_index key and returns null if none has
    /// it; an unknown week/act pair still throws KeyNotFoundException from GetWeekActivity.
    /// </summary>
    public ThanksgivingActivityModel GetThanksgivingActivityModel(uint weekActivityType, uint activityType, uint type, uint index)
    {
        List<Dictionary<string, ThanksgivingActivityModel>> list = GetWeekActivity(weekActivityType, activityType);
        foreach (Dictionary<string, ThanksgivingActivityModel> dic in list)
        {
            if (dic.ContainsKey(type + "_" + index))
            {
                return dic[type + "_" + index];
            }
        }
        return null;
    }
}

public class ThanksgivingActivityModel : SevenDaysActiveModel
{
    public int weekActivityType;

    public int activityType;
}

/// <summary>
/// Extends the seven-day goal codes, so both sets of constants can be reached through this class.
/// </summary>
public class ThanksgivingActivityType : SevenDaysActiveType
{
    public const int TOTAL_LOGIN = 28;
    public const int VIP_TOTAL_LOGIN = 29;
    public const int TOTAL_HERO_COUNT = 30;
    public const int GET_ONE_HERO = 31;
    public const int USE_POWER = 32;
    public const int TEAM_FUBEN_COUNT = 33;
    public const int MIJI_COUNT = 34;
    public const int RECHARGE_COUNT_EVERYDAY = 35;
}
