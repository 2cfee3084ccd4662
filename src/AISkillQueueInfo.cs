using System;
using System.Collections.Generic;

public class AISkillQueueInfo: IComparable 
{
	public AITeamInfo TeamInfo;//雅?

	public int TeamSpeed;//雅小T
	public AIHeroInfo HeroInfo;//雅ず

	public int SkillID;//巷ヘID
	public int SkillSpeed;//巷ヘ小T
    public AISkillInfo SkillInfo;
	public int SelectTeamID;//眔计雅
	public int SelectHeroIndex;//眔计ず
    //Nbe
    public List<AISkillQueueInfo> prevSkillQueueList = new List<AISkillQueueInfo>();
    /*
	 * 纗タ铀矫薄
	*/
	public bool RefreshQueueInfo(List<AIHeroInfo> heroList)
	{
		bool isNeedRehidratation=false;
		if(SkillInfo.SkillConf.skillTransferCondition==1 && AIUtils.HadMarkTarget(heroList))
		{
			isNeedRehidratation=true;
			SkillInfo.SetPostconditionSkill();
			SkillID = SkillInfo.SkillID;
			SkillSpeed =HeroInfo.SpeedFix+ SkillInfo.SkillConf.SpeedRating;
			return  isNeedRehidratation;
		}
		return isNeedRehidratation;

	}
	/// <summary>
	/// Higher SkillSpeed goes first, then higher TeamSpeed. On a full tie MY_TEAM goes first, and
	/// entries of the same team compare equal.
	/// </summary>
	public int CompareTo(object obj)
	{
		AISkillQueueInfo teamInfo=(AISkillQueueInfo)obj;
		if(SkillSpeed<teamInfo.SkillSpeed)
		{
			return 1;
		}
		else if(SkillSpeed>teamInfo.SkillSpeed)
		{
			return -1;
		}
		else
		{
			if(TeamSpeed<teamInfo.TeamSpeed)
			{
				return 1;
			}
			else if(TeamSpeed>teamInfo.TeamSpeed)
			{
				return -1;
			}
			else
			{
				if(HeroInfo.TeamID==teamInfo.HeroInfo.TeamID)
				{
					return 0;
				}
				if(HeroInfo.TeamID==BattleTeamType.MY_TEAM)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}
		}
	}
}
