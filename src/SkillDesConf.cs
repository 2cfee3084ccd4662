//系统主要功能:技能描述表
public class SkillDesConf
{
	public int ID; //技能ID
	public string Intro;//功能描述

	public SkillDesConf()
	{
	}

	public void Read(byte[] buf, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt(out ID);
		// The description is read from a fixed 384-byte text slot after the ID.
		binayUtil.readUTFBytes(out Intro, 384);
	}
}
