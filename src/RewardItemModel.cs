/*
 * Reads one reward from a ByteArray: a reward id and its count, both unsigned ints.
 */
using UnityEngine;

public class RewardItemModel
{
    public uint rewardId;
    public uint num;

    public RewardItemModel(ByteArray data)
    {
        rewardId = data.ReadUnsignedInt();
        num = data.ReadUnsignedInt();
    }
}
