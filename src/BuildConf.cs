/*
 * Holds one building row from a binary record: id, name, model resource, type, interaction
 * distance, two durations and an ordering index. Read fills them through BinayUtil in declaration
 * order. Changing that order changes which stored value lands in which field.
 */
using UnityEngine;

public class BuildConf
{
    //建筑ID
    public int id;
    //建筑物名字
    public string name;
    //模型资源ID
    public int resId;
    //建筑物类型
    public int type;
    //可交互距离(米)
    public int interactiveDis;
    //建筑物描述  
    public string des;
    //交互需要持续的时间
    public int interactiveTime;
    //从交互开始到接受奖励持续的时间
    public int continueTime;
    //顺序
    public int index;

    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out resId);
        binayUtil.readUnsignedInt(out type);
        binayUtil.readUnsignedInt(out interactiveDis);
        binayUtil.readUTFBytes(out des, 128);
        binayUtil.readUnsignedInt(out interactiveTime);
        binayUtil.readUnsignedInt(out continueTime);
        binayUtil.readUnsignedInt(out index);
    }

}
