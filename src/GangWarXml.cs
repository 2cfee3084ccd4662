/*
 * Reads the item attribute of config/final_rew_desc and keeps one ItemInfo per entry in
 * RewardList. Entries are split by Split.SPLIT_5 and then by Split.SPLIT_4.
 */
using System;
using System.Collections.Generic;
using System.Xml;


/// <summary>
/// 创建帮派最终奖励描述
/// </summary>
public class GangWarXml : SingletonInstance<GangWarXml>
{
	private List<ItemInfo> rewardList;
	
	public void Setup(string txt)
	{
		
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(txt);
			
		XmlNode node = xml.SelectSingleNode("config");
		XmlElement result = node.SelectSingleNode("final_rew_desc") as XmlElement;
		string reward =result.GetAttribute("item");
		
		rewardList=new List<ItemInfo>();
		string[] items = reward.Split( Split.SPLIT_5);
		foreach(string it in items)
		{
			//每一项
			string[] item=it.Split(Split.SPLIT_4);
			// Entries with fewer than two parts, such as an empty one, are skipped. Only the ID is
			// stored; the second part is never read.
			if(item.Length>1)
			{
				ItemInfo itemInfo=new ItemInfo(null);
				itemInfo.ID=System.Convert.ToInt32(item[0]);
				rewardList.Add(itemInfo);
			}
		}	

	}

	public List<ItemInfo> RewardList
	{
		get{return rewardList;}
	}
}
