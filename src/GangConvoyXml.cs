/*
 * Parses the convoy config into three level-keyed reward tables and two count settings. Setup
 * reads the success_award, teamSuccessAward and failed_award sections with the same steps per
 * element: level, guild_coin and contribution attributes, plus an item attribute split into
 * entries by Split.SPLIT_5, each split by Split.SPLIT_2 into an item ID and a count. The
 * convey_num element supplies the convoy and rob counts. Lookups return null for a level with no
 * entry, and all of them need Setup to have run.
 */
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 
/// <item level="1" guild_coin="40" contribution="500" item="5045_1|5046_1" />
/// <item convey="1" rob="2" />
/// </summary>
public class GangConvoyXml : SingletonInstance<GangConvoyXml>
{	//运镖胜利个人奖励
	private List<ItemInfo> successItemList;
	//运镖胜利组队奖励
	private List<ItemInfo> teamSuccessItemList;
	//胜利奖励根据等级
	private Dictionary<int,ConvoyRewardModel> personalSucRewardDic;
	//组队胜利奖励根据等级
	private Dictionary<int,ConvoyRewardModel> teamSucRewardDic;
	//失败奖励根据等级
	private Dictionary<int,ConvoyRewardModel> fialRewardDic;
	//运镖次数
	private int convoyCount;
	//打劫运镖次数
	private int wrestCount;
	
	
	
	public void Setup(string txt)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);
		
		//node集合
		personalSucRewardDic=new Dictionary<int, ConvoyRewardModel>();
		// SelectSingleNode returns null when a section is absent, and reading its children then
		// throws.
		XmlNode node = xmlDocument.SelectSingleNode("Config/success_award");
		foreach (XmlElement result in node.ChildNodes)
		{
			ConvoyRewardModel model=new ConvoyRewardModel();
			model.gangLevel=System.Convert.ToInt32(result.GetAttribute("level"));
			// Coin and contribution are parsed as unsigned, so a negative value throws
			// OverflowException.
			model.gangCoin=System.Convert.ToUInt32(result.GetAttribute("guild_coin"));
			model.contribution=System.Convert.ToUInt32(result.GetAttribute("contribution"));
			model.itemList=new List<ItemInfo>();
			string[] items = result.GetAttribute("item").Split(Split.SPLIT_5);
			foreach(string it in items)
			{
				//每一项
				string[] item=it.Split(Split.SPLIT_2);
				ItemInfo itemInfo=new ItemInfo(null);
				// Each entry needs both parts; an entry without the second separator throws on
				// item[1].
				itemInfo.ID=System.Convert.ToInt32(item[0]);
				itemInfo.Count=System.Convert.ToInt32(item[1]);
				model.itemList.Add(itemInfo);
			}
			// Keyed by level; a level repeated within this section makes Add throw.
			personalSucRewardDic.Add(model.gangLevel,model);
		}
		
		
		//node集合
		teamSucRewardDic=new Dictionary<int, ConvoyRewardModel>();
		// Team rewards use the same parsing but go into their own table, so their levels may
		// repeat those of the personal section.
		node = xmlDocument.SelectSingleNode("Config/teamSuccessAward");
		foreach (XmlElement result in node.ChildNodes)
		{
			ConvoyRewardModel model=new ConvoyRewardModel();
			model.gangLevel=System.Convert.ToInt32(result.GetAttribute("level"));
			model.gangCoin=System.Convert.ToUInt32(result.GetAttribute("guild_coin"));
			model.contribution=System.Convert.ToUInt32(result.GetAttribute("contribution"));
			model.itemList=new List<ItemInfo>();
			string[] items = result.GetAttribute("item").Split(Split.SPLIT_5);
			foreach(string it in items)
			{
				//每一项
				string[] item=it.Split(Split.SPLIT_2);
				ItemInfo itemInfo=new ItemInfo(null);
				itemInfo.ID=System.Convert.ToInt32(item[0]);
				itemInfo.Count=System.Convert.ToInt32(item[1]);
				model.itemList.Add(itemInfo);
			}
			teamSucRewardDic.Add(model.gangLevel,model);
		}
		
		//node集合
		fialRewardDic=new Dictionary<int, ConvoyRewardModel>();
		// Failure rewards follow the same steps into a third table.
		node = xmlDocument.SelectSingleNode("Config/failed_award");
		foreach (XmlElement result in node.ChildNodes)
		{
			ConvoyRewardModel model=new ConvoyRewardModel();
			model.gangLevel=System.Convert.ToInt32(result.GetAttribute("level"));
			model.gangCoin=System.Convert.ToUInt32(result.GetAttribute("guild_coin"));
			model.contribution=System.Convert.ToUInt32(result.GetAttribute("contribution"));
			model.itemList=new List<ItemInfo>();
			string[] items = result.GetAttribute("item").Split(Split.SPLIT_5);
			foreach(string it in items)
			{
				//每一项
				string[] item=it.Split(Split.SPLIT_2);
				ItemInfo itemInfo=new ItemInfo(null);
				itemInfo.ID=System.Convert.ToInt32(item[0]);
				itemInfo.Count=System.Convert.ToInt32(item[1]);
				model.itemList.Add(itemInfo);
			}
			fialRewardDic.Add(model.gangLevel,model);
			
		}
		
		//node
		XmlElement convoyNumNode = xmlDocument.SelectSingleNode("Config/convey_num") as XmlElement;
		convoyCount=System.Convert.ToInt32(convoyNumNode.GetAttribute("convey"));
		wrestCount=System.Convert.ToInt32(convoyNumNode.GetAttribute("rob"));
		
	}
	public int ConvoyCount
	{
		get{return convoyCount;}
	}
	public int WrestCount
	{
		get{return wrestCount;}
	}
	
	public ConvoyRewardModel PersonalSucReward(int gangLevel)
	{
	 	// Returns null rather than throwing for an unknown level.
	 	if(personalSucRewardDic.ContainsKey(gangLevel))
			return personalSucRewardDic[gangLevel];
		return null;	
	}
	
	
	public ConvoyRewardModel TeamSucRewardReward(int gangLevel)
	{
	 	if(teamSucRewardDic.ContainsKey(gangLevel))
			return teamSucRewardDic[gangLevel];
		return null;	
	}
	
	public ConvoyRewardModel FailRewardReward(int gangLevel)
	{
		if(fialRewardDic.ContainsKey(gangLevel))
			return fialRewardDic[gangLevel];
		return null;	
	}
	
}

public class ConvoyRewardModel
{
	public int gangLevel;
	public uint gangCoin;
	public uint contribution;
	public List<ItemInfo> itemList;
}
