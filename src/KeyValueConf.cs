using UnityEngine;
/// <summary>
/// 宠物配置
/// </summary>
public class KeyValueConf {
    /// <summary>
    /// A generic key/value pair; BUBBLE_MAX_COUNT_ID is the key whose value caps pet bubbles.
    /// </summary>
    public int key; //类型
    public int value; //值
    /*宠物泡泡最大数*/
    public static int BUBBLE_MAX_COUNT_ID = 28;

    /// <summary>
    /// 读取二进制配置
    /// </summary>
    /// <param name="bytes">Bytes.</param>
    /// <param name="binayUtil">Binay util.</param>
    public void Read(byte[] bytes, BinayUtil binayUtil) {
        binayUtil.readUnsignedInt(out key);
        binayUtil.readUnsignedInt(out value);
    }
}
