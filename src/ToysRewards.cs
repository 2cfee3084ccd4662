/*
 * One reward row read in order: a number, a coin amount and a reward text of width 256.
 */
using UnityEngine;

public class ToysRewards
{
    public int guanka_no;
    public int ghost_coin;
    public string item1;

    public ToysRewards()
    {
    }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out guanka_no);
        binayUtil.readUnsignedInt(out ghost_coin);
        binayUtil.readUTFBytes(out item1, 256);
    }
}
