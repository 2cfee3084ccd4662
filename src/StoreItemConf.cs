/*
 * Builds shop data from an XML document. read walks the children of the Config element and hands
 * the normal, special and mystery sections to their parsers. The normal and special parsers put
 * each item in its own table, in totalIDType by id, and in totalItemDic grouped by type; read then
 * reorders those groups by the sort of each group's first item. Mystery items go only to
 * mysteryDict, keyed by level and then by item id. The price of normal and special items depends
 * on the player's VIP level.
 */
using System;
using System.Collections.Generic;
using System.Xml;


public class StoreItemConf
{
	public Dictionary<int, StoreNormalConf> normalDict;
	public Dictionary<int, StoreSpecialConf> specialDict;
	public Dictionary<int, Dictionary<int, StoreMysteryConf>> mysteryDict;

	/// <summary>
	/// Normal and special items share this id table, so an id used in both sections makes Add
	/// throw.
	/// </summary>
	public Dictionary<int,object> totalIDType = new Dictionary<int, object>();
	public Dictionary<int, List<object>> totalItemDic = new Dictionary<int, List<object>>();

	/// <summary>
	/// Expects text in exactly the yyyyMMdd HH:mm:ss pattern, and ParseExact throws on anything
	/// else; a null provider means the current culture.
	/// </summary>
	public static DateTime string2date(string date)
	{
		return DateTime.ParseExact (date, "yyyyMMdd HH:mm:ss", null);
	}

	public void read(XmlDocument configDoc)
	{
		XmlNodeList nodeList = configDoc.SelectSingleNode("Config").ChildNodes;
		totalItemDic = new Dictionary<int, List<object>>();
		foreach(XmlNode node in nodeList){
			// If a section appears twice, its table is replaced by a fresh one, while totalItemDic
			// and totalIDType keep the earlier items.
			if(node.LocalName == "normal")
			{
				normalDict = new Dictionary<int, StoreNormalConf>();
				ParseNormalConf(node);
			}
			if(node.LocalName == "special")
			{
				specialDict = new Dictionary<int, StoreSpecialConf>();
				ParseSpecialConf(node);
			}
			if(node.LocalName == "mystery")
			{
				mysteryDict = new Dictionary<int, Dictionary<int, StoreMysteryConf>>();
				ParseMysteryConf(node);
			}
		}
		{
			// Groups are reordered by the sort of their first item: if type 3's first item has
			// sort 2 and type 1's has sort 1, type 1 is inserted first. Two groups whose first
			// items share a sort make sortedDic.Add throw.
			Dictionary<int, List<object>> sortedDic = new Dictionary<int, List<object>>();
			{
				List<int> sortRangeList = new List<int> ();
				{
					foreach (KeyValuePair<int, List<object>> keyValuePair in totalItemDic) {
						int sort = (keyValuePair.Value [0] as StoreConf).sort;
						sortRangeList.Add (sort);
						sortedDic.Add (sort, keyValuePair.Value);
					}
					sortRangeList.Sort ();
					totalItemDic.Clear ();
					{
						foreach (int sort in sortRangeList) {
							List<object> sortedValue = sortedDic [sort];
							// Keys are still each group's type; only the insertion order changes.
							totalItemDic.Add ((sortedValue [0] as StoreConf).type, sortedValue);
						}
					}
				}
			}
		}
	}

	private void ParseNormalConf(XmlNode storeNode)
	{
		XmlNodeList nodeList = storeNode.ChildNodes;
		// The foreach casts each child to XmlElement, so a comment or text node inside the section
		// throws InvalidCastException.
		foreach(XmlElement node in nodeList){
			StoreNormalConf tmp = new StoreNormalConf();
			tmp.id = int.Parse(node.GetAttribute("id"));
			tmp.discount = int.Parse(node.GetAttribute("discount"));
			tmp.pri = int.Parse(node.GetAttribute("price"));
			// Any isHot value above 0 counts as hot.
			tmp.isHot = int.Parse(node.GetAttribute("isHot")) <= 0?false:true;
			tmp.type =  int.Parse(node.GetAttribute("type"));
			tmp.sort = int.Parse(node.GetAttribute("sort"));
			tmp.name = node.GetAttribute("name");

			normalDict.Add(tmp.id,tmp);
			totalIDType.Add(tmp.id, tmp);
			if (totalItemDic.ContainsKey (tmp.type)) {
				totalItemDic [tmp.type].Add (tmp);
			} else {
				List<object> list  = new List<object>();
				list.Add(tmp);
				totalItemDic.Add(tmp.type, list);
			}
		}
	}

	private void ParseSpecialConf(XmlNode storeNode)
	{
		// The section's start and end times are given to every item in it.
		string dateStr1 = (storeNode as XmlElement).GetAttribute("startTime");
		string dateStr2 = (storeNode as XmlElement).GetAttribute("endTime");
		XmlNodeList nodeList = storeNode.ChildNodes;
		foreach(XmlElement node in nodeList){
			StoreSpecialConf tmp = new StoreSpecialConf();
			tmp.startTime = string2date (dateStr1);
			tmp.endTime = string2date (dateStr2);
			tmp.id = int.Parse(node.GetAttribute("id"));
			tmp.pri = int.Parse(node.GetAttribute("price"));
			tmp.discount = int.Parse(node.GetAttribute("discount"));
			tmp.vip = int.Parse(node.GetAttribute("vip"));
			tmp.kind = int.Parse(node.GetAttribute("kind"));
			tmp.totalNum = int.Parse(node.GetAttribute("totalNum"));
			tmp.type =  int.Parse(node.GetAttribute("type"));
			tmp.sort = int.Parse(node.GetAttribute("sort"));
			tmp.name = node.GetAttribute("name");
			specialDict.Add(tmp.id, tmp);
			totalIDType.Add(tmp.id, tmp);
			if (totalItemDic.ContainsKey (tmp.type)) {
				totalItemDic [tmp.type].Add (tmp);
			} else {
				List<object> list  = new List<object>();
				list.Add(tmp);
				totalItemDic.Add(tmp.type, list);
			}
		}
	}

	private void ParseMysteryConf(XmlNode storeNode)
	{
		int lastTime = int.Parse((storeNode as XmlElement).GetAttribute("lastTime"));
		XmlNodeList nodeList = storeNode.ChildNodes;
		// Each child groups its items under its level attribute; a repeated level, or a repeated
		// id within one level, makes Add throw.
		foreach(XmlElement typeNode in nodeList){
			Dictionary<int, StoreMysteryConf> propDic = new Dictionary<int, StoreMysteryConf>();
			int level = int.Parse(typeNode.GetAttribute("level"));
			int prop = int.Parse(typeNode.GetAttribute("prop"));
			XmlNodeList typeNodeList = typeNode.ChildNodes;
			foreach(XmlElement storeMysteryConfNode in typeNodeList){
				StoreMysteryConf tmp = new StoreMysteryConf();
				tmp.id = int.Parse(storeMysteryConfNode.GetAttribute("id"));
				tmp.num = int.Parse(storeMysteryConfNode.GetAttribute("num"));
				tmp.oldPrice = int.Parse(storeMysteryConfNode.GetAttribute("oldPrice"));
				tmp.nowPrice = int.Parse(storeMysteryConfNode.GetAttribute("nowPrice"));
				tmp.rate = int.Parse(storeMysteryConfNode.GetAttribute("rate"));
				propDic.Add(tmp.id, tmp);
			}
			mysteryDict.Add(level, propDic);
		}
	}
}

public class StoreNormalConf : StoreConf
{
	public int pri;
	public bool isHot;

	public StoreNormalConf()
	{
	}

	/// <summary>
	/// Below VIP level 7 the list price pri is returned, and from level 7 up the discount value is
	/// returned instead: level 6 gives pri, level 7 gives discount.
	/// </summary>
	public int price
	{
		get
		{
			return (Global.ActorInfo.VipLevel < 7)?this.pri:discount;
		}
	}
}

public class StoreSpecialConf : StoreConf
{
	public int pri;
	public int vip;
	public int kind;
	public int totalNum;
	public DateTime startTime;
	public DateTime endTime;

	public StoreSpecialConf()
	{
	}

	/// <summary>
	/// Applies the same VIP level 7 rule as StoreNormalConf.price.
	/// </summary>
	public int price
	{
		get
		{
			return (Global.ActorInfo.VipLevel < 7)?this.pri:discount;
		}
	}
}

public class StoreConf
{
	public const int LIMIT_TIME_ITEM_TYPE = 4;
	public int id;
	public int type;
	public int sort;
	public int discount;
	public string name;

	public StoreConf()
	{
	}
}

public class StoreMysteryConf
{
	public int id;
	public int num;
	public int oldPrice;
	public int nowPrice;
	public int rate;

	public StoreMysteryConf()
	{
	}
}
