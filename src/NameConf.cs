/*
 * Holds one row of the random-name table, read from binary as five strings in order. The first
 * four have size 6 and the nickname has size 12; the buf argument isn't used.
 */
using UnityEngine;

//读取随机名字表Xml
public class NameConf
{
    //姓
    public string BoyName_1;
    public string BoyName_2;
    public string GrilName_1;
    public string GrilName_2;
    public string nickName;

    #region 读取二进制
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUTFBytes(out BoyName_1, 6);
        binayUtil.readUTFBytes(out BoyName_2, 6);
        binayUtil.readUTFBytes(out GrilName_1, 6);
        binayUtil.readUTFBytes(out GrilName_2, 6);
        binayUtil.readUTFBytes(out nickName, 12);
    }

    #endregion
}
