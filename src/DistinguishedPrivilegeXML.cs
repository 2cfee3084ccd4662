/*
 * Parses a privilege config into a static dictionary keyed by DPStateEnum, with one
 * DistinguishedPrivilegeConf for each recognised child of the lowercase config root. Each
 * grandchild element adds a DpValue, plus a bonus list stored under a string key made by joining
 * its type and value attributes. GetListDpValue rebuilds that key from integers and selects the
 * conf by casting the same type number to DPStateEnum, so the number must match the enum value.
 */
using System.Collections.Generic;
using System.Xml;
public class DistinguishedPrivilegeXML
{ 
	private static Dictionary<DPStateEnum,DistinguishedPrivilegeConf> dpDictionary;
	
	public static void Setup(string txt) 
	{
		if(dpDictionary != null)
			return;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);	
		dpDictionary = new Dictionary<DPStateEnum, DistinguishedPrivilegeConf>();
		XmlNodeList keyNodeList = xmlDocument.SelectSingleNode("config").ChildNodes;
		foreach (XmlElement xmlElement in keyNodeList)
		{
			DistinguishedPrivilegeConf conf=new DistinguishedPrivilegeConf();
			// Iterating an element walks its child nodes.
			foreach (XmlElement tExl in xmlElement)
			{
				DpValue dpValue=new DpValue();
				dpValue.type=System.Convert.ToInt32(tExl.GetAttribute("type"));
				dpValue.value=System.Convert.ToInt32(tExl.GetAttribute("value"));
				dpValue.des=tExl.GetAttribute("desc");
				dpValue.intro=tExl.GetAttribute("intro");
				conf.dpValue.Add(dpValue);

				List<DpBouns> dpList = new List<DpBouns>();
				// Example: type="3" value="10" gives key "310"; GetListDpValue(3, 10) builds the
				// same string, but only when the attributes have no leading zeros or extra
				// characters.
				string key=tExl.GetAttribute("type")+tExl.GetAttribute("value");
				foreach (XmlElement boundElement in tExl)
				{ 
					DpBouns dpBouns = new DpBouns();
					dpBouns.id=System.Convert.ToInt32(boundElement.GetAttribute("id"));
					dpBouns.num=System.Convert.ToInt32(boundElement.GetAttribute("num"));
					dpList.Add(dpBouns);
				}
				// A key repeated within one element makes Add throw.
				conf.dpDictionary.Add(key,dpList);
			}
			// A child whose name is none of these six is parsed but dropped; a name seen twice
			// makes Add throw.
			if(xmlElement.Name=="WuJueMiZHuan")
			{
				dpDictionary.Add(DPStateEnum.WuJueMiZHuan,conf);
			}
			else if(xmlElement.Name=="RoleLevel")
			{
				dpDictionary.Add(DPStateEnum.RoleLevel,conf);
			}
			else if(xmlElement.Name=="EveryWeek")
			{
				dpDictionary.Add(DPStateEnum.EveryWeek,conf);
			}
			else if(xmlElement.Name=="KnightCollect")
			{
				dpDictionary.Add(DPStateEnum.KnightCollect,conf);
			}
			else if(xmlElement.Name=="GemTheKing")
			{
				dpDictionary.Add(DPStateEnum.GemTheKing,conf);
			}
			else if(xmlElement.Name=="MonthPresent")
			{
				dpDictionary.Add(DPStateEnum.MonthPresent,conf);
			}
		}
	}


	public static DistinguishedPrivilegeConf GetDistinguishedPrivilegeConf(DPStateEnum type)
	{
		if(dpDictionary.ContainsKey(type))
		{
			return dpDictionary[type];
		}
		return null;
	}

	public static List<DpBouns> GetListDpValue(int type,int value)
	{
		string key = type+"" + value;
		DistinguishedPrivilegeConf conf=GetDistinguishedPrivilegeConf((DPStateEnum)type);
		if(conf!=null)
		{
			if(conf.dpDictionary.ContainsKey(key))
				return conf.dpDictionary[key];
		}

		// Returns null when the type has no conf or the key is absent.
		return null;
	}
}
public class DistinguishedPrivilegeConf
{
	public Dictionary<string,List<DpBouns>> dpDictionary;
	public List<DpValue> dpValue;
	public DistinguishedPrivilegeConf()
	{
		dpDictionary=new Dictionary<string, List<DpBouns>>();
		dpValue = new List<DpValue>();
	}

}

public class DpBouns
{
	public int id;
	public int num;
}

public class DpValue
{
	public int type;
	public int value;
	public string des;
	public string intro;
}
