/*
 * Holds the gang trial status, read from a ByteArray in a fixed order: score, index and gang level
 * as unsigned ints, one byte for the passed flag, then a count followed by that many claimed tier
 * indices.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 门派试炼窟
/// </summary>
public class TrialModel
{
    /// <summary>
    /// 门派积分
    /// </summary>
    public uint score;
    /// <summary>
    /// 门派试炼副本索引
    /// </summary>
    public uint index;
    /// <summary>
    /// 门派等级
    /// </summary>
    public uint gangLevel;
    /// <summary>
    /// 是否完成
    /// </summary>
    public bool isPassed;
    /// <summary>
    /// 已经领取奖励的索引列表
    /// </summary>
    public List<uint> gettedIndexList;

    public TrialModel(ByteArray byteArray)
    {
        score = byteArray.ReadUnsignedInt();
        index = byteArray.ReadUnsignedInt();
        gangLevel = byteArray.ReadUnsignedInt();
        // Only a byte value of 1 counts as passed.
        isPassed = byteArray.ReadUnsignedByte() == 1;

        gettedIndexList = new List<uint>();
        uint getFirstRewardLength = byteArray.ReadUnsignedInt();
    
        for (int i = 0; i < getFirstRewardLength; i++)
        {
            gettedIndexList.Add(byteArray.ReadUnsignedInt());
        }
    }
}
