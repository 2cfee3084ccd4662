/*
 * Holds one hero's handbook entry: its info, owned parts, ownership flag and optional state lists.
 * The constructor looks up the hero's config and works out how many parts the next star needs. It
 * uses -1 for a hero already at the five-star cap, and the grid row reads that value as full.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroHandbookInfo
{

    private const int MAX_STAR = 5;

    /// <summary>
    /// The hero's HeroID must exist in heroConfMap, or the lookup throws. The list arguments
    /// default to null and are stored as given.
    /// </summary>
    public HeroHandbookInfo(HeroInfo heroInfo, int heroPartCount, bool isGetted, List<int> chaseStateList = null, List<int> resultStateList = null, int internalForce = 0)
    {
        this.heroInfo = heroInfo;
        this.heroPartCount = heroPartCount;
        this.isGetted = isGetted;
        this.chaseStateList = chaseStateList;
        this.resultStateList = resultStateList;
        this.internalForce = internalForce;
        heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroInfo.HeroID];

        // For an owned hero below 5 stars, the cost is the difference between the cumulative
        // itemCnt of the next star and the current star. For example, 50 - 20 gives 30. For an
        // unowned hero, it is the itemCnt of its current star.
        if (isGetted)
        {
            if (heroInfo.Star == MAX_STAR)
            {
                nextStarCount = -1;
            }
            else
            {
                var shengxingConf = HeroShengxingXML.GetShengxingConf(heroInfo.Star);
                var shengxingNextConf = HeroShengxingXML.GetShengxingConf(heroInfo.Star + 1);
                nextStarCount = shengxingNextConf.itemCnt - shengxingConf.itemCnt;
            }
        }
        else
        {
            var shengxingConf = HeroShengxingXML.GetShengxingConf(heroInfo.Star);
            nextStarCount = shengxingConf.itemCnt;
        }
        // Taken by reference from the hero's config, not copied.
        searchSignList = heroConf.searchSignList;
    }

    // 该伙伴可以触发的招募标记
    public List<int> SearchSignList
    {
        get
        {
            return searchSignList;
        }
    }

    public HeroConf HeroConf
    {
        get
        {
            return heroConf;
        }
    }

    public HeroInfo HeroInfoes
    {
        get
        {
            return heroInfo;
        }
    }

    public int HeroPartCount
    {
        get
        {
            return heroPartCount;
        }
    }

    public int NextStarCount
    {
        get
        {
            return nextStarCount;
        }
    }

    public bool IsGetted
    {
        get
        {
            return isGetted;
        }
    }

    public List<int> ChaseStateList
    {
        get
        {
            return chaseStateList;
        }
    }

    public List<int> ResultStateList
    {
        get
        {
            return resultStateList;
        }
    }


    public int InternalForce
    {
        get
        {
            return internalForce;
        }
    }

    /// <summary>
    /// Ascending comparer that returns the difference of the two values.
    /// </summary>
    private int SortList(int item1, int item2)
    {
        return item1 - item2;
    }

    private HeroInfo heroInfo;

    //已经拥有的碎片数量
    private int heroPartCount;

    //下一星级所需碎片数量
    private int nextStarCount;
    /// <summary>
    /// Defaults to 0 when it is not passed.
    /// </summary>
    private int internalForce;
    private bool isGetted;
    private HeroConf heroConf;
    private List<int> chaseStateList;
    private List<int> resultStateList;
    private List<int> searchSignList;
}
