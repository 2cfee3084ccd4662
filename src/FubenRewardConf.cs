/*
 * Reads a reward row: an id, then a 100-length string that becomes two parallel lists when id is
 * nonzero. starList[i] and rewardList[i] come from the same SPLIT_5 group, so index i pairs a star
 * value with that group's ItemInfo list. Both lists stay null when id is 0.
 */
using System;
using System.Collections.Generic;

public class FubenRewardConf
{
    public int id;
    public List<int> starList;
    public List<List<ItemInfo>> rewardList;

    public FubenRewardConf() { }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        string rewardInfo;
        binayUtil.readUTFBytes(out rewardInfo, 100);

        if (id != 0)
        {
			starList = new List<int>();
			rewardList = new List<List<ItemInfo>>();
			int star = 0;
            string[] tempArray = rewardInfo.Split(Split.SPLIT_5);
            string[] starArray;
            string[] itemArray;
			ItemInfo itemInfo;
			List<ItemInfo> tempItemInfoList;
            foreach (string str in tempArray)
            {
				// Reassigning tempArray here doesn't disturb the outer foreach, which keeps
				// walking the array it started with.
				tempArray = str.Split(Split.SPLIT_2);
				tempItemInfoList = new List<ItemInfo>();
				foreach(string str1 in tempArray)
				{
		           //2-1:2;3-1:3
		            starArray = str1.Split(Split.SPLIT_4);
		            itemArray = starArray[1].Split(Split.SPLIT_1);
		            star = int.Parse(starArray[0]);
					itemInfo = new ItemInfo(null);
					itemInfo.ID= int.Parse(itemArray[0]);
					itemInfo.Count = int.Parse(itemArray[1]);
					tempItemInfoList.Add( itemInfo);
				}
				// star is overwritten for every entry, so the last entry of the group decides the
				// value added here.
				starList.Add(star);
				rewardList.Add(tempItemInfoList);
            }
        }
    }
}
