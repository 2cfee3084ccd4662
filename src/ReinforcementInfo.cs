/// <summary>
/// Holds one reinforcement entry, read from data in fixed order: ID as a ulong, Index as a ushort,
/// ReinforcementID as a uint, Name as 33 bytes, SkillID as a uint, Star as a ushort and Quality as
/// a uint. With null data every field keeps its default. GetQualityName finds the skill name
/// through the reinforcement config and colours it by quality, adding "+level" when the level is
/// nonzero. Clone copies every field into the target.
/// </summary>
public class ReinforcementInfo{
	public ulong ID;
	public int Index;//觉醒位置
	public int ReinforcementID;//选中觉醒ID
	public string Name;//幽灵名字 前端专用
	public int SkillID;//幽灵技能ID
	public int Star;
	public int Quality;//幽灵品质

	public ReinforcementInfo(ByteArray data=null)
	{
		if(data != null){
			ID = data.ReadUnsignedLong();
			Index = (int)data.ReadUnsignedShort();
			ReinforcementID =(int)data.ReadUnsignedInt();
			Name = data.ReadUTFBytes(33);
			SkillID = (int)data.ReadUnsignedInt();
			Star=(int)data.ReadUnsignedShort();
			Quality =(int)data.ReadUnsignedInt();
		}
	}
	public string GetQualityName(){
        int l = ReinforcementQuality.GetQualityLevel(Quality);
        if (l == 0)
            return QualityColor.GetColorText(SingletonInstance<ConfigManager>.Instance.skillMap[SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[ReinforcementID].ID].Name, ReinforcementQuality.GetQualityType(Quality));

        return QualityColor.GetColorText(SingletonInstance<ConfigManager>.Instance.skillMap[SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[ReinforcementID].ID].Name + "+" + ReinforcementQuality.GetQualityLevel(Quality), HeroQuality.GetQualityType(Quality));
    }
	public void Clone(ReinforcementInfo info)
	{
		info.ID               = ID;
		info.Index            = Index;
		info.ReinforcementID    = ReinforcementID;
		info.Name             = Name;
		info.SkillID          = SkillID;
		info.Star             = Star;
		info.Quality          = Quality;
	}
}
