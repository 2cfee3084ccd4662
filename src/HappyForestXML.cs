/*
 * Parses the happy forest configuration into static tables and offers lookups on them. Setup walks
 * the children of Config and handles four kinds by name. Reward builds per-type damage reward
 * tiers, and TypeInfo builds activity info and fills the fubenType map. weekCircle builds open-day
 * tables per circle, and rule stores a description. The lookups depend on Setup having run.
 * GetFubenTypeIcon and GetFubenRewardNum go from a fuben ID through fubenType to the reward tiers.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class HappyForestXML
{
    //index,itemID,totalHurt,gold
    public static Dictionary<int ,Dictionary<int ,HappyForestRewardConf> > RewardDictionary ;//累计伤害奖励配置

    public static Dictionary<int ,HappyForestInfoConf> InfoDictionary ;//活动信息
    /// <summary>
    /// Created once and never cleared; Setup only adds IDs not yet present, so a repeated Setup
    /// keeps each fuben's first type.
    /// </summary>
    public static Dictionary<int, int> fubenType = new Dictionary<int, int>();
    public HappyForestXML()
    { 

    }

    public static Dictionary<int ,HappyForestOpenDayConf> HappyForestOpenDayConfDict;
    public static string HappyForestRule;

      /// <summary>
      /// RewardDictionary and InfoDictionary are replaced on each call. HappyForestOpenDayConfDict
      /// is replaced only when a weekCircle node is present, and stays null if none ever was.
      /// </summary>
      public static void Setup(string txt)
    {
          //创建文档
          XmlDocument xmlDoc = new XmlDocument();
          xmlDoc.LoadXml(txt);
          RewardDictionary = new Dictionary<int, Dictionary<int, HappyForestRewardConf>>();
          InfoDictionary = new Dictionary<int, HappyForestInfoConf>();

          XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Config").ChildNodes;
          // Children are matched by LocalName, so several Reward or TypeInfo nodes add to the same
          // tables and other names are ignored.
          foreach (XmlNode configNode in xmlNodes)
          {
              if (configNode.LocalName == "Reward")  
              {
                  foreach (XmlNode item in configNode.ChildNodes)
                  {
                      Dictionary<int, HappyForestRewardConf> dic = new Dictionary<int, HappyForestRewardConf>();
                      // Each Reward child is one table: its type attribute keys the table and its
                      // children are the tiers. The casts throw for non-element nodes.
                      XmlElement list = (XmlElement)item;
                      foreach (XmlNode node in list)
                      {
                           XmlElement element = (XmlElement)node;
                           HappyForestRewardConf conf = new HappyForestRewardConf();
                           conf.index= Convert.ToInt32(element.GetAttribute("index"));
                           conf.totalHurt = Convert.ToInt32(element.GetAttribute("totalHurt"));
                           conf.itemID = Convert.ToInt32(element.GetAttribute("itemID"));
                           conf.gold = Convert.ToInt32(element.GetAttribute("gold"));
                           // Tiers are keyed by index, and GetFubenRewardNum reads them as 1
                           // through the tier count.
                           dic.Add(conf.index, conf);
                      }

                      // A repeated type throws ArgumentException.
                      RewardDictionary.Add(Convert.ToInt32(list.GetAttribute("type")), dic);
                  }
              }

              if (configNode.LocalName == "TypeInfo")
              {
                  foreach (XmlNode item in configNode.ChildNodes)
                  {
                      XmlElement configList = (XmlElement)item;
                      HappyForestInfoConf conf = new HappyForestInfoConf();
                      conf.type= Convert.ToInt32(configList.GetAttribute("type"));
                      conf.name = configList.GetAttribute("name");
                      conf.ID = Convert.ToInt32(configList.GetAttribute("ID"));
                      conf.weekDay = configList.GetAttribute("weekday"); 
                      conf.des = configList.GetAttribute("des");
                      conf.fubenList = new List<HappyForestFubenConf>();

                      foreach (XmlNode node in configList)
                      {
                          XmlElement element = (XmlElement)node;
                          HappyForestFubenConf fuben = new HappyForestFubenConf();
                          fuben.fubenLevel = Convert.ToInt32(element.GetAttribute("fubenLevel"));
                          fuben.startLevel = Convert.ToInt32(element.GetAttribute("startLevel"));
                          fuben.endLevel = Convert.ToInt32(element.GetAttribute("endLevel"));
                          fuben.fubenId = Convert.ToInt32(element.GetAttribute("fubenId")); 
                          // A fuben listed under several types keeps the first type seen.
                          if (!fubenType.ContainsKey(fuben.fubenId))
                          {
                              fubenType.Add(fuben.fubenId, conf.type);
                          }

                          conf.fubenList.Add(fuben);
                      }
                      InfoDictionary.Add(conf.type, conf); 
                  }
              }

              if (configNode.LocalName == "weekCircle")
              {
                  HappyForestOpenDayConfDict = new Dictionary<int, HappyForestOpenDayConf>();
                  foreach (XmlNode item in configNode.ChildNodes)
                  {
                      XmlElement configList = (XmlElement)item;
                      HappyForestOpenDayConf conf = new HappyForestOpenDayConf();
                      conf.circle = Convert.ToInt32(configList.GetAttribute("circle"));
                      conf.typeOpenDict = new Dictionary<int, string>();
                      
                      foreach (XmlNode node in configList)
                      {
                          XmlElement element = (XmlElement)node;
 
                          // Maps each activity type to its weekday text for this circle; a
                          // repeated type within one circle throws.
                          conf.typeOpenDict.Add( Convert.ToInt32(element.GetAttribute("type")), element.GetAttribute("weekday")); 
                      }
                      HappyForestOpenDayConfDict.Add(conf.circle, conf); 
                  }
              }

              // Only the desc attribute is kept, and a later rule node overwrites it.
              if (configNode.LocalName == "rule")
              { 
                  XmlElement configList = (XmlElement)configNode;
                  HappyForestRule=configList.GetAttribute("desc");
              }

          } 

    }
      //根据副本类型拿到奖励配置
      public static Dictionary<int ,HappyForestRewardConf> GetHappyRewardConf(int type)
      {
          // Returns null both before Setup and for an unknown type, so callers must check the
          // result.
          if (RewardDictionary == null)
          {
              return null;
          }

          if (RewardDictionary.ContainsKey(type))
          {
              return RewardDictionary[type];
          }
          return null;
      }

      //根据type拿到活动信息
      public static HappyForestInfoConf GetHappyForestInfoByType(int type)
      {
          // Same null contract as GetHappyRewardConf, for the info table.
          if (InfoDictionary == null)
          {
              return null;
          }

          if (InfoDictionary.ContainsKey(type))
          {
              return InfoDictionary[type];
          }

          return null;
      }

      /// <summary>
      /// Uses the fuben's type twice: first to pick the reward table and again as the tier index
      /// inside it. A fuben of type 2 therefore gets the itemID of tier 2 in table 2. An unmapped
      /// fuben gives 0, but a mapped one whose type has no table, or no tier with that index,
      /// throws.
      /// </summary>
      public static int GetFubenTypeIcon(int fubenID)
      {
          if (fubenType.ContainsKey(fubenID))
          {
              return GetHappyRewardConf(fubenType[fubenID])[fubenType[fubenID] ].itemID; 
          }
          return 0;
      }

      /// <summary>
      /// 0 means the fuben ID is not mapped.
      /// </summary>
      public static int GetFubenType(int fubenID)
      {
          if (fubenType.ContainsKey(fubenID))
          {
              return fubenType[fubenID]; 
          }
          return 0;
      }

      /// <summary>
      /// Scans from the highest index down to 1 and returns the gold of the first tier whose
      /// totalHurt is at most blood. Damage below tier 1 gives 0.
      /// Throws for an unknown fubenID.
      /// </summary>
      public static int GetFubenRewardNum(int fubenID, int blood)
      {
          // Tiers are looked up by i, so a gap in the index values throws KeyNotFoundException.
          // With tiers 1 (100 hurt, 10 gold), 2 (500, 50) and 3 (1000, 80), a blood of 600 fails
          // at 3, passes at 2 and returns 50.
          Dictionary<int, HappyForestRewardConf> confList = GetHappyRewardConf(fubenType[fubenID]);
          for (int i = confList.Count; i >= 1; i--)
          {
              if (blood >= confList[i].totalHurt)
              {
                  return confList[i].gold; 
              }
          }
          return 0;
      }


}

/// <summary>
/// One damage tier: reaching totalHurt earns gold, and itemID is what GetFubenTypeIcon returns.
/// </summary>
public class HappyForestRewardConf
{
    public int index; 
    public int totalHurt;
    public int itemID;
    public int gold;
}

/// <summary>
/// Activity info for one type, with fubenList holding its child rows in config order.
/// </summary>
public class HappyForestInfoConf
{
    public int type;
    public string name;
    public int ID;
    public string weekDay;
    public string des;
    public List<HappyForestFubenConf>  fubenList;

} 

public class HappyForestFubenConf
{
    public int fubenLevel;
    public int startLevel;
    public int endLevel;
    public int fubenId;
}

/// <summary>
/// Weekday text for each activity type in one circle, stored in HappyForestOpenDayConfDict by
/// circle.
/// </summary>
public class HappyForestOpenDayConf
{
    public int circle;
    public Dictionary<int, string> typeOpenDict; 
}
