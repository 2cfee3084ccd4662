/// <summary>
/// One record read from a binary reader: id, a name of width 64, seven numbers in declared order,
/// then otherAttr of width 128. Each read advances the reader, so the field order must match the
/// record layout.
/// </summary>
public class YSConf {

	public int id;
	public string name;
	public int level;
	public int quality;
	public int type;
	public int mainPro;
	public int decChipId;
	public int desGetGold;
	public int desChipNums;
	public string otherAttr;

	public YSConf() {

	}

	public void Read(byte[] buf, BinayUtil binayUtil)
	{
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out name, 64);
        binayUtil.readUnsignedInt(out level);
        binayUtil.readUnsignedInt(out quality);
        binayUtil.readUnsignedInt(out type);
        binayUtil.readUnsignedInt(out mainPro);
        binayUtil.readUnsignedInt(out decChipId);
        binayUtil.readUnsignedInt(out desGetGold);
        binayUtil.readUnsignedInt(out desChipNums);
        binayUtil.readUTFBytes(out otherAttr, 128);
	}
}
