/*
 * Holds a hero, a glod amount, and lists of item IDs, counts and ItemInfos.
 */
using System.Collections.Generic;

public class LianhuaChongshengModel
{
    public HeroInfo hero = null;
    public int glod = 0;
    public List<int> itemList = null;
    public List<int> itemCountList = null;
    public List<ItemInfo> itemInfoList = null;
}
