/*
 * Parses end time, rank and highest force as 4-byte values, then the reward claim state from one
 * byte.
 */
using UnityEngine;

public class Cmd_6884 
{
    public uint endTime;
    public int rank;
    public int maxForce;
    public uint bonusFlag;//领取状态：0没有奖励，1有奖励未领取，2已领奖

    public Cmd_6884(ByteArray data)
    {
        endTime = data.ReadUnsignedInt();
        rank = (int)data.ReadUnsignedInt();
        maxForce = (int)data.ReadUnsignedInt();
        bonusFlag = data.ReadUnsignedByte();
    }
}
