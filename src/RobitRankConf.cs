/*
 * Reads one row that maps a starting rank to id numbers: an integer, then a 64-byte text field
 * whose comma-separated values are parsed only for a nonzero start.
 */
using System;
using System.Collections.Generic;

//竞技场积分名次对应机器人boss难度配置表
public class RobitRankConf
{
    public int start; //名次开始
    public List<int> funbenIdList; //副本id 列表
	
    public RobitRankConf()
    {
    }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out start);
        string arrayStr;
        binayUtil.readUTFBytes(out arrayStr, 64);
        // For a zero start, funbenIdList stays null.
        if (start != 0)
        {
            funbenIdList = new List<int>();
            string[] ids = arrayStr.Split(',');
            foreach (string id in ids)
            {
                funbenIdList.Add(int.Parse(id));
            }
        }
    }
}
