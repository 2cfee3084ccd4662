/*
 * Parses the help tips config: each helpTipsIcon child under Config becomes a helpTipsConf in one
 * static dictionary keyed by its index attribute. Setup replaces the dictionary on each call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class HelpTipsXml
{

    public static Dictionary<int, helpTipsConf> helpTipsIConDict;

    public HelpTipsXml()
    {

    }

    public static void Setup(string txt)
    {

        //创建文档
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        helpTipsIConDict = new Dictionary<int, helpTipsConf>();

        XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach (XmlNode configNode in xmlNodes)
        {
            if (configNode.LocalName == "helpTipsIcon")
            {
                foreach (XmlNode item in configNode.ChildNodes)
                {
                    XmlElement configList = (XmlElement)item;
                    helpTipsConf conf = new helpTipsConf();
                    conf.index = Convert.ToInt32(configList.GetAttribute("index"));
                    conf.iconID = Convert.ToInt32(configList.GetAttribute("iconID"));
                    conf.funOpen = Convert.ToInt32(configList.GetAttribute("funOpen"));
                    conf.name = configList.GetAttribute("name");

                    // A repeated index throws ArgumentException, and a non-element child fails the
                    // cast to XmlElement.
                    helpTipsIConDict.Add(conf.index, conf);
                }
            }
        }

    }

}

public class helpTipsConf
{
    public int index;
    public int iconID;
    public int funOpen;
    public string name;
}
