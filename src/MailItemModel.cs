/*
 * Parses one mail record from a ByteArray in fixed order: id, state as an unsigned short, creation
 * time, a 51-byte title, a 401-byte body, reward count, then four reward slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailItemModel
{
    public uint mailId;
    public uint mailState;
    public uint createTime;
    public uint remainSecond;
    public string title;
    public string content;
    public uint rewardItemCount;
	public List<ItemSimpleInfo> rewardList;
	public List<ItemInfo> popRewardList;

    public MailItemModel(ByteArray data)
    {
        mailId = data.ReadUnsignedInt();
        mailState = data.ReadUnsignedShort();
        createTime = data.ReadUnsignedInt();
        title = data.ReadUTFBytes(51);
        content = data.ReadUTFBytes(401);
        rewardItemCount = data.ReadUnsignedShort();
		popRewardList = new List<ItemInfo>();
        rewardList = new List<ItemSimpleInfo>();
        // All four slots are always read to keep the stream position right, but only the first
        // rewardItemCount are kept. A count of 2 keeps slots 0 and 1 and discards 2 and 3.
        for (int i = 0; i < 4; i++)
        {
            ItemSimpleInfo itemSimpleInfo = new ItemSimpleInfo(data);
            if (rewardItemCount > i)
            {
                rewardList.Add(itemSimpleInfo);
				popRewardList.Add(itemSimpleInfo.Info);
            }
        }
    }
}
