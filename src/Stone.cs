//宝石表
public class Stone
{
    /// <summary>
    /// Reads fields in record order: the id, a 32-byte name, then seven integers. Each value is
    /// stored exactly as read, so links such as nextID are not checked here.
    /// </summary>
    public int id;             //宝石编号
    public string name;        //宝石名字
    public int stoneLevel;     //宝石级别
    public int nextID;         //下一级宝石编号
    public int stoneType;      //宝石类型
    public int addProperty;    //宝石加成属性
    public int composeNums;    //合成宝石所需要的宝石数
    public int Exp;            //经验值
    /// <summary>
    /// totalExp is read from the record rather than summed from Exp values.
    /// </summary>
    public int totalExp;       //总共经验值
    public Stone()
    {
    }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out name, 32);

        binayUtil.readUnsignedInt(out stoneLevel);
        binayUtil.readUnsignedInt(out nextID);
        binayUtil.readUnsignedInt(out stoneType);
        binayUtil.readUnsignedInt(out addProperty);

        binayUtil.readUnsignedInt(out composeNums);
        binayUtil.readUnsignedInt(out Exp);
        binayUtil.readUnsignedInt(out totalExp);

    }
}
