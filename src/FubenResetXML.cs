/*
 * Fills a static table of reset costs, keyed by count, from the reset_elite_fb section of the
 * sysMassive XML. Setup parses nothing itself: it hands a parsing callback to
 * Main.Instance.StartLoadXml, and the table is created only when that callback runs. GetConf needs
 * the callback to have run first.
 */
using System.Collections.Generic;
using System.Xml;
using System;
public class FubenResetXML
{
    private static Dictionary<int, FubenResetConf> dictionary;

    public static void Setup()
    {
        // The guard only takes effect once the callback has assigned the dictionary; a call before
        // that requests another load.
        if (dictionary != null)
            return;
        Action<string,string> aun = delegate(string txt,string tag) {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(txt);
            // Each run of the callback replaces the table.
            dictionary = new Dictionary<int, FubenResetConf>();
            //node集合
            XmlNodeList keyNodeList = xmlDocument.SelectSingleNode("Config").ChildNodes;
            foreach (XmlElement xmlElement in keyNodeList)
            {
                if (xmlElement.GetAttribute("var") == "reset_elite_fb")
                {
                    XmlNodeList nodeList = xmlElement.ChildNodes;
                    foreach (XmlElement tExl in nodeList)
                    {
                        FubenResetConf conf = new FubenResetConf();
                        conf.time = Convert.ToInt32(tExl.GetAttribute("count"));
                        conf.cost = Convert.ToInt32(tExl.GetAttribute("cost"));

                        // A repeated count makes Add throw.
                        dictionary.Add(conf.time, conf);

                    }
                }


            }
        };
        Main.Instance.StartLoadXml("sysMassive","Xml",aun);

    }

    public static FubenResetConf GetConf(int time)
    {
        // Returns null for a count without an entry.
        if (dictionary.ContainsKey(time))
        {
            return dictionary[time];
        }
        return null;
    }


}

public class FubenResetConf
{
    public int time;
    public int cost;

}
