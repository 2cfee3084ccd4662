/*
 * Loads purchase entries from the phypower_sale section of a Config XML into a static table keyed
 * by the count attribute, then answers lookups by that count. Other Config children are skipped,
 * and each phypower_sale child supplies a count, a cost and an add amount.
 */
using System.Collections.Generic;
using System.Xml;
using System;
public class BuyPowerXML
{
	private static Dictionary<int,BuyPowerConf> dictionary;
	
	public static void Setup(string txt) 
	{
		if(dictionary != null)
			return;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(txt);	
		dictionary = new Dictionary<int, BuyPowerConf>();
		//node集合
		XmlNodeList keyNodeList = xmlDocument.SelectSingleNode("Config").ChildNodes;
		foreach (XmlElement xmlElement in keyNodeList)
		{
			if(xmlElement.GetAttribute("var")=="phypower_sale")
			{
				XmlNodeList nodeList = xmlElement.ChildNodes;
				foreach (XmlElement tExl in nodeList)
				{
					BuyPowerConf conf = new BuyPowerConf();
					conf.time =  Convert.ToInt32(tExl.GetAttribute("count"));
					conf.cost = Convert.ToInt32(tExl.GetAttribute("cost"));
					conf.addPower = Convert.ToInt32(tExl.GetAttribute("add"));
					// Keyed by count, so a repeated count makes Add throw.
					dictionary.Add(conf.time,conf);
					
				}
			}
			

		}
		
	}

	public static BuyPowerConf GetConf(int time)
	{
		// Returns null for a count with no entry; Setup must have run, or dictionary is still
		// null.
		if(dictionary.ContainsKey(time))
		{
			return dictionary[time];
		}
		return null;
	}

	
}

public class BuyPowerConf
{
	public int time;
	public int cost;
	public int addPower;
}
