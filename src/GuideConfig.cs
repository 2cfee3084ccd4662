/*
 * Indexes guide definitions from an XML document into static lookups. Setup must run first: it
 * keeps the document and maps every "guide" and "guideNotify" element by its id attribute. The
 * lookups return null for unknown ids.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class GuideConfig {
	private static Dictionary<string, XmlElement> guideMap = new Dictionary<string, XmlElement>();
	private static Dictionary<string, XmlElement> notifyGuideMap = new Dictionary<string, XmlElement>();
	public static List<int> funcGuideIdList = new List<int>();
	public static int endGuideId = 0; 
	private static XmlDocument xml;

	public static void Setup(XmlDocument res) {
		xml = res;
		ParseGuideMap();
		ParseNotifyGuideMap();
	}

	private static void ParseGuideMap() {                
		XmlNodeList list = xml.DocumentElement.GetElementsByTagName("guide");
		foreach (XmlElement ele in list) {
			string id = ele.GetAttribute("id");
			// Dictionary.Add throws on a duplicate guide id, and on a second Setup, because the
			// maps are never cleared.
			guideMap.Add(id, ele);
			int intId;
			GeneralUtils.TryParseInt(id, out intId);
			funcGuideIdList.Add(intId);
			// Ends as the id of the last guide element in document order.
			endGuideId = intId;
		}
	}
	private static void ParseNotifyGuideMap() {
		XmlNodeList list = xml.DocumentElement.GetElementsByTagName("guideNotify");
		foreach (XmlElement ele in list) {
			string id = ele.GetAttribute("id");
            if (!notifyGuideMap.ContainsKey(id))
            {
                // Duplicate notify ids keep the first element.
                notifyGuideMap.Add(id, ele);
            }
		}
	}
	public static XmlElement GetGuideNodeXml(string guide){
		if (guideMap.ContainsKey(guide)) {
			return guideMap[guide];
		}else{
			return null;
		}
	}
	public static XmlElement GetNotifyGuideNodeXml(string guide){
		if (notifyGuideMap.ContainsKey(guide)) {
			return notifyGuideMap[guide];
		}else{
			return null;
		}
	}
    /// <summary>
    /// Reads the num attribute of the first totalStep element, or 0 if there is none; it needs
    /// Setup to have run.
    /// </summary>
    public static int totalStep
    {
        get
        {
            XmlNodeList list = xml.DocumentElement.GetElementsByTagName("totalStep");
            foreach (XmlElement ele in list)
            {
                return Convert.ToInt32(ele.GetAttribute("num"));
            }
            return 0;
        }
    }
}
