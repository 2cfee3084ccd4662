/*
 * Models one skill cast as a sequence of presentation steps (SkillProcConf). Setting
 * BattleCastSkillInfo looks up the skill config and builds a table of step arrays, keyed first by
 * "sex_pursueType" and then by level. The current array comes from Sex, PursueType and Level.
 * GetSkillProcConf walks that array with a cursor, while HasNext, HasNextByBeAttack and
 * GetSkillProcConfBy inspect it without moving it. CloneFightActionModel creates a model for each
 * further level; the clones share the step table, the target list and the attacker. SplitHp and
 * GetTotalBeAttackCount count hits across all steps so each target's HP change can be divided
 * among them.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightActionModel
{
    public FightActionModel next;
    /// <summary>
    /// Set on clones to the model that created them.
    /// </summary>
    public FightActionModel parent;

    /// <summary>
    /// Clones made so far; its count gives the next clone's level and limits HasNextSplitSkill.
    /// </summary>
    private List<FightActionModel> cloneFightActionModelList;

    /// <summary>
    /// Cached current step array; it is refreshed by the PursueType setter, GetSkillProcConf,
    /// InitSkillProcConfList and cloning, not by changing Level or Sex.
    /// </summary>
    private SkillProcConf[] skillProcConfs;
    private List<SkillProcConf> totalSkillProcConfs;
    /// <summary>
    /// Outer key "sex_pursueType", inner key level; each array has 10 slots, indexed by step number
    /// minus 1.
    /// </summary>
    private Dictionary<string, Dictionary<int, SkillProcConf[]>> skillProcConfList;
    public SkillProcConf skillProcConf;
    private BattleCastSkillInfo battleCastSkillInfo;
    private SkillConf skillConf;
    public BattleClickSkillInfo battleClickSkillInfo;
    public GameObject outHero;
    public GameObjectModel outHeroModel;
    private ActionAnimation outHeroAction;
    public int index;
    public int outIndex;
    public int campType;
    /// <summary>
    /// Passed by reference to clones, so every level works on the same target models.
    /// </summary>
    public List<FightBeAttackModel> fightBeAttackModelList = new List<FightBeAttackModel>();
    public int pursueIndex = 0;

    public Vector3 outForFightPosition;
    public Vector3 outForFightPosition2;
    public Vector3 outForFightPosition3;

    public Vector3 outBeAttackPosition;
    public Vector3 appearPosition;
    public GameObject[] appearLefts;
    public GameObject[] appearRights;

    public int addChakra = 0;
    public int chakra = 0;

    public bool isReady;
    public bool isComplete;

    /// <summary>
    /// Finds the attacker lazily from FightManager, turning the 1-based hero index into 0-based,
    /// and shows a popup if no hero is found.
    /// </summary>
    public ActionAnimation OutHeroAction {
        get {
            if (outHeroAction == null)
            {
                outHero = SingletonInstance<FightManager>.Instance.GetHero((battleCastSkillInfo.HeroInfo.Index - 1), battleCastSkillInfo.HeroInfo.TeamID);
                if (outHero == null) {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("找不到攻击者 Index ") + (battleCastSkillInfo.HeroInfo.Index) + " TeamID " + battleCastSkillInfo.HeroInfo.TeamID, 1.5f);
                }
                outHeroAction = outHero.GetComponent<ActionAnimation>();
            }

            return outHeroAction;
        }
        set
        {
            outHeroAction = value;
        }
    }

    /// <summary>
    /// Cursor to the next step; _lastSkillProcConfIndex is the step GetSkillProcConf returned last,
    /// and -1 before the first call.
    /// </summary>
    private int _skillProcConfIndex = 0;
    private int _lastSkillProcConfIndex = -1;

    private int level;

    private int pursueType;

    private int maxLevel;
    
    private int skillId;
    
    private int skillType;

    private int realSkillType;

    private int sex = 1;

    public int RealSkillType
    {
        get { return realSkillType; }
        set { realSkillType = value; }
    }

    public int Sex
    {
        get { return sex; }
        set { sex = value; }
    }

    /// <summary>
    /// Types 2 and 5 give 1; types 6, 1 and 4 give 2; every other type gives 0.
    /// </summary>
    public int GetLookAt()
    {
        if (Type == 2 || Type == 5)
        {
            return 1;
        }
        else if (Type == 6 || Type == 1 || Type == 4)
        {
            return 2;
        }
        return 0;
    }

    public bool IsUniqueOrAssistantSkill()
    {
        return Type == 2 || Type == 5;
    }

    /// <summary>
    /// True unless some non-null step has a positive actionPathType, so an empty array also counts
    /// as ranged.
    /// </summary>
    public bool IsRangeAttack()
    {
        for (int i = 0; i < skillProcConfs.Length; i++)
        {
            SkillProcConf ss = skillProcConfs[i];
            if (ss != null)
            {
                if (ss.actionPathType > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }
    
    /// <summary>
    /// Checks the attacker first, then the targets in list order, and returns the first one that is
    /// attacking. It reads the field directly, so it does not trigger the lookup in OutHeroAction.
    /// </summary>
    public ActionAnimation GetAttackingAction()
    {
        if (outHeroAction.IsAttacking)
        {
            return outHeroAction;
        }
        foreach (FightBeAttackModel fightBeAttackModel in fightBeAttackModelList)
        {
            if (fightBeAttackModel.enemyActionAnimation.IsAttacking)
            {
                return fightBeAttackModel.enemyActionAnimation;
            }
        }
        return null;
    }
    
    /// <summary>
    /// For each target, BloodChangeType 1 gets no combo and any other type gets the skill's
    /// ComboCount. Targets with type 0 are not split. MaxLevel + 1 is the number of levels, because
    /// MaxLevel is the level count minus 1.
    /// </summary>
    public void SplitHp()
    {
        for (int i = 0; i < fightBeAttackModelList.Count; i++)
        {
            FightBeAttackModel fightBeAttackModel = fightBeAttackModelList[i];
            if (fightBeAttackModel.battleSkillAttackInfo.BloodChangeType == 1) {
                fightBeAttackModel.totalChangeCombo = 0;
            } else {
                fightBeAttackModel.totalChangeCombo = skillConf.ComboCount;
            }
             
            if (fightBeAttackModel.battleSkillAttackInfo.BloodChangeType != 0)
            {
                fightBeAttackModel.SetSplitHpAndCombo(MaxLevel + 1);
                fightBeAttackModel.SetSplitHpAndCombo(Level, GetTotalBeAttackCount());
            }
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    /// <summary>
    /// Returns null when the table, the sex/pursue key or the level is missing; it does not update
    /// the skillProcConfs cache.
    /// </summary>
    public SkillProcConf[] SkillProcConfs
    {
        get
        {
            if (skillProcConfList == null)
            {
                return null;
            }
            string key = GetSkillProcKey(Sex, pursueType);
            if (skillProcConfList.ContainsKey(key))
            {
                if (skillProcConfList[key].ContainsKey(level))
                {
                    return skillProcConfList[key][level];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }

    public int PursueType
    {
        get
        {
            return pursueType;
        }
        // Refreshes the cached array and sets MaxLevel to the level count for the new key minus 1,
        // so levels 0, 1 and 2 give 2; if the key is missing, MaxLevel keeps its old value.
        set
        {
            pursueType = value;
            skillProcConfs = SkillProcConfs;
            
            string key = GetSkillProcKey(Sex, pursueType);
            if (skillProcConfList.ContainsKey(key))
            {
                MaxLevel = skillProcConfList[key].Values.Count - 1;
            }
        }
    }
    /// <summary>
    /// Returns the step at the cursor, records it as the last step and advances the cursor. A null
    /// slot still advances and is returned after a popup that shows the already incremented index,
    /// so callers should check HasNext first.
    /// </summary>
    public SkillProcConf GetSkillProcConf()
    {
        skillProcConfs = SkillProcConfs;
        skillProcConf = skillProcConfs[_skillProcConfIndex];
        _lastSkillProcConfIndex = _skillProcConfIndex;
        ++_skillProcConfIndex;
        if (skillProcConf == null)
        {
            PopGetItem.ShowSimplePop("skillConf " + skillConf.ID + LanguageXml.GetLanguage(" 找不到表现表，skillProcConfIndex ") + _skillProcConfIndex, 1.5f);
        }
        return skillProcConf;
    }

    /// <summary>
    /// True only before any step has been taken, and only for skill type 3.
    /// </summary>
    public bool IsNeedCheckPursueType()
    {
        return _skillProcConfIndex <= 0 && skillType == 3;
    }
    public int MaxLevel
    {
        get
        {
            return maxLevel;
        }
        set
        {
            maxLevel = value;
        }
    }
    /// <summary>
    /// Peeks at the step under the cursor without advancing; returns null past the end and stores
    /// the result in skillProcConf.
    /// </summary>
    public SkillProcConf GetSkillProcConfBy()
    {
        if (SkillProcConfs == null)
        {
            return null;
        }
        if (_skillProcConfIndex < SkillProcConfs.Length)
        {
            skillProcConf = SkillProcConfs[_skillProcConfIndex];
            return skillProcConf;
        }
        return null;
    }

    /// <summary>
    /// True only when the most recently fetched step was the first (index 0) and the skill type is
    /// 2 or 5.
    /// </summary>
    public bool IsPlayAttackSkillCamera()
    {
        if (skillProcConf == null)
        {
            return false;
        }
        return _lastSkillProcConfIndex == 0 && (skillType == 2 || skillType == 5);
    }
	/// <summary>
	/// Returns the first positive time found in the non-null effects, preferring the work parameter
	/// over the path parameter; with work 0 and path 0.5 it gives 0.5, and with no positive time it
	/// gives 0.
	/// </summary>
	public float GetEffectTime(SkillProcConf skillProcConf) {
		if (skillProcConf.skillEffectModelList == null) {
			return 0;
		}
		for (int i = 0; i < skillProcConf.skillEffectModelList.Count; i++) {
			SkillEffectModel skillEffectModel = skillProcConf.skillEffectModelList[i];
			if (skillEffectModel == null) {
				continue;
			}
			float time = skillEffectModel.skillEffectPathWorkParam > 0 ? skillEffectModel.skillEffectPathWorkParam : skillEffectModel.skillEffectPathParam;
			if (time > 0) {
				return time;
			}
		}
		return 0;
	}

	/// <summary>
	/// Sums only the steps flagged zhuijiPreFlag 1. For each, the move time is used, or the attack
	/// time when there is no move, plus the effect time; a step with move 0, attack 0.3 and effect
	/// 0.2 adds 0.5. Returns -1 when no array is cached.
	/// </summary>
	public float GetNextActionTime() {
		if (skillProcConfs == null) {
			return -1f;
		}

		float totalTime = 0;

		for (int i=0; i<skillProcConfs.Length; i++) {
			SkillProcConf skillProcConf = skillProcConfs[i];
			if (skillProcConf == null) {
				continue;
			}
			if (skillProcConf.zhuijiPreFlag != 1) {
				continue;
			}

			//推进
			float actionPathParam = skillProcConf.actionPathParam;
			//进入攻击
			float actionTime = actionPathParam > 0 ? actionPathParam : skillProcConf.attackActionParam;
			//特效飞行
			float effectTime = GetEffectTime(skillProcConf);

			totalTime += actionTime + effectTime;
		}
		return totalTime;
	}

    /// <summary>
    /// Counts over the whole array, not from the cursor.
    /// </summary>
    public int GetTotalBeAttackCount()
    {
        int total = 0;
        for (int i = 0; i < skillProcConfs.Length; i++)
        {
            SkillProcConf skillProcConf = skillProcConfs[i];
            total += GetTotalBeAttackCount(skillProcConf);
        }
        return total;
    }
    
    public int ActionEventCount
    {
        get {
            return skillProcConf.actionEventCount;
        }
    }

    /// <summary>
    /// Each action event counts at least once. An event adds the effect-based count, or, when that
    /// count is 0, the loop count of the reaction at the event's index, falling back to the first
    /// reaction past the list end. The sum is then multiplied by the action loop count. Example: 2
    /// events, no effect hits, reactions [loop 0, loop 3] with positive actions give 1 + 3 = 4, and
    /// loop type 2 makes 8.
    /// </summary>
    public int GetTotalBeAttackCount(SkillProcConf skillProcConf)
    {
        int total = 0;
        if (skillProcConf != null)
        {
            int beAttackCount = GetSkillEffectModelListBeAttackCount(skillProcConf);

            int actionEventCount = skillProcConf.actionEventCount == 0 ? 1 : skillProcConf.actionEventCount;
            int actionPlayType = skillProcConf.actionPlayLoopType == 0 ? 1 : skillProcConf.actionPlayLoopType;
            for (int actionEventCountIndex = 0; actionEventCountIndex < actionEventCount; actionEventCountIndex++)
            {
                if (beAttackCount == 0)
                {
                    int beAttackModelListIndex = actionEventCountIndex;
                    if (beAttackModelListIndex >= skillProcConf.beAttackModelList.Count)
                    {
                        beAttackModelListIndex = 0;
                    }
                    BeAttackModel beAttackModel = skillProcConf.beAttackModelList[beAttackModelListIndex];
                    if (beAttackModel != null && beAttackModel.beAttackAction > 0)
                    {
                        int actionPlayType2 = beAttackModel.beAttackActionLoopType == 0 ? 1 : beAttackModel.beAttackActionLoopType;
                        total += actionPlayType2;
                    }
                }
                else
                {
                    total += beAttackCount;
                }
            }
            total *= actionPlayType;
        }
        return total;
    }

    /// <summary>
    /// Pairs each effect with the reaction at the same index, using the first reaction past the
    /// list end. Reactions with a positive action add their loop count (0 counts as 1); 3 effects
    /// with a single reaction of loop 2 give 6.
    /// </summary>
    private int GetSkillEffectModelListBeAttackCount(SkillProcConf skillProcConf)
    {
        int total = 0;
        if (skillProcConf.skillEffectModelList == null)
        {
            return total;
        }
        for (int skillEffectModelListIndex = 0, len = skillProcConf.skillEffectModelList.Count; skillEffectModelListIndex < len; skillEffectModelListIndex++)
        {
            int beAttackModelListIndex = skillEffectModelListIndex;
            if (beAttackModelListIndex >= skillProcConf.beAttackModelList.Count)
            {
                beAttackModelListIndex = 0;
            }
            BeAttackModel beAttackModel = skillProcConf.beAttackModelList[beAttackModelListIndex];
            if (beAttackModel != null && beAttackModel.beAttackAction > 0)
            {
                int actionPlayType = beAttackModel.beAttackActionLoopType == 0 ? 1 : beAttackModel.beAttackActionLoopType;
                total += actionPlayType;
            }
        }
        return total;
    }

    /// <summary>
    /// Loaded lazily from the config skill map when it has not been set yet.
    /// </summary>
    public SkillConf SkillConf
    {
        get
        {
            if (skillConf == null && battleCastSkillInfo != null)
            {
                skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[battleCastSkillInfo.SkillID];
            }
            return skillConf;
        }
    }

    public int Type
    {
        get
        {
            return skillType;
        }
    }
    
    /// <summary>
    /// A null slot in the 10-slot array marks the end of the steps, as does the array end.
    /// </summary>
    public bool HasNext()
    {
        return _skillProcConfIndex <=  skillProcConfs.Length - 1 && skillProcConfs[_skillProcConfIndex] != null;
    }

    /// <summary>
    /// True if any step from the cursor onward names a reaction action.
    /// </summary>
    public bool HasNextByBeAttack()
    {
        for (int i = _skillProcConfIndex; i < skillProcConfs.Length; i++)
        {
            if (skillProcConfs[i] != null && !string.IsNullOrEmpty(skillProcConfs[i].beAttackAction))
            {
                return true;
            }
        }
        return false;
    }

    public FightBeAttackModel GetBeAttackModel(int index = 0)
    {
        return fightBeAttackModelList[index];
    }
    
    /// <summary>
    /// With MaxLevel 2, two clones (levels 1 and 2) can be made before this turns false.
    /// </summary>
    public bool HasNextSplitSkill()
    {
        return cloneFightActionModelList.Count < MaxLevel;
    }

    public BattleCastSkillInfo BattleCastSkillInfo
    {
        get
        {
            return battleCastSkillInfo;
        }
        // The skill config must be set before InitSkillProcConfList runs, because that method
        // reads skillConf.
        set
        {
            battleCastSkillInfo = value;
            skillId = battleCastSkillInfo.SkillID;
            index = battleCastSkillInfo.HeroInfo.Index - 1;
            campType = battleCastSkillInfo.HeroInfo.TeamID;
            skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillId];
            InitSkillProcConfList();
        }
    }

    /// <summary>
    /// Groups the skill's steps by sex, pursue type and level, then picks the pursue type, the
    /// effective skill type and the starting array.
    /// </summary>
    void InitSkillProcConfList()
    {
        cloneFightActionModelList = new List<FightActionModel>();
        if (SingletonInstance<ConfigManager>.Instance.skillProcMap.ContainsKey(skillConf.SkillProcId))
        {
            totalSkillProcConfs = SingletonInstance<ConfigManager>.Instance.skillProcMap[skillConf.SkillProcId];
            skillProcConfList = new Dictionary<string, Dictionary<int, SkillProcConf[]>>();
            foreach (SkillProcConf skillProcConf in totalSkillProcConfs)
            {
                if (skillProcConf != null)
                {
                    // The 7th and 8th digits of the id's decimal form give the level and the
                    // 1-based step number; step numbers 1 to 9 fill slots 0 to 8 of the 10-slot
                    // array.
                    int level = int.Parse(skillProcConf.id.ToString().Substring(6,1));
                    int skillProcIndex = int.Parse(skillProcConf.id.ToString().Substring(7,1));

                    string key = GetSkillProcKey(skillProcConf.sex, skillProcConf.pursueType);
                    if (!skillProcConfList.ContainsKey(key))
                    {
                        skillProcConfList[key] = new Dictionary<int, SkillProcConf[]>();
                    }
                    if (!skillProcConfList[key].ContainsKey(level))
                    {
                        skillProcConfList[key][level] = new SkillProcConf[10];
                    }
                    skillProcConfList[key][level][skillProcIndex - 1] = skillProcConf;
                }
            }
        }
        
        string checkKey = string.Empty;
        // A type 2 skill falls back to pursue type 1 and is treated as type 1 when FightManager
        // skips skills or there are no steps for pursue type 0 with this Sex; all other skills use
        // pursue type 0.
        if (skillConf.Type == 2)
        {
            if (SingletonInstance<FightManager>.Instance.IsSkipSkill())
            {
                pursueType = 1;
                skillType = 1;
            }
            else
            {
                checkKey = GetSkillProcKey(Sex, 0);
                if (!skillProcConfList.ContainsKey(checkKey))
                {
                    pursueType = 1;
                    skillType = 1;
                }
                else {
                    pursueType = 0;
                    skillType = skillConf.Type;
                }
            }
        }
        else
        {
            pursueType = 0;
            skillType = skillConf.Type;
        }
        if (skillProcConfList != null)
        {
            checkKey = GetSkillProcKey(Sex, PursueType);
            if (Global.IsDebug && skillConf.SkillProcId > 0 && !skillProcConfList.ContainsKey(checkKey))
            {
                Debug.Log(LanguageXml.GetLanguage("技能配置不对 sex = ") + Sex + " pursueType = " + PursueType);
            }
            // Level is still 0 here on a freshly set model, so the starting array is the level 0
            // array.
            skillProcConfs = skillProcConfList[checkKey][level];
        }
        else if (Global.IsDebug && skillConf.SkillProcId > 0)
        {
            Debug.Log(LanguageXml.GetLanguage("技能表现表无此技能 ") + skillConf.SkillProcId);
        }

        // Keeps the configured type even when skillType was changed to 1 above.
        RealSkillType = skillConf.Type;
    }

    /// <summary>
    /// Sex 1 with pursue type 0 gives "1_0".
    /// </summary>
    private string GetSkillProcKey(int sex, int pursueType)
    {
        return sex + "_" + pursueType;
    }
    /// <summary>
    /// The clone's level is the clone count + 1, so the first clone is level 1. The step table,
    /// target list and appear arrays are shared by reference; the positions are copied. It also
    /// writes outIndex onto the attacker's ActionAnimation, which the clone shares.
    /// </summary>
    public FightActionModel CloneFightActionModel()
    {
        BattleCastSkillInfo battleCastSkillInfo = BattleCastSkillInfo;
        FightActionModel fightActionModel = new FightActionModel();
        fightActionModel.level = cloneFightActionModelList.Count + 1;
        fightActionModel.MaxLevel = MaxLevel;
        fightActionModel.battleCastSkillInfo = battleCastSkillInfo;
        fightActionModel.skillId = skillId;
        fightActionModel.index = index;
        fightActionModel.campType = campType;
        fightActionModel.totalSkillProcConfs = totalSkillProcConfs;
        fightActionModel.skillProcConfList = skillProcConfList;
        fightActionModel.sex = sex;
        fightActionModel.pursueType = pursueType;
        fightActionModel.skillProcConfs = fightActionModel.SkillProcConfs;
        fightActionModel.outHero = outHero;
        fightActionModel.outHeroAction = fightActionModel.outHero.GetComponent<ActionAnimation>();
        fightActionModel.appearLefts = appearLefts;
        fightActionModel.appearRights = appearRights;
        fightActionModel.fightBeAttackModelList = fightBeAttackModelList;
        fightActionModel.outIndex = outIndex;
        fightActionModel.outHeroAction.outIndex = outIndex;
        fightActionModel.parent = this;
        fightActionModel.appearPosition = appearPosition;
        fightActionModel.outForFightPosition = outForFightPosition;
        if (fightActionModel.Type == 3)
        {
            fightActionModel.outForFightPosition2 = outForFightPosition2;
            fightActionModel.outForFightPosition3 = outForFightPosition3;
            fightActionModel.outBeAttackPosition = outBeAttackPosition;
        }
        cloneFightActionModelList.Add(fightActionModel);
        return fightActionModel;
    }
}
