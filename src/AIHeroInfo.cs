/*
 * Holds one hero's state for the battle simulation: who it is, its base stats, its current and
 * maximum blood, its skills and its buffs. Most behaviour comes from BuffList. EffectBuffList
 * keeps only the buffs whose IsEffect is set, and the many Contain* and Get*Param members scan
 * that list, usually counting a buff only when its buffConf.precondition is 0 (a few also accept
 * 4, 9, 10, 11 or 12). Writing BloodCurrent can strip sleep buffs, and once the hero is at or
 * below zero, CheckIsDead zeroes its copies, can add chakra to the team and drops buffs. The
 * shield value is stored as an offset from the buff-derived DBloodRating, and the snapshot
 * properties package the hero into BattleHeroInfo and BattleHeroSimpleInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// CompareTo sorts heroes by BloodCurrent, highest first. The class has no shared state: every
/// member works on this instance, on its copies and parent, or on AIManager for the skill queue and
/// team lookup.
/// </summary>
public class AIHeroInfo : IComparable
{
    /// <summary>
    /// 是否来自配置
    /// </summary>
    public bool IsCreateByConf = false;

    public string Name = string.Empty;
    /// <summary>
    /// 玩家ID
    /// </summary>
    public ulong ID = 0;
    /// <summary>
    /// 队伍ID
    /// </summary>
    public int TeamID = 0;
    /// <summary>
    /// 战位ID
    /// </summary>
    public int Index = 0;

    public int order = 0;

    public int speedOrder = 1;

    public int PosOrder = 0;
    /// <summary>
    /// 英雄ID
    /// </summary>
    public int HeroID = 0;
    /// <summary>
    /// 英雄等级
    /// </summary>
    public int Level = 0;

    /// <summary>
    /// Copied unchanged by Clone and into both snapshot types.
    /// </summary>
    public uint sex = 1;
    /// <summary>
    /// 英雄语音语种
    /// </summary>
    public int voice = 0;

    /// <summary>
    /// Stored shield offset, not the shield itself. DBloodCurrent returns this plus DBloodRating,
    /// floored at 0, so the shield follows buff changes without being rewritten.
    /// </summary>
    private int _DBloodCurrent = 0;
    /// <summary>
    /// Base for DBloodTotal, which adds DBloodRating and floors the sum at 0; with this at 0, the
    /// total is just the current rating.
    /// </summary>
    private int _DBloodTotal = 0;
    /// <summary>
    /// Cache that every read of DBloodRating overwrites. Read it through DBloodRating so it is
    /// never stale.
    /// </summary>
    private int _DBloodRating = 0;
    
    /// <summary>
    /// 技能集
    /// </summary>
    public List<AISkillInfo> SkillList = new List<AISkillInfo>();
    /// <summary>
    /// buff集
    /// </summary>
    public List<AIBuffInfo> BuffList = new List<AIBuffInfo>();

    /// <summary>
    /// Collects the buffs handed to AddBuffListAddSingleBuffID since the last ResetAddBuffList.
    /// AddBuffList reports their IDs in the order they were added.
    /// </summary>
    List<AIBuffInfo> _AddBuffInfoList = new List<AIBuffInfo>();

    /// <summary>
    /// Read through UniqueSkillIsClick, whose getter forces it back to false once the hero is dead.
    /// </summary>
    private bool _UniqueSkillIsClick = false;

    /// <summary>
    /// 此英雄自己是否是分身体
    /// </summary>
    public bool IsCopy = false;
    /// <summary>
    /// 如果此英雄是分身体，此来保存原主体
    /// </summary>
    public AIHeroInfo ParentInfo = null;
    /// <summary>
    /// 此英雄自己的分身英雄列表
    /// </summary>
    public List<AIHeroInfo> CopyHeroList = new List<AIHeroInfo>();
    /// <summary>
    /// 分身英雄（从第几回合开始在战场）
    /// </summary>
    public int CopyAliveRound = 0;
    /// <summary>
    /// 该英雄死了几回合了（用于复活buff）
    /// </summary>
    public int hadDiedRound = 0;
    /// <summary>
    /// 是否触发过这个英雄自己的击杀回怒奖励
    /// </summary>
    public bool IsTriggerReward = false;

    /// <summary>
    /// Reused buffer behind EffectBuffList. Each read of that property clears and refills it, so a
    /// list returned earlier changes under its holder the next time any member reads
    /// EffectBuffList.
    /// </summary>
    private List<AIBuffInfo> _effectBuffList = new List<AIBuffInfo>();

    public AIHeroInfo()
    {

    }

    #region 英雄属性集
    /// <summary>
    /// 攻击
    /// </summary>
    private int atk;
    /// <summary>
    /// 法术攻击
    /// </summary>
    private int magicAtk;
    /// <summary>
    /// 防御
    /// </summary>
    private int def;
    /// <summary>
    /// 法术防御
    /// </summary>
    private int magicDef;
    /// <summary>
    /// 速度
    /// </summary>
    private int speed;
    /// <summary>
    /// buff几率
    /// </summary>
    private int buffProbalility;
    /// <summary>
    /// 倍数
    /// </summary>
    private int multiple;
    /// <summary>
    /// 暴击
    /// </summary>
    private int critical;
    /// <summary>
    /// 暴击增幅
    /// </summary>
    private int criticalAdd;
    /// <summary>
    /// 生命
    /// </summary>
    private int blood;
    /// <summary>
    /// 当前生命
    /// </summary>
    private int bloodCurrent;
    /// <summary>
    /// 回合自动加血
    /// </summary>
    private int roundCure;

    public string AtkEncrypt;
    public string MagicAtkEncrypt;
    public string DefEncrypt;
    public string MagicDefEncrypt;
    public string SpeedEncrypt;
    public string BuffProbalilityEncrypt;
    public string MultipleEncrypt;
    public string CriticalEncrypt;
    public string CriticalAddEncrypt;
    public string BloodCurrentEncrypt;
    public string BloodEncrypt;
    public string RoundCureEncrypt;
    public int RoundCure
    {
        get { return roundCure; }
        set
        {
            roundCure = value;
        }
    }
    /// <summary>
    /// Maximum blood. ReceiveCure caps healing at this value and HeroIsFullBlood compares against
    /// it, but the BloodCurrent setter itself does not clamp to it.
    /// </summary>
    public int Blood
    {
        get { return blood; }
        set { 
                blood = value; 
        }
    }
    public int Atk
    {
        get { return atk; }
        set { atk = value; }
    }
    public int MagicAtk
    {
        get { return magicAtk; }
        set { magicAtk = value; }
    }
    public int Def
    {
        get { return def; }
        set { def = value; }
    }
    public int MagicDef
    {
        get { return magicDef; }
        set { magicDef = value; }
    }
    public int Speed
    {
        get { return speed; }
        set { speed = value; }
    }
    public int BuffProbalility
    {
        get { return buffProbalility; }
        set { buffProbalility = value; }
    }
    public int Multiple
    {
        get { return multiple; }
        set { multiple = value; }
    }
    public int Critical
    {
        get { return critical; }
        set { critical = value; }
    }
    public int CriticalAdd
    {
        get { return criticalAdd; }
        set { criticalAdd = value; }
    }
    #endregion

    /// <summary>
    /// Sets the skill's back reference before storing it, so the skill can reach its owner. Adding
    /// one skill object to a second hero points heroInfo at the second hero.
    /// </summary>
    public void AddSkillInfoToSkillList(AISkillInfo skillInfo)
    {
        skillInfo.heroInfo = this;
        SkillList.Add(skillInfo);
    }

    /// <summary>
    /// Duplicates are allowed because List.Add does no check. The buff goes into the list before
    /// the interrupt check, and that check looks only at the incoming buff.
    /// </summary>
    public void AddBuffInfoToBuffList(AIBuffInfo info)
    {
        BuffList.Add(info);

        CheckSkillQueue(info);
    }

    public void RemoveBuffInfoFromBuffList(AIBuffInfo info)
    {
        // List.Remove drops only the first occurrence, so a buff object added twice is still
        // present after one call.
        BuffList.Remove(info);
    }

    /// <summary>
    /// Pulls a queued unique skill back out when a control-type buff arrives. It tests only the new
    /// buff's config, not IsEffect, and does nothing if the hero has no type-2 skill or the skill's
    /// IsCanInterrupt is not 1.
    /// </summary>
    private void CheckSkillQueue(AIBuffInfo info)
    {
        // Each clause needs precondition 0, so this reads as: precondition is 0 and any of jinmo,
        // xuanyun, sleep, interrupt or hunluan is nonzero.
        if ((info.buffConf.jinmo != 0 && info.buffConf.precondition == 0)
            || (info.buffConf.xuanyun != 0 && info.buffConf.precondition == 0)
            || (info.buffConf.sleep != 0 && info.buffConf.precondition == 0)
            || (info.buffConf.interrupt != 0 && info.buffConf.precondition == 0)
            || (info.buffConf.hunluan != 0 && info.buffConf.precondition == 0))
        {
            AISkillInfo uniqueSkill = GetUniqueSkill();
            if (uniqueSkill != null)
            {
                if (uniqueSkill.SkillConf.IsCanInterrupt == 1)//能打断的技能
                {
                    // The click flag is cleared before the skill leaves the AIManager queue, so
                    // the hero is no longer marked as having pressed its unique skill.
                    UniqueSkillIsClick = false;
                    AIManager.OutSkillFromSkillQueue(uniqueSkill);
                }
            }
        }
    }

    /// <summary>
    /// 克隆一个出来
    /// </summary>
    /// <returns></returns>
    public AIHeroInfo Clone()
    {
        // Shallow copy. SkillList and BuffList share the same skill and buff objects as the
        // source, each skill's heroInfo still points at the source, CopyHeroList starts empty, and
        // the add-buff list is new and empty.
        AIHeroInfo clone = new AIHeroInfo();
        clone.IsCreateByConf = this.IsCreateByConf;
        clone.sex = this.sex;
        clone.ID = this.ID;
        clone.Name = this.Name;
        clone.TeamID = this.TeamID;
        clone.Index = this.Index;
        clone.HeroID = this.HeroID;
        // Blood is set before BloodCurrent; the BloodCurrent setter compares the new value with
        // Blood when deciding whether to remove sleep buffs.
        clone.Blood = this.Blood;
        clone.Level = this.Level;
        clone.Atk = this.Atk;
        clone.MagicAtk = this.MagicAtk;
        clone.Def = this.Def;
        clone.MagicDef = this.MagicDef;
        clone.Speed = this.Speed;
        clone.BuffProbalility = this.BuffProbalility;
        clone.Multiple = this.Multiple;
        clone.Critical = this.Critical;
        clone.CriticalAdd = this.CriticalAdd;
        // BloodCurrent is set before BuffList, IsCopy and ParentInfo are copied. Its setter's
        // sleep removal and death check therefore run on an empty, non-copy clone and can neither
        // strip buffs nor pay chakra; for example a source at 0 blood leaves the clone's 0
        // unchanged and the setter does nothing.
        clone.BloodCurrent = this.BloodCurrent;
        // The stored offset is copied as is, so with the copied buffs the clone's shield reads
        // the same as the source's.
        clone._DBloodCurrent = this._DBloodCurrent;
        // Reading the source's UniqueSkillIsClick clears the source's flag if the source is dead,
        // so a dead source always yields false here.
        clone.UniqueSkillIsClick = this.UniqueSkillIsClick;
        clone.SkillList.AddRange(this.SkillList);
        clone.BuffList.AddRange(this.BuffList);
        clone.IsCopy = this.IsCopy;
        // The clone shares the source's parent but is not added to that parent's CopyHeroList.
        clone.ParentInfo = this.ParentInfo;

        return clone;
    }

    /// <summary>
    /// Rebuilt on every read by scanning all of BuffList. Code that keeps the returned list must
    /// not read EffectBuffList again, directly or through any Contain*, Get*Param, *Fix or DBlood
    /// member, while it still needs the old contents.
    /// </summary>
    public List<AIBuffInfo> EffectBuffList
    {
        get
        {
            this._effectBuffList.Clear();
            foreach (AIBuffInfo data in this.BuffList)
            {
                if (data.IsEffect)
                {
                    this._effectBuffList.Add(data);
                }
            }
            return this._effectBuffList;
        }
    }

    //检查英雄状态，如果死亡的话，触发死亡技能，并移除其他buff
    private void CheckIsDead()
    {
        if (IsDead)
        {
            // Each copy gets its BloodCurrent set to 0 through its own setter, which runs the
            // copy's own CheckIsDead. Because that copy's ParentInfo is this hero, already at 0 or
            // below, the copy's chakra payout is skipped. A copy already at 0 is untouched,
            // because the setter ignores unchanged values.
            if (CopyHeroList.Count > 0)
            {
                for (int h = 0; h < CopyHeroList.Count; h++)
                {
                    AIHeroInfo heroInfo = CopyHeroList[h];
                    heroInfo.BloodCurrent = 0;
                }
            }

            if (IsCopy)
            {
                // The team is looked up even when no chakra ends up being paid.
                AITeamInfo teamInfo = AIManager.GetTeamInfo(TeamID);
                // Chakra is paid only while the parent is still alive, using the parent's
                // precondition-10 buffs. With one such buff of chakra 5 and buffParam 2, the team
                // gets 10.
                if (ParentInfo != null && !ParentInfo.IsDead)
                {
                    int addChakra = ParentInfo.GetCopyDeadAddChakraBuffParam();
                    teamInfo.AddCopyChakraParam(addChakra);
                }
            }
            RemoveHeroBuff();
            
        }
    }

    /// <summary>
    /// Removes every buff whose removeType is 0, effective or not. The loop runs backward so that
    /// removing an item does not shift buffs that have not been visited yet.
    /// </summary>
    private void RemoveHeroBuff()
    {
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.buffConf.removeType == 0 )//敌人死亡移除的buff
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    /// <summary>
    /// 移除除了可复活buff的其他所有类型buff
    /// </summary>
    private void RemoveAllBuffExceptRebornBuff()
    {
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.buffConf.roundReborn == 0 && buffInfo.buffConf.probabilityReborn == 0)
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    /// <summary>
    /// 是否还拥有存活的分身英雄
    /// </summary>
    /// <returns></returns>
    public bool IsHasAliveCopyHero()
    {
        if (CopyHeroList.Count > 0)
        {
            for (int i = 0; i < CopyHeroList.Count; i++)
            {
                AIHeroInfo hero = CopyHeroList[i];
                if (!hero.IsDead)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 英雄自己当前血量
    /// </summary>
    public int BloodCurrent
    {
        get { return bloodCurrent; }
        set {
                if (this.BloodCurrent != value)
                {
                    // Sleep is removed only on a drop to a value not above Blood. With Blood 1000
                    // and 800 current, writing 500 removes sleep buffs; writing 900 or 1200 does
                    // not.
                    if (value <= this.Blood && this.BloodCurrent > value)
                    {
                        RemoveSleepBuff();
                    }

                    // No clamp is applied, so values above Blood or below 0 are stored as given.
                    bloodCurrent = value;

                    // Runs after the store, so IsDead inside CheckIsDead already sees the new
                    // value.
                    CheckIsDead();
                }
        }
    }

    /// <summary>
    /// 英雄的额外血量值（比如天道浩影中的天道浩影的额外血量值）
    /// </summary>
    public int DBloodCurrent
    {
        get
        {
            // The floor at 0 keeps a negative offset, left behind after shield buffs expire, from
            // showing a negative shield.
            return Math.Max(this._DBloodCurrent + this.DBloodRating, 0);
        }
        set
        {
            if (this.DBloodCurrent != value)
            {
                // Any change counts as taking damage and removes sleep, even if the new value is
                // higher than the old one.
                RemoveSleepBuff();//扣额外血量 也算受伤

                int newValue = value;
                // Reaching zero or below removes every extraBlood or paramShield buff and resets
                // the offset. The rating then comes only from any buffs left, so the getter can
                // still read above 0 afterwards.
                if (newValue <= 0)
                {
                    RemoveExtraBloodBuff();
                    this._DBloodCurrent = 0;
                }
                else
                {
                    // Stores the value relative to the current rating, so the getter returns
                    // exactly the written value for as long as the buffs stay the same.
                    this._DBloodCurrent = newValue - this.DBloodRating;
                }
            }
        }
    }
    /// <summary>
    /// Floored at 0 like DBloodCurrent; both are sent to the client through the two snapshot
    /// properties.
    /// </summary>
    public int DBloodTotal
    {
        get
        {
            return Math.Max(this._DBloodTotal + this.DBloodRating, 0);
        }
    }
    /// <summary>
    /// _DBloodRating这个属性的取值要一直变动，这样才可以实时变化计算（能用属性计算的尽量不用方法，记住这一点）
    /// </summary>
    public int DBloodRating
    {
        get
        {
            // Each read rescans the effective buffs and reads the MagicDefFix of each buff's
            // cloneAttackHeroInfo, so it costs a full pass over the buffs every time.
            this._DBloodRating = this.GetExtraBloodBuffParam();
            return this._DBloodRating;
        }
    }

    /// <summary>
    /// 大招是否已经点击了
    /// </summary>
    public bool UniqueSkillIsClick
    {
        get
        {
            if (IsDead)
            {
                _UniqueSkillIsClick = false;
            }
            return _UniqueSkillIsClick;
        }
        set
        {
            _UniqueSkillIsClick = value;
        }
    }

    /// <summary>
    /// 实时英雄各种属性增幅的影响值
    /// </summary>
    public int AtkFix
    {
        get
        {
            return AIBuffFormula.GetAtkBuffRating(Atk, EffectBuffList, this);
        }
    }
    public int MagicAtkFix
    {
        get
        {
            return AIBuffFormula.GetMagicAtkBuffRating(MagicAtk, EffectBuffList, this);
        }
    }
    public int DefFix
    {
        get
        {
            return AIBuffFormula.GetDefBuffRating(Def, EffectBuffList, this);
        }
    }
    public int MagicDefFix
    {
        get
        {
            return AIBuffFormula.GetMagicDefBuffRating(MagicDef, EffectBuffList, this);
        }
    }
    public int SpeedFix
    {
        get
        {
            return AIBuffFormula.GetSpeedBuffRating(Speed, EffectBuffList, this);
        }
    }
    /// <summary>
    /// Same inputs as SpeedFix, but routed to AIBuffFormula.GetSpeedBuffRatingExceptIndex instead.
    /// </summary>
    public int SpeedCopyFix
    {
        get
        {
            return AIBuffFormula.GetSpeedBuffRatingExceptIndex(Speed, EffectBuffList, this);
        }
    }
    public int CriticalFix
    {
        get
        {
            return AIBuffFormula.GetCriticalBuffRating(Critical, EffectBuffList, this);
        }
    }
    public int CriticalAddFix
    {
        get
        {
            return AIBuffFormula.GetCriticalDamageBuffRating(CriticalAdd, EffectBuffList, this);
        }
    }
    public int BuffProbalilityFix
    {
        get
        {
            return AIBuffFormula.GetBuffProbalilityRating(BuffProbalility, EffectBuffList, this);
        }
    }
    public int MultipleFix
    {
        get
        {
            return AIBuffFormula.GetMultipleBuffRating(Multiple, EffectBuffList, this);
        }
    }

    /// <summary>
    /// Uses exact equality, so a BloodCurrent stored above Blood reads as not full.
    /// </summary>
    public bool HeroIsFullBlood
    {
        get
        {
            return BloodCurrent == Blood;
        }
    }

    /// <summary>
    /// Returns -1 when this hero has more blood and 1 otherwise, ties included, so a sort places
    /// higher blood first. The cast throws InvalidCastException for a non-hero argument, and a null
    /// argument throws when its BloodCurrent is read.
    /// </summary>
    public int CompareTo(object obj)
    {
        AIHeroInfo other = (AIHeroInfo)obj;
        if(this.BloodCurrent > other.BloodCurrent)
        {
            return -1;
        }
        return 1;
    }

    #region 技能操作集
    /// <summary>
    /// 获取普通技技能
    /// </summary>
    /// <returns></returns>
    public AISkillInfo GetNormalSkill()
    {
        // The skill getters select by SkillConf.Type: 1 here, 2 for unique, 5 in GetAssitantSkill,
        // 3 for pursue, 4 for passive and 6 in GetNormalPrevSkill. The single-result getters
        // return the first match in SkillList order, or null if there is none.
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillConf.Type == 1)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取大招技能
    /// </summary>
    /// <returns></returns>
    public AISkillInfo GetUniqueSkill()
    {
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillConf.Type == 2)
            {
                return info;
            }
        }

        return null;
    }

    public AISkillInfo GetAssitantSkill()
    {
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillConf.Type == 5)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取追击技能
    /// </summary>
    /// <returns></returns>
    public List<AISkillInfo> GetPursueSkill()
    {
        // The list-returning getters always build a new list, which is empty when nothing matches,
        // so callers can iterate without a null check.
        List<AISkillInfo> pursueList = new List<AISkillInfo>();
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillConf.Type == 3)
            {
                pursueList.Add(info);
            }
        }

        return pursueList;
    }

    public AISkillInfo GetPursueSkillById(int skillId)
    {
        // Matches SkillID against skills of every type, not only pursue skills, and returns the
        // first hit or null.
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillID == skillId)
            {
                return info;
            }
        }

        return null;
    }

    public AISkillInfo GetPursueSkillByType(int pursueType)
    {
        foreach (AISkillInfo info in SkillList)
        {
            // Matches SkillConf.PursueType against every skill in SkillList, whatever its Type.
            if (info.SkillConf.PursueType == pursueType)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取被动技能
    /// </summary>
    /// <returns></returns>
    public List<AISkillInfo> GetPassiveSkill()
    {
        List<AISkillInfo> passiveList = new List<AISkillInfo>();
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillConf.Type == 4)
            {
                passiveList.Add(info);
            }
        }

        return passiveList;
    }

    /// <summary>
    /// 获取前置技技能
    /// </summary>
    /// <returns></returns>
    public List<AISkillInfo> GetNormalPrevSkill()
    {
        List<AISkillInfo> assistantList = new List<AISkillInfo>();
        foreach (AISkillInfo info in SkillList)
        {
            if (info.SkillConf.Type == 6)
            {
                assistantList.Add(info);
            }
        }

        return assistantList;
    }

    /// <summary>
    /// 重置技能每回合触发计数
    /// </summary>
    public void ResetSkillCountPerRound()
    {
        // Resets every skill in SkillList; no filtering by type.
        foreach (AISkillInfo info in SkillList)
        {
            info.ResetSkillPerRoundCount();
        }
    }

    /// <summary>
    /// 重置buff每回合生效计数
    /// </summary>
    public void ResetBuffEffectCountPerRound()
    {
        // Walks all of BuffList, including buffs whose IsEffect is false.
        foreach (AIBuffInfo info in BuffList)
        {
            info.ResetRoundEffectCount();
        }
    }

    public bool ContainsBuffID(int buffID)
    {
        // Checks all of BuffList, so a buff that is present but not effective still counts.
        foreach (AIBuffInfo info in BuffList)
        {
            if (info.BuffID == buffID)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region 免疫debuff相关
    /// <summary>
    /// 免疫debuff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainMianYiDebuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.mianyiDebuff != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 反弹debuff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainFantanBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.rebackDebuff != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 眩晕debuff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainXuanYunBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.xuanyun != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 定身debuff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainDingShenBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.dingshen != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 禁魔debuff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainJinMoBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.jinmo != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 麻痹debuff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainMaBiBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.mabi != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 睡眠buff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainSleepBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.sleep != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 嘲讽buff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainChaoFengBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.chaofeng != 0)
            {
                return true;
            }
            // Precondition 4 counts the taunt only for a hero whose Index is below 4; for example
            // a hero at Index 5 with only this buff returns false.
            if (info.buffConf.precondition == 4 && info.buffConf.chaofeng != 0 && this.Index < 4)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 免嘲讽buff状态
    /// </summary>
    /// <returns></returns>
    public bool ContainMianYiChaoFengBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.mianyichaofeng != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 标记状态
    /// </summary>
    /// <returns></returns>
    public bool ContainMarkBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.mark != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 回避物理攻击
    /// </summary>
    /// <returns></returns>
    public bool ContainAvoidAtkBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.avoidAtk != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 回避法术攻击
    /// </summary>
    /// <returns></returns>
    public bool ContainAvoidMagicAtkBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.avoidMagicAtk != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 回避非追击技造成的伤害
    /// </summary>
    public bool ContainAvoidHurtBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.avoidHurt != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 回避追击技伤害
    /// </summary>
    public bool ContainAvoidPursueBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.avoidPursue != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 击杀敌人不死
    /// </summary>
    /// <returns></returns>
    public bool ContainNotKillEnemy()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.enemyNotDie != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 不会自己死
    /// </summary>
    /// <returns></returns>
    public bool ContainNotBeKilled()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.notBeDied != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 含有debuff
    /// </summary>
    /// <returns></returns>
    public bool ContainDebuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            // Ignores precondition and asks SkillBuff.IsDeBuff about each effective buff's
            // isDebuff value.
            if (SkillBuff.IsDeBuff(info.buffConf.isDebuff))
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region 技能cd重制buff相关
    /// <summary>
    /// 检测是否含有直接重置技能cd的buff
    /// </summary>
    /// <returns></returns>
    public bool ContainNoCDBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.NoCD != 0)
            {
                return true;
            }
        }

        return false;
    }

    public bool ContainHunluanBuffState()
    {
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.hunluan != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检查复活buff是否生效，并取得复活后血量
    /// </summary>
    /// <returns></returns>
    public int CheckRoundRebornBuffIsCanEffect(int hadDiedRound)
    {
        List<AIBuffInfo> list = new List<AIBuffInfo>();
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.roundReborn != 0)
            {
                list.Add(info);
            }
        }

        list.Sort(AIUtils.SortAIBuffInfoByRoundReborn);

        if (list.Count > 0 && !IsCopy && list[0].buffConf.roundReborn <= hadDiedRound)
        {
            return list[0].buffConf.rebornParam;
        }

        return 0;
    }

    /// <summary>
    /// 检测指定概率复活buff是否生效
    /// </summary>
    /// <returns></returns>
    public int CheckProbabilityRebornBuffIsCanEffect()
    {
        List<AIBuffInfo> list = new List<AIBuffInfo>();
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.probabilityReborn != 0)
            {
                list.Add(info);
            }
        }

        list.Sort(AIUtils.SortAIBuffInfoByProbalilityReborn);

        if (list.Count > 0)
        {
            // The roll is drawn before IsCopy is checked, so a copy that can never revive still
            // draws from RandomUtil whenever such a buff is present.
            int moddom = RandomUtil.Random(0, 100);
            if (!IsCopy && moddom < list[0].buffConf.probabilityReborn)
            {
                return list[0].buffConf.rebornParam;
            }
        }

        return 0;
    }

    /// <summary>
    /// 添加了noCd的buff后要做的检查
    /// </summary>
    void CheckNoCDBuffResult()
    {
        AISkillInfo info = GetUniqueSkill();
        if (info != null)
        {
            info.CheckUniqueSkillCD();
        }
    }
    /// <summary>
    /// 移除无CD的的buff
    /// </summary>
    public void RemoveNoCDBuff()
    {
        // Scans all of BuffList from the end and removes only the last matching NoCD buff,
        // returning straight after. Two stacked NoCD buffs need two calls.
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.buffConf.precondition == 0 && buffInfo.buffConf.NoCD != 0)
            {
                BuffList.Remove(buffInfo);
                return;
            }
        }
    }

    /// <summary>
    /// 检测无视cd不消耗查克拉buff
    /// </summary>
    /// <returns></returns>
    public int ContainNotCostChakraNoCdBuff()
    {
        int add = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.notCostChakraNoCd != 0)
            {
                // Returns the first effective match's own value rather than a sum, and 0 when
                // there is none. ContainPursueByChakraNumBuff does the same for pursueByChakra.
                return info.buffConf.notCostChakraNoCd;
            }
        }

        return add;
    }

    public int ContainPursueByChakraNumBuff()
    {
        int add = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.pursueByChakra != 0)
            {
                return info.buffConf.pursueByChakra;
            }
        }

        return add;
    }
    #endregion

    /// <summary>
    /// 获取Buff的影响值
    /// </summary>
    /// <returns></returns>
    public int GetNormalSkillBuffParam()//获取加强百分比
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 )
            {
                param += info.buffConf.normalPercent * info.buffConf.buffParam;
            }
            // Precondition-9 buffs count only while at least one copy is alive. A buff has a
            // single precondition, so it can never be added by both branches.
            if (info.buffConf.precondition == 9 && IsHasAliveCopyHero())
            {
                param += info.buffConf.normalPercent * info.buffConf.buffParam;
            }
        }

        return param;
    }

    public int GetNormalSkillBuffDefenderParam()//获取加强百分比
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            // The defender, unique, pursue, cure, vampire and reback sums ignore precondition and
            // add every effective buff.
            param += info.buffConf.normalPercentDefender * info.buffConf.buffParam;
        }

        return param;
    }

    public int GetUniqueSkillBuffParam()//获取加强百分比
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.uniquePercent * info.buffConf.buffParam;
        }

        return param;
    }

    public int GetUniqueSkillBuffDefenderParam()//获取加强百分比
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.uniquePercentDefender * info.buffConf.buffParam;
        }

        return param;
    }

    public int GetPursueSkillBuffParam()//获取加强百分比
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.pursuePercent * info.buffConf.buffParam;
        }

        return param;
    }

    public int GetPursueSkillBuffDefenderParam()//获取加强百分比
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.pursuePercentDefender * info.buffConf.buffParam;
        }

        return param;
    }

    /// <summary>
    /// 获取治疗增幅param
    /// </summary>
    /// <returns></returns>
    public int GetCureBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.curePercent * info.buffConf.buffParam;
        }

        return param;
    }

    /// <summary>
    /// 获取治疗减免param
    /// </summary>
    /// <returns></returns>
    public int GetCureBuffDefenderParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.curePercentDefender * info.buffConf.buffParam;
        }

        return param;
    }

    /// <summary>
    /// 获取吸血增幅param
    /// </summary>
    /// <returns></returns>
    public int GetVampireBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.vampirePercent * info.buffConf.buffParam;
        }

        return param;
    }

    /// <summary>
    /// 获取命中效果buff
    /// </summary>
    /// <returns></returns>
    public int GetHitBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.hit * info.buffConf.buffParam;
            }
            if (info.buffConf.precondition == 9 && IsHasAliveCopyHero())
            {
                param += info.buffConf.hit * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 获取闪避效果buff
    /// </summary>
    /// <returns></returns>
    public int GetDodgeBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.Dodge * info.buffConf.buffParam;
            }
            if (info.buffConf.precondition == 9 && IsHasAliveCopyHero())
            {
                param += info.buffConf.Dodge * info.buffConf.buffParam;
            }
            // Precondition-12 buffs add dodge only while their RoundCount is above 0.
            // ReduceDodgeBuffEffectCount is the matching step that counts them down.
            if (info.buffConf.precondition == 12 && info.RoundCount > 0)
            {
                param += info.buffConf.Dodge * info.buffConf.buffParam;
            }
        }

        return param;
    }
    public int GetNormalSkillDodgeBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.normalSkillDodge * info.buffConf.buffParam;
            }
            // Precondition 11 plays the same counted role for normal-skill dodge, paired with
            // ReduceNormalSkillDodgeBuffEffectCount.
            if (info.buffConf.precondition == 11 && info.RoundCount > 0)
            {
                param += info.buffConf.normalSkillDodge * info.buffConf.buffParam;
            }
        }

        return param;
    }

    public void ReduceNormalSkillDodgeBuffEffectCount()
    {
        // Walks BuffList rather than EffectBuffList, so a counted buff that is not effective still
        // calls ReduceBuffRoundCount.
        foreach (AIBuffInfo info in BuffList)
        {
            if (info.buffConf.precondition == 11 && info.RoundCount > 0)
            {
                info.ReduceBuffRoundCount();
            }
        }
    }

    public void ReduceDodgeBuffEffectCount()
    {
        foreach (AIBuffInfo info in BuffList)
        {
            if (info.buffConf.precondition == 12 && info.RoundCount > 0)
            {
                info.ReduceBuffRoundCount();
            }
        }
    }

    /// <summary>
    /// 获取反弹伤害您比
    /// </summary>
    /// <returns></returns>
    public int GetRebackBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.percentReback * info.buffConf.buffParam;
        }

        return param;
    }
    /// <summary>
    /// Feeds DBloodRating. Flat extraBlood is summed together with a shield scaled by the magic
    /// defence of the buff's cloneAttackHeroInfo. Because that field is dereferenced for every
    /// effective buff, even one with paramShield 0, each effective buff needs it set.
    /// </summary>
    private int GetExtraBloodBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.extraBlood * info.buffConf.buffParam;

            // The two ints are multiplied as ints first, then converted to float, divided by 100
            // and truncated. With MagicDefFix 450 and paramShield 20 this gives 9000 / 100 = 90;
            // with MagicDefFix 455 it gives 91 from 91.0.
            param += (int)(info.cloneAttackHeroInfo.MagicDefFix * info.buffConf.paramShield * 1.0f/100);
        }

        return param;
    }

    /// <summary>
    /// 额外一次普攻次数
    /// </summary>
    /// <returns></returns>
    public int GetExtraNormalSkillParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            param += info.buffConf.extraNormalSkill * info.buffConf.buffParam;
        }

        return param;
    }

    /// <summary>
    /// 额外一次大招次数
    /// </summary>
    /// <returns></returns>
    public int GetExtraUniqueSkillParam()
    {
        int param = 0;

        return param;
    }

    /// <summary>
    /// 额外一次追击次数
    /// </summary>
    /// <returns></returns>
    public int GetExtraPursueSkillParam(int pursueType)
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                if (pursueType == 1)
                {
                    if (info.buffConf.pursueA != 0)
                    {
                        param += info.buffConf.pursueA * info.buffConf.buffParam;
                    }
                }
                else if (pursueType == 2)
                {
                    if (info.buffConf.pursueB != 0)
                    {
                        param += info.buffConf.pursueB * info.buffConf.buffParam;
                    }
                }
                else if (pursueType == 3)
                {
                    if (info.buffConf.pursueC != 0)
                    {
                        param += info.buffConf.pursueC * info.buffConf.buffParam;
                    }
                }
            }
        }

        return param;
    }

    /// <summary>
    /// 增加或减少查克拉的值
    /// </summary>
    /// <returns></returns>
    public int GetChakraBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.chakra * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 根据剩余血量百分比 影响加bufff概率
    /// </summary>
    /// <returns>param表示增加或减少百分比</returns>
    public int GetRemainBloodRateBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if(info.buffConf.precondition == 0)
            {
                param += info.buffConf.remainBloodRate * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 根据剩余血量百分比 影响伤害加成
    /// </summary>
    /// <returns>param表示增加或减少百分比</returns>
    public int GetRemainBloodAddHurtBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if(info.buffConf.precondition == 0)
            {
                param += info.buffConf.remainBloodAddHurt * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 根据剩余血量百分比 影响追击次数
    /// </summary>
    /// <returns>param表示增加或减少百分比</returns>
    public int GetRemainBloodPursueBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.remainBloodPursue * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 根据剩余查克拉百分比 影响伤害加成
    /// </summary>
    /// <returns>param表示增加或减少百分比</returns>
    public int GetChakraAddHurtBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.chakraAddHurt * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 根据自己身上查克拉加成追击次数
    /// </summary>
    /// <returns>param表示增加或减少百分比</returns>
    public int GetChakraPursueBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.chakraPursue * info.buffConf.buffParam;
            }
        }

        return param;
    }

    //根据自己身上debuff的数量对输出伤害的加成
    public int GetDebuffAddHurtBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.debuffAddHurt * info.buffConf.buffParam;
            }
        }

        return param;
    }

    //暴击率增幅
    public int GetCriticalPrecentAddBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.criticalPercentAdd * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 伤害每回合追击伤害
    /// </summary>
    /// <returns></returns>
    public int GetPursuePerBuffParam()
    {
        int param = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0)
            {
                param += info.buffConf.pursuePerAdd * info.buffConf.buffParam;
            }
            if (info.buffConf.precondition == 9 && IsHasAliveCopyHero())
            {
                param += info.buffConf.pursuePerAdd * info.buffConf.buffParam;
            }
        }

        return param;
    }

    /// <summary>
    /// 获取分身死亡时给玩家增加查克拉的buff效果
    /// </summary>
    /// <returns></returns>
    public int GetCopyDeadAddChakraBuffParam()
    {
        int add = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 10 && info.buffConf.chakra != 0)
            {
                add += info.buffConf.chakra * info.buffConf.buffParam;
            }
        }

        return add;
    }

    /// <summary>
    /// 受到反弹伤害次数
    /// </summary>
    /// <returns></returns>
    public int GetFantanBuffNum()
    {
        // Counts buffs rather than summing values, so two reback buffs give 2 whatever their
        // buffParam.
        int num = 0;
        foreach (AIBuffInfo info in EffectBuffList)
        {
            if (info.buffConf.precondition == 0 && info.buffConf.rebackDebuff != 0)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Removes up to num matching buffs, starting from the end of BuffList and whether or not they
    /// are effective. A num of 0 or less removes nothing, because the first match stops the loop.
    /// </summary>
    public void RemoveRebackDebuffByNum(int num)
    {
        int current = 0;
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.buffConf.precondition == 0 && buffInfo.buffConf.rebackDebuff != 0)
            {
                if (current < num)
                {
                    BuffList.Remove(buffInfo);
                    ++current;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns a new list with every instance of the ID in BuffList order, and an empty list when
    /// none match.
    /// </summary>
    public List<AIBuffInfo> GetBuffListByID(int buffID)
    {
        List<AIBuffInfo> list = new List<AIBuffInfo>();
        foreach (AIBuffInfo info in BuffList)
        {
            if (info.BuffID == buffID)
            {
                list.Add(info);
            }
        }

        return list;
    }

    /// <summary>
    /// 回血
    /// </summary>
    /// <param name="value"></param>
    public int ReceiveCure(int value)
    {
        // A negative value lowers blood through the setter, so it can strip sleep and trigger
        // death handling just like damage.
        BloodCurrent = Math.Min(BloodCurrent + value, Blood);

        return BloodCurrent;
    }

    /// <summary>
    /// 承受伤害
    /// </summary>
    /// <param name="value"></param>
    public int ReceiveDamage(int value)
    {
        if (value != 0)
        {
            // Sleep is removed even when the damage does not lower blood, for example when a
            // not-be-killed buff holds a hero at 1 and the value stays 1.
            RemoveSleepBuff();

            int damage = value;
            if (damage >= BloodCurrent)
            {
                if (ContainNotBeKilled())
                {
                    BloodCurrent = 1;
                }
                else
                {
                    BloodCurrent = 0;
                }
            }
            else
            {
                // A negative value takes this branch and raises BloodCurrent with no cap at Blood.
                BloodCurrent -= damage;
            }
        }
        return BloodCurrent;
    }

    /// <summary>
    /// 英雄是否已死
    /// </summary>
    public bool IsDead
    {
        // Zero and negative blood both count as dead. CheckIsDead, UniqueSkillIsClick and
        // IsHasAliveCopyHero all depend on this test.
        get
        {
            if (BloodCurrent <= 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 移除所有负面状态
    /// </summary>
    public void RemoveAllDebuff()
    {
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            // Classification comes from SkillBuff.IsDeBuff on the isDebuff field, across all of
            // BuffList. RemoveALLBuff is the mirror image and uses SkillBuff.IsBuff.
            if (SkillBuff.IsDeBuff(buffInfo.buffConf.isDebuff))
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    /// <summary>
    /// 移除所有增益状态
    /// </summary>
    public void RemoveALLBuff()
    {
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (SkillBuff.IsBuff(buffInfo.buffConf.isDebuff))
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    /// <summary>
    /// 根据层数自主移除负面状态
    /// </summary>
    public void RemoveDebuffByNum(int num)
    {
        // Removes up to num debuffs, starting from the end of BuffList, so the most recently added
        // go first. A num of 0 or less removes nothing.
        int curNum = 0;
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (SkillBuff.IsDeBuff(buffInfo.buffConf.isDebuff))
            {
                if (curNum < num)
                {
                    BuffList.Remove(buffInfo);
                    ++curNum;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 移除buff
    /// </summary>
    public void RemoveBuffByNum(int num)
    {
        int curNum = 0;
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            // Only positive buffs whose round is below 10 can be removed; one with round 10 or
            // more is skipped and does not count toward num.
            if (SkillBuff.IsBuff(buffInfo.buffConf.isDebuff) && buffInfo.buffConf.round < 10)
            {
                if (curNum < num)
                {
                    BuffList.Remove(buffInfo);
                    ++curNum;
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void RemoveMarkBuff()
    {
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            // Removes every precondition-0 mark buff, not just one.
            if (buffInfo.buffConf.precondition == 0 && buffInfo.buffConf.mark != 0)
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    public void RemoveBuffByID(int buffID)
    {
        // Removes every instance of the ID, effective or not.
        for (int b = BuffList.Count - 1; b >= 0; b--)
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.BuffID == buffID)
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    private void RemoveExtraBloodBuff()
    {
        // Called from the DBloodCurrent setter when the shield reaches zero; it removes both flat
        // and magic-defence-scaled shield buffs, whatever their precondition.
        for (int b = BuffList.Count - 1; b >= 0; b--)//移除增加临时生命值的buff
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.buffConf.extraBlood != 0 || buffInfo.buffConf.paramShield != 0)
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    /// <summary>
    /// Removes any buff with sleep set, whatever its precondition or IsEffect. The BloodCurrent and
    /// DBloodCurrent setters and ReceiveDamage all call it.
    /// </summary>
    private void RemoveSleepBuff()
    {
        for (int b = BuffList.Count - 1; b >= 0; b--) //检测睡眠
        {
            AIBuffInfo buffInfo = BuffList[b];
            if (buffInfo.buffConf.sleep != 0)
            {
                BuffList.Remove(buffInfo);
            }
        }
    }

    /// <summary>
    /// 取得克隆信息HeroInfo
    /// </summary>
    public BattleHeroInfo BattleHeroInfo
    {
        get {
            BattleHeroInfo bInfo = new BattleHeroInfo();
            bInfo.ID = this.ID;
            bInfo.sex = this.sex;
            bInfo.TeamID = this.TeamID;
            bInfo.Index = this.Index;
            bInfo.HeroID = this.HeroID;
            bInfo.Level = this.Level;
            bInfo.Name = this.Name;
            bInfo.Blood = this.Blood;
            bInfo.BloodCurrent = this.BloodCurrent;
            bInfo.DBloodCurrent = this.DBloodCurrent;
            bInfo.DBloodTotal = this.DBloodTotal;
            foreach (AISkillInfo info in SkillList)
            {
                // If the hero has no type-2 skill, UniqueSkillID and UniqueSkillColdTime keep
                // whatever BattleHeroInfo's defaults are.
                if (info.SkillConf.Type == 2)//获取大招技能
                {
                    bInfo.UniqueSkillID = info.SkillID;
                    bInfo.UniqueSkillColdTime = info.CD;
                    break;
                }
            }

            // Reading this flag clears it on a dead hero, so building a snapshot can change this
            // hero's state.
            bInfo.UniqueSkillIsClick = this.UniqueSkillIsClick;
            bInfo.BuffList = new List<int>();
            foreach (AIBuffInfo info in BuffList)
            {
                bInfo.BuffList.Add(info.BuffID);
            }
            bInfo.IsCopy = IsCopy;
            if (ParentInfo != null)
            {
                bInfo.ParentInfo = ParentInfo.BattleHeroSimpleInfo;
            }

            return bInfo;
        }
    }

    /// <summary>
    /// Maps Blood to BloodTotal. The shield values are computed from the current buffs at the
    /// moment of reading.
    /// </summary>
    public BattleHeroSimpleInfo BattleHeroSimpleInfo
    {
        get
        {
            BattleHeroSimpleInfo bInfo = new BattleHeroSimpleInfo();
            bInfo.TeamID = TeamID;
            bInfo.Index = Index;
            bInfo.HeroID = HeroID;
            bInfo.BloodCurrent = BloodCurrent;
            bInfo.BloodTotal = Blood;
            bInfo.sex = this.sex;
            bInfo.Name = this.Name;
            bInfo.DBloodCurrent = DBloodCurrent;
            bInfo.DBloodTotal = DBloodTotal;
            
            return bInfo;
        }
    }

    public List<int> BuffSimpleList
    {
        get
        {
            List<int> list = new List<int>();
            foreach (AIBuffInfo info in BuffList)
            {
                list.Add(info.BuffID);
            }

            return list;
        }
    }

    /// <summary>
    /// Swaps in a new list rather than clearing the old one, so a list previously taken from
    /// AddBuffInfoList keeps its contents.
    /// </summary>
    public void ResetAddBuffList()
    {
        _AddBuffInfoList = new List<AIBuffInfo>();
    }

    public List<AIBuffInfo> AddBuffInfoList
    {
        get
        {
            return _AddBuffInfoList;
        }
    }

    /// <summary>
    /// Records the buff only in the add list, not in BuffList. A precondition-0 NoCD buff also
    /// makes the unique skill recheck its cooldown at once.
    /// </summary>
    public void AddBuffListAddSingleBuffID(AIBuffInfo buffInfo)
    {
        if (_AddBuffInfoList != null)
        {
            _AddBuffInfoList.Add(buffInfo);

            if (buffInfo.buffConf.precondition == 0 && buffInfo.buffConf.NoCD != 0)
            {
                CheckNoCDBuffResult();
            }
        }
    }

    public List<int> AddBuffList
    {
        get
        {
            List<int> list = new List<int>();
            foreach (AIBuffInfo info in _AddBuffInfoList)
            {
                list.Add(info.BuffID);
            }

            return list;
        }
    }
}
