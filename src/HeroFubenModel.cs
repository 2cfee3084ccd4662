/*
 * Reads historical max level, current level and reset count as one byte each, in that order.
 */
using UnityEngine;

public class HeroFubenModel
{
    public uint historyMaxLevel;
    public uint curLevel;
    public uint resetCount;
    public HeroFubenModel(ByteArray data)
    {
        historyMaxLevel = data.ReadUnsignedByte();
        curLevel = data.ReadUnsignedByte();
        resetCount = data.ReadUnsignedByte();
    }

    /// <summary>
    /// 当前关卡是否可以扫荡
    /// </summary>
    /// <returns></returns>
    public bool IsCanRadar()
    {
        // Sweeping is allowed while curLevel is at or below historyMaxLevel: max 8 with current 8
        // gives true, current 9 gives false.
        if (curLevel > historyMaxLevel)
        {
            return false;
        }
        return true;
    }
}
