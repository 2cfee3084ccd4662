/*
 * Builds skill-cast queue entries for an AI battle team and applies skill buffs to heroes. Passive
 * skills that are off cooldown become queue entries with default targets. Pursue chains
 * recursively append follow-up skills from teammates, limited by each skill's cast count, and
 * reset those counts when a chain ends. Buffs are created per buff ID with a cloned attacker
 * snapshot and applied only when the buff formula allows. Cooldowns are per-skill team state:
 * SetSkillCdInfo loads starting values and SkillCdSyncInfo counts them down.
 */
using System.Collections.Generic;

public class AISkillProcess
	{
	/// <summary>
	/// Appends to and returns the same list it was given, adding one entry per passive skill whose
	/// CD is zero or below.
	/// </summary>
	public static List<AISkillQueueInfo> GetSkillQueueListInfo( List<AISkillQueueInfo> skillQueueList,AITeamInfo team )
		{
		foreach ( AIHeroInfo heroInfo in team.HeroList )
			{
			List<AISkillInfo> skillList = heroInfo.GetPassiveSkill();
			foreach ( AISkillInfo skillInfo in skillList )
				{
				if ( skillInfo.CD <= 0 )
					{
					AISkillQueueInfo queueInfo = GetAISkillQueueInfo( heroInfo,skillInfo,team,0,0 );  //被动技，填默认值
					skillQueueList.Add( queueInfo );
					}
				}

			}
		return skillQueueList;
		}

	/// <summary>
	/// Speed is the hero's SpeedFix plus the skill config's SpeedRating, so a SpeedFix of 10 and a
	/// SpeedRating of 5 give a SkillSpeed of 15.
	/// </summary>
	public static AISkillQueueInfo GetAISkillQueueInfo( AIHeroInfo heroInfo,AISkillInfo skillInfo,AITeamInfo team,int selectTeamID,int selectHeroIndex )
		{            //selectTeamID,selectHeroIndex  被动技能，没有目标，填默认值
		AISkillQueueInfo queueInfo = new AISkillQueueInfo();
		queueInfo.TeamInfo = team;
		queueInfo.TeamSpeed = team.TeamSpeed;
		queueInfo.HeroInfo = heroInfo;
		queueInfo.SkillInfo = skillInfo;
		queueInfo.SkillID = skillInfo.SkillID;
		queueInfo.SkillSpeed = heroInfo.SpeedFix + skillInfo.SkillConf.SpeedRating;
		queueInfo.SelectTeamID = selectTeamID;
		queueInfo.SelectHeroIndex = selectHeroIndex;
		return queueInfo;
		}

	/// <summary>
	/// For each buff ID in the skill's config, builds a buff lasting the config's round count and
	/// applies it to heroInfo only if CalculateAddBuff passes; an empty buff list does nothing.
	/// </summary>
	public static void CalculateSkillBuffInfo( AISkillQueueInfo queueInfo,AIHeroInfo heroInfo )
		{
		if ( queueInfo.SkillInfo.SkillConf.buffList.Count > 0 )
			{
			for ( int i = 0 ; i < queueInfo.SkillInfo.SkillConf.buffList.Count ; i++ )
				{
				AIBuffInfo buffInfo = new AIBuffInfo();
				buffInfo.BuffID = queueInfo.SkillInfo.SkillConf.buffList[ i ];
				buffInfo.RemainTime = buffInfo.buffConf.round;
				buffInfo.AttackHeroInfo = queueInfo.HeroInfo;
				buffInfo.cloneAttackHeroInfo = queueInfo.HeroInfo.Clone();     //创建一个克隆的攻击者，这样后续计算目标状态时，可以用之前的状态去计算，不会出现后续攻击者受到技能buff，影响目标状态

				if ( AIBuffFormula.CalculateAddBuff( queueInfo.HeroInfo,heroInfo,buffInfo.buffConf ) )
					{
					AIBuffProcess.BattleAllBuffEffectInfo( buffInfo,heroInfo );
					}
				}
			}
		}

    /// <summary>
    /// 计算增加单个技能的buff
    /// </summary>
    /// <param name="buffID"></param>
    /// <param name="attacker"></param>
    /// <param name="target"></param>
	public static void CalcluateAddSingleBuff(int buffID, AIHeroInfo attacker, AIHeroInfo target)
	{
		// Uses the same buff setup as CalculateSkillBuffInfo, but for one given buff ID and an
		// explicit attacker.
		AIBuffInfo buffInfo = new AIBuffInfo();
		buffInfo.BuffID = buffID;
		buffInfo.RemainTime = buffInfo.buffConf.round;
		buffInfo.AttackHeroInfo = attacker;
		buffInfo.cloneAttackHeroInfo = attacker.Clone();     //创建一个克隆的攻击者，这样后续计算目标状态时，可以用之前的状态去计算，不会出现后续攻击者受到技能buff，影响目标状态

		if (AIBuffFormula.CalculateAddBuff(attacker, target, buffInfo.buffConf))
		{
			AIBuffProcess.BattleAllBuffEffectInfo(buffInfo, target);
		}
	}

	/// <summary>
	/// A teammate's pursue skill matching the trigger's OutputPursueType is a candidate if it is
	/// usable, below its total cast count, and the target lacks the avoid-pursue state.
	/// </summary>
	public static void PursueSkillQueueList( List<AISkillQueueInfo> skillQueueList,AISkillQueueInfo queueInfo,AIHeroInfo targetHero )
		{
		List<AISkillQueueInfo> list = new List<AISkillQueueInfo>();
		AISkillQueueInfo qinfo = new AISkillQueueInfo();
		foreach ( AIHeroInfo hero in queueInfo.TeamInfo.HeroList )
			{
			AISkillInfo skillInfo = hero.GetPursueSkillByType( queueInfo.SkillInfo.SkillConf.OutputPursueType );
			if ( skillInfo != null )
				{
				if ( AIUtils.GetPursueSkillUseable( hero,skillInfo.SkillID ) && skillInfo.CountCastCnt < skillInfo.totalCastCnt &&!targetHero.ContainAvoidPursueBuffState())
					{
					qinfo = GetAISkillQueueInfo( hero,skillInfo,queueInfo.TeamInfo,targetHero.TeamID,targetHero.Index );
					if ( hero.HeroID == queueInfo.HeroInfo.HeroID && hero.Index == queueInfo.HeroInfo.Index ) //主角在第一个，连续两次释放相同的技能
						{
						// When the triggering hero itself qualifies, its entry goes to the front
						// and the scan stops, so later teammates are not considered before
						// sorting.
						list.Insert( 0,qinfo );
						break;
						}
					list.Add( qinfo );
					}
				}
			}
		// The first candidate after sorting is queued, its cast count rises, and it becomes the
		// next trigger; the recursion ends once no skill remains under its cast limit.
		list.Sort( AIUtils.SortSkillQueue );
		if ( list.Count > 0 )
			{
			qinfo = list[ 0 ];
			skillQueueList.Add( qinfo );
			qinfo.SkillInfo.CountCastCnt++;
			PursueSkillQueueList( skillQueueList,qinfo,targetHero );
			}
		else
			{
			// When the chain ends, every skill's cast count in the team resets to zero so the next
			// chain starts fresh.
			foreach ( AIHeroInfo heroInfo in queueInfo.TeamInfo.HeroList )
				{
				foreach ( AISkillInfo skillInfo in heroInfo.SkillList )
					{
					skillInfo.CountCastCnt = 0;
					}
				}
			}
		}

	// 技能CD 同步
	public static void  SkillCdSyncInfo( AITeamInfo team )
		{
		// Lowers each skill's CD by one per call with no lower bound, and GetSkillQueueListInfo
		// treats any CD at zero or below as ready.
		foreach ( AIHeroInfo hero in team.HeroList )
			foreach ( AISkillInfo skillInfo in hero.SkillList )
				skillInfo.CD--;
		} // end SkillCdSyncInfo

	// 设置技能CD
	public static void  SetSkillCdInfo( AITeamInfo team )
		{
		// Resets every skill's CD to its config PreviousCD.
		foreach ( AIHeroInfo hero in team.HeroList )
			foreach ( AISkillInfo skillInfo in hero.SkillList )
				skillInfo.CD = skillInfo.SkillConf.PreviousCD;
		} // end SetSkillCdInfo
	}
