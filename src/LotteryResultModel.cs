/*
 * Parses a lottery result: three unsigned bytes (success, type, entry count), then that many
 * CardRewardInfo records. Each record is kept in list and also goes into heroList or itemList.
 */
using System.Collections.Generic;

public class LotteryResultModel
{
    public uint success;
    public uint type;

    public uint size;//list的数据

    public List<CardRewardInfo> list;
    public List<CardRewardInfo> itemList;
    public List<CardRewardInfo> heroList;

    public LotteryResultModel(ByteArray data)
    {
        success = data.ReadUnsignedByte();
        type = data.ReadUnsignedByte();
        size = data.ReadUnsignedByte();
        list = new List<CardRewardInfo>();
        itemList = new List<CardRewardInfo>();
        heroList = new List<CardRewardInfo>();
        for (int i = 0; i < size; i++)
        {
            var info = new CardRewardInfo(data);
            list.Add(info);
            // Hero and hero-exchange rewards go to heroList; every other reward goes to itemList.
            if (info.isHero || info.isHeroExchange)
            {
                heroList.Add(info);
            }
            else
            {
                itemList.Add(info);
            }
        }
    }

    public void Clear ()
    {
        // The constructor creates all three lists together, so checking list alone covers the
        // other two.
        if (list != null)
        {
            list.Clear();
            itemList.Clear();
            heroList.Clear();
        }
    }
}
