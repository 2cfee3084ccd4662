/*
 * Reads two IDs and four amounts from a Config XML into instance fields exposed as read-only
 * properties. Setup scans Config's children, taking the IDs from a duihuan element and the amounts
 * from a choujiang element; elements with other names are skipped.
 */
using System.Xml;

public class ChouJiangXml : SingletonInstance<ChouJiangXml>
{
	int jinlingId;
	int yinlingId;
	
	int oneGold;
	int tenGold;
	int oneYb;
	int tenYb;

	public void Setup(string txt)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);	
		//node集合
		XmlNodeList keyNodeList = xmlDocument.SelectSingleNode("Config").ChildNodes;
		foreach (XmlElement xmlElement in keyNodeList)
		{
			// If a name appears more than once, the last element's values win; if one is missing,
			// its fields keep their previous values.
			if (xmlElement.Name == "duihuan")
			{
				yinlingId = int.Parse(xmlElement.GetAttribute("yinling"));
				jinlingId = int.Parse(xmlElement.GetAttribute("jinling"));
			}
			else if (xmlElement.Name == "choujiang")
			{
				// int.Parse throws if any of these attributes is missing or not a number.
				oneGold = int.Parse(xmlElement.GetAttribute("need_gold"));
				tenGold = int.Parse(xmlElement.GetAttribute("need_gold_ten"));
				oneYb = int.Parse(xmlElement.GetAttribute("need_yb"));
				tenYb = int.Parse(xmlElement.GetAttribute("need_yb_ten"));

			}
		}
		
	}

	public int JinlingId { get { return jinlingId; } }

	public int YinlingId { get { return yinlingId; } }

	public int  OneGold { get { return oneGold; } }
	
	public int TenGold { get { return tenGold; } }
	
	public int OneYb{ get { return oneYb; } }
	
	public int TenYb{ get { return tenYb; } }
}
