/*
 * Reads a 4-byte count, then that many 4-byte values into freeList, which stays empty when the
 * count is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6713
{
    public List<int> freeList;
    public Cmd_6713(ByteArray data)
    {
        freeList = new List<int>();
        int len = (int)data.ReadUnsignedInt();
        for (int i = 0; i < len; i++)
        {
            freeList.Add((int)data.ReadUnsignedInt());
        }
    }
}
