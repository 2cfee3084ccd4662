/*
 * Parses the map entries of a Config XML into PinZhan records keyed by their count attribute, each
 * holding three win rewards and one fail reward. PinZhanInfo exposes the dictionary, which stays
 * null until Setup runs.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class PinZhanXML : SingletonInstance<PinZhanXML> {

    private Dictionary<uint ,PinZhan> pinZhanInfo;	//存储拼斩配置文件的数据

    public PinZhanXML() {
    }

    public Dictionary<uint, PinZhan> PinZhanInfo {
        get {
            return pinZhanInfo;
        }
    }

    public class PinZhan{
        public uint count;                 //拼斩次数
        public uint online_time;           //在线领奖所需的时间
        public int[] winRewardID = new int[3];      //战胜了BOSS的获得奖励ID
        public int[] winRewardNum = new int[3];     //战胜了BOSS的获得的奖励数量
        public int failRewardNum;          //战斗失败后，获得的奖励数量
        public int failRewardID;           //战斗失败后，获得的奖励ID
    }

    public void Setup( string txt)
    {
        XmlDocument Root = new XmlDocument();
        Root.LoadXml (txt);

        XmlNode config = Root.SelectSingleNode ("Config");     //获取Config节点
        XmlNode map = config.SelectSingleNode ("map");     //获取map节点
        pinZhanInfo = new Dictionary<uint, PinZhan>();
        foreach (XmlElement item in map.ChildNodes){       //循环读取每一个节点

            PinZhan pinZhan = new PinZhan();              //创建一个PinZhan

            // Convert.ToUInt16 limits count and online_time to 0..65535 even though the fields are
            // uint, and count must be unique because it is the key.
            pinZhan.count = Convert.ToUInt16(item.GetAttribute("count")); //将该节点的值赋值给pinZhan

            pinZhan.online_time = Convert.ToUInt16(item.GetAttribute("online_time"));   //将该节点的值赋值给pinZhan

            string winReward = item.GetAttribute("succ_rewards");         //获取节点的succ_rewards奖励属性

            string failReward = item.GetAttribute("fail_rewards");         //获取节点的fail_rewards奖励属性

            // Splitting on both separators flattens the pairs; e.g. "11:1|12:2|13:3" becomes six
            // tokens in which even positions are IDs and odd positions are counts, so at least
            // three pairs are needed and any beyond the third are ignored.
            string[] winReward_2 = winReward.Split(':', '|');              //按':'和'|'拆分winReward

            
            // fail_rewards is a single id:count pair.
            string[] failReward_2 = failReward.Split(':');                 //拆分failReward

            int n = 0;
            // Indices 0, 2 and 4 fill winRewardID[0..2], and the loop below takes 1, 3 and 5 for
            // winRewardNum.
            for(int i = 0;i < 6;i+=2){
                pinZhan.winRewardID[n] = int.Parse(winReward_2[i]); //存储胜利奖励ID
                n++;
            }

            int m = 0;
            for (int i = 1; i < 6; i+=2)
            {
                pinZhan.winRewardNum[m] = int.Parse(winReward_2[i]); //存储胜利奖励数量
                m++;
            }


            pinZhan.failRewardID = int.Parse(failReward_2[0]);    //存储失败后的ID

            pinZhan.failRewardNum = int.Parse(failReward_2[1]);   //存储失败后的奖励数量

            pinZhanInfo.Add(pinZhan.count,pinZhan);   //该节点中的count作为键，将数据封装成pinZhan，并存储

        }
    }

    
}
