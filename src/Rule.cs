/*
 * Loads rule texts from the children of a lower-case config root into a table keyed by each
 * element's id, turning every # in content into a line break.
 */
using System;
using System.Collections.Generic;

public class RuleXml : SingletonInstance<RuleXml>
{
    private Dictionary<uint, RuleData> ruleDic;
    public void Setup(string txt)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(txt);

        System.Xml.XmlNode config = doc.SelectSingleNode("config");
        ruleDic = new Dictionary<uint, RuleData>();
        foreach (System.Xml.XmlElement node in config.ChildNodes)
        {
			RuleData rd=new RuleData();
			rd.type=Convert.ToUInt32(node.GetAttribute("id"));
			rd.title=node.GetAttribute("title");
			rd.content=Replace(node.GetAttribute("content"),'#',"\n");
			ruleDic.Add(rd.type,rd);
        }
    }

    /// <summary>
    /// Splits on key and appends reKey after every piece, so text containing a marker also gains a
    /// trailing break. For example, "a#b" gives a, newline, b, newline, while text with no marker
    /// comes back unchanged.
    /// </summary>
    private string Replace(string content, char key, string reKey)
    {
        string tempData = string.Empty;
        string[] temp = content.Split(key);
        if (temp.Length == 1)
            return temp[0];
        foreach (var item in temp)
        {
            tempData += item + reKey;
        }
        return tempData;
    }

    /// <summary>
    /// An id missing from the table throws KeyNotFoundException.
    /// </summary>
    public RuleData GetRuleData(uint type)
    {
        return ruleDic[type];
    }
}

public class RuleData
{
    public const uint GANG_TRIAL = 1;
    
    public uint type;
    public string title;
    public string content;
}
