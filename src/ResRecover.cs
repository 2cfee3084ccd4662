/*
 * Parses resource-recovery entries into two public tables, each keyed by the index attribute cast
 * to uint. Children of itemlist carry index, type, title, des, noResDes, findResDes and btn.
 * Children of itemlist2 carry only index, type, findResDes and btn, so their title, des and
 * noResDes stay null. Each Setup call replaces both tables.
 */
using System.Collections.Generic;

public class ResRecoverXml : SingletonInstance<ResRecoverXml>
{
    public Dictionary<uint, ResRecoverConf> resRecoverMap;

    public Dictionary<uint, ResRecoverConf> resRecoverMap2;

    public void Setup(string txt)
    {
        resRecoverMap = new Dictionary<uint, ResRecoverConf>();
        resRecoverMap2 = new Dictionary<uint, ResRecoverConf>();
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);
        System.Xml.XmlNode config = doc.SelectSingleNode("Config");
        System.Xml.XmlNode editType = config.SelectSingleNode("itemlist");
        foreach (System.Xml.XmlElement node in editType.ChildNodes)
        {
            ResRecoverConf conf = new ResRecoverConf();
            string index = node.GetAttribute("index");
            string type = node.GetAttribute("type");
            string titleStr = node.GetAttribute("title");
            string desStr = node.GetAttribute("des");
            string noResDesStr = node.GetAttribute("noResDes");
            string findResDesStr = node.GetAttribute("findResDes");
            string btnStr = node.GetAttribute("btn");

            GeneralUtils.TryParseInt(index, out conf.index);
            GeneralUtils.TryParseInt(type, out conf.type);
            conf.title = titleStr;
            conf.des = desStr;
            conf.noResDes = noResDesStr;
            conf.findResDes = findResDesStr;
            conf.btnName = btnStr;
            // The int index is cast to uint, so with default unchecked arithmetic an index of -1
            // becomes 4294967295; a repeated index throws ArgumentException.
            resRecoverMap.Add((uint)conf.index, conf);
        }

        // This is the same Config node as before, so itemlist2 must sit beside itemlist under it.
        System.Xml.XmlNode config2 = doc.SelectSingleNode("Config");
        System.Xml.XmlNode editType2 = config2.SelectSingleNode("itemlist2");
        foreach (System.Xml.XmlElement node in editType2.ChildNodes)
        {
            ResRecoverConf conf = new ResRecoverConf();
            string index = node.GetAttribute("index");
            string type = node.GetAttribute("type");
            string findResDesStr = node.GetAttribute("findResDes");
            string btnStr = node.GetAttribute("btn");

            GeneralUtils.TryParseInt(index, out conf.index);
            GeneralUtils.TryParseInt(type, out conf.type);
            conf.btnName = btnStr;
            conf.findResDes = findResDesStr;
            // itemlist2 has its own key space, so the same index may appear in both lists.
            resRecoverMap2.Add((uint)conf.index, conf);
        }
    }
}

public class ResRecoverConf
{
    public int index;
    public int type;
    public string title;
    public string des;
    public string noResDes;
    public string findResDes;

    public string btnName;
}
