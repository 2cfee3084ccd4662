/*
 * Parses remaining count, cooldown and total damage as 4-byte values, then a 1-byte count of
 * 4-byte item ids collected into rewardList, so at most 255 rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6671 
{
    public uint leftCount;
    public uint leftCD;
    public uint totalHurt;
    public List<int> rewardList;
    public Cmd_6671(ByteArray data)
    {
        rewardList = new List<int>();
        leftCount = data.ReadUnsignedInt();
        leftCD = data.ReadUnsignedInt();
        totalHurt = data.ReadUnsignedInt();
        int rewardCount = (int)data.ReadUnsignedByte();
        for (int i = 0; i < rewardCount; i++)
        {
            int itemID = (int)data.ReadUnsignedInt();
            rewardList.Add(itemID);

        }
    }
}
