//封印等级表
public class SealLevelConf
{
    public int fengling_level;  //等阶
    public string fengling_item;//消耗物品
    public int attr_add_6;      //暴击率变化值(单位万分比)
    public int attr_add_7;      //暴击伤害变化值(单位万分比)
    public int attr_add_8;      //抵抗暴击变化值(单位万分比)
    public int attr_add_9;      //恢复率变化值(单位万分比)
    public int attr_add_10;     //防御穿透变化值(单位万分比)

    //以上属性数值在调用物品表内的数值后除以10000再显示

    public SealLevelConf()
    {
    }

    /// <summary>
    /// Reads the level, then a 48-byte item text kept unsplit, then the five change values. The
    /// order and widths must match the binary record exactly, or every later field shifts.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out fengling_level);
        binayUtil.readUTFBytes(out fengling_item, 48);
        binayUtil.readUnsignedInt(out attr_add_6);
        binayUtil.readUnsignedInt(out attr_add_7);
        binayUtil.readUnsignedInt(out attr_add_8);
        binayUtil.readUnsignedInt(out attr_add_9);
        binayUtil.readUnsignedInt(out attr_add_10);
    }
}
