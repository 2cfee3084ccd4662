/*
 * Builds and sequences the action models of one attack step from battle packets.
 * AddFightActionModel(BattleCastSkillInfo, BattleActionInfo) turns one cast into a model with its
 * attacker, targets, chakra gain and stage positions. It then appends the model here or, for
 * PURSUE, to the list in next, which is created lazily. Two cursors walk the same list
 * independently: GetNextActionModel links each returned model to the one before it, while
 * GetNextOutActionModel only steps forward. The type of the most recently added model drives the
 * skip, camera and hide checks, and later passes assign pursue slots and out positions, with
 * SplitPursueSkill appending clones.
 */
using System;
using System.Collections.Generic;
using static Global;
using UnityEngine;

/// <summary>
/// Ordered list of the action models for one attack step, with two cursors: index for the strike
/// pass and outIndex for the entry pass. Models whose skill type is PURSUE are routed into the
/// chained list in next instead of this one.
/// </summary>
public class FightActionModelList
{
    public int campType;
    public GameObject appearPath;
    public CameraPathBezierAnimator appearPathBezierAnimator;
    CameraPathBezierAnimator cameraPathBezierAnimator;
    GameObject outPath;
    public GameObject pursueFightPath;
    public FightActionModel currentActionModel;
    public FightActionModelList next;
    public int bossHp;
    private FightActionModel currentOutActionModel;
    private List<FightActionModel> fightModelList = new List<FightActionModel>();
    private int index;
    private int outIndex;
    public int outPosIndex;
    /// <summary>
    /// Reads the animator cached by the OutPath setter, so OutPath must be assigned first; Clear
    /// nulls outPath directly and leaves this cached animator in place.
    /// </summary>
    public float AnimationTime
    {
        get
        {
            return cameraPathBezierAnimator.pathTime;
        }
    }
    public GameObject OutPath
    {
        get
        {
            return outPath;
        }
        set
        {
            // value must be non-null, since the animator is fetched from it straight away.
            outPath = value;
            cameraPathBezierAnimator = outPath.GetComponent<CameraPathBezierAnimator>();
        }
    }


    /// <summary>
    /// Returns false as soon as any target of any model is left with BloodCurrent 0; an empty list,
    /// or one where every target survives, gives true.
    /// </summary>
    public bool IsNeedSplitSkill()
    {
        foreach (var fightActionModel in fightModelList)
        {
            foreach (var fightBeAttackModel in fightActionModel.fightBeAttackModelList)
            {
                if (fightBeAttackModel.battleSkillAttackInfo.BloodCurrent == 0)
                {
                    return false;
                }
            }
        }
        return true;
    }
    public void ResetFightActionModelLevel()
    {
        foreach (var fightActionModel in fightModelList)
        {
            fightActionModel.MaxLevel = 0; //分裂等级归零
        }
    }
    private bool isTriggered;
    public bool IsTriggered
    {
        get { return isTriggered; }
        set { isTriggered = value; }
    }
    
    /// <summary>
    /// Resets cursors, paths and flags so the list can be reused; next, attackSkillType and the
    /// cached animators are left untouched.
    /// </summary>
    public void Clear()
    {
        fightModelList.Clear();
        index = 0;
        outIndex = 0;
        outPosIndex = 0;
        outPath = null;
        pursueFightPath = null;
        appearPath = null;
        campType = 0;
        currentActionModel = null;
        currentOutActionModel = null;
        isTriggered = false;
        bossHp = 0;
    }

    /// <summary>
    /// Overwritten by every AddFightActionModelBy, so it holds the Type of the most recently added
    /// model, or 0 on a new list.
    /// </summary>
    private int attackSkillType;

    /// <summary>
    /// When true, AddFightActionModel sends the model out from its appear position instead of its
    /// own out slot.
    /// </summary>
    public bool IsSkipOutStepOne()
    {
        return attackSkillType == SkillType.PURSUE ||
               attackSkillType == SkillType.COMBINED_FORCE ||
               attackSkillType == 4 ||
               attackSkillType == SkillType.PURSUE_GANK ||
               attackSkillType == SkillType.NIGIHAYAKI;

    }
    public int Type
    {
        get { return attackSkillType; }
    }

    /// <summary>
    /// Same three types as IsNeedHideOther.
    /// </summary>
    public bool IsNeedIdleCameraBack()
    {
        return attackSkillType == SkillType.PURSUE ||
               attackSkillType == SkillType.PURSUE_GANK ||
               attackSkillType == SkillType.NIGIHAYAKI;
    }

    public bool IsNeedHideOther()
    {
        return attackSkillType == SkillType.PURSUE ||
                attackSkillType == SkillType.PURSUE_GANK ||
                attackSkillType == SkillType.NIGIHAYAKI;
    }

    public bool IsPursue()
    {
        return attackSkillType == SkillType.PURSUE;
    }

    /// <summary>
    /// Tests only the strike cursor; outIndex is tracked separately.
    /// </summary>
    public bool HasNext()
    {
        return index < fightModelList.Count;
    }

    /// <summary>
    /// Returns the model's position in whichever list received it, which is next's list for
    /// PURSUE. Callers use it as outIndex to pick an out slot.
    /// </summary>
    public int AddFightActionModel(FightActionModel fightActionModel)
    {
        // The routing test uses SkillConf.Type, the same test AddFightActionModel later uses to
        // pick next's skip check, so next is always non-null there for PURSUE.
        if (fightActionModel.SkillConf.Type == SkillType.PURSUE)
        {
            if (next == null)
            {
                next = new FightActionModelList();
            }
            next.AddFightActionModelBy(fightActionModel);
            return next.fightModelList.Count - 1;
        }
        else
        {
            AddFightActionModelBy(fightActionModel);
            return fightModelList.Count - 1;
        }
    }

    /// <summary>
    /// Each call overwrites campType and the skill type with the incoming model's, so the last
    /// added model wins.
    /// </summary>
    public void AddFightActionModelBy(FightActionModel fightActionModel)
    {
        fightModelList.Add(fightActionModel);
        campType = fightActionModel.campType;
        attackSkillType = fightActionModel.Type;
    }

    /// <summary>
    /// Returns the live list, so changes made through it shift what both cursors will hand out.
    /// </summary>
    public List<FightActionModel> GetFightModelList()
    {
        return fightModelList;
    }

    /// <summary>
    /// Unlike GetNextActionModel it does not link models; returns null once all have been handed
    /// out.
    /// </summary>
    public FightActionModel GetNextOutActionModel()
    {
        if (outIndex < fightModelList.Count)
        {
            currentOutActionModel = fightModelList[outIndex];
            outIndex++;
            return currentOutActionModel;
        }
        return null;
    }

    /// <summary>
    /// Chains models in play order: for [A, B], the first call returns A, the second sets A.next =
    /// B and returns B, and a third returns null while currentActionModel stays B.
    /// </summary>
    public FightActionModel GetNextActionModel()
    {
        if (index < fightModelList.Count)
        {
            FightActionModel actionModel = fightModelList[index];
            if (currentActionModel != null)
            {
                currentActionModel.next = actionModel;
            }
            currentActionModel = actionModel;
            index++;
            return currentActionModel;
        }
        return null;
    }

    /// <summary>
    /// True when the upcoming PURSUE model is played by the same hero component as the current
    /// one. currentActionModel must not be null.
    /// </summary>
    public bool CheckNextPurseIsRepeat()
    {
        if (currentActionModel.Type == SkillType.PURSUE && index < fightModelList.Count)
        {
            // index already points past the current model, so this peeks at the upcoming one
            // without advancing.
            FightActionModel actionModel = fightModelList[index];
            return (currentActionModel.OutHeroAction == actionModel.OutHeroAction);
        }
        return false;
    }
    /// <summary>
    /// Number of wrapping pursue slots before the counter returns to 0, and the offset added to
    /// outForFightPosition2 slots.
    /// </summary>
    const int maxPursueIndex2 = 4;
    /// <summary>
    /// The parameters hide the fields of the same names, so this searches the given list and
    /// returns the first model matching both index and camp, or null.
    /// </summary>
    public FightActionModel GetRepeatPurseModel(int index, int camp, List<FightActionModel> fightModelList)
    {
        for (int i = 0; i < fightModelList.Count; i++)
        {
            var model = fightModelList[i];
            if (model.index == index && model.campType == camp)
            {
                return model;
            }
        }
        return null;
    }
    public float GetNextActionTime()
    {
        if (HasNext())
        {
            // Moves currentActionModel to the upcoming model but leaves index where it is.
            currentActionModel = fightModelList[index];
            return currentActionModel.GetNextActionTime();
        }
        return 0;
    }

    /// <summary>
    /// True only when the strike cursor has passed every model and each model reports isComplete;
    /// an empty list counts as complete.
    /// </summary>
    public bool IsComplete()
    {
        if (HasNext())
        {
            return false;
        }
        else
        {
            foreach (var fightActionModel in fightModelList)
            {
                if (!fightActionModel.isComplete)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Same test as IsComplete.
    /// </summary>
    public bool IsCanNext()
    {
        if (HasNext())
        {
            return false;
        }
        else
        {
            foreach (var fightActionModel in fightModelList)
            {
                if (!fightActionModel.isComplete)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Children copy the parent's slot, so the parent must come earlier in the list to have its
    /// slot set already. Models with a nonzero actionTarget count up from 0 without limit. The
    /// others cycle 0..3 (maxPursueIndex2 is 4), so a fifth model reuses slot 0. Only PURSUE
    /// models on the right-hand path get outForFightPosition3, taken from slot pursueIndex + 10;
    /// for example, pursueIndex 2 gives out slot 12.
    /// </summary>
    public void SetFightActionModelPursueIndex()
    {
        if (fightModelList != null)
        {
            int indexLeft = 0;
            int indexRight = 0;
            foreach (var fightActionModel in fightModelList)
            {
                if (fightActionModel.parent != null)
                {
                    fightActionModel.pursueIndex = fightActionModel.parent.pursueIndex;
                    fightActionModel.outForFightPosition3 = fightActionModel.parent.outForFightPosition3;
                }
                else
                {
                    var skillProcConf = fightActionModel.GetSkillProcConfBy();
                    // Models without a proc conf, or whose path is neither line nor parabola, keep
                    // whatever pursueIndex they already had.
                    if (skillProcConf != null && (skillProcConf.actionPathType == (int)ActionPathType.line || skillProcConf.actionPathType == (int)ActionPathType.parabola))
                    {
                        // A nonzero actionTarget takes the unbounded counter; a zero vector takes
                        // the wrapping one.
                        if (Vector3.Distance(skillProcConf.actionTarget, Vector3.zero) > 0)
                        {
                            fightActionModel.pursueIndex = indexLeft;
                            indexLeft++;
                        }
                        else
                        {
                            fightActionModel.pursueIndex = indexRight;
                            // Wraps at maxPursueIndex2: from 3, 3 + 1 is not below 4, so the next
                            // value is 0.
                            indexRight = (indexRight + 1 < maxPursueIndex2) ? (indexRight + 1) : 0;
                            if (fightActionModel.Type == SkillType.PURSUE)
                            {
                                // Enemy camp takes left-side slots, every other camp right-side.
                                if (fightActionModel.campType == HeroCampType.enemy)
                                    fightActionModel.outForFightPosition3 = SingletonInstance<FightManager>.Instance.GetOutLeft(fightActionModel.pursueIndex + outForFightPosition3StartIndex);
                                else
                                    fightActionModel.outForFightPosition3 = SingletonInstance<FightManager>.Instance.GetOutRight(fightActionModel.pursueIndex + outForFightPosition3StartIndex);
                            }
                        }
                    }
                }

            }
        }


    }
    /// <summary>
    /// Offset added to pursueIndex when picking outForFightPosition3 slots.
    /// </summary>
    const int outForFightPosition3StartIndex = 10;

    public void SplitPursueSkill()
    {
        // First links the models into a ring: for [A, B, C], A.next = B, B.next = C and C.next =
        // A. The list must be non-empty, since its last element is read afterwards.
        for (int i = 0; i < fightModelList.Count; i++)
        {
            var fightActionModel=fightModelList[i];
            int next;
            if (i + 1 < fightModelList.Count)
            {
                next = i + 1;
            }
            else
            {
                next = 0;
            }
            fightActionModel.next = fightModelList[next];
        }
        // The last model's next is the first model, so the walk starts at index 0.
        SplitPursueSkill(fightModelList[fightModelList.Count - 1].next);
    }

    private void SplitPursueSkill(FightActionModel fightActionModel)
    {
        // A model with a pending split gets a clone appended to the list, then the walk moves on
        // to its successor in the ring.
        if (fightActionModel.HasNextSplitSkill())
        {

            var lastFightActionModel = fightActionModel.CloneFightActionModel();
            fightModelList.Add(lastFightActionModel);
            SplitPursueSkill(fightActionModel.next);
        }
        else
        {
            var model = fightActionModel; 
            // Steps at least once and stops on the next model with a pending split or on arriving
            // back at the start; arriving back ends the recursion.
            do
            {
                model = model.next;
            }
            while (!model.HasNextSplitSkill() && fightActionModel != model);
            if (fightActionModel != model)
            {
                SplitPursueSkill(model);
            }
        }
    }
    public int GetAddChakra(BattleActionInfo battleActionInfo)
    {
        // Gain is the packet's Chakra_1 minus the value FightManager is waiting on, and the stored
        // value is updated so the same amount is not counted twice: waiting 30 with Chakra_1 50
        // gives 20, and a following packet still at 50 gives 0. A drop gives a negative gain.
        if (battleActionInfo.Chakra_1 != SingletonInstance<FightManager>.Instance.CurrentWaitAddChakra)
        {
            int addChakra = battleActionInfo.Chakra_1 - SingletonInstance<FightManager>.Instance.CurrentWaitAddChakra;
            SingletonInstance<FightManager>.Instance.CurrentWaitAddChakra = battleActionInfo.Chakra_1;
            return addChakra;
        }
        return 0;

    }
    public FightActionModel AddFightActionModel(BattleCastSkillInfo battleCastSkillInfo, BattleActionInfo battleActionInfo)
    {
        // Returns null without touching the list when there is no target, the attacker index is
        // invalid, or the attacker or any target cannot be found; the last two exits come after
        // GetAddChakra has already recorded Chakra_1.
        if (battleCastSkillInfo.AttackList.Count == 0)
        {
            if (Global.IsDebug)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前攻击包没有攻击目标 SkillID ") + (battleCastSkillInfo.SkillID), 1.5f);
                Debug.Log(LanguageXml.GetLanguage("当前攻击包没有攻击目标 SkillID ") + (battleCastSkillInfo.SkillID));
            }
            return null;
        }
        else if (!GeneralUtils.IsHeroPositonIndexRight(battleCastSkillInfo.HeroInfo.Index))
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前攻击包数据错误 Index ") + (battleCastSkillInfo.HeroInfo.Index), 1.5f);
            return null;
        }
        FightActionModel fightActionModel = new FightActionModel();
        fightActionModel.isReady = true;
        int addChakra = GetAddChakra(battleActionInfo);
        if (addChakra != 0)
        {
            fightActionModel.addChakra = addChakra;
            fightActionModel.chakra = battleActionInfo.Chakra_1;
        }

        // HeroInfo.Index is 1-based here and is converted to 0-based for the lookup.
        fightActionModel.outHero =SingletonInstance<FightManager>.Instance.GetHero(battleCastSkillInfo.HeroInfo.Index - 1, battleCastSkillInfo.HeroInfo.TeamID);
        if (fightActionModel.outHero == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("找不到攻击者 Index ") + (battleCastSkillInfo.HeroInfo.Index) + " TeamID " + battleCastSkillInfo.HeroInfo.TeamID, 1.5f);
            return null;
        }
        fightActionModel.OutHeroAction = fightActionModel.outHero.GetComponent<ActionAnimation>();
        fightActionModel.Sex = fightActionModel.OutHeroAction.sex;
        fightActionModel.BattleCastSkillInfo = battleCastSkillInfo;
        // PURSUE_GANK spawns a second hero from a clone of the attacker's info, with HeroID taken
        // from the first proc conf's hetiHeroId. The model stays isReady false until the
        // coroutine's callback swaps that hero in as outHero, hidden with its HUD off, so callers
        // must wait on isReady.
        if(fightActionModel.Type == SkillType.PURSUE_GANK)
        {
            fightActionModel.isReady = false;
            GameObjectModel  gameObjectModel = fightActionModel.OutHeroAction.gameObjectModel;
            BattleHeroInfo heroInfo = gameObjectModel.battleHeroInfo.Clone;
            heroInfo.HeroID = fightActionModel.SkillProcConfs[0].hetiHeroId;
            Main.Instance.StartCoroutine(SingletonInstance<FightManager>.Instance.AddHero(heroInfo, (ActionAnimation hetiAction) => {
                hetiAction.isHeti = true;
                fightActionModel.outHero = hetiAction.gameObject;
                fightActionModel.OutHeroAction = hetiAction;
                fightActionModel.OutHeroAction.Hide();
				fightActionModel.OutHeroAction.NameAndHp.HideHud();
                fightActionModel.isReady = true;
            }, false));
        }

        fightActionModel.appearLefts = SingletonInstance<FightManager>.Instance.BattleScene.appearLeftList;
        fightActionModel.appearRights = SingletonInstance<FightManager>.Instance.BattleScene.appearRightList;
        foreach (var battleSkillAttackInfo in battleCastSkillInfo.AttackList)
        {

            // A missing target discards the whole model, including targets already collected.
            var beAttackActionAnimation = SingletonInstance<FightManager>.Instance.BattleScene.GetAction(battleSkillAttackInfo.HeroInfo.Index - 1, battleSkillAttackInfo.HeroInfo.TeamID);
            if (beAttackActionAnimation == null)
            {
                if (Global.IsDebug)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("找不到被击者 Index ") + (battleCastSkillInfo.HeroInfo.Index) + " TeamID " + battleCastSkillInfo.HeroInfo.TeamID, 1.5f);
                    Debug.Log(LanguageXml.GetLanguage("找不到被击者 Index ") + (battleCastSkillInfo.HeroInfo.Index) + " TeamID " + battleCastSkillInfo.HeroInfo.TeamID);
                }
                return null;
            }
            // Targets already destroyed get no be-attack entry but still update bossHp below.
            if (!beAttackActionAnimation.IsDestroyAll)
            {
                FightBeAttackModel fightBeAttackModel = new FightBeAttackModel();
                fightBeAttackModel.attacker = battleCastSkillInfo.HeroInfo.HeroID;
                fightBeAttackModel.skillType = fightActionModel.SkillConf.Type;
                // True from the final wave on, when CurWave reaches or passes TotalWave.
                fightBeAttackModel.isLastWave = battleActionInfo.CurWave >= battleActionInfo.TotalWave;
                fightBeAttackModel.enemy = beAttackActionAnimation.gameObject;
                fightBeAttackModel.enemyActionAnimation = beAttackActionAnimation;
                fightBeAttackModel.battleSkillAttackInfo = battleSkillAttackInfo;
                fightBeAttackModel.blood = battleSkillAttackInfo.BloodCurrent;
                // Example: BloodChange 500 against Hp 300 plus ExtraHp 50 gives 350.
                fightBeAttackModel.bloodTrueChange = (int)Mathf.Min(battleSkillAttackInfo.BloodChange, beAttackActionAnimation.Hp + beAttackActionAnimation.ExtraHp);//这里要取较小值，否则分血量的时候会分出额外的血量出来，导致分血量的结果有出入
                fightActionModel.fightBeAttackModelList.Add(fightBeAttackModel);
            }
            // In this PVP type bossHp ends up as the BloodCurrent of the last target in
            // AttackList.
            if (BattlePVPManager.PvpType == 103)
            {
                bossHp = battleSkillAttackInfo.BloodCurrent;
            }
        }

        // outIndex is the position in whichever list received the model, so PURSUE models number
        // their own sequence from 0.
        int outIndex = AddFightActionModel(fightActionModel);
        fightActionModel.outIndex = outIndex;

        if (fightActionModel.campType == HeroCampType.enemy)
        {
            // Slot lookups are 1-based: outIndex 0 maps to out slot 1.
            fightActionModel.appearPosition = SingletonInstance<FightManager>.Instance.GetAppearLeft(fightActionModel.index + 1);
            fightActionModel.outForFightPosition = SingletonInstance<FightManager>.Instance.GetOutLeft(fightActionModel.outIndex + 1);
        }
        else
        {
            fightActionModel.appearPosition = SingletonInstance<FightManager>.Instance.GetAppearRight(fightActionModel.index + 1);
            fightActionModel.outForFightPosition = SingletonInstance<FightManager>.Instance.GetOutRight(fightActionModel.outIndex + 1);
        }
        // PURSUE models were stored in next, so its type is checked instead; when the check
        // passes, the model fights from where it appears.
        if (fightActionModel.SkillProcConfs != null && (fightActionModel.SkillConf.Type == SkillType.PURSUE ? next.IsSkipOutStepOne() : IsSkipOutStepOne()))
        {
            fightActionModel.outForFightPosition = fightActionModel.appearPosition;
        }
        return fightActionModel;
    }
    /// <summary>
    /// Out slot used as outBeAttackPosition for every model that is given fresh positions below.
    /// </summary>
    const int max = 9;

    /// <summary>
    /// Models with the same index and campType as an earlier one copy its positions; others take
    /// consecutive slots from maxPursueIndex2 + 1. Example with (0, enemy), (1, enemy), (0, enemy):
    /// left slots 5, then 6, then a copy of the first. The counter is shared by both camps.
    /// </summary>
    public void SplitPurseOutForFightPosition2()
    {
        List<FightActionModel> fightModelList2 = new List<FightActionModel>();
        int index2 = 0;
        for (int i = 0; i < fightModelList.Count; i++)
        {
            var model = fightModelList[i];
            var repeat = GetRepeatPurseModel(model.index, model.campType, fightModelList2);
            if (repeat != null)
            {
                model.outForFightPosition2 = repeat.outForFightPosition2;
                model.outBeAttackPosition = repeat.outBeAttackPosition;
            }
            else
            {
                if (model.campType == HeroCampType.enemy)
                {
                    model.outForFightPosition2 = SingletonInstance<FightManager>.Instance.GetOutLeft(index2 + 1 + maxPursueIndex2);
                    model.outBeAttackPosition = SingletonInstance<FightManager>.Instance.GetOutLeft(max);
                }
                else
                {
                    model.outForFightPosition2 = SingletonInstance<FightManager>.Instance.GetOutRight(index2 + 1 + maxPursueIndex2);
                    model.outBeAttackPosition = SingletonInstance<FightManager>.Instance.GetOutRight(max);
                }
                index2++;
            }
            fightModelList2.Add(model);
        }
    }
}
