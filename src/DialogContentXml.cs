/*
 * Turns each Config/dialog element into a list of the dialog attributes of its item children, in
 * document order, and exposes the lists through DialogList. A dialog with no items yields an empty
 * list.
 */
using System.Collections.Generic;
using System.Xml;

public class DialogContentXml : SingletonInstance<DialogContentXml>
{
	private List<List<string>> dialogList;
	
	public void Setup(string txt)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);
		// Each Setup call replaces the previous lists.
		dialogList = new List<List<string>>();
		XmlNodeList dialogLisNodeList = xmlDocument.SelectNodes("Config/dialog");
		foreach (XmlElement xmlElement in dialogLisNodeList) 
		{
			XmlNodeList itemNodeList = xmlElement.SelectNodes("item");
			List<string> itemList = new List<string>();
			foreach (XmlElement item in itemNodeList)
			{
				itemList.Add(item.GetAttribute("dialog"));
			}
			dialogList.Add(itemList);
		}
	}

	public List<List<string>> DialogList 
	{
		get { return dialogList; }	
	}
}
