/*
 * Parses the recharge config once into static month-card, year-card, fund and shop settings,
 * exposed through read-only properties. Setup creates empty objects, then fills them from the
 * Config root's children by element name. Month cards and shop items are taken only when their
 * platform attribute equals Global.iosPayPlatform, while year card and fund elements are read
 * whatever their platform. When several elements match, later ones overwrite the card and fund
 * fields, and shop items accumulate in file order.
 */
using System;
using System.Xml;
using System.Collections.Generic;
//Vip和开服基金的充值
public class VipRechargeXML
{
    private static VipCardConf  monthCard;
    private static VipCardConf yearCard;
    private static VipOpenServerFundConf openServerFundConf;
    private static List<VipShopConf> shopList;

    public static void Setup(string txt)
    {

        // A non-null field means Setup already ran, so later calls return at once. The fields are
        // assigned before the loop, so a failure inside it still blocks a retry.
        if (monthCard != null || yearCard != null||openServerFundConf!=null||shopList!=null)
            return;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);
        monthCard = new VipCardConf();
        yearCard = new VipCardConf();
        openServerFundConf = new VipOpenServerFundConf();
        shopList = new List< VipShopConf >();
        // Without a Config root, SelectSingleNode returns null and ChildNodes throws; non-element
        // children fail the XmlElement cast.
        XmlNodeList configElem = xmlDoc.SelectSingleNode("Config").ChildNodes;
        foreach (XmlElement elem in configElem)
        {
            if (elem.Name == "monthCard")
            {
                // A monthCard for another platform is skipped, so with no match MonthCard stays a
                // default object, not null.
                if (elem.GetAttribute("platform") == Global.iosPayPlatform) 
                {
                    monthCard.name = elem.GetAttribute("name");
                    monthCard.type = Convert.ToUInt32(elem.GetAttribute("type"));
                    monthCard.money = Convert.ToDouble(elem.GetAttribute("money"));
                    // gold comes from kMonthBuy and everyDayGold from kMonthCardDiamond.
                    monthCard.gold = Convert.ToInt32(elem.GetAttribute("kMonthBuy"));
                    monthCard.everyDayGold = Convert.ToInt32(elem.GetAttribute("kMonthCardDiamond"));
                    monthCard.appleId = elem.GetAttribute("appleId");
                }

            }
            else if (elem.Name == "yearCard")
            {
                 
                    yearCard.name = elem.GetAttribute("name");
                    // Convert.ToUInt32 throws OverflowException if type is negative.
                    yearCard.type = Convert.ToUInt32(elem.GetAttribute("type"));
                    yearCard.money = Convert.ToDouble(elem.GetAttribute("money"));
                    // The year card uses kYearBuy and kYearCardDiamond for the same two fields.
                    yearCard.gold = Convert.ToInt32(elem.GetAttribute("kYearBuy"));
                    yearCard.everyDayGold = Convert.ToInt32(elem.GetAttribute("kYearCardDiamond"));
                     yearCard.appleId = elem.GetAttribute("appleId");
                 
            }
            else if (elem.Name == "investFund")
            {
                    openServerFundConf.name = elem.GetAttribute("name");
                    openServerFundConf.type = Convert.ToInt32(elem.GetAttribute("type"));
                    openServerFundConf.money = Convert.ToDouble(elem.GetAttribute("money"));
                    // The fund's gold comes from kBuy; it has no daily amount or appleId.
                    openServerFundConf.gold = Convert.ToInt32(elem.GetAttribute("kBuy"));
                 
            }
            else if (elem.Name == "map")
            {
                // Each matching child of map becomes one shop entry, in file order.
                foreach (XmlElement node in elem.ChildNodes)
                {
                    if (node.GetAttribute("platform") == Global.iosPayPlatform)
                    {
                        VipShopConf shopConf = new VipShopConf();
                        shopConf.type = Convert.ToInt32(node.GetAttribute("type"));
                        shopConf.money = Convert.ToDouble(node.GetAttribute("money"));
                        shopConf.gold = Convert.ToInt32(node.GetAttribute("kBuy"));
                        // firstGold comes from kBuyDiamond and laterGold from kBuyLatter.
                        shopConf.firstGold = Convert.ToInt32(node.GetAttribute("kBuyDiamond"));
                        shopConf.laterGold = Convert.ToInt32(node.GetAttribute("kBuyLatter"));
                        shopConf.appleId = node.GetAttribute("appleId");
                        shopList.Add(shopConf);
                    }

                }

            }

        }
    }

    /// <summary>
    /// Null before Setup; afterwards the same shared object on every read.
    /// </summary>
    public static VipCardConf MonthCard
    {
        get
        {
            return monthCard;
        }
    }

    public static VipCardConf YearCard
    {
        get
        {
            return yearCard;
        }
    }

    public static VipOpenServerFundConf OpenServerFundConf
    {
        get
        {
            return openServerFundConf;
        }
    }

    /// <summary>
    /// Returns the live list, so a caller's edits change it for everyone.
    /// </summary>
    public static List<VipShopConf> ShopList
    {
        get
        {
            return shopList;
        }
    }

}
/// <summary>
/// Card settings; type is unsigned here, while the shop and fund types are int.
/// </summary>
public class VipCardConf
{
    public string name;
    public uint type;
    public double money;
    public int gold;
    public int everyDayGold;
    public string appleId;

    public VipCardConf()
    {}
}

/// <summary>
/// One recharge option from the map element, kept only for the matching platform.
/// </summary>
public class VipShopConf
{
    public int type;
    public double money;
    public int gold;
    public int firstGold;
    public int laterGold;
    public string appleId;
    public VipShopConf()
    { }

}

/// <summary>
/// Settings for the investFund element, read regardless of platform.
/// </summary>
public class VipOpenServerFundConf
{
    public string name;

    public int type;
    public double money;
    public int gold;
    public VipOpenServerFundConf()
    {

    }
}
