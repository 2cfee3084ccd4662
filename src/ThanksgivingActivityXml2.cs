/*
 * Parses an activity XML config into lookups keyed by "week_acttype"; week id 3 with act_type id 2
 * gives "3_2". Setup walks config/week, then act_type, then property elements and builds one model
 * per property with its award items. Each act_type yields a list holding one dictionary keyed by
 * "type_index", plus a name taken from its desc attribute. The getters index these tables
 * directly, so Setup must run first, and GetThanksgivingActivityModel2 re-parses the stored text
 * before each lookup.
 */
using System;
using System.Collections.Generic;
using System.Xml;


public class ThanksgivingActivityXml2: SingletonInstance<ThanksgivingActivityXml2>
{

    /// <summary>
    /// Maps "week_acttype" to a list that Setup always fills with exactly one dictionary.
    /// </summary>
    private Dictionary<String, List<Dictionary<String, ThanksgivingActivityModel>>> aactivitiesDic;
    private Dictionary<String, String> activityNameDic;
    /// <summary>
    /// Kept so GetThanksgivingActivityModel2 can rebuild both tables from the same text.
    /// </summary>
    private string orTxt;

    public void Setup(string txt)
    {

        orTxt = txt;

        XmlDocument itemXmlDocument = new XmlDocument();
        itemXmlDocument.LoadXml(txt);
        XmlNodeList itemList = itemXmlDocument.SelectNodes("config/week");
        // New dictionaries on every call, so re-running Setup replaces the old data instead of
        // merging into it.
        aactivitiesDic = new Dictionary<String, List<Dictionary<String, ThanksgivingActivityModel>>>();

        activityNameDic = new Dictionary<String, String>();

        foreach (XmlElement element in itemList)
        {
           
            // int.Parse throws on a non-numeric id, which aborts the whole load and leaves the
            // tables partly filled.
            int weekActivityType = int.Parse(element.GetAttribute("id"));

            XmlNodeList activitytypeList = element.SelectNodes("act_type");

            foreach (XmlElement element0 in activitytypeList)
            {

                XmlNodeList activitylist = element0.SelectNodes("property");

                List<Dictionary<String, ThanksgivingActivityModel>> activities = new List<Dictionary<String, ThanksgivingActivityModel>>();

         

                // index counts properties within this act_type only, so types 5 then 7 give keys
                // "5_0" and "7_1".
                int index = 0;

                int activitytype = int.Parse(element0.GetAttribute("id"));

                index = 0;

                Dictionary<String, ThanksgivingActivityModel> activites = new Dictionary<String, ThanksgivingActivityModel>();

                foreach (XmlElement element2 in activitylist)
                {
                    ThanksgivingActivityModel model = new ThanksgivingActivityModel();
                    model.weekActivityType = weekActivityType;
                    model.activityType = activitytype;
                    model.type = int.Parse(element2.GetAttribute("type"));
                    model.targetValue = int.Parse(element2.GetAttribute("value"));
                    model.desc = element2.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    
                    XmlNodeList awardlist = element2.SelectNodes("award");

                    foreach (XmlElement element3 in awardlist)
                    {
                        ItemInfo item = new ItemInfo(null);
                        item.ID = int.Parse(element3.GetAttribute("id"));
                        item.Count = int.Parse(element3.GetAttribute("num"));
		                model.itemList.Add(item);
                    }

                    // The rising index keeps keys unique within one act_type, so this Add can't
                    // collide.
                    activites.Add(model.type +  "_" + index, model);
                    index++;

               

                }

                activities.Add(activites);


                // A second act_type with the same id under the same week makes these Add calls
                // throw ArgumentException.
                activityNameDic.Add(weekActivityType + "_" +activitytype, element0.GetAttribute("desc"));
                aactivitiesDic.Add(weekActivityType + "_" +activitytype, activities);


            }

          

        }

    }


    public String GetActivityName(uint weekActivityType, uint activityType)
    {
        // Throws KeyNotFoundException for an unknown pair; uint 3 and 2 format as "3_2", the same
        // as the parsed ints.
        return activityNameDic[weekActivityType +  "_" +activityType];

    }


    public List<Dictionary<String, ThanksgivingActivityModel>> GetWeekActivity(uint weekActivityType, uint activityType)
    {
        return aactivitiesDic[weekActivityType +  "_" +activityType];

    }

    public ThanksgivingActivityModel GetThanksgivingActivityModel2(uint weekActivityType, uint activityType, uint type, uint index)
    {
        // Rebuilds both tables from orTxt on every call, which needs an earlier Setup to have
        // stored the text.
        Setup(orTxt);
        List<Dictionary<String, ThanksgivingActivityModel>> list =   GetWeekActivity(weekActivityType, activityType) ;
        foreach(Dictionary<String, ThanksgivingActivityModel> activitylist in list)
        {
            // index must be the property's position within its act_type, not a count per type.
            if(activitylist.ContainsKey(type+ "_" + index))
            {
                return activitylist[type + "_" + index];
            }
        }


        // Returns null when no property matches. An unknown week/act_type pair throws in
        // GetWeekActivity instead.
        return null;
       

    }



}
