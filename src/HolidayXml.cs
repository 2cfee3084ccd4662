/*
 * Parses a holiday event configuration from XML into four sections: daily online rewards per day,
 * cumulative and daily recharge tiers keyed by their diamond attribute, and VIP item offers keyed
 * by VIP level. Setup keeps the raw text and walks the Config children once, replacing only the
 * fields of the sections it finds. Each of the three lookup methods calls Setup again on the
 * stored text before reading, so Setup must have run first, and every lookup returns a freshly
 * parsed model.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class HolidayXml : SingletonInstance<HolidayXml> {
    /// <summary>
    /// End times are Windows file times (100-nanosecond ticks since 1601 UTC) produced by
    /// DateTime.ToFileTime, paired with the raw endTime strings kept below for display.
    /// </summary>
    public long dailyOnlineEndTime;
    public long dailyRechargeEndTime;
    public long bargainPriceEndTime;
    public long cumulativeRechargeEndTime;

    public string dailyOnlineEndTimeShow;
    public string dailyRechargeEndTimeShow;
    public string bargainPriceEndTimeShow;
    public string cumulativeRechargeEndTimeShow;

    /// <summary>
    /// The outer index is the position of each day element under daily_online in document order;
    /// the inner list holds that day's items.
    /// </summary>
    public List<List<ItemInfo>> dailyOnlineList;
    public Dictionary<int, HoliyDayRechargeModel> cumulativeRechargeDic;
    public Dictionary<int, HoliyDayRechargeModel> dailyRechargeDic;
    public Dictionary<int, BargainPriceModel> bargainPriceDic;

    /// <summary>
    /// Key under which the dailyGift entry sits in bargainPriceDic; if several dailyGift elements
    /// appear, the last one's level is kept.
    /// </summary>
    public int dailyGiftVipLevel;
    string orgTxt;

    public HolidayXml() {
    }

    public void Setup(string txt) {
        // Stored so the lookup methods can rebuild every collection from the same text.
        orgTxt = txt;
        XmlDocument Root = new XmlDocument();
        Root.LoadXml(txt);
        XmlNodeList nodes = Root.SelectSingleNode("Config").ChildNodes;
        XmlElement childNode;
        // Section names not matched below are skipped, and a section that is absent leaves its
        // fields at their previous values.
        foreach (XmlNode node in nodes) {
            if (node.LocalName == "daily_online") {
                childNode = (XmlElement)node;
                dailyOnlineEndTimeShow = childNode.GetAttribute("endTime");
                // DateTime.Parse reads a string without an offset as unspecified kind, which
                // ToFileTime converts as local time, so the stored value depends on the machine's
                // time zone.
                dailyOnlineEndTime = DateTime.Parse(dailyOnlineEndTimeShow).ToFileTime();
                dailyOnlineList = new List<List<ItemInfo>>();
                uint day = 0;
                // Each child of a section is cast to XmlElement, so every child here must be an
                // element.
                foreach (XmlElement dailyNode in node.ChildNodes) {
                    List<ItemInfo> list = new List<ItemInfo>();
                    foreach (XmlElement itemNode in dailyNode.ChildNodes) {
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        list.Add(info);
                    }
                    dailyOnlineList.Add(list);
                    day++;
                }
            } else if (node.LocalName == "sum_recharge") {
                childNode = (XmlElement)node;
                cumulativeRechargeEndTimeShow = childNode.GetAttribute("endTime");
                cumulativeRechargeEndTime = DateTime.Parse(cumulativeRechargeEndTimeShow).ToFileTime();
                cumulativeRechargeDic = new Dictionary<int, HoliyDayRechargeModel>();
                foreach (XmlElement dailyNode in node.ChildNodes) {
                    HoliyDayRechargeModel model = new HoliyDayRechargeModel();
                    model.yb = int.Parse(dailyNode.GetAttribute("diamond"));
                    model.desc = dailyNode.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach (XmlElement itemNode in dailyNode.ChildNodes) {
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    // Keyed by the diamond threshold; two tiers with the same diamond value make
                    // Add throw.
                    this.cumulativeRechargeDic.Add(model.yb, model);
                }
            } else if (node.LocalName == "daily_recharge") {
                childNode = (XmlElement)node;
                dailyRechargeEndTimeShow = childNode.GetAttribute("endTime");
                dailyRechargeEndTime = DateTime.Parse(dailyRechargeEndTimeShow).ToFileTime();
                dailyRechargeDic = new Dictionary<int, HoliyDayRechargeModel>();
                foreach (XmlElement dailyNode in node.ChildNodes) {
                    HoliyDayRechargeModel model = new HoliyDayRechargeModel();
                    model.yb = int.Parse(dailyNode.GetAttribute("diamond"));
                    model.desc = dailyNode.GetAttribute("desc");
                    model.itemList = new List<ItemInfo>();
                    foreach (XmlElement itemNode in dailyNode.ChildNodes) {
                        ItemInfo info = new ItemInfo(null);
                        info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                        info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                        model.itemList.Add(info);
                    }
                    this.dailyRechargeDic.Add(model.yb, model);
                }
            } else if (node.LocalName == "vipItems") {
                childNode = (XmlElement)node;
                bargainPriceEndTimeShow = childNode.GetAttribute("endTime");
                bargainPriceEndTime = DateTime.Parse(bargainPriceEndTimeShow).ToFileTime();
                bargainPriceDic = new Dictionary<int, BargainPriceModel>();
                foreach (XmlElement dailyNode in node.ChildNodes) {
                    // Children named anything other than items or dailyGift are ignored.
                    if (dailyNode.LocalName == "items") {
                        BargainPriceModel model = new BargainPriceModel();
                        model.vipLevel = int.Parse(dailyNode.GetAttribute("vipLevel"));
                        model.price = int.Parse(dailyNode.GetAttribute("price"));
                        model.count = int.Parse(dailyNode.GetAttribute("count"));
                        model.label = int.Parse(dailyNode.GetAttribute("label"));
                        model.discount = int.Parse(dailyNode.GetAttribute("discount"));
                        // oldprice is read only for label 1; for any other label, oldPrice stays
                        // at its default 0.
                        if (model.label == 1) {
                            model.oldPrice = int.Parse(dailyNode.GetAttribute("oldprice"));
                        }
                        model.desc = dailyNode.GetAttribute("desc");
                        model.itemList = new List<ItemInfo>();
                        foreach (XmlElement itemNode in dailyNode.ChildNodes) {
                            ItemInfo info = new ItemInfo(null);
                            info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                            info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                            model.itemList.Add(info);
                        }
                        // items and dailyGift entries share this dictionary, so the dailyGift
                        // vipLevel must differ from every items vipLevel or Add throws.
                        bargainPriceDic.Add(model.vipLevel, model);
                    } else if (dailyNode.LocalName == "dailyGift") {
                        BargainPriceModel model = new BargainPriceModel();
                        model.vipLevel = dailyGiftVipLevel = int.Parse(dailyNode.GetAttribute("vipLevel"));
                        model.label = int.Parse(dailyNode.GetAttribute("label"));
                        model.desc = dailyNode.GetAttribute("desc");
                        model.itemList = new List<ItemInfo>();
                        foreach (XmlElement itemNode in dailyNode.ChildNodes) {
                            ItemInfo info = new ItemInfo(null);
                            info.ID = Convert.ToInt32(itemNode.GetAttribute("id"));
                            info.Count = Convert.ToInt32(itemNode.GetAttribute("num"));
                            // For dailyGift items, the price attribute is stored in ExpiredTime as
                            // an unsigned value.
                            info.ExpiredTime = Convert.ToUInt32(itemNode.GetAttribute("price"));
                            model.itemList.Add(info);
                        }
                        bargainPriceDic.Add(model.vipLevel, model);
                    }
                }
            }
        }
    }

    public BargainPriceModel GetBargainPriceModel(int n) {
        // Rebuilds all collections from orgTxt before the lookup, so the returned model is a new
        // instance and changes made to models returned earlier are not seen; a missing key throws
        // KeyNotFoundException.
        Setup(orgTxt);
        return bargainPriceDic[n];
    }

    public HoliyDayRechargeModel GetDailyRechargeModel(int n) {
        Setup(orgTxt);
        return dailyRechargeDic[n];
    }

    public HoliyDayRechargeModel GetCumulativeRechargeModel(int n) {
        Setup(orgTxt);
        return cumulativeRechargeDic[n];
    }
}
/// <summary>
/// Recharge tier whose yb holds the diamond attribute that also keys cumulativeRechargeDic and
/// dailyRechargeDic.
/// </summary>
public class HoliyDayRechargeModel : DailyGiftModel {
    public int yb;
    public HoliyDayRechargeModel() {
    }
}
/// <summary>
/// Offer row read from vipItems; dailyGift entries set only vipLevel, label, desc and items, which
/// leaves price, count, discount and oldPrice at 0.
/// </summary>
public class BargainPriceModel : DailyGiftModel {
    public int price;
    public int oldPrice;
    public int count;
    public int label;
    public int discount;
    public BargainPriceModel() {
    }
}
public class DailyGiftModel {
    public int vipLevel;
    public string desc;
    public List<ItemInfo> itemList;

    public DailyGiftModel() {

    }
}
