/*
 * Turns the seven-day activity XML into one table of goal models per config/day element, in
 * document order, plus a flat list of hero ids from every config/choujiang/hero element. Each
 * property gives a goal type, target value, description and award items. Lookups re-parse the kept
 * text before reading, so Setup must be called once with the text before any lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 七日活动配置表
/// </summary>
public class SevenDaysActiveXml : SingletonInstance<SevenDaysActiveXml>
{
	/// <summary>
	/// Index 0 holds the first day element; each entry maps strings of the form type_position to
	/// models.
	/// </summary>
	private List<Dictionary<string, SevenDaysActiveModel>> sdamList;
    private List<int> heroIdList;
    private string orgTxt;

    public void Setup(string txt)
    {
        orgTxt = txt;

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);
        System.Xml.XmlNodeList dayNodes = doc.SelectNodes("config/day");
        sdamList = new List<Dictionary<string, SevenDaysActiveModel>>();
        Dictionary<string, SevenDaysActiveModel> modelDic;
        System.Xml.XmlNodeList propertyNodes;

        foreach (System.Xml.XmlElement dayNode in dayNodes)
        {
            propertyNodes = dayNode.SelectNodes("property");
            modelDic = new Dictionary<string, SevenDaysActiveModel>();
            // Counts properties within the current day only, starting at 0, so each key records
            // the property's position as well as its type.
            int postfix = 0;
            foreach (System.Xml.XmlElement propertyNode in propertyNodes)
            {
                SevenDaysActiveModel m = new SevenDaysActiveModel();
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
                // For a day whose properties have types 1, 2 and 2, the keys are 1_0, 2_1 and 2_2,
                // which keeps repeated types apart; callers must pass that same position as index.
                modelDic.Add(m.type + "_" + postfix, m);
                postfix++;
            }
            sdamList.Add(modelDic);
        }

        heroIdList = new List<int>();
        // Hero ids from all choujiang blocks go into one list in document order, with no day
        // split.
        dayNodes = doc.SelectNodes("config/choujiang");
        foreach (System.Xml.XmlElement dayNode in dayNodes)
        {
            propertyNodes = dayNode.SelectNodes("hero");
            foreach (System.Xml.XmlElement propertyNode in propertyNodes)
            {
                heroIdList.Add(int.Parse(propertyNode.GetAttribute("id")));
            }
        }
	}

    public List<int> HeroIdList
    {
        get { return heroIdList; }
    }

    public SevenDaysActiveModel GetSevenDaysActiveModel(uint day, uint type, uint index)
    {
        Setup(orgTxt);
        // day is 1-based, so day 1 reads sdamList[0]. Day 0 gives index -1, and that or any day
        // beyond the parsed count throws ArgumentOutOfRangeException; an unknown key throws
        // KeyNotFoundException.
        return sdamList[+(int)day - 1][type + "_" + index];
    }
}

public class SevenDaysActiveModel
{
    public int type;

    public int targetValue;

    public string desc;

    public List<ItemInfo> itemList;

    /// <summary>
    /// Builds a new list of new ItemInfo objects that copy ServerID, ID, Count, ExpiredTime and
    /// Conf from itemList, so callers can change the returned list without touching itemList.
    /// Returns null when itemList is null.
    /// </summary>
    public List<ItemInfo> itemList2
    {
        get
        {
            if (itemList == null)
            {
                return null;
            }
            List<ItemInfo> temp = new List<ItemInfo>();
            int count=itemList.Count;
            for (int i=0;i<count;i++)
            {
                ItemInfo item=new ItemInfo(null);
                item.ServerID=itemList[i].ServerID;
                item.ID=itemList[i].ID;
                item.Count=itemList[i].Count;
                item.ExpiredTime=itemList[i].ExpiredTime;
                item.Conf=itemList[i].Conf;
                temp.Add(item);
            }
            return temp;
        }
    }
}

/// <summary>
/// Goal type codes matched against the type attribute of property elements;
/// ThanksgivingActivityType continues the numbering from 28.
/// </summary>
public class SevenDaysActiveType
{
    public const int LOGIN = 1;
    public const int PASS_JQ_FUBEN_COUNT = 2;
    public const int PASS_JY_FUBEN_COUNT = 3;
    public const int PASS_ONE_JQ_FUBEN = 4;
    public const int PASS_ONE_JY_FUBEN = 5;
    public const int PASS_WJ_FLOOR = 6;
    public const int PASS_YLSZ_COUNT = 7;
    public const int PASS_YLSZ_ONE_FLOOR = 8;
    public const int CJ_TOTAL_COUNT = 9;
    public const int CJ_TEN_COUNT = 10;
    public const int PWS_ENTER_COUNT = 11;
    public const int PWS_RANK = 12;
    public const int ENTER_PPS_COUNT = 13;
    public const int GANG_CONTRIBUTE_COUNT = 14;
    public const int COMPLETE_ZY_TASK_COUNT = 15;
    public const int COMPLETE_XS_TASK_COUNT = 16;
    public const int HERO_LEVEL_UP = 17;
    public const int EQUIP_STRENGTH_COUNT = 18;
    public const int EQUIP_SHEGNJIE_COUNT = 19;
    public const int EQUIP_DUANZAO_COUNT = 20;
    public const int EQUIP_RONGLIAN_COUNT = 21;
    public const int HERO_STAR_COUNT = 22;
    public const int HERO_SHENGJIE_COUNT = 23;
    public const int HERO_XIULIAN_COUNT = 24;
    public const int COMPLETE_TJ_TASK_COUNT = 25;
    public const int COMPLETE_CANGBAO_COUNT = 26;
    public const int ENTER_ZYZ_COUNT = 27;
}
