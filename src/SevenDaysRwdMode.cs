/*
 * Reward entry read from a ByteArray as three unsigned bytes: day, index, code, in that order.
 */
using UnityEngine;

public class SevenDaysRwdMode
{
    public uint day;

    public uint index;

    public uint code;

    public SevenDaysRwdMode(ByteArray byteArray)
    {
        day = byteArray.ReadUnsignedByte();
        index = byteArray.ReadUnsignedByte();
        code = byteArray.ReadUnsignedByte();
    }
}
