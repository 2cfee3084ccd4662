using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Ranking rewards of the qualifying match (Xml "qualitify_reward"): one
/// config/item rank="1-10" reward="id:count|id:count" per tier, kept in file order.
/// </summary>
public class QualitifyRewardXml : SingletonInstance<QualitifyRewardXml>
{
    public List<QualitifyRewardItemInfo> rewardList = new List<QualitifyRewardItemInfo>();

    public void Setup(string txt)
    {
        XmlDocument root = new XmlDocument();
        root.LoadXml(txt);
        rewardList = new List<QualitifyRewardItemInfo>();
        foreach (XmlElement node in root.SelectNodes("config/item"))
        {
            QualitifyRewardItemInfo info = new QualitifyRewardItemInfo();
            info.levelStr = node.GetAttribute("rank");
            info.itemInfoList = WelfareXML.ParseItems(node.GetAttribute("reward"));
            rewardList.Add(info);
        }
    }
}
