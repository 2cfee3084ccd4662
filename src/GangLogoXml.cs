/*
 * Collects the logoStr attribute of each child of the config root, in document order, into a list
 * and caches the list's size in count during Setup.
 */
using System.Collections.Generic;
using System.Xml;

public class GangLogoXml : SingletonInstance<GangLogoXml>
{
	private List<string> gangLogoList;
	
	private int count;
	public void Setup(string txt)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);
		//config
		XmlNode node = xmlDocument.SelectSingleNode("config");
		gangLogoList=new List<string>();
		foreach (XmlElement xmlElement in node.ChildNodes)
		{
			gangLogoList.Add(xmlElement.GetAttribute("logoStr"));
		}
		// count is fixed here and does not follow later changes to the returned list.
		count=gangLogoList.Count;
	}

	public List<string> GangLogoList
	{
		get{return gangLogoList;}
	}
	
	public int Count{get{return count;}}

}
