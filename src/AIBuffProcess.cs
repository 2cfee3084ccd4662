/*
 * Runs the buff side of a battle round over lists of AIHeroInfo. Round buffs cure or damage each
 * living hero and are reported per hero, remaining times are counted down and expired buffs
 * dropped, and newly applied buffs pass MianYi, Fantan and stacking checks before they join a
 * hero's BuffList. Reborn and copy helpers bring dead heroes back at a percentage of Blood, or
 * kill copies whose lifetime has run out. The methods change the heroes they are given, add to the
 * lists the caller passes in, and return those same lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIBuffProcess
{
	public AIBuffProcess ()
	{
	}
	
	/// <summary>
	/// Heroes are visited from last to first, and only those with BloodCurrent above zero take
	/// part. A hero gets an entry only when at least one of its buffs changed its blood. The
	/// rebirth check runs after the buff damage, and it needs IsDead, so here it can revive only a
	/// hero that this round's buff damage has just killed.
	/// </summary>
	public static List<BattleBuffAttackInfo> GetBattleBuffAttackInfoList (List<BattleBuffAttackInfo> battleBuffAttackList, List<AIHeroInfo> heroInfoList, List<BattleRebornHeroInfo> rebornList)
	{
		for (int i = heroInfoList.Count - 1; i>=0; i--) {
			AIHeroInfo info = heroInfoList [i];
			BattleBuffAttackInfo buffAttackInfo = new BattleBuffAttackInfo ();
			if (info.BloodCurrent > 0) {
				buffAttackInfo = GetBattleBuffAttackInfo (info);
				if (buffAttackInfo.AttackList.Count > 0) {
					battleBuffAttackList.Add (buffAttackInfo);
				}
				BattleRebornHeroInfo rebornInfo = GetProbalilityRebornHeroInfo (info);
				if (rebornInfo != null) {
					rebornList.Add (rebornInfo);
				}
			}
		}
		return battleBuffAttackList;
	}
	
	/// <summary>
	/// Buffs are applied from the end of BuffList backward, and the loop stops once the hero dies,
	/// so buffs at lower indices do not fire on a hero that is already dead.
	/// </summary>
	static BattleBuffAttackInfo GetBattleBuffAttackInfo (AIHeroInfo heroInfo)
	{
		BattleSingleBuffAttackInfo buffAttackInfo = new BattleSingleBuffAttackInfo ();
		BattleBuffAttackInfo effectBuffAttackInfo = new BattleBuffAttackInfo ();
		effectBuffAttackInfo.HeroInfo = heroInfo.BattleHeroSimpleInfo;
		for (int j = heroInfo.BuffList.Count - 1; j >= 0; j--) {
			if (!heroInfo.IsDead) {
				AIBuffInfo buffInfo = heroInfo.BuffList [j];
				buffAttackInfo = GetBattleBuffEffect (buffInfo, heroInfo);
				// A BuffID of zero is the default left by GetBattleBuffEffect when the buff has no
				// per-round effect, so such buffs are not reported.
				if (buffAttackInfo.BuffID != 0) {
					effectBuffAttackInfo.AttackList.Add (buffAttackInfo);
				}
			} else {
				break;
			}
		}
		return effectBuffAttackInfo;
	}
	
	/// <summary>
	/// A flat per-round amount (paramIndex) is checked before a percentage amount (percentReduce),
	/// and at most one of them applies. Buffs cure and debuffs deal damage of type NORMAL.
	/// BloodCurrent is read after the change, so the report shows blood after the effect. If
	/// neither branch applies, the result keeps its default values, including BuffID 0.
	/// </summary>
	static BattleSingleBuffAttackInfo GetBattleBuffEffect (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		BattleSingleBuffAttackInfo attackInfo = new BattleSingleBuffAttackInfo ();
		int value = 0;
		if (SkillBuff.IsRoundBuff (buffInfo.buffConf.paramIndex) && !heroInfo.IsDead) {
			value = AIBuffFormula.RoundBuffFormula (buffInfo);
			if (SkillBuff.IsBuff (buffInfo.buffConf.isDebuff)) {
				heroInfo.ReceiveCure (value);
				attackInfo.BuffID = buffInfo.BuffID;
				attackInfo.AttackType = (int)BattleEnum.BattleAttackType.CURE;
				attackInfo.BloodChange = value;
				attackInfo.BloodCurrent = heroInfo.BloodCurrent;
			} else {
				heroInfo.ReceiveDamage (value);
				attackInfo.BuffID = buffInfo.BuffID;
				attackInfo.AttackType = (int)BattleEnum.BattleAttackType.NORMAL;
				attackInfo.BloodChange = value;
				attackInfo.BloodCurrent = heroInfo.BloodCurrent;
			}
		} else if (SkillBuff.IsRoundBuff (buffInfo.buffConf.percentReduce) && !heroInfo.IsDead) {
			value = AIBuffFormula.RoundBuffPercentFormula (buffInfo, heroInfo);
			if (SkillBuff.IsBuff (buffInfo.buffConf.isDebuff)) {
				heroInfo.ReceiveCure (value);
				attackInfo.BuffID = buffInfo.BuffID;
				attackInfo.AttackType = (int)BattleEnum.BattleAttackType.CURE;
				attackInfo.BloodChange = value;
				attackInfo.BloodCurrent = heroInfo.BloodCurrent;
			} else {
				heroInfo.ReceiveDamage (value);
				attackInfo.BuffID = buffInfo.BuffID;
				attackInfo.AttackType = (int)BattleEnum.BattleAttackType.NORMAL;
				attackInfo.BloodChange = value;
				attackInfo.BloodCurrent = heroInfo.BloodCurrent;
			}
		}
		return attackInfo;
	}
	
	/// <summary>
	/// Lists the BuffIDs still running on every hero with BloodCurrent above zero; dead heroes get
	/// no entry. When isRoundFinish is true, each RemainTime is lowered first, so a buff at 1 drops
	/// to 0, is removed and is not reported. When it is false, the same buff stays. IDs are added
	/// in reverse BuffList order.
	/// </summary>
	public static List<BattleBuffSyncInfo> GetBattleBuffSyncInfoList (List<BattleBuffSyncInfo> bufferSyncList, List<AIHeroInfo> heroInfoList, bool isRoundFinish = true)
	{
		foreach (AIHeroInfo heroInfo in heroInfoList) {
			if (heroInfo.BloodCurrent > 0) {
				BattleBuffSyncInfo buffInfo = new BattleBuffSyncInfo ();
				buffInfo.HeroInfo = heroInfo.BattleHeroSimpleInfo;
				buffInfo.BuffList = new List<int> ();
				if (heroInfo.BuffList.Count > 0) {
					// Iterating backward keeps the not-yet-visited indices valid when removal
					// shrinks BuffList.
					for (int j = heroInfo.BuffList.Count - 1; j >= 0; j--) {
						AIBuffInfo buffIconInfo = heroInfo.BuffList [j];
						if (isRoundFinish) {
							buffIconInfo.RemainTime--;
						}
						if (buffIconInfo.RemainTime <= 0) {
							heroInfo.RemoveBuffInfoFromBuffList (buffIconInfo);
						} else {
							buffInfo.BuffList.Add (buffIconInfo.BuffID);
						}
					}
				}
				bufferSyncList.Add (buffInfo);
			}
		}
		return bufferSyncList;
	}
	
	/// <summary>
	/// Positive buffs go through BattleBuffEffectInfo and debuffs straight to CheckAddAIBuffInfo.
	/// Every branch below ends in CheckAddAIBuffInfo, directly or through a helper that only calls
	/// it.
	/// </summary>
	public static void BattleAllBuffEffectInfo (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		if (SkillBuff.IsBuff (buffInfo.buffConf.isDebuff)) {
			BattleBuffEffectInfo (buffInfo, heroInfo);
		} else {
			BattleDeBuffEffectInfo (buffInfo, heroInfo);
		}
	}
	
	static void BattleDeBuffEffectInfo (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		CheckAddAIBuffInfo (buffInfo, heroInfo);
	}
	
	static void BattleBuffEffectInfo (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		if (SkillBuff.IsRoundBuff (buffInfo.buffConf.percentReduce)) {
			CheckAddAIBuffInfo (buffInfo, heroInfo);
		} else if (SkillBuff.IsRoundBuff (buffInfo.buffConf.mianyiDebuff)) {
			RemoveALLDebuffProcess (buffInfo, heroInfo);
		} else if (SkillBuff.IsRoundBuff (buffInfo.buffConf.rebackDebuff)) {
			RemoveAndRebackDebuffProcess (buffInfo, heroInfo);
		} else {
			CheckAddAIBuffInfo (buffInfo, heroInfo);
		}
	}
	
	static AIHeroInfo ShangHaiXiShouBuffProcess (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
   {
		heroInfo = CheckAddAIBuffInfo (buffInfo, heroInfo);
		return heroInfo;
	}
	
	static AIHeroInfo RemoveALLDebuffProcess (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		CheckAddAIBuffInfo (buffInfo, heroInfo);
		return heroInfo;
	}
	
	static AIHeroInfo RemoveAndRebackDebuffProcess (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		CheckAddAIBuffInfo (buffInfo, heroInfo);
		return heroInfo;
	}
	
	static AIHeroInfo HeroAttributeBuffProcess (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		CheckAddAIBuffInfo (buffInfo, heroInfo);
		return heroInfo;
	}
	
	/// <summary>
	/// Non-debuffs are added without checks. A debuff is dropped if the target has the MianYi
	/// debuff state. If the target has a Fantan state and the source's Fantan count is at least the
	/// target's, the debuff lands and both sides lose Fantan buffs. Otherwise the debuff is sent
	/// back: AttackHeroInfo on the same buffInfo becomes the target, and the check reruns on the
	/// old source.
	/// </summary>
	static AIHeroInfo CheckAddAIBuffInfo (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		if (SkillBuff.IsDeBuff (buffInfo.buffConf.isDebuff)) {
			if (!heroInfo.ContainMianYiDebuffState ()) {
				if (heroInfo.ContainFantanBuffState ()) {
					if(buffInfo.AttackHeroInfo.ContainFantanBuffState()){
						if(buffInfo.AttackHeroInfo.GetFantanBuffNum()>=heroInfo.GetFantanBuffNum()){
							AddAIBuffInfo (buffInfo, heroInfo);
							// With a source at 3 and a target at 2, the source's removal is called
							// with 3 and the target's with 2. With equal counts of 2, both calls
							// use 2.
							if(buffInfo.AttackHeroInfo.GetFantanBuffNum()>heroInfo.GetFantanBuffNum()){
								buffInfo.AttackHeroInfo.RemoveRebackDebuffByNum (heroInfo.GetFantanBuffNum() + 1);
								heroInfo.RemoveRebackDebuffByNum (heroInfo.GetFantanBuffNum());
							} else {
								buffInfo.AttackHeroInfo.RemoveRebackDebuffByNum (heroInfo.GetFantanBuffNum());
								heroInfo.RemoveRebackDebuffByNum (heroInfo.GetFantanBuffNum());
							}
						} else {
							// The swapped call's new source holds the larger Fantan count, so the
							// debuff lands there unless the old source has the MianYi state. For
							// example, a source with 1 and a target with 2 bounce once, then 2 >=
							// 1 adds the debuff to the original source.
							AIHeroInfo tmpHeroInfo=buffInfo.AttackHeroInfo;
							buffInfo.AttackHeroInfo=heroInfo;
							BattleBuffEffectInfo (buffInfo, tmpHeroInfo);
						}
					}else{
						// A source without any Fantan state costs the target one Fantan buff for
						// the bounce, and the rerun then lands the debuff on that source.
						heroInfo.RemoveRebackDebuffByNum (1);
						AIHeroInfo tmpHeroInfo=buffInfo.AttackHeroInfo;
						buffInfo.AttackHeroInfo=heroInfo;
						BattleBuffEffectInfo (buffInfo, tmpHeroInfo);
					}
				} else {
					AddAIBuffInfo (buffInfo, heroInfo);
				}
			}
		} else {
			AddAIBuffInfo (buffInfo, heroInfo);
		}
		return heroInfo;
	}
	
	static AIHeroInfo AddAIBuffInfo (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		HeroAddBuffInfo (heroInfo, buffInfo);
		return heroInfo;
	}
	
	/// <summary>
	/// A buff is refused once its ID has reached repeatCount on this hero. If its repeat-type group
	/// is full, one group member is evicted first, so the group stays at its cap after the add.
	/// Without a precondition, a debuff with removeBuffState strips buffs, a buff with
	/// removeBuffState strips debuffs, and removeMarkState strips marks. All of this happens before
	/// the buff is stored.
	/// </summary>
	static void HeroAddBuffInfo (AIHeroInfo heroInfo, AIBuffInfo buffInfo)
	{
		if (!CheckBuffCanRepeat (heroInfo, buffInfo)) {
			return;
		}
		if (!CheckBuffCanRepeatByType (heroInfo, buffInfo)) {
			RemoveBuffBySameRepeatType (buffInfo, heroInfo);
		}
		if (buffInfo.buffConf.precondition == (int)AIEnum.BuffConfUseBuffPrecondition.None &&
			buffInfo.buffConf.removeBuffState != (int)AIEnum.BuffConfRemoveBuffState.None) {
			if (SkillBuff.IsDeBuff (buffInfo.buffConf.isDebuff)) {
				heroInfo.RemoveBuffByNum (buffInfo.buffConf.removeBuffState);
			} else {
				heroInfo.RemoveDebuffByNum (buffInfo.buffConf.removeBuffState);
			}
		}
		
		if (buffInfo.buffConf.precondition == (int)AIEnum.BuffConfUseBuffPrecondition.None &&
			buffInfo.buffConf.removeMarkState != (int)AIEnum.BuffConfRemoveMarkState.None) {
			heroInfo.RemoveMarkBuff ();
		}
		heroInfo.AddBuffInfoToBuffList (buffInfo);
		heroInfo.AddBuffListAddSingleBuffID (buffInfo);
	}
	
	/// <summary>
	/// Two entries match only when both the BuffID and the source hero's HeroID are equal, so the
	/// same buff from two different heroes counts as two buffs.
	/// </summary>
	static bool BuffListContainsBuff (List<AIBuffInfo> BuffList, AIBuffInfo buffInfo)
	{
		bool isExist = false;
		foreach (AIBuffInfo info in BuffList) {
			if (info.BuffID == buffInfo.BuffID && info.AttackHeroInfo.HeroID == buffInfo.AttackHeroInfo.HeroID) {
				isExist = true;
				break;
			}
		}
		return isExist;
	}
	
	/// <summary>
	/// Removes every entry with the same BuffID, whatever its source, scanning backward so removals
	/// do not skip entries.
	/// </summary>
	static AIHeroInfo RemoveBuffBySameID (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		if (heroInfo.BuffList.Count > 0) {
			for (int i = heroInfo.BuffList.Count - 1; i>=0; i--) {
				AIBuffInfo info = heroInfo.BuffList [i];
				if (buffInfo.BuffID == info.BuffID) {
					heroInfo.RemoveBuffInfoFromBuffList (info);
				}
			}
		}
		return heroInfo;
	}
	
	/// <summary>
	/// Sorts BuffList in place with AIUtils.SortBuffListByRemainTime. It then removes only the
	/// matching repeat-type entry found nearest the end, and the hero's list keeps the new order.
	/// </summary>
	static void RemoveBuffBySameRepeatType (AIBuffInfo buffInfo, AIHeroInfo heroInfo)
	{
		if (heroInfo.BuffList.Count > 0) {
			heroInfo.BuffList.Sort (AIUtils.SortBuffListByRemainTime);
			for (int i = heroInfo.BuffList.Count - 1; i>=0; i--) {
				AIBuffInfo info = heroInfo.BuffList [i];
				if (buffInfo.buffConf.repeatType == info.buffConf.repeatType) {
					heroInfo.RemoveBuffInfoFromBuffList (info);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// A repeatCount equal to NotRepeat puts no limit on the add. Otherwise entries with the same
	/// ID are counted: with repeatCount 2 and two already present, 2 &gt; 2 fails and the add is
	/// refused.
	/// </summary>
	static bool CheckBuffCanRepeat (AIHeroInfo heroInfo, AIBuffInfo buffInfo)
	{
		if (buffInfo.buffConf.repeatCount == (int)AIEnum.BuffConfBuffRepeatCount.NotRepeat) {
			return true;
		}
		bool isRepeat = false;
		int count = 0;
		foreach (AIBuffInfo info in heroInfo.BuffList) {
			if (info.BuffID == buffInfo.BuffID) {
				count++;
			}
		}
		if (buffInfo.buffConf.repeatCount > count) {
			isRepeat = true;
		}
		return isRepeat;
	}
	
	/// <summary>
	/// Works like CheckBuffCanRepeat, but counts entries sharing the repeat type against the cap
	/// from BuffRepeatTypeXML. With a cap of 3 and three present it returns false, and
	/// HeroAddBuffInfo evicts one instead of refusing.
	/// </summary>
	static bool CheckBuffCanRepeatByType (AIHeroInfo heroInfo, AIBuffInfo buffInfo)
	{
		if (buffInfo.buffConf.repeatType == (int)AIEnum.BuffConfBuffRepeatType.NotRepeat) {
			return true;
		}
		bool isRepeat = false;
		int count = 0;
		foreach (AIBuffInfo info in heroInfo.BuffList) {
			if (info.buffConf.repeatType == buffInfo.buffConf.repeatType) {
				count++;
			}
		}
		int maxCount =  SingletonInstance<BuffRepeatTypeXML>.Instance.GetCountByBuffRepeatType (buffInfo.buffConf.repeatType);
		if (maxCount > count) {
			isRepeat = true;
		}
		return isRepeat;
	}
	
	/// <summary>
	/// Normal skills lower both dodge counters; any other skill type lowers only the general one.
	/// Dead heroes are left untouched.
	/// </summary>
	public static void ReduceDogdeBuffEffectCount (AIHeroInfo heroInfo, int skillType)
	{
		if (!heroInfo.IsDead) {
			if (skillType == (int)AIEnum.BattleRoundProcessSkillType.NormalSkill) {
				heroInfo.ReduceNormalSkillDodgeBuffEffectCount ();
			}
			heroInfo.ReduceDodgeBuffEffectCount ();
		}
	}
	
	/// <summary>
	/// Each call takes one round off every living copy. A copy whose CopyAliveRound lands exactly
	/// on 0 gets BloodCurrent 0 and is reported; for example, 1 becomes 0 and the copy dies. A copy
	/// already at or below zero goes negative and is never reported here.
	/// </summary>
	public static List<BattleHeroSimpleInfo> GetSyncCopyHeroList (AITeamInfo teamInfo)
	{
		List<BattleHeroSimpleInfo> copyList = new List<BattleHeroSimpleInfo> ();
		for (int i = teamInfo.HeroList.Count - 1; i >= 0; i--) {
			AIHeroInfo heroInfo = teamInfo.HeroList [i];
			if (heroInfo.IsCopy && !heroInfo.IsDead) {
				heroInfo.CopyAliveRound--;
				if (heroInfo.CopyAliveRound == 0) {
					heroInfo.BloodCurrent = 0;
					copyList.Add (heroInfo.BattleHeroSimpleInfo);
				}
			}
		}
		return copyList;
	}
	
	/// <summary>
	/// Each call adds one to hadDiedRound for every dead non-copy and asks whether a round-based
	/// rebirth applies at that count. On a positive percent the counter resets and blood is set to
	/// the ceiling of Blood times percent over 100: Blood 333 at 10% gives 33.3, which becomes 34.
	/// </summary>
	public static List<BattleRebornHeroInfo> GetSyncRebornHeroList (AITeamInfo teamInfo)
	{
		List<BattleRebornHeroInfo> serverRebornList = new List<BattleRebornHeroInfo> ();
		for (int i = teamInfo.HeroList.Count - 1; i >= 0; i--) {
			AIHeroInfo heroInfo = teamInfo.HeroList [i];
			if (!heroInfo.IsCopy && heroInfo.IsDead) {
				heroInfo.hadDiedRound ++;
               int roundRebornBuffPercent= heroInfo.CheckRoundRebornBuffIsCanEffect (heroInfo.hadDiedRound);
				if (roundRebornBuffPercent > 0) {
					heroInfo.hadDiedRound = 0;
					heroInfo.BloodCurrent = (int)Mathf.Ceil (heroInfo.Blood * roundRebornBuffPercent / 100.0f); 
					BattleRebornHeroInfo serverBattleInfo = new BattleRebornHeroInfo ();
					serverBattleInfo.battleHeroInfo = heroInfo.BattleHeroInfo;
					serverRebornList.Add (serverBattleInfo);
				}
			}
		}
		return serverRebornList;
	}
	
	public static List<BattleRebornHeroInfo> GetProbalilityRebornHeroList (List<AIHeroInfo> list)
	{
		List<BattleRebornHeroInfo> serverRebornList = new List<BattleRebornHeroInfo> ();
		for (int i = list.Count - 1; i >=0; i--) {
			AIHeroInfo heroInfo = list [i];
			BattleRebornHeroInfo serverBattleInfo = GetProbalilityRebornHeroInfo (heroInfo);
			if (serverBattleInfo != null) {
				serverRebornList.Add (serverBattleInfo);
			}
		}
		return serverRebornList;
	}
	
	/// <summary>
	/// Like the round-based rebirth, but it does not count dead rounds; hadDiedRound is only reset
	/// on revival. It returns null when the hero is alive, is a copy, or the check yields no
	/// percent.
	/// </summary>
	static BattleRebornHeroInfo GetProbalilityRebornHeroInfo (AIHeroInfo heroInfo)
	{
		BattleRebornHeroInfo serverBattleInfo = null;
		if (!heroInfo.IsCopy && heroInfo.IsDead) {
			int probabilityRebornPercent = heroInfo.CheckProbabilityRebornBuffIsCanEffect ();
			if (probabilityRebornPercent > 0) {
				heroInfo.hadDiedRound = 0;
				heroInfo.BloodCurrent = (int)Mathf.Ceil (heroInfo.Blood * probabilityRebornPercent / 100.0f); 
				serverBattleInfo = new BattleRebornHeroInfo ();
				serverBattleInfo.battleHeroInfo = heroInfo.BattleHeroInfo;
			}
		}
		return serverBattleInfo;
	}
	
	/// <summary>
	/// Copies get their own AIBuffInfo for each of the parent's buffs, starting from the parent's
	/// state, so each holder counts its buffs down on its own.
	/// </summary>
	public static List<AIBuffInfo> GetCopyHeroBornBuffList (List<AIBuffInfo> parentBuffList, List<AIBuffInfo> copyBuffList)
	{
		foreach (AIBuffInfo buffInfo in parentBuffList) {
			// Parent buffs whose shineBuff is NotCopy are not carried over to the copy.
			if (buffInfo.buffConf.shineBuff != (int)BuffConfShineBuff.NotCopy) {
				AIBuffInfo copyBuffInfo = new AIBuffInfo ();
				// Assigning BuffID loads the config and sets RoundCount from it, so RoundCount
				// must be copied afterward or the parent's progress would be lost.
				copyBuffInfo.BuffID = buffInfo.BuffID;
				copyBuffInfo.RemainTime = buffInfo.RemainTime;
				copyBuffInfo.AttackHeroInfo = buffInfo.AttackHeroInfo;
				copyBuffInfo.cloneAttackHeroInfo = buffInfo.cloneAttackHeroInfo;
				copyBuffInfo.RoundCount = buffInfo.RoundCount;
				copyBuffList.Add (copyBuffInfo);
			}
		}
		return copyBuffList;
	}
}
