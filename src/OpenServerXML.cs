/*
 * Parses several open-server reward sections from one Config XML into static collections: an
 * ordered list for levelgift, a ranked list for ftgift, and dictionaries for consume, charge and
 * daycharge. Setup keeps the raw text in orgString and recreates every collection on each run, so
 * sections absent from the text end up empty. GetZhandouliList and GetConsumeGiftDic re-run Setup
 * before returning, which replaces every static collection, while GetDengjiList returns the
 * current list as it is.
 */
using System;
using System.Xml;
using System.Collections.Generic;

public class OpenServerXML {
    private static List<OpenServerDengjiConf> dengjiList;
    private static List<OpenServerZhandouliConf> zhandouliList;
    public static Dictionary<uint,OpenserverModel> consumeGiftDic;
    /// <summary>
    /// Keyed by the raw charge attribute string rather than by a number, so "60" and "060" would be
    /// separate keys.
    /// </summary>
    public static Dictionary<string, List<ItemInfo>> openserverRechargeMap; 
    public static Dictionary<uint, OpenserverModel> dayRechargeDic;
    /// <summary>
    /// Filled from the same daycharge entries as dayRechargeDic but with separate objects, so a
    /// state change on one leaves the other at its parsed value.
    /// </summary>
    public static Dictionary<uint, OpenserverModel> dayRechargeDic2;
    /// <summary>
    /// Setup has to run before the re-parsing getters, since they parse this text again.
    /// </summary>
    public static string orgString;

    public OpenServerXML() {
    }

    public static void Setup ( string txt ) {
        orgString = txt;
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        dengjiList = new List<OpenServerDengjiConf>();
        zhandouliList = new List<OpenServerZhandouliConf>();
        consumeGiftDic = new Dictionary<uint, OpenserverModel>();
        openserverRechargeMap = new Dictionary<string, List<ItemInfo>>();
        dayRechargeDic = new Dictionary<uint,OpenserverModel>();
        dayRechargeDic2 = new Dictionary<uint,OpenserverModel>();
        XmlNodeList nodes = Root.SelectSingleNode("Config").ChildNodes;
        // Every child of Config is cast to XmlElement, so each must be an element; names are
        // compared with Name, which includes any prefix.
        foreach(XmlElement node in nodes){
            if(node.Name == "levelgift"){
                foreach(XmlElement child in node.ChildNodes){
                    OpenServerDengjiConf model = new OpenServerDengjiConf();
                    model.level = Convert.ToInt32(child.GetAttribute("level"));
                    model.desc = child.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach(XmlElement itemNode in child.ChildNodes){
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    // Entries stay in document order, which is the order GetDengjiList returns
                    // them in.
                    dengjiList.Add(model);
                }
            }else if(node.Name == "ftgift"){
                foreach(XmlElement child in node.ChildNodes){
                    OpenServerZhandouliConf model = new OpenServerZhandouliConf();
                    // The level attribute holds two numbers separated by Split.SPLIT_1; the first
                    // becomes minRank and the second maxRank, and the attribute is split once for
                    // each.
                    model.minRank = Convert.ToInt32(child.GetAttribute("level").Split(Split.SPLIT_1)[0]);
                    model.maxRank = Convert.ToInt32(child.GetAttribute("level").Split(Split.SPLIT_1)[1]);
                    model.desc = child.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach(XmlElement itemNode in child.ChildNodes){
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    zhandouliList.Add(model);
                }
            }else if (node.Name == "consume") {
                foreach(XmlElement child in node.ChildNodes){
                    OpenserverModel model = new OpenserverModel();
                    // The consume attribute is parsed as unsigned and used as the key, so each
                    // consume value must be unique or Add throws; iconId is read only in this
                    // section.
                    model.yb = Convert.ToUInt32(child.GetAttribute("consume"));
                    model.iconId = Convert.ToInt32(child.GetAttribute("iconId"));
                    model.desc = child.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach(XmlElement itemNode in child.ChildNodes){
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    consumeGiftDic.Add(model.yb, model);
                }
            }
            else if(node.Name == "charge"){ //直购礼包
                foreach(XmlElement child in node.ChildNodes){
                    List<ItemInfo> newItemList = new List<ItemInfo>();                //物品列表

                    foreach(XmlElement itemNode in child.ChildNodes){
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        newItemList.Add(info);
                    }
                    openserverRechargeMap.Add(child.GetAttribute("charge"),newItemList);
                }	
            }else if (node.Name == "daycharge") {
                foreach(XmlElement child in node.ChildNodes){
                    OpenserverModel model = new OpenserverModel();
                    model.yb = Convert.ToUInt32(child.GetAttribute("charge"));
                    model.desc = child.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach(XmlElement itemNode in child.ChildNodes){
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    dayRechargeDic.Add(model.yb, model);
                }
                // A second pass over the same daycharge children produces independent models for
                // dayRechargeDic2.
                foreach(XmlElement child in node.ChildNodes){
                    OpenserverModel model = new OpenserverModel();
                    model.yb = Convert.ToUInt32(child.GetAttribute("charge"));
                    model.desc = child.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach(XmlElement itemNode in child.ChildNodes){
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    dayRechargeDic2.Add(model.yb, model);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the two getters below, this returns the list without parsing again.
    /// </summary>
    public static List<OpenServerDengjiConf> GetDengjiList() {
        return dengjiList;
    }

    public static List<OpenServerZhandouliConf> GetZhandouliList() {
        // Re-parsing here also rebuilds consumeGiftDic, dayRechargeDic and the other collections,
        // which resets each model's state to NO and replaces references that callers obtained
        // earlier.
        Setup (orgString);
        return zhandouliList;
    }

    public static Dictionary<uint,OpenserverModel> GetConsumeGiftDic() {
        Setup (orgString);
        return consumeGiftDic;
    }
    
}

public class OpenServerDengjiConf {
    public int level;
    public string desc;
    public List<ItemInfo> itemList;
}

public class OpenServerZhandouliConf {
    public int minRank;
    public int maxRank;
    public string desc;
    public List<ItemInfo> itemList;
}

/// <summary>
/// Row shared by consume and daycharge; yb carries the consume or charge amount that keys its
/// dictionary, and state takes one of the three constants below, starting at NO.
/// </summary>
public class OpenserverModel {
    public const int NO = -1;
    public const int GET = 0;
    public const int GETTED = 1;
    public uint yb;
    public int iconId;
    public string desc;
    public List<ItemInfo> itemList;
    public int state = NO;
}
