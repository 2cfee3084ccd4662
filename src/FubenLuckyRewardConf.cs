/*
 * Reads one lucky-reward row for a fuben as eight integers in a fixed order, ID through
 * isHighestQuality. Every value, flags included, is kept as a raw int with no conversion.
 */
using UnityEngine;

public class FubenLuckyRewardConf {

    public int ID;
    public int itemId;
    public int quality;
    public int count;
    public int itemType;
    public int rewardType;
    public int remainTime;
    public int isHighestQuality;
    public FubenLuckyRewardConf () {}
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out ID);
        binayUtil.readUnsignedInt(out itemId);
        binayUtil.readUnsignedInt(out quality);
        binayUtil.readUnsignedInt(out count);
        binayUtil.readUnsignedInt(out itemType);
        binayUtil.readUnsignedInt(out rewardType);
        binayUtil.readUnsignedInt(out remainTime);
        binayUtil.readUnsignedInt(out isHighestQuality);
    }

}
