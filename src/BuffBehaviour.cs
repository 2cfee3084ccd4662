/*
 * Keeps the buff ids on one fighter and reconciles them against the buff lists sent with each
 * attack. AddBuffList and RemoveBuffList hide and show effects, reset or set extra HP, and play
 * sounds. CheckAddBuff waits until the action's targets may receive buffs, then applies them,
 * revives heroes and spawns copies. Copies may be ready at once or load in a coroutine, and each
 * one calls NextAction. NextAction advances the owning ActionAnimation only once both the reborn
 * and copy flags are set. Buff rules are read through ConfigManager.Instance.buffConfMap by id.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using System;

public class BuffBehaviour : MonoBehaviour {
	List<int> buffList;
	/// <summary>
	/// Scratch lists reused by AddBuffList, which clears them at its start, so their contents only
	/// mean something during one call.
	/// </summary>
	List<int> removeBuffList = new List<int>();
	List<int> newBuffListTemp = new List<int>();
	List<int> addBuffListTemp = new List<int>();

	List<ActionAnimation> copyActionList;
	bool isSpecialBuffSuccess;
	bool isCopySucess;
	bool isRebornSucess;
	bool isAddBuffSuccess;

	ActionAnimation actionAnimation;

	/// <summary>
	/// Number of copies requested by the current CheckAddBuff and number already set up;
	/// AddCopyAction sets isCopySucess once the second reaches the first.
	/// </summary>
	int totalCopy;
	int addCopySucessed;

	/// <summary>
	/// Callback passed to CheckAddBuff, run by NextAction when both special steps are done; every
	/// CheckAddBuff call that gets past the isAddBuffSuccess guard overwrites it, even with null.
	/// </summary>
	Action addBuffSucceed;

	void Awake() {
		buffList = new List<int>();
		copyActionList = new List<ActionAnimation>();
		actionAnimation = gameObject.GetComponent<ActionAnimation>();
	}

	public List<int> BuffList {
		get {
			return buffList;
		}
		set {
			buffList = value;
		}
	}

	public bool IsAddBuffSuccess {
		get {
			return isAddBuffSuccess;
		}
		set {
			isAddBuffSuccess = value;
		}
	}

	public bool IsCopySucess {
		set {
			isCopySucess = value;
		}
	}

	

	public bool IsRebornSucess {
		get {
			return isRebornSucess;
		}
		set {
			isRebornSucess = value;
		}
	}

	/// <summary>
	/// Reborn is set synchronously in CheckAddBuff, so in practice this waits on the copies.
	/// </summary>
	public bool IsSpecialBuffSuccess {
		get {
			return isCopySucess && isRebornSucess;
		}
	}



	/// <summary>
	/// Works as a multiset difference: each current id consumes one matching entry of a copy of
	/// newBuffList, and unmatched ids lose their effect. Example: current [5,5,7] and new [5] means
	/// the first 5 is kept while the second 5 and the 7 are hidden. The list reference is then
	/// taken over, so the caller's list becomes buffList.
	/// </summary>
	public void RemoveBuffList(List<int> newBuffList) {
		List<int> tempNewBuffList = new List<int>();
		foreach (int buffId in newBuffList) {
			tempNewBuffList.Add(buffId);
		}
		foreach (int buffId in buffList) {
			int index = tempNewBuffList.IndexOf(buffId);
			if (index != -1) {
				tempNewBuffList.RemoveAt(index);
			}
			else {
				BuffConf buffConf = ConfigManager.Instance.buffConfMap[buffId];
				if (buffConf.effectId > 0) {
					actionAnimation.HideEffect(buffConf.effectId);
				}
				if (buffConf.extraBlood != 0) {
					// Extra HP is cleared as a whole, not per buff.
					actionAnimation.ExtraHp = 0;
					actionAnimation.ExtraMaxHp = 0;
				}
			}
		}

		buffList = newBuffList;
	}

	public void CheckBuffBeAttackEffect() {
		for (int i=0, iMax=buffList.Count; i<iMax; i++) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[buffList[i]];
			// Hit effects are skipped when GameQuality is 0.
			if (buffConf.buffBeAttackEffect > 0 && SettingManager.Instance.GameQuality != 0) {
				actionAnimation.ShowEffect(buffConf.buffBeAttackEffect, 1, this.gameObject, false, buffConf.buffBeAttackEffectPosType);
			}
		}
	}

	/// <summary>
	/// newBuffList is the full set after the change and addBuffList the ids applied by this hit;
	/// extraMaxHp and extraHp are the new shield totals.
	/// </summary>
	public bool AddBuffList(List<int> newBuffList, List<int> addBuffList, float extraMaxHp, float extraHp) {
		if (actionAnimation.IsDestroyAll) {
			return false;
		}

		removeBuffList.Clear();
		newBuffListTemp.Clear();
		addBuffListTemp.Clear();

		// An empty new list clears every buff.
		if (newBuffList.Count == 0) {
			RemoveBuffList(new List<int>());
			return false;
		}

		for (int i=0, iMax=newBuffList.Count; i<iMax; i++) {
			newBuffListTemp.Add(newBuffList[i]);
		}

		for (int i=0, iMax=addBuffList.Count; i<iMax; i++) {
			addBuffListTemp.Add(addBuffList[i]);
		}

		// A current id missing from the new list is removed. One that is also in the add list is
		// removed and re-added, consuming one add entry so its effect restarts. Example: current
		// [3,4], new [4,9], add [4,9] removes 3 and 4, then shows 4 and 9 below.
		for (int i=0, iMax=buffList.Count; i<iMax; i++) {
			if (newBuffListTemp.IndexOf(buffList[i]) == -1) {
				removeBuffList.Add(buffList[i]); 
			}
			else {
				if (addBuffListTemp.IndexOf(buffList[i]) != -1) {
					removeBuffList.Add(buffList[i]); 
					addBuffListTemp.Remove(buffList[i]);
				}
				else {
					newBuffListTemp.Remove(buffList[i]);
				}
			}
		}

		bool updateBuff = false;
		for (int i=0, iMax=removeBuffList.Count; i<iMax; i++) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[removeBuffList[i]];
			if (buffConf.effectId > 0) {
				actionAnimation.HideEffect(buffConf.effectId);
			}
			// Any removed buff with extraBlood or a shield zeroes both extra HP values; a re-added
			// one restores them in the loop below.
			if (buffConf.extraBlood != 0 || buffConf.paramShield > 0) {
				actionAnimation.ExtraHp = 0;
				actionAnimation.ExtraMaxHp = 0;
			}
			// Any of these four fields being positive makes this a control buff, and such a change
			// triggers the self-grid refresh at the end.
			if (buffConf.xuanyun + buffConf.jinmo + buffConf.sleep + buffConf.hunluan > 0) {
				updateBuff = true;
			}
		}

		// Iterates the original addBuffList, so every added id gets its sound and attribute
		// change, while the effect is skipped if already present or quality is 0.
		for (int i=0, iMax=addBuffList.Count; i<iMax; i++) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[addBuffList[i]];
			if (buffConf.effectId > 0 && !actionAnimation.ContainsBuffEffect(buffConf.effectId) && SettingManager.Instance.GameQuality != 0) {
				actionAnimation.ShowEffect(buffConf.effectId, -1, this.gameObject, false, buffConf.effectPosType);
			}
			if (buffConf.effectCharacterIdList.Count > 0) {
				actionAnimation.NameAndHp.ChangeAttribute(buffConf);
			}
			// Runs after the removal pass, so a shield removed and re-added in the same call ends
			// with the new totals.
			if (buffConf.extraBlood != 0 || buffConf.paramShield > 0) {
				actionAnimation.ExtraMaxHp = extraMaxHp;
				actionAnimation.ExtraHp = extraHp;
			}
			if (buffConf.isDebuff == 0) {
				SoundManager.Instance.Play(201006001);
			}
			else {
				SoundManager.Instance.Play(201006501);
			}
			if (buffConf.xuanyun + buffConf.jinmo + buffConf.sleep + buffConf.hunluan > 0) {
				updateBuff = true;
			}
		}

		// Reference assignment; later changes to the caller's list show up here.
		buffList = newBuffList;

		// Only own-camp fighters refresh their grid, and only when a control buff was added or
		// removed.
		if (actionAnimation.CampType == HeroCampType.self) {
			if (updateBuff) {
				FightManager.Instance.FightPanel.UpdateSelfGridBuff(actionAnimation.index, actionAnimation.IsBlock());
			}
		}

		return false;
	}

	/// <summary>
	/// Uses the fight action currently held by this fighter's ActionAnimation.
	/// </summary>
	public void CheckAddBuff(bool isForceAdd = false) {
		CheckAddBuff(actionAnimation.fightActionModel, isForceAdd);
	}

	/// <summary>
	/// Runs at most once until IsAddBuffSuccess is reset from outside. If the timing check fails
	/// and isForceAdd is false, nothing is applied, so the caller can retry later.
	/// </summary>
	public void CheckAddBuff(FightActionModel fightActionModel, bool isForceAdd = false, Action addBuffSucceed = null) {
		if (isAddBuffSuccess) {
			return;
		}

		this.addBuffSucceed = addBuffSucceed;
		bool rightTime = true;
		// Timing is wrong while any target still has split HP to show, or is skillType 4 with
		// IsCanAddBuff false; isForceAdd overrides both.
		foreach (FightBeAttackModel fightBeAttackModel in fightActionModel.fightBeAttackModelList) {
			if (fightBeAttackModel.HasNextSplitHp() > 0) {
				rightTime = false;
				break;
			}
			if (fightBeAttackModel.skillType == 4 && !fightBeAttackModel.IsCanAddBuff) {
				rightTime = false;
				break;
			}
		}

		if (rightTime || isForceAdd) {
			FightManager.Instance.UpdateRoleSkillIcon();
			foreach (FightBeAttackModel fightBeAttackModel in fightActionModel.fightBeAttackModelList) {
				AddBuff(fightBeAttackModel);
				// A target whose current blood is 0 loses all of its copies.
				if (fightBeAttackModel.battleSkillAttackInfo.BloodCurrent == 0) {
					fightBeAttackModel.enemyActionAnimation.RemoveAllCopy();
				}
			}
		
			// A nonzero chakra gain is stored now and added 0.1 s later by UpdateUniqueSkillView;
			// OnDestroy clears that pending timeout.
			if (fightActionModel.addChakra != 0) {
				FightManager.Instance.AddChakra = fightActionModel.addChakra;
				SetTimeout.Start(UpdateUniqueSkillView, 0.1f);
			}
			else {
				FightManager.Instance.UpdateUniqueSkillView();
			}

			List<BattleRebornHeroInfo> battleRebornHeroInfoList = fightActionModel.BattleCastSkillInfo.BattleRebornHeroInfoList;
			for (int i=0, iMax=battleRebornHeroInfoList.Count; i<iMax; i++) {
				BattleRebornHeroInfo battleRebornHeroInfo = battleRebornHeroInfoList[i];
				BattleHeroInfo battleHeroInfo = battleRebornHeroInfo.battleHeroInfo;
				// Index and replaceIndex are reduced by one before lookup, and a replaceIndex of 0
				// means no slot is given up.
				ActionAnimation rebornAction = FightManager.Instance.GetAction(battleHeroInfo.Index - 1, battleHeroInfo.TeamID);
				rebornAction.Alive(battleRebornHeroInfo.battleHeroInfo);

				if (battleRebornHeroInfo.replaceIndex > 0) {
					ActionAnimation noRebornAction = FightManager.Instance.GetAction(battleRebornHeroInfo.replaceIndex - 1, battleHeroInfo.TeamID);
					noRebornAction.Die();
				}
			}
			isRebornSucess = true;

			// With copies, isCopySucess stays false until each AddCopyAction has run. A ready
			// object is set up at once, otherwise a coroutine loads it and calls back later.
			if (fightActionModel.BattleCastSkillInfo.CopyHeroList.Count > 0) {
				isCopySucess = false;
				totalCopy = fightActionModel.BattleCastSkillInfo.CopyHeroList.Count;
				addCopySucessed = 0;
				for (int i=0; i<totalCopy; i++) {
					BattleHeroInfo copyHeroInfo = fightActionModel.BattleCastSkillInfo.CopyHeroList[i];
					int heroResId = actionAnimation.GetHeroResId(copyHeroInfo.HeroID);
					GameObject copyGameObject = actionAnimation.FightResLoadProxy.GetObject("Battle" + heroResId.ToString());
					if (copyGameObject != null) {
						FightManager.Instance.AddHero(copyHeroInfo, copyGameObject, true);
						ActionAnimation copyAction = copyGameObject.GetComponent<ActionAnimation>();
						AddCopyAction(copyAction, fightActionModel.skillProcConf.copyAppearEffect);
					}
					else {
						Main.Instance.StartCoroutine(FightManager.Instance.AddHero(copyHeroInfo, delegate(ActionAnimation copyAction) {
							AddCopyAction(copyAction, fightActionModel.skillProcConf.copyAppearEffect);
						}, true));
					}
				}
			}
			else {
				isCopySucess = true;
				NextAction();
			}

			// Set even while copies are still loading, so repeated calls return early instead of
			// spawning them twice.
			isAddBuffSuccess = true;
		}
	}

	void UpdateUniqueSkillView() {
		FightManager.Instance.CurrentChakra += FightManager.Instance.AddChakra;
		FightManager.Instance.UpdateUniqueSkillView();
	}

	public void OnDestroy() {
		SetTimeout.Clear(UpdateUniqueSkillView);
	}

	/// <summary>
	/// Registers one copy with the manager and this fighter, then counts it. With totalCopy 2, the
	/// first call leaves isCopySucess false and NextAction does nothing; the second sets it true
	/// and NextAction advances.
	/// </summary>
	void AddCopyAction(ActionAnimation copyAction, int copyAppearEffect) {
		copyAction.isCopy = true;
		copyAction.PlayAppearEffect(0.3f);
		FightManager.Instance.AddHeroToList(copyAction);
		copyActionList.Add(copyAction);
		copyAction.parent = actionAnimation;
		FightManager.Instance.UpdateBloodBar();
		if (actionAnimation.SkillCameraPlay.IsStart) {
			actionAnimation.SkillCameraPlay.UpdateCopyHero(copyAction);
		}

		addCopySucessed++;
		isCopySucess = addCopySucessed >= totalCopy;
		if (copyAppearEffect > 0) {
			copyAction.ShowEffect(copyAppearEffect, 2, copyAction.gameObject, true);
		}
		NextAction();
	}

	void NextAction() {
		if (IsSpecialBuffSuccess) {
			if (addBuffSucceed != null) {
				addBuffSucceed();
			}
			actionAnimation.NextAction();
		}
	}

	/// <summary>
	/// Hands the target's full buff list, added list and shield totals to the target's own
	/// AddBuffList.
	/// </summary>
	public void AddBuff(FightBeAttackModel fightBeAttackModel) {
		fightBeAttackModel.enemyActionAnimation.AddBuffList(fightBeAttackModel.battleSkillAttackInfo.BuffList, fightBeAttackModel.battleSkillAttackInfo.AddBuffList, fightBeAttackModel.battleSkillAttackInfo.HeroInfo.DBloodTotal, fightBeAttackModel.battleSkillAttackInfo.HeroInfo.DBloodCurrent);
	}

	/// <summary>
	/// True if any current buff has notBeDied equal to 1; ShowBuffHpChange uses it to keep HP at 1.
	/// </summary>
	public bool IsGod() {
		foreach (int buffId in buffList) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[buffId];
			if (buffConf.notBeDied == 1) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// False when a buff's positive notCostChakraNoCd is at most the chakra waiting to be added.
	/// Example: threshold 3 with 5 waiting gives false; threshold 0 never matches.
	/// </summary>
	public bool IsUseChakra() {
		foreach (int buffId in buffList) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[buffId];
			if (buffConf.notCostChakraNoCd > 0 && buffConf.notCostChakraNoCd <= FightManager.Instance.CurrentWaitAddChakra) {
				return false;
			}
		}
		return true;
	}

	public bool IsBlock() {
		foreach (int buffId in buffList) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[buffId];
			if (buffConf.xuanyun + buffConf.jinmo + buffConf.sleep + buffConf.hunluan > 0) {
				return true;
			}
		}
		return false;
	}

	public bool IsKind() {
		foreach (int buffId in buffList) {
			BuffConf buffConf = ConfigManager.Instance.buffConfMap[buffId];
			if (buffConf.enemyNotDie == 1) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A positive change is damage, and shields absorb it first unless isTrueHpChange is set.
	/// Example: ExtraHp 30 and change 50 means Hp drops by 20 and ExtraHp becomes 0.
	/// </summary>
	public void ShowBuffHpChange(float changeHp, bool isTrueHpChange = false, int buffId = 0) {
		if (changeHp != 0) {
			actionAnimation.NameAndHp.ChangeHP((int)changeHp, false, buffId);
			if (actionAnimation.ExtraHp > 0 && !isTrueHpChange) {
				if (actionAnimation.ExtraHp >= changeHp) {
					actionAnimation.ExtraHp -= changeHp;
				}
				else {
					actionAnimation.Hp -= (changeHp - actionAnimation.ExtraHp);
					actionAnimation.ExtraHp = 0;
				}
			}
			else {
				actionAnimation.Hp -= changeHp;
			}
			if (IsGod() && actionAnimation.Hp <= 0) {
				actionAnimation.Hp = 1;
			}
			FightManager.Instance.UpdateBloodBar();
		}
	}

	public List<ActionAnimation> CopyActionList {
		get {
			return copyActionList;
		}
	}

	/// <summary>
	/// Takes copies from the front until the list is empty. Dead ones are only dropped, while
	/// living ones are removed from the manager, lose their name bar, are hidden and are destroyed
	/// after 2.
	/// </summary>
	public void RemoveAllCopy() {
		while (CopyActionList.Count > 0) {
			ActionAnimation copyAction = CopyActionList[0];
			CopyActionList.RemoveAt(0);
			if (!copyAction.IsDead) {
				FightManager.Instance.RemoveAction(copyAction);
				Destroy(copyAction.NameAndHp.gameObject);
				copyAction.Hide();
				copyAction.DelayDestroyAll(2);
			}
		}
	}
}
