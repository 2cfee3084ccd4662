/*
 * Parses the trial config into three parts: per-stage lists of dungeon data, per-stage reward
 * lists, and one set of score settings. In both tables the stages are keyed 1, 2, 3 and so on by
 * the position of each child of Config/shilian or Config/liveness, not by any attribute.
 * GetTrialFubenData picks the entry whose level range holds a given level, and GetTotalScore takes
 * the score of a stage's last reward entry.
 */
using System.Xml;
using System.Collections.Generic;
using System;

public class GangTrialXml : SingletonInstance<GangTrialXml>
{
	//关卡数据
	private Dictionary<uint,List<TrialFubenData>> trialDic;
	
	//奖励数据
	private Dictionary<uint,List<TrialRewardModel>> trialRewardDic;
	
	//试炼设置
	private ScoreData scoreData;

	public void Setup(string txt)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);
		
		XmlNode node=xmlDocument.SelectSingleNode("Config/shilian");
		trialDic = new Dictionary<uint, List<TrialFubenData>>();
		uint index = 0;
		// index is incremented before use, so the first child gets key 1.
		foreach (XmlElement xmlElement in node.ChildNodes) {
			index++;
			List<TrialFubenData> itemList=new List<TrialFubenData>();
			// Only children named element are read.
			XmlNodeList nodeList = xmlElement.SelectNodes("element");
			foreach (XmlElement item in nodeList) {
				TrialFubenData model = new TrialFubenData();
				model.fubenId = System.Convert.ToInt32(item.GetAttribute("fubenId"));
				model.startLevel = System.Convert.ToInt32(item.GetAttribute("startLevel"));
				model.endLevel = System.Convert.ToInt32(item.GetAttribute("endLevel"));
				model.point = System.Convert.ToInt32(item.GetAttribute("point"));
				itemList.Add(model);
			}
			trialDic.Add(index, itemList);
		}
		
		//奖励
		
		char[] splitArr = new char[]{'/'};
		uint trialTag=0;
        uint countTotal=0;
		trialRewardDic = new Dictionary<uint, List<TrialRewardModel>>();
		node=xmlDocument.SelectSingleNode("Config/liveness");
		foreach (XmlElement xmlElement in node.ChildNodes) {
            trialTag++;
			countTotal=0;
			List<TrialRewardModel> itemList=new List<TrialRewardModel>();
			// value holds parts separated by '/'. Each part splits by Split.SPLIT_4 into a score
			// and a reward, and the reward splits by Split.SPLIT_1 into item ID and count.
			string[] values = xmlElement.GetAttribute("value").Split(splitArr);
			foreach (string str in values) {
				string[] tmp = str.Split(Split.SPLIT_4);
				string[] rewardTmp = tmp[1].Split(Split.SPLIT_1);
				TrialRewardModel item = new TrialRewardModel();
				// index counts 0, 1, 2 within a stage and restarts at 0 for the next child.
				item.index = countTotal++;
				item.score = System.Convert.ToInt32(tmp[0]);
				item.itemId = System.Convert.ToInt32(rewardTmp[0]);
				item.itemNum = System.Convert.ToInt32(rewardTmp[1]);
				itemList.Add(item);
			}
			trialRewardDic.Add(trialTag,itemList);
		}
		
		
		
		scoreData=new ScoreData();
		// If a score node is missing, the as cast gives null and the following read throws.
		XmlElement bloodNode= xmlDocument.SelectSingleNode("Config/score/blood") as XmlElement;
		scoreData.bloodScore=System.Convert.ToInt32(bloodNode.GetAttribute("bloodScore"));
		
		XmlElement roundNode=xmlDocument.SelectSingleNode("Config/score/round") as XmlElement;
		scoreData.roundTotalScore=System.Convert.ToInt32(roundNode.GetAttribute("roundTotalScore"));
		scoreData.roundCostScore=System.Convert.ToInt32(roundNode.GetAttribute("roundCostScore"));
		
		XmlElement deadNode=xmlDocument.SelectSingleNode("Config/score/dead") as XmlElement;
		scoreData.deadTotalScore=System.Convert.ToInt32(deadNode.GetAttribute("deadTotalScore"));
		scoreData.deadCostScore=System.Convert.ToInt32(deadNode.GetAttribute("deadCostScore"));
		
		XmlElement hurtNode=xmlDocument.SelectSingleNode("Config/score/hurt") as XmlElement;
		scoreData.hurtValue=System.Convert.ToInt32(hurtNode.GetAttribute("hurtValue"));
		scoreData.hurtAddScore=System.Convert.ToInt32(hurtNode.GetAttribute("hurtAddScore"));
		
		
		
		
	}
	
	public ScoreData ScoreData
	{
		get{return scoreData;}
	}
	
	public TrialFubenData GetTrialFubenData(uint index,uint level)
	{
		// An unknown index throws KeyNotFoundException.
		List<TrialFubenData> itemList = trialDic[index];
		foreach (TrialFubenData item in itemList) {
			// The range is inclusive at both ends: with startLevel 1 and endLevel 10, levels 1 and
			// 10 both match. The first match in document order wins, and null is returned if none
			// matches.
			if (item.startLevel <= level && item.endLevel >= level) {
				return item;
			}
		}
		return null;
	}

	public List<TrialRewardModel> GetTrialRewardModelList(uint level)
	{
		// level here is the stage key from the liveness loop; an unknown key throws.
		return trialRewardDic[level];

	}

	public int GetTotalScore(uint level)
	{
		List<TrialRewardModel> trialRewardModelList = GetTrialRewardModelList(level);
		int count = trialRewardModelList.Count;
		// Returns the last entry's score: with scores 100, 200 and 400 it returns 400.
		return trialRewardModelList[count-1].score;
	}
}

public class ScoreData
{
	public int bloodScore;

	public int roundTotalScore;
	public int roundCostScore;

	public int deadTotalScore;
	public int deadCostScore;

	public int hurtValue;

	public int hurtAddScore;
}

public class TrialFubenData
{
	public int fubenId;

	public int startLevel;

	public int endLevel;

	public int point; //获取积分
}

public class TrialRewardModel
{
	/// <summary>
	/// Setup never sets state, so it starts at 0, which equals NO.
	/// </summary>
	public const int NO=0;
	public const int GET=1;
	public const int GETTED=2;
	public uint index; //0 、1、02
	public int score; //100 /200/400
	public int itemId;
	public int itemNum;
	public int state;
}
