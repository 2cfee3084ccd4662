/*
 * Loads exchange settings from an XmlDocument whose root is "config". The yb attributes on the
 * children of a "gold" element go into GoldList in document order. The children of a "map" element
 * become VipExchangeGoldConf entries keyed by viplvl. A field stays null when its element is
 * missing, and a section that appears twice replaces the earlier one.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ExchangeGoldConf
{

    public List<int> GoldList;
    public Dictionary<int, VipExchangeGoldConf> VipCountDict;
    public ExchangeGoldConf () { }

    public void read(XmlDocument configDoc)
    {
        XmlNodeList nodelist = configDoc.SelectSingleNode("config").ChildNodes;
        foreach (XmlNode xmlNode in nodelist)
        {
            if (xmlNode.LocalName == "gold")
            {
                GoldList = new List<int>();
                XmlNodeList nodelist1 = xmlNode.ChildNodes;
                // Every child here must be an element, or the foreach cast throws
                // InvalidCastException. A missing attribute gives an empty string, and int.Parse
                // then throws FormatException.
                foreach (XmlElement xml in nodelist1)
                {
                    int yb = int.Parse(xml.GetAttribute("yb"));
                    GoldList.Add(yb);
                }
            }

            if (xmlNode.LocalName == "map")
            {
                VipCountDict = new Dictionary<int, VipExchangeGoldConf>();
                XmlNodeList nodelist1 = xmlNode.ChildNodes;
                foreach (XmlElement xml in nodelist1)
                {
                    VipExchangeGoldConf exchangeConf = new VipExchangeGoldConf();
                    exchangeConf.viplvl = int.Parse(xml.GetAttribute("viplvl"));
                    exchangeConf.count = int.Parse(xml.GetAttribute("cnt"));
                    exchangeConf.crit = int.Parse(xml.GetAttribute("crit"));
                    // Dictionary.Add throws ArgumentException when two entries share a viplvl.
                    VipCountDict.Add(exchangeConf.viplvl, exchangeConf);
                }
              
            }
        }
    }

}

/// <summary>
/// Holds one VIP level's cnt and crit values, read from the attributes of one "map" child.
/// </summary>
public class VipExchangeGoldConf
{
    public int viplvl;
    public int count;
    public int crit;
}
