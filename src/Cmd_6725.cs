/*
 * Parses the arena shop: coin score, refresh time, then a 4-byte count of item pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6725
{
    public int score;
    public int refreshTime;
    public Dictionary<int, int> itemDictionary;
    public Cmd_6725(ByteArray data)
    {
        //竞技场币数量
        score = (int)data.ReadUnsignedInt();
        //刷新剩余时间
        refreshTime = (int)data.ReadUnsignedInt();
       
        //商品信息
        itemDictionary = new Dictionary<int, int>();
        int len = (int)data.ReadUnsignedInt();
        for (int i = 0; i < len; i++) {
            // The first read becomes the key; a repeated key makes Dictionary.Add throw
            // ArgumentException.
            itemDictionary.Add((int)data.ReadUnsignedInt(),(int)data.ReadUnsignedInt());
        }
    }
}
