/*
 * Loads the guild configuration from an XML string into instance fields and answers lookups from
 * them. Setup must run first: it reads each section of the Config root (create, guild_level,
 * upgradedial, upguild, upskill, dianum, property, active, donate) into fields, and every getter
 * reads those fields, so a getter called earlier meets a null collection and throws. Each Setup
 * call builds fresh collections that replace the previous ones. The per-level getters take 1-based
 * levels. The daily contribution caps come from a scan over threshold tables, and GetTime formats
 * the split time text used by the activity entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;



public class GuildXml : SingletonInstance<GuildXml>  {

    //成立公会金额
    private int createYb = 0;

    //最低捐献金币的数量
    private int minDonateGold = 0;

    //最低捐献元宝的数量
    private int minDonateYb = 0;

    //最低捐献金币的结果
    private int donateGoldResult = 0;

    //最低捐献元宝的结果
    private int donateYbResult = 0;


    //技能最高级
    private int skillMaxLevel = 0;

    //最大的成员数
    private int maxMemberCount = 0;


    //公会等级
    private List<int> guildLvlList = null;

    //公会升级金币
    private List<int> gangUpMoneyList = null;

    //大转盘升级金币
    private List<int> turntableUpMoneyList = null;

    //技能升级金币
    private List<int> skillUpMoneyList = null;

    //大转盘升级次数
    private List<int> turntableUpCountList = null;

    //技能升级数值列表
    private Dictionary<string, SKillPropCondition> skillPropUpList = null;


    //公会活动信息
    private Dictionary<uint, GangActiveCondition> gangActiveList = null;

    //技能的最大等级
    private Dictionary<uint, int> skillPropMaxLvlList = null;

    //玩家当日捐获金币贡献最高的数值
    private Dictionary<uint, uint> coinContributeList = null;

    //玩家当日捐献元宝贡献最高的数值
    private Dictionary<uint, uint> ybContributeList = null; 


    public GuildXml()
    {

    }


    /// <summary>
    /// Any missing section makes SelectSingleNode return null, and the next call on it throws. A
    /// missing numeric attribute comes back as an empty string, and Convert then throws
    /// FormatException, so the config must supply every section and number read here.
    /// </summary>
    public void Setup(string txt)
    {
        //创建文档
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(txt);

        //获得根结点
        XmlNode node = xmlDoc.SelectSingleNode("Config");



        //创建的费用
        XmlElement create = node.SelectSingleNode("create") as XmlElement;
        this.createYb = Convert.ToInt32(create.GetAttribute("money"));



        //得到公会的等级
        this.guildLvlList = new List<int>();
        XmlNode guild_level = node.SelectSingleNode("guild_level");
        // Reset so that a repeated Setup does not keep a larger maximum from an earlier config.
        this.maxMemberCount = 0;
        // foreach casts each child to XmlElement, so a comment or text node inside guild_level
        // throws InvalidCastException.
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            int MemberCount = Convert.ToInt32(xle.GetAttribute("max_user_num"));
            if (this.maxMemberCount < MemberCount)
            {
                this.maxMemberCount = MemberCount;
            }
            
            // Entry i holds the member cap of guild level i+1, which GetMemberNum reads with
            // level-1.
            this.guildLvlList.Add(MemberCount);
        }





        // 转盘升级消耗的元宝
        this.turntableUpMoneyList = new List<int>();
        guild_level = node.SelectSingleNode("upgradedial");
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            // Entry i is read for level i+1 by GetTurentableLevelUpMoney, and the row count plus
            // one is TurntableMaLevel; upguild and upskill below follow the same layout.
            this.turntableUpMoneyList.Add(Convert.ToInt32(xle.GetAttribute("money")));
        }

       
        //公会升级消耗的贡献值
        this.gangUpMoneyList = new List<int>();
        guild_level = node.SelectSingleNode("upguild");
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            this.gangUpMoneyList.Add(Convert.ToInt32(xle.GetAttribute("money")));
        }


        // 技能升级消耗的贡献值
        this.skillUpMoneyList = new List<int>();
        guild_level = node.SelectSingleNode("upskill");
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            this.skillUpMoneyList.Add(Convert.ToInt32(xle.GetAttribute("money")));
        }


        // 转盘的升级次数
        this.turntableUpCountList = new List<int>();
        guild_level = node.SelectSingleNode("dianum");
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            // The per-level counts come from dianum, a separate list whose length need not match
            // upgradedial.
            this.turntableUpCountList.Add(Convert.ToInt32(xle.GetAttribute("num")));
        }


        
        //技能的升级情况
        skillPropUpList = new Dictionary<string, SKillPropCondition>();
        this.skillPropMaxLvlList = new Dictionary<uint, int>();
        // maxLevel is read from the property element itself, while its children give the per-type
        // tables.
        create = node.SelectSingleNode("property") as XmlElement;
        this.skillMaxLevel = Convert.ToInt32(create.GetAttribute("maxLevel"));
        guild_level = node.SelectSingleNode("property");
        XmlNodeList xmlNodeList;
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            // j restarts for each type and counts that type's value rows from 1, so type 3 with
            // two rows is stored under "1_3" and "2_3".
            int j = 0;
            uint type = Convert.ToUInt32(xle.GetAttribute("type"));
            xmlNodeList = xle.SelectNodes("value");
            foreach (XmlElement xe in xmlNodeList)
            {
                j++;
                SKillPropCondition condition = new SKillPropCondition();
                condition.prop = Convert.ToInt32(xe.GetAttribute("prop"));
                condition.consume = Convert.ToInt32(xe.GetAttribute("consume"));
                this.skillPropUpList.Add(j + "_" + type, condition);
            }
            // The row count becomes the type's max level, so GetSKillPropCondition accepts indexes
            // 1 through this value; a repeated type makes the Adds throw.
            this.skillPropMaxLvlList.Add(type, j);
        }





        //公会的活动
        this.gangActiveList = new Dictionary<uint, GangActiveCondition>();
        guild_level = node.SelectSingleNode("active");
        foreach (XmlElement xle in guild_level.ChildNodes)
        {
            //解析类型
            GangActiveCondition condition = new GangActiveCondition();
            condition.type = Convert.ToUInt32(xle.GetAttribute("type"));
            condition.showtype = Convert.ToUInt32(xle.GetAttribute("showtype"));
            // count is optional; GetAttribute gives an empty string when the attribute is absent,
            // and count then stays 0.
            if (xle.GetAttribute("count") != string.Empty)
            {
                condition.count = Convert.ToUInt32(xle.GetAttribute("count"));
            }
            condition.name = xle.GetAttribute("name");
            condition.level = xle.GetAttribute("level");
            condition.challenge = xle.GetAttribute("challenge");
            condition.desc = xle.GetAttribute("desc");
            condition.reward = xle.GetAttribute("reward");

            //解析时间
            condition.week = LanguageXml.GetLanguage("每周");
            string[] weekDay = xle.GetAttribute("week").Split(Split.SPLIT_2);
            for (uint j = 0; j < weekDay.Length; j++)
            {
                if (weekDay[j] == "0")
                {
                    condition.week += LanguageXml.GetLanguage("日");
                }
                else if (weekDay[j] == "1")
                {
                    condition.week += LanguageXml.GetLanguage("一");
                }
                else if (weekDay[j] == "2")
                {
                    condition.week += LanguageXml.GetLanguage("二");
                }
                else if(weekDay[j] == "3")
                {
                    condition.week += LanguageXml.GetLanguage("三");
                }
                else if(weekDay[j] == "4")
                {
                    condition.week += LanguageXml.GetLanguage("四");
                }
                else if(weekDay[j] == "5")
                {
                    condition.week += LanguageXml.GetLanguage("五");
                }
                else if(weekDay[j] == "6")
                {
                    condition.week += LanguageXml.GetLanguage("六");
                }
                // The separator follows every entry but the last, so a value outside 0 to 6 adds
                // no name but still adds a separator.
                if (j < weekDay.Length - 1)
                {
                    condition.week += LanguageXml.GetLanguage("、");
                }
            }

            //运营时间
            condition.time = GetTime(xle.GetAttribute("time"));
            // With isMuline false, all flushTime pieces stay on one line, joined by two spaces.
            condition.flushTime = GetTime(xle.GetAttribute("flushTime"), 2, false);

            // Keyed by type, so two activities with the same type make Add throw.
            this.gangActiveList.Add(condition.type, condition);
        }




        //每日捐赠
        create = node.SelectSingleNode("donate/coin") as XmlElement;
        this.minDonateGold = Convert.ToInt32(create.GetAttribute("num"));
        this.donateGoldResult = Convert.ToInt32(create.GetAttribute("result"));
        create = node.SelectSingleNode("donate/yb") as XmlElement;
        this.minDonateYb = Convert.ToInt32(create.GetAttribute("num"));
        this.donateYbResult = Convert.ToInt32(create.GetAttribute("result"));

        //每日最高贡献信息
        this.coinContributeList = new Dictionary<uint, uint>();
        // SelectNodes returns every coinLevel under donate. With none, the table is empty and
        // GetContributeMaxCoin returns 0; a repeated value attribute throws.
        xmlNodeList = node.SelectNodes("donate/coinLevel");
        foreach (XmlElement xe in xmlNodeList)
        {
            this.coinContributeList.Add(Convert.ToUInt32(xe.GetAttribute("value")), Convert.ToUInt32(xe.GetAttribute("max")));
        }
        this.ybContributeList = new Dictionary<uint, uint>();
        xmlNodeList = node.SelectNodes("donate/ybLevel");
        foreach (XmlElement xe in xmlNodeList)
        {
            this.ybContributeList.Add(Convert.ToUInt32(xe.GetAttribute("value")), Convert.ToUInt32(xe.GetAttribute("max")));
        }
    }

    /// <summary>
    /// Walks the table in the dictionary's enumeration order and returns the max of the first row
    /// whose key is at least level. Past every key, it returns the last row's max. With rows 10→100
    /// and 20→200, level 5 gives 100, level 15 gives 200 and level 25 gives 200.
    /// </summary>
    public uint GetContributeMaxCoin(uint level)
    {
        uint result = 0;
        foreach (KeyValuePair<uint, uint> item in this.coinContributeList)
        {
            // Assigned before the test, so a level above every key falls through with the last
            // row's max.
            result = item.Value;
            if (level <= item.Key)
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// Same scan as GetContributeMaxCoin, over the ybLevel table.
    /// </summary>
    public uint GetContributeMaxYb(uint level)
    {
        uint result = 0;
        foreach (KeyValuePair<uint, uint> item in this.ybContributeList)
        {
            result = item.Value;
            if (level <= item.Key)
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// Splits time on Split.SPLIT_3 and rejoins the pieces. Before piece i it puts a newline when i
    /// is a multiple of row and isMuline is true, otherwise two spaces. With row 2 and pieces a, b,
    /// c, d, the result is "a  b", a newline, then "c  d". An empty time returns an empty string. A
    /// row of 0 throws DivideByZeroException once there are two or more pieces.
    /// </summary>
    public string GetTime(string time, int row = 2, bool isMuline = true )
    {
        string[] space = time.Split(Split.SPLIT_3);
        string strTime = space[0] ;
        if (space.Length > 1)
        {
            for (int i = 1; i < space.Length; i++)
            {
                if (i % row == 0 && isMuline != false )
                {
                    strTime += "\n";
                }
                else
                {
                    strTime += "  ";
                }
                strTime += space[i];
            }
        }
        return strTime;
    }

    public int CreateYb
    {
        get { return this.createYb; }
    }

    public int MinDonateGold
    {
        get { return this.minDonateGold; }
    }

    public int MinDonateYb
    {
        get { return this.minDonateYb; }
    }

    public int DonateGoldResult
    {
        get { return this.donateGoldResult; }
    }

    public int DonateYbResult
    {
        get { return this.donateYbResult; }
    }

    public int SkillMaxLevel
    {
        get { return this.skillMaxLevel; }
    }

    public  Dictionary<uint, int> SkillPropMaxLvlList
    {
        get { return this.skillPropMaxLvlList; }
    }

    public Dictionary<uint, GangActiveCondition> GangActiveList
    {
        get { return this.gangActiveList; }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a type absent from the property section.
    /// </summary>
    public int GetSKillPropMaxLvl(uint type)
    {
        return skillPropMaxLvlList[type];
    }

    /// <summary>
    /// index is 1-based, as counted in Setup, and is joined with type by an underscore; a pair that
    /// does not exist throws KeyNotFoundException.
    /// </summary>
    public SKillPropCondition GetSKillPropCondition(uint index, uint type)
    {
        return skillPropUpList[index + "_" + type];
    }

    public int MaxMemberCount
    {
        get { return this.maxMemberCount; }
    }

    /// <summary>
    /// level is 1-based; level 0, or a level above the guild_level row count, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int GetMemberNum(int level)
    {
        return guildLvlList[level-1];
    }

    public int GetGangLevelUpMoney(int level)
    {
        return gangUpMoneyList[level - 1];
    }
    /// <summary>
    /// n upgrade costs give n+1 levels, so 4 upguild rows make the max level 5.
    /// </summary>
    public int GangMaxLevel
    {
        get { return gangUpMoneyList.Count + 1; }
    }
    

    public int GetSkillLevelUpMoney(int level)
    {
        return skillUpMoneyList[level - 1];
    }

    public int GetTurentableLevelUpMoney(int level)
    {
        return turntableUpMoneyList[level - 1];
    }

    public int TurntableMaLevel
    {
        get { return turntableUpMoneyList.Count + 1; }
    }

    public int GetTurentableLevelUpCount(int level)
    {
        return turntableUpCountList[level - 1];
    }
}


public class SKillPropCondition
{
    //属性号
    public int prop = 0;

    //消耗的金币
    public int consume = 0;
}

/// <summary>
/// Setup builds one of these for each child of the active section, with week, time and flushTime
/// already formatted as display text.
/// </summary>
public class GangActiveCondition
{
    //活动的类型
    public uint type = 0;

    //显示的类型
    public uint showtype = 0;

    //活动限制的次数
    public uint count = 0;
    /// <summary>
    /// Setup does not assign this field, so it keeps its default 0 here.
    /// </summary>
    public uint maxCount = 0;

    //活动的名称
    public string name;

    //活动的等级
    public string level;

    //活动挑战的地点
    public string challenge;

    //活动的时间
    public string time;

    //活动的描述
    public string desc;

    //活动的周
    public string week;

    //活动的刷新
    public string flushTime;

    //活动的奖励随机的范围
    public string reward;

    //运镖活动是否开放了
    public bool convoyIsOpen = false;
}
