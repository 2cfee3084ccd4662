using UnityEngine;

/// <summary>
/// 字节工具
/// </summary>
public class ByteUtil
{
    public ByteUtil()
    {
    }
    /// <summary>
    /// 获取某位是否为1
    /// </summary>
    /// <param name="value"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool GetBit(uint value, int index)
    {
        // The OR leaves value unchanged only when that bit is already 1. C# masks a uint shift
        // count to its low five bits, so index 33 tests bit 1.
        return value == (value | 1u << index);
    }
    /// <summary>
    /// 设置某位是1或0
    /// </summary>
    /// <param name="value"></param>
    /// <param name="index"></param>
    /// <param name="boolean"></param>
    /// <returns></returns>
    public static uint SetBit(uint value, int index, bool boolean)
    {
        if (boolean)
        {
            value |= 1u << index;
        }
        else
        {
            value &= ~(1u << index);
        }

        return value;
    }

    /// <summary>
    /// 获取所有位的开关情况，低位在前
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool[] ToBitArray(uint value, int length)
    {
        bool[] result = new bool[length];

        for (int i = 0; i < length; i++)
        {
            // Bits are read low bit first. For example, value 5 with length 4 gives true, false,
            // true, false.
            result[i] = (value & 1u) == 1u;

            value >>= 1;
        }

        return result;
    }
}
