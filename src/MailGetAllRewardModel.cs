/*
 * Parses a claim-all reply: a count, then that many mail ids as unsigned ints, so a count of 0
 * gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailGetAllRewardModel
{
    public uint count;
    public List<uint> mailIdList;

    public MailGetAllRewardModel(ByteArray data)
    {
        count = data.ReadUnsignedInt();
        mailIdList = new List<uint>();
        for (int i = 0; i < count; i++)
        {
            uint mailId = data.ReadUnsignedInt();
            mailIdList.Add(mailId);
        }
    }
}
