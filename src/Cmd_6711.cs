/*
 * Parses match statistics in wire order: daily wins, a bonus byte, weekly wins and total, a
 * level-bonus byte, cooldown, then 1-byte remaining and maximum counts.
 */
using UnityEngine;

public class Cmd_6711 {
    public int dayWinTime;
    public bool oneBonus;

    public int weekWinTime;
    public int weekTotalTime;

    public bool levelBonus;

    public int cd_times;

    public int leftTimes;
    public int maxTimes;

    public Cmd_6711(ByteArray data)
	{
        dayWinTime = (int)data.ReadUnsignedInt();
        // Any nonzero byte reads as true here, unlike the == 1 checks in other messages.
        oneBonus = (data.ReadUnsignedByte() == 0 ? false : true);

        weekWinTime = (int)data.ReadUnsignedInt();
        weekTotalTime = (int)data.ReadUnsignedInt();

        levelBonus = (data.ReadUnsignedByte() == 0 ? false : true);

        cd_times = (int)data.ReadUnsignedInt();

        leftTimes = (int)data.ReadUnsignedByte();
        maxTimes = (int)data.ReadUnsignedByte();
	}
}
