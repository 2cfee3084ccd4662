/*
 * Parses an XML table of skills grouped by row into a static dictionary and serves lookups from
 * it. Setup reads each Config child as a row with a row attribute, and each of that row's child
 * elements as a skill with id and level, keeping them in document order. Setup must run before
 * GetSkillList or GetSkillInfo, which index the dictionary directly.
 */
using System.Collections.Generic;
using System.Xml;

public class ActorSkillXML 
{

	private static Dictionary<int,ActorSkillRowInfo> rowDictionary;
	
	public static void Setup(string txt) 
    {
		// Once the dictionary exists, later calls return without reading txt.
		if(rowDictionary != null)
			return;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);

		rowDictionary = new Dictionary<int, ActorSkillRowInfo>();

		//node集合
		XmlNodeList rowNodeList = xmlDocument.SelectSingleNode("Config").ChildNodes;
		foreach (XmlElement xmlElement in rowNodeList)
        {
			ActorSkillRowInfo skillInfo=new ActorSkillRowInfo();
			skillInfo.row=System.Convert.ToInt32(xmlElement.GetAttribute("row"));
			skillInfo.skillList=new List<ActorSkillSingleInfo>();
			// A repeated row value makes Add throw, leaving the dictionary partly filled.
			rowDictionary.Add(skillInfo.row,skillInfo);
			XmlNodeList skillNodeList = xmlElement.ChildNodes;
			foreach (XmlElement tExl in skillNodeList)
			{
				ActorSkillSingleInfo actorSkillInfo=new ActorSkillSingleInfo();
				actorSkillInfo.id=System.Convert.ToInt32(tExl.GetAttribute("id"));
				actorSkillInfo.level=System.Convert.ToInt32(tExl.GetAttribute("level"));
				skillInfo.skillList.Add(actorSkillInfo);
			}
		}

	}


	public static List<ActorSkillSingleInfo> GetSkillList(int row)
	{
		return rowDictionary[row].skillList;
	}

	public static ActorSkillSingleInfo GetSkillInfo(int row,int  index)
    {
		List<ActorSkillSingleInfo> skillList= GetSkillList(row);
		// index is 1-based: index 1 returns the first skill of the row. An unknown row throws
		// KeyNotFoundException.
		return rowDictionary[row].skillList[index-1];
	}
	


	
	
	
}

public class ActorSkillRowInfo
{
	public int row; //职业号
	public List<ActorSkillSingleInfo> skillList;
}
public class ActorSkillSingleInfo
{
	public int id;
	public int level;

}
