/*
 * Parses rebate tiers from config XML into the list exposed by rebateList. Setup scans the
 * children of the root Config element. For each child whose var attribute is rebate_map, it turns
 * every sub-element into a RebateItemInfo from its id, recharge and rebate attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class RechargeRebateXml : SingletonInstance<RechargeRebateXml>
{
    private List<RebateItemInfo> _rebateList;

    public void Setup(string txt)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the parser does not load external resources.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(txt);
        XmlNodeList XmlNodeList = xmlDoc.SelectSingleNode("Config").ChildNodes;
        // Each Setup call replaces the list, and rebateList is null before the first call.
        _rebateList = new List<RebateItemInfo>();
        foreach (XmlElement node in XmlNodeList)
        {
            if (node.GetAttribute("var") == "rebate_map")
            {
                foreach (XmlElement e in node.ChildNodes)
                {
                    RebateItemInfo rebateItemInfo = new RebateItemInfo();
                    rebateItemInfo.id = Convert.ToInt32(e.GetAttribute("id"));
                    rebateItemInfo.recharge = Convert.ToInt32(e.GetAttribute("recharge"));
                    rebateItemInfo.rebate = Convert.ToInt32(e.GetAttribute("rebate"));
                    _rebateList.Add(rebateItemInfo);
                }
            }
        }
    }
    public List<RebateItemInfo> rebateList
    {
        get
        {
            return _rebateList;
        }
    }
}
