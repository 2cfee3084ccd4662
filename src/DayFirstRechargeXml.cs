/*
 * Builds a table of reward models from Config/map, one per child element, keyed by its id
 * attribute. Each model holds a star value and an item list parsed from the reward attribute:
 * entries separated by Split.SPLIT_3, each holding an item ID and a count separated by
 * Split.SPLIT_4.
 */
using System.Xml;
using System.Collections.Generic;

public class DayFirstRechargeXml : SingletonInstance<DayFirstRechargeXml>
{
	private Dictionary<uint, DayFirstRechargeModel> rewardDic;
	
	public void Setup(string txt)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);
		
		XmlNode mapNode=xmlDocument.SelectSingleNode("Config/map");
		// Each Setup call replaces the whole table.
		rewardDic = new Dictionary<uint, DayFirstRechargeModel>();
		foreach (XmlElement xmlElement in mapNode.ChildNodes) {
			string[] items = xmlElement.GetAttribute("reward").Split(Split.SPLIT_3);
			DayFirstRechargeModel model = new DayFirstRechargeModel();
			model.id = System.Convert.ToUInt32(xmlElement.GetAttribute("id"));
			model.star = System.Convert.ToUInt32(xmlElement.GetAttribute("star"));
			model.itemList = new List<ItemInfo>();
			foreach (string str in items) {
				string[] tmp = str.Split(Split.SPLIT_4);
				ItemInfo itemInfo = new ItemInfo(null);
				itemInfo.ID = System.Convert.ToInt32(tmp[0]);
				// An entry without a second part throws on tmp[1].
				itemInfo.Count = System.Convert.ToInt32(tmp[1]);
				model.itemList.Add(itemInfo);
			}
			// A repeated id makes Add throw.
			rewardDic.Add(model.id, model);
		}
	}

	public DayFirstRechargeModel GetDayFirstRechargeModel(uint id)
	{
		// Throws KeyNotFoundException for an id not in the table.
		return rewardDic[id];
	}
}

public class DayFirstRechargeModel
{
	public uint id;

	public uint star;

	public List<ItemInfo> itemList;
}
