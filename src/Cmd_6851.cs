/*
 * Reads a 1-byte gift count, then that many Giftinfo entries, each parsing itself from the same
 * buffer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6851 
{
    public int cnt;
    public List<Giftinfo> giftList = new List<Giftinfo>();
    public Cmd_6851(ByteArray data)
    {
        cnt = (int)data.ReadUnsignedByte();
        for (int i = 0; i < cnt; i++)
        {
            Giftinfo infoData = new Giftinfo(data);
            giftList.Add(infoData);
        }
    }
}
