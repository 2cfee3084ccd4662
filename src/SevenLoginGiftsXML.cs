using System.Collections.Generic;
using ProtoBuf;
using System;
using System.Xml;

public class SevenLoginGiftsXML : SingletonInstance<SevenLoginGiftsXML>
{    
    /// <summary>
    /// The counter is reset at the start of each Setup, so keys always start at 0.
    /// </summary>
    int cnt;
    
    Dictionary<int, SevenGifts> sevenGiftsInfo;
    public Dictionary<int, SevenGifts> SevenGiftsInfo
    {
        get { return sevenGiftsInfo; }
    }

    public class SevenGifts
    {
        public string price;
        public string desc;
        public List<int> giftNum = new List<int>();
        public List<int> giftID = new List<int>();
      
    }

    public void Setup(string txt)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(txt);
        XmlNode map = doc.SelectSingleNode("Config");
        XmlNode map2 = map.SelectSingleNode("award");

        sevenGiftsInfo = new Dictionary<int, SevenGifts>();
        cnt = 0;

        // Keys are the gift packs' positions in the award block, starting at 0 on every load.
        foreach (XmlElement ele in map2.ChildNodes)
        {

            SevenGifts g = new SevenGifts();
            g.desc = ele.GetAttribute("desc");
            g.price = ele.GetAttribute("price");

            foreach (XmlElement ele2 in ele.ChildNodes)
            {
                // giftID and giftNum stay index-aligned: entry i of each describes the same item.
                g.giftID.Add(Convert.ToInt32(ele2.GetAttribute("id")));
                g.giftNum.Add(Convert.ToInt32(ele2.GetAttribute("num")));       
            }
            
            sevenGiftsInfo.Add(cnt, g);
            cnt++;
        }     
    }
}
