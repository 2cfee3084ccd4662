/// <summary>
/// 抽卡展示信息
/// </summary>
public class CardRewardInfo : ItemSimpleInfo
{
    public bool isHeroExchange;
    public bool isHero;
    /// <summary>
    /// Reads the ID, then the count (both unsigned 32-bit values cast to int), then one byte where
    /// only 1 marks a hero exchange. With null data, every field keeps its default.
    /// </summary>
    public CardRewardInfo(ByteArray data = null)
        : base(null)
    {
        if (data != null)
        {
            this.ID = (int)data.ReadUnsignedInt();
            this.Count = (int)data.ReadUnsignedInt();
            isHeroExchange = (data.ReadUnsignedByte() == 1) ? true : false;
            isHero = IsHero(this.ID);
        }
    }

    /// <summary>
    /// An exchange card takes its hero id from the item config entry for ID. Otherwise ID itself is
    /// returned.
    /// </summary>
    public int GetHeroId()
    {
        if (isHeroExchange)
        {
            return SingletonInstance<ConfigManager>.Instance.itemConfMap[this.ID].HeroId;
        }
        return this.ID;
    }

    /// <summary>
    /// An id counts as a hero only when it is missing from the item table and present in the hero
    /// table. An id found in both tables is treated as an item.
    /// </summary>
    private bool IsHero(int id)
    {
        if (!SingletonInstance<ConfigManager>.Instance.itemConfMap.ContainsKey(id) && SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(id))
        {
            return true;
        }
        return false;
    }
}
