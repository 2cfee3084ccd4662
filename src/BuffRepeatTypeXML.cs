/**
 * @file 	BuffRepeatTypeXML.cs
 * @brief 	必须注意, 放在Resource那个文件夹下的xml文件全部都要utf8, 因为xml内部都声明utf8编码了
**/
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/**
 * @brief BuffRepeatTypeXML
**/
public class BuffRepeatTypeXML : SingletonInstance<BuffRepeatTypeXML>
{
	/** @brief buffRepeatTypeDic */
	private Dictionary<int, int> buffRepeatTypeDic;
	
	/** @brief     _BO xml文件*/
	public BuffRepeatTypeXML()
	{
	
	}
	
	/**
	 * @brief 加载xml文件, 初始化数据
	 * @returns   
	 */
	public void Setup(string txt)
	{
		// There is no guard here, so each call builds a fresh table and replaces the previous one.
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(txt);
		buffRepeatTypeDic = new Dictionary<int, int>();
		XmlNodeList nodeList = xmlDoc.SelectSingleNode("Config").ChildNodes;
		foreach(XmlElement element in nodeList)
		{
			// Only the buff_overlay group is read. Each child maps its id attribute to its overlay
			// attribute, so id="5" overlay="3" makes GetCountByBuffRepeatType(5) return 3. A
			// repeated id makes Add throw.
			if (element.GetAttribute("var") == "buff_overlay")
			{
                XmlNodeList list = element.ChildNodes;
                foreach (XmlElement ele in list)
                {
                    int id = Convert.ToInt32(ele.GetAttribute("id"));
                    int count = Convert.ToInt32(ele.GetAttribute("overlay"));
                    buffRepeatTypeDic.Add(id, count);
                }
			}
		}
	}
	
	/**
	 * @brief 根据BUFF类型获取BUFF重 复数量
	 * @returns   int
	 */
	public int GetCountByBuffRepeatType(int repeatType)
	{
        if (buffRepeatTypeDic != null && buffRepeatTypeDic.ContainsKey(repeatType))
        {
            return buffRepeatTypeDic[repeatType];
        }
        // Returned before Setup has run or for a type that is not listed.
        return 0;
	}
}
