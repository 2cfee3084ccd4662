/// <summary>
/// Holds one team-application condition: an AppOpenConf and a level range, replaced together by
/// UpdateApplyTeamCondition.
/// </summary>
public class ApplyTeamCondition
{
	public AppOpenConf appOpenConf;
	public uint minLevel;
	public uint maxLevel;

	public ApplyTeamCondition()
	{
	}

	public void UpdateApplyTeamCondition(AppOpenConf appOpenConf, uint minLevel, uint maxLevel)
	{
		this.appOpenConf = appOpenConf;
		this.minLevel = minLevel;
		this.maxLevel = maxLevel;
	}
}
