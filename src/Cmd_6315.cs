/*
 * Parses a task-list refresh reply: a 1-byte result, two 4-byte values and a 1-byte count. That
 * many RewardInfo entries follow, and each one reads its own fields from the same buffer in turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6315
{
    public int ret;
    public int left_time;
    public int refresh_count;
    public int size;
    public List<RewardInfo> TaskList;

    public Cmd_6315(ByteArray data)
    {
        ret = (int)data.ReadUnsignedByte();
        left_time = (int)data.ReadUnsignedInt();
        refresh_count = (int)data.ReadUnsignedInt();
        size = (int)data.ReadUnsignedByte();
        TaskList = new List<RewardInfo>();
        for (int i = 0; i < size; i++)
        {
            RewardInfo rewardInfo = new RewardInfo(data);
            TaskList.Add(rewardInfo);
        }
    }
}
