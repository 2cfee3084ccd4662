/**
 * @file 	BattleSpeedConstXml.cs
 * @brief 	必须注意, 放在Resource那个文件夹下的xml文件全部都要utf8, 因为xml内部都声明utf8编码了
**/
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/**
 * @brief BattleSpeedConstXml
**/
public class BattleSpeedConstXml
{
	/** @brief speedDictionary */
	private static Dictionary<int, int> speedDictionary;
	
	/** @brief     _BO xml文件*/
	public BattleSpeedConstXml()
	{
	}
	
	/**
	 * @brief 加载xml文件, 初始化数据
	 *
	 * @returns   
	 */
	public static void Setup(string txt)
	{
        // Once the table exists, later calls return here and their text is ignored, so it is
        // parsed only once.
        if (speedDictionary != null)
        {
            return;
        }
        XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(txt);
		// The table is assigned before the loop, so if Add throws on a repeated pos, a partly
		// filled table is left and the guard above keeps it.
		speedDictionary = new Dictionary<int, int>();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach(XmlElement element in nodeList)
        {
            // Only the child whose var attribute is pk_pos_speed is read, and each of its children
            // supplies one pos/speed pair; e.g. pos="2" speed="150" makes GetSpeedBySpeedOrder(2)
            // return 150.
            if (element.GetAttribute("var") == "pk_pos_speed")
            {
                XmlNodeList list = element.ChildNodes;
                foreach (XmlElement ele in list)
                {
                    int pos = Convert.ToInt32(ele.GetAttribute("pos"));
                    int speed = Convert.ToInt32(ele.GetAttribute("speed"));
                    speedDictionary.Add(pos, speed);
                }
            }
        }
	}
	
	/**
	 * @brief 根据速度位次获取速度
	 *
	 * @param speedOrder 速度次位			
	 * @returns   int
	 */
	public static int GetSpeedBySpeedOrder(int speedOrder)
    {
        if (speedDictionary != null && speedDictionary.ContainsKey(speedOrder))
        {
            return speedDictionary[speedOrder];
        }
        // Returned before Setup has run or for an order that is not in the table.
        return 900000;
	}
}
