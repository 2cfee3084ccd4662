//SABC评价奖励表
public class SabcAwardConf
{
    public int grade; //评价等级
    public int money; //金币奖励
    public int exp;//将魂奖励

    public SabcAwardConf()
    {
    }

    /// <summary>
    /// Reads grade, money and exp in the record's own order, which must match the binary layout.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out grade);		
		binayUtil.readUnsignedInt(out money);
		binayUtil.readUnsignedInt(out exp);
    }
}
