/*
 * Reads eight 1-byte values in pairs (zhi, ri, xuan and camp, each followed by a count). canRecive
 * reports whether any task kind unlocked at the player's level has its flag at 1.
 */
using UnityEngine;

public class Cmd_6319
{
    public int zhi;
    public int zhiNum;
    public int ri;
    public int riNum;
    public int xuan;
    public int xuanNum;
    public int camp;
    public int campNum;
    public Cmd_6319(ByteArray data)
    {
        zhi = (int)data.ReadUnsignedByte();
        zhiNum = (int)data.ReadUnsignedByte();
        ri = (int)data.ReadUnsignedByte();
        riNum = (int)data.ReadUnsignedByte();
        xuan = (int)data.ReadUnsignedByte();
        xuanNum = (int)data.ReadUnsignedByte();
        camp = (int)data.ReadUnsignedByte();
        campNum = (int)data.ReadUnsignedByte();
    }
    /// <summary>
    /// Each level tier adds one more flag to the check. For example, a level at or above
    /// richangOpenLevel but below xuangshangOpenLevel checks only zhi and ri, so xuan == 1 on its
    /// own returns false. Global.ActorInfo must be set.
    /// </summary>
    public bool canRecive()
    {
        if (Global.ActorInfo.Level < TaskManager.richangOpenLevel)
        {
            if (zhi == 1)
            {
                return true;
            }
            
        }
        else if (Global.ActorInfo.Level < TaskManager.xuangshangOpenLevel)
        {
            if (zhi == 1 || ri == 1)
            {
                return true;
            }
        }
        else if (Global.ActorInfo.Level < TaskManager.campOpenLevel)
        {
            if (zhi == 1 || ri == 1 || xuan == 1)
            {
                return true;
            }
        }
        else
        {
            if (zhi == 1 || ri == 1 || xuan == 1 || camp == 1)
            {
                return true;
            }
        }
        return false;
    }
}
