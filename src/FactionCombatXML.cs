/*
 * Parses the faction combat config into public fields: win, lose and draw bonus lists, room
 * scores, and two reward tables. Setup reads the config root's first five children strictly by
 * position and hands each one to its own parser. Those parsers also read attributes by index, so
 * the order of elements and attributes in the XML decides their meaning, not their names. Every
 * bonus string goes through CheckBonus.
 */
using System;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 帮派战数据表
/// </summary>
public class  FactionCombatXml:SingletonInstance<FactionCombatXml>
{	
	//积分计算
	public List<BonusItem> WinBonus;
	public List<BonusItem> LoseBonus;
	public List<BonusItem> DrawBonus;

	//领地得分
	public Dictionary<int,Room> ROOM;
	
	//战斗结算时,战斗的胜利方,第一阶段结算
	public Dictionary<int,Settlement1> Rank1;

	//帮派战结束，战斗的胜利方,第2阶段结算
	public Dictionary<int,Settlement2> Rank2;

	//最终活动描述
	public string FinalReward;


	/// <summary>
	/// Each call replaces all the public fields.
	/// </summary>
	public void Setup(string txt)
	{
	
		XmlDocument xml = new XmlDocument();
			xml.LoadXml(txt);
			
			XmlNode node = xml.SelectSingleNode("config");
			XmlNodeList nodeList;
			nodeList=node.ChildNodes;
			
			// Positions 0 to 4 are fixed; with fewer than five children the indexer gives null and
			// that node's parser throws.
			XmlNode MassiveS = nodeList[0];				//积分分配
			XmlNode RoomScore = nodeList[1];			//房间分值
			XmlNode ScoreRew = nodeList[2];				//活动结束积分奖励
			XmlNode FinalRew = nodeList[3];				//最大积分奖励
			XmlNode FinalRewDesc = nodeList[4];			//最终活动描述
		
			CheckNodeMassive(MassiveS);
			CheckNodeRoomScore(RoomScore);
			CheckScoreRew(ScoreRew);
			CheckFinalRew(FinalRew);
			CheckFinalRewDesc(FinalRewDesc);
		
	}
	
	//积分计算
	void CheckNodeMassive(XmlNode node)
	{

		// The first three attributes of node 0, in order, are the win, lose and draw bonuses.
		WinBonus = CheckBonus(node.Attributes[0].Value);
		LoseBonus = CheckBonus(node.Attributes[1].Value);
		DrawBonus = CheckBonus(node.Attributes[2].Value);
		
	}
	
	//领地得分
	void CheckNodeRoomScore(XmlNode node)
	{
		ROOM = new Dictionary<int, Room>();
		foreach (XmlNode nodeChildren in node.ChildNodes)
        {			
			Room room = new Room();
			// Attributes 0 to 5 are room ID, name, total score and three score cells, in that
			// order.
			room.RoomID=Convert.ToInt32(nodeChildren.Attributes[0].Value);
			room.RoomName = nodeChildren.Attributes[1].Value;
			room.TotalScore = Convert.ToInt32(nodeChildren.Attributes[2].Value);
			room.ScoreCell.Add( Convert.ToInt32(nodeChildren.Attributes[3].Value));
			room.ScoreCell.Add( Convert.ToInt32(nodeChildren.Attributes[4].Value));
			room.ScoreCell.Add( Convert.ToInt32(nodeChildren.Attributes[5].Value));
			
			// A repeated room ID makes Add throw.
			ROOM.Add(room.RoomID,room);
			
		}
		
		
	}
	
	void CheckScoreRew(XmlNode node)
	{
		Rank1 = new Dictionary<int, Settlement1>();
		foreach (XmlNode nodeChildren in node.ChildNodes)
        {			
			Settlement1 settlement1 = new Settlement1();
			settlement1.Score=Convert.ToInt32(nodeChildren.Attributes[0].Value);
			settlement1.Bonus = CheckBonus(nodeChildren.Attributes[1].Value);
			// Keyed by the score in attribute 0; attribute 1 is a bonus string, and a repeated
			// score throws.
			Rank1.Add(settlement1.Score,settlement1);
			
		}
		
	}
	
	void CheckFinalRew(XmlNode node)
	{
		
			Rank2 = new Dictionary<int, Settlement2>();
		foreach (XmlNode nodeChildren in node.ChildNodes)
        {			
			Settlement2 settlement2 = new Settlement2();
			settlement2.Rank=Convert.ToInt32(nodeChildren.Attributes[0].Value);
			settlement2.Bonus = CheckBonus(nodeChildren.Attributes[1].Value);
			// Keyed by the rank in attribute 0; a repeated rank makes Add throw.
			Rank2.Add(settlement2.Rank,settlement2);
		}
		
	}
	
	void CheckFinalRewDesc(XmlNode node)
	{
		// Only the first attribute is read.
		FinalReward = node.Attributes[0].Value;
		
	}
	
	//检查 奖励节点项
	List<BonusItem> CheckBonus(string target)
	{
	
		List<BonusItem> theList = new List<BonusItem>();
		// The format is icon:count pairs joined by '|', so "101:5|102:3" gives (101, 5) and (102,
		// 3). A pair without ':' or with a non-number throws, and so does an empty target.
		string[] strbonus = target.Split('|');


		for (int i = 0; i < strbonus.Length; i++)
		{
			BonusItem item = new BonusItem();
			string[] strtem = strbonus[i].Split(':');
			item.Icon = Int32.Parse(strtem[0]);
			item.Count =  Int32.Parse(strtem[1]);
			theList.Add(item);
			
		}

		return theList;
	}



	
}

//领土
public class Room
{
	public int RoomID;
	public string RoomName;
	public int TotalScore;
	/// <summary>
	/// Created together with the room so the parser can add the three cells straight away.
	/// </summary>
	public List<int> ScoreCell = new List<int>();
}
//结算1
public class Settlement1
{
	public int Score;			//保底枚举分数
	public List<BonusItem> Bonus;
}

//结算2
public class Settlement2
{
	public int Rank;				//排行区间
	public List<BonusItem> Bonus;
}

//积分奖励
public class BonusItem
{
	public int Icon;
	public int Count;
	
}
