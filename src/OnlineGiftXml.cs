/*
 * Reads online-gift reward tiers from config/award/item into a dictionary keyed by id, each tier
 * holding two item lists parsed from rewitem and rewitem1. GetRewardList picks one of those lists
 * by its sex argument, and LastRewardId exposes the highest id seen.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class OnlineGiftXml : SingletonInstance<OnlineGiftXml> {

    private Dictionary<uint, OnlineGiftModel> onlineGiftDic;
    private uint lastRewardId;
    public OnlineGiftXml() {
    }

    public void Setup(string txt) {
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        XmlNodeList itemNodeList = Root.SelectNodes("config/award/item");
        onlineGiftDic = new Dictionary<uint, OnlineGiftModel>();
        foreach (XmlElement node in itemNodeList) {
            OnlineGiftModel model = new OnlineGiftModel();
            model.id = UInt32.Parse(node.GetAttribute("id"));
            model.boyItemList = new List<ItemInfo>();
            // The format is id:count pairs joined by '|'; e.g. "1001:2|1002:5" gives two items,
            // 1001 with count 2 and 1002 with count 5.
            string[] itemArr = node.GetAttribute("rewitem").Split('|');
            foreach (string str in itemArr) {
                string[] info = str.Split(':');
                ItemInfo item = new ItemInfo(null);
                item.ID = int.Parse(info[0]);
                item.Count = int.Parse(info[1]);
                model.boyItemList.Add(item);
            }
            model.girlItemList = new List<ItemInfo>();
            itemArr = node.GetAttribute("rewitem1").Split('|');
            foreach (string str in itemArr) {
                string[] info = str.Split(':');
                ItemInfo item = new ItemInfo(null);
                item.ID = int.Parse(info[0]);
                item.Count = int.Parse(info[1]);
                model.girlItemList.Add(item);
            }

            onlineGiftDic.Add(model.id, model);
            // lastRewardId is not reset at the start of Setup, so it holds the maximum id over
            // every call.
            if (lastRewardId < model.id) {
                lastRewardId = model.id;
            }
        }
    }

    public List<ItemInfo> GetRewardList(uint id, uint sex) {
        if(onlineGiftDic.ContainsKey(id)){
            OnlineGiftModel model = onlineGiftDic[id];
            // Sex 1 selects boyItemList and every other value selects girlItemList; the stored
            // list itself is returned, so changes by the caller alter the configuration, and an
            // unknown id gives null.
            if(sex == 1u){
                return model.boyItemList;
            }else {
                return model.girlItemList;
            }
        }
        return null;
    }

    public uint LastRewardId {
        get {
            return lastRewardId;
        }
    }
}

public class OnlineGiftModel{
    public uint id;
    public List<ItemInfo> boyItemList;
    public List<ItemInfo> girlItemList;
}
