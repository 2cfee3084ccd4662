/*
 * Reads a reward row for a fuben. Unless fubenID is 0 or type is 3, it splits three '/'-separated
 * strings into integer lists. Pieces of hurt and icon are parsed as they are, while each rewardNum
 * piece keeps only the number after ':'.
 */
using System.Collections.Generic;

public class HappyForestFubenRewardConf
{
    public int fubenID;
    public int type;

    string hurt;
    string rewardNum;
    string icon;

    public List<int> hurtList = new List<int>();
    public List<int> rewardNumList = new List<int>();
    public List<int> iconList = new List<int>();

    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out fubenID);
        binayUtil.readUnsignedInt(out type);
        binayUtil.readUTFBytes(out hurt, 128);
        binayUtil.readUTFBytes(out rewardNum, 128);
        binayUtil.readUTFBytes(out icon, 128);

        // The lists are created with the object and only appended to, so a second Read on the same
        // object adds to them. For example, rewardNum "1:5/2:7" gives 5 and 7.
        if (fubenID > 0 && type != 3)
        {
            string[] tmpArray;
            int i;
            tmpArray = hurt.Split('/');
            for (i = 0; i < tmpArray.Length; i++)
            {
                hurtList.Add(int.Parse(tmpArray[i]));
            }
            tmpArray = rewardNum.Split('/');
            for (i = 0; i < tmpArray.Length; i++)
            {
                string[] tmp;
                tmp = tmpArray[i].Split(':');
                rewardNumList.Add(int.Parse(tmp[1]));
            }
            tmpArray = icon.Split('/');
            for (i = 0; i < tmpArray.Length; i++)
            {
                iconList.Add(int.Parse(tmpArray[i]));
            }
        }
    }
}
