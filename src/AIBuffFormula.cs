/*
 * Combat formulas for the battle AI: chance checks, damage and healing amounts, and buff-adjusted
 * stat ratings. Each chance check builds a whole-number percentage from ratio terms shaped like x
 * / (x + level * k), buff parameters and skill config, then succeeds when RandomUtil.Random(0,100)
 * returns a value below it. CalculateSkillHurtFormula chains the others. It takes defense-reduced
 * physical and magic attack from CalculateAtkFormula and CalculateMagicAtkFormula, weights them by
 * the skill's AttackArgs, applies bonus rates, then rolls CalculateIsBaojiFormula and scales by
 * CalculateCriticalAddFormula. The Get...BuffRating methods fold a hero's buff list into one stat,
 * counting only buffs whose precondition holds. Every method is static and keeps nothing between
 * calls; results go back through return values or a new AIAttackInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static helper with no fields, so methods can be called in any order, though each chance check
/// draws from RandomUtil.
/// </summary>
public class AIBuffFormula
{
	/// <summary>
	/// 计算四舍五入公式
    /// 参数buffInfo 有  攻击者
    /// BuffConf中的参数  paramIndex  增加攻击的系数
	/// </summary>
	/// <returns>The round buff formula.</returns>
	/// <param name="buffInfo">Buff info.</param>
    public static int RoundBuffFormula(AIBuffInfo buffInfo)
	{
		int value = 0;
        // Takes paramIndex as a percentage of the buff caster's (cloneAttackHeroInfo) magic attack
        // and rounds up, not to nearest: MagicAtkFix 333 with paramIndex 30 gives 99.9, returned
        // as 100.
        value = (int)Mathf.Ceil(buffInfo.cloneAttackHeroInfo.MagicAtkFix * (buffInfo.buffConf.paramIndex/100f));
		return value;
	}

    /// <summary>
    /// 四舍五入公式 兼容百分比
    /// </summary>
    /// <returns>The round buff percent formula.</returns>
    /// <param name="buffInfo">Buff info.</param>
    /// <param name="targetInfo">Target info.</param>
    public static int RoundBuffPercentFormula(AIBuffInfo buffInfo,AIHeroInfo targetInfo)
    {
        int value = 0;
        // Percentage of the target's maximum Blood, not its current health. percentReduce and
        // buffParam multiply before the /100, so Blood 1000, percentReduce 5 and buffParam 2 give
        // ceil(1000 * 0.1) = 100.
        value = (int)Mathf.Ceil(targetInfo.Blood * (buffInfo.buffConf.percentReduce * buffInfo.buffConf.buffParam / 100f));
        return value;
    }

	/// <summary>
	/// 计算buff几率
	/// </summary>
	/// <returns>The add buff formula.</returns>
	/// <param name="attackerInfo">Attacker info.</param>
	/// <param name="beAttackerInfo">Be attacker info.</param>
    public static bool CalculateAddBuff(AIHeroInfo attackerInfo,AIHeroInfo beAttackerInfo,BuffConf conf)
	{
		bool value = false;
		//buff表里的概率
		float a = 0f;
        //RPG-740
        //buff 命中后生效
		int HitNum = 0;
        // Uses each team's average buff-probability rating rather than the individual heroes'
        // values; the levels still come from the two heroes.
        float attackerGrade = AIUtils.GetTeamAverageBuffProbalility(attackerInfo.TeamID);
        float beAttackerGrade = AIUtils.GetTeamAverageBuffProbalility(beAttackerInfo.TeamID);

        // p1 grows with the attacker team's rating and shrinks with the target's level. p2 is one
        // minus the target team's resistance share, measured against the attacker's level. Both
        // lie in [0,1) for non-negative ratings and positive levels.
        float p1 = attackerGrade / (attackerGrade + beAttackerInfo.Level * 150f);
        float p2 = 1 - beAttackerGrade / (beAttackerGrade + attackerInfo.Level * 150);

        // Example: attacker grade 300 against target level 2 gives p1 = 300/600 = 0.5. Target
        // grade 150 against attacker level 1 gives p2 = 1 - 150/300 = 0.5. With conf.probability
        // 20, the sum 0.25 + 0.20 scales to a HitNum of about 45; the int cast truncates rather
        // than rounds.
        HitNum = (int)((a + p1 * p2 + conf.probability / 100f) * 100f);

		// Success needs the roll to fall below HitNum, so a larger HitNum raises the chance and
		// nothing clamps it to 0..100.
		if (RandomUtil.Random(0,100) < HitNum)
		{
			value = true;
		}

		return value;
	}


	/// <summary>
	/// 计算是否追击的概率
	/// </summary>
	/// <returns><c>true</c>, if is pursue formula was calculated, <c>false</c> otherwise.</returns>
	/// <param name="queueInfo">Queue info.</param>
	/// <param name="beAttackerInfo">Be attacker info.</param>
    public static bool CalulateIsPursueFormula(AISkillQueueInfo queueInfo, AIHeroInfo beAttackerInfo)
	{
		bool value = false;

		float a = 0;
		//追击比例
        float p1 = queueInfo.HeroInfo.MultipleFix / (queueInfo.HeroInfo.MultipleFix + beAttackerInfo.Level * 150f);
		//抵抗比例
        float p2 = 1 - beAttackerInfo.MultipleFix / (beAttackerInfo.MultipleFix + queueInfo.HeroInfo.Level * 150f);

        // Missing-health bonus: the share of Blood already lost, times the buff parameter as a
        // percent. BloodCurrent 400 of 1000 with parameter 50 gives 0.6 * 0.5 = 0.3. The * 1f
        // forces float division; integer division of the two ints would give 0 for any hero above
        // zero health.
        float p3 = (1 - queueInfo.HeroInfo.BloodCurrent * 1f / queueInfo.HeroInfo.Blood) * queueInfo.HeroInfo.GetRemainBloodPursueBuffParam() / 100f;

        // Team chakra adds in proportion to itself: Chakra 50 with a buff parameter of 20 adds 0.5
        // * 0.2 = 0.1.
        float p4 = queueInfo.TeamInfo.Chakra / 100f * (queueInfo.HeroInfo.GetChakraPursueBuffParam() / 100f);

        // The ratio, health and chakra terms and the skill's PursuePrecent are summed as fractions
        // and scaled to whole percentage points. GetPursuePerBuffParam is added afterward, already
        // in points.
        int HitNum = (int)((a + p1 * p2 + p3 + p4 + queueInfo.SkillInfo.SkillConf.PursuePrecent / 100f) * 100f);
        HitNum += queueInfo.HeroInfo.GetPursuePerBuffParam();

        // The roll happens even when the chakra rule below later forces success.
        if (RandomUtil.Random(0,100) < HitNum)
		{
			value = true;
		}
        // A non-zero return is a chakra threshold. When the team holds strictly more chakra than
        // that threshold, pursuit happens regardless of the roll. Zero means no such buff, so the
        // roll's result stands, and equal chakra does not trigger the rule.
        int pursuebuff = queueInfo.HeroInfo.ContainPursueByChakraNumBuff();
        if (pursuebuff != 0) {
            //有100%几率追击的buff
            if (queueInfo.TeamInfo.Chakra > pursuebuff) {
                //编辑配置的查克拉数目要小于此时队伍的查克拉数目
                value = true;
            }
        }
		return value;
	}

	/// <summary>
	/// 计算暴击公式
	/// </summary>
    /// <returns><c>true</c>, if atk formula was calculated, <c>false</c> otherwise.</returns>
    /// <param name="queueInfo">Queue info.</param>
    /// <param name="beAttackerInfo">Be attacker info.</param>
    public static bool CalculateIsBaojiFormula(AISkillQueueInfo queueInfo, AIHeroInfo beAttackerInfo)
	{
        // The attacker comes from the queue entry, so the hero's buffs and the skill's own
        // Critical bonus belong to the same caster.
        AIHeroInfo attackerInfo = queueInfo.HeroInfo;
		bool value = false;

		//暴击的固定概率
        float a = 0.05f;
		//暴击比例
		float p1 = attackerInfo.CriticalFix / (attackerInfo.CriticalFix + beAttackerInfo.Level * 183f);
		//抵抗比例
		float p2 = 1 - beAttackerInfo.CriticalFix / (beAttackerInfo.CriticalFix + attackerInfo.Level * 200f);

		// The same missing-health share as in pursuit, scaled by the remain-blood crit buff; at
		// full health it contributes 0.
		float p3 = (1 - attackerInfo.BloodCurrent * 1f / attackerInfo.Blood) * (attackerInfo.GetRemainBloodRateBuffParam() / 100f);

        // Base 5% plus the ratio term (level multiplier 183 on the attack side, 200 for
        // resistance) plus the health bonus, scaled to points. The buff and skill Critical values
        // are then added in points. Example: p1 0.4, p2 0.5 and p3 0 give (0.05 + 0.2) * 100 = 25;
        // a buff of 10 and a skill value of 5 make HitNum 40.
        int HitNum = (int)((a + p1 * p2 + p3 )* 100f) + attackerInfo.GetCriticalPrecentAddBuffParam()
            + queueInfo.SkillInfo.SkillConf.Critical;
		if (RandomUtil.Random(0,100) < HitNum)
		{
			value = true;
		}

		return value;
	}

    /// <summary>
    /// 计算命中
    /// </summary>
    /// <returns><c>true</c>, if hit formula was calculated, <c>false</c> otherwise.</returns>
    /// <param name="queueInfo">Queue info.</param>
    /// <param name="beAttackerInfo">Be attacker info.</param>
    public static bool CalculateIsHitFormula(AISkillQueueInfo queueInfo, AIHeroInfo beAttackerInfo)
    {
        bool value = false;
        // Unlike the other checks, hit uses no ratio terms: it starts at 100 and adds or subtracts
        // flat buff and skill points.
        int heroHit = queueInfo.HeroInfo.GetHitBuffParam();
        int dodge = beAttackerInfo.GetDodgeBuffParam();
        int skillHit = queueInfo.SkillInfo.SkillConf.Hit;
        // Example: skill Hit 0, hero hit buff 10 and target dodge 30 give 80. Values above 100
        // leave headroom to absorb dodge.
        int HitPercent = 100 + skillHit + heroHit - dodge;
        // Normal attacks also face an extra dodge buff on the target; pursuit and unique skills
        // skip this subtraction.
        if (queueInfo.SkillInfo.SkillConf.Type == (int)EnumSkillType.NORMAL_ATTACK)
        {
            int NormalatkDodge = beAttackerInfo.GetNormalSkillDodgeBuffParam();
            HitPercent -= NormalatkDodge;
        }
        // HitPercent is compared without clamping, so it can be negative or well above 100.
        if (RandomUtil.Random(0,100) < HitPercent)
        {
            value = true;
        }
        return value;
    }


	/// <summary>
	/// 暴击公式
	/// </summary>
	/// <returns>The critical add formula.</returns>
	/// <param name="attackerInfo">Attacker info.</param>
	/// <param name="beAttackerInfo">Be attacker info.</param>
    public static float CalculateCriticalAddFormula(AIHeroInfo attackerInfo,AIHeroInfo beAttackerInfo)
	{
		float value = 0f;

		//暴击固定倍数
		float A = 1.5f;
		//暴击额外伤害比例
		float p1 = attackerInfo.CriticalAddFix / (attackerInfo.CriticalAddFix + beAttackerInfo.Level * 150f);
		//减少暴击伤害比例
		float p2 = 1 - beAttackerInfo.CriticalAddFix / (beAttackerInfo.CriticalAddFix + attackerInfo.Level * 150f);

		// A fixed 1.5 plus the product of two ratio terms. With non-negative fixes and positive
		// levels that product is in [0,1), so the multiplier is at least 1.5 and below 2.5. For
		// example, p1 0.5 and p2 0.6 give 1.8.
		value = A + p1 * p2;
		return value;
	}

    /// <summary>
    /// Builds the result of one skill hit on one target. Crit, reflect and lifesteal are computed
    /// here, while the avoid flags only report the target's state and do not change Value.
    /// </summary>
    public static AIAttackInfo CalculateSkillHurtFormula(AISkillQueueInfo queueInfo,  AIHeroInfo beAttackerInfo)
    {
        AIAttackInfo returnData = new AIAttackInfo();
        //总伤害
        int Damage = 0;
        // Both attack values already include defense reduction and buffs from both heroes' lists;
        // see CalculateAtkFormula.
        int Atk = CalculateAtkFormula(queueInfo.HeroInfo, beAttackerInfo);
        int MagicAtk = CalculateMagicAtkFormula(queueInfo.HeroInfo, beAttackerInfo);
        // AttackArgs entries are percentages: index 0 weights physical attack and index 1 weights
        // magic attack. The array must hold at least two entries.
        float VitalPoint1 = queueInfo.SkillInfo.SkillConf.AttackArgs[ 0] / 100f;
        float VitalPoint2 = queueInfo.SkillInfo.SkillConf.AttackArgs[ 1] / 100f;
        int AddRate = 0;
        // Only the three listed skill types get a type bonus; any other Type leaves AddRate at 0.
        // Attacker and target buff parameters are summed, so a target value of opposite sign
        // offsets the attacker's.
        switch (queueInfo.SkillInfo.SkillConf.Type)
        {
            case (int)EnumSkillType.NORMAL_ATTACK:
                AddRate = queueInfo.HeroInfo.GetNormalSkillBuffParam() + beAttackerInfo.GetNormalSkillBuffDefenderParam();
                break;
            case (int)EnumSkillType.TRACK_ATTACK:
                AddRate = queueInfo.HeroInfo.GetPursueSkillBuffParam() + beAttackerInfo.GetPursueSkillBuffDefenderParam();
                break;
            case (int)EnumSkillType.UNIQUE_ATTACK:
                AddRate = queueInfo.HeroInfo.GetUniqueSkillBuffParam() + beAttackerInfo.GetUniqueSkillBuffDefenderParam();
                break;
        }

        //RPG-362-----------------------------------------

        float remainBlood = (1 - queueInfo.HeroInfo.BloodCurrent * 1f / queueInfo.HeroInfo.Blood) * (queueInfo.HeroInfo.GetRemainBloodAddHurtBuffParam() / 100f);
        // Team chakra as a fraction, times the chakra-damage buff percent; Chakra 40 with a buff
        // of 25 gives 0.1.
        float remainChakra = queueInfo.TeamInfo.Chakra / 100f * (queueInfo.HeroInfo.GetChakraAddHurtBuffParam() / 100f);

        // The debuff bonus stays 0 unless the target currently carries a debuff state.
        float debuff = 0f;
        //处于异常状态的怪物受到伤害百分比提升玩家伤害
        //isdebuff这个参数对应的是怪物受到这个buff
        if (beAttackerInfo.ContainDebuffState())
        { 
            debuff = queueInfo.HeroInfo.GetDebuffAddHurtBuffParam()*1f /100f;
        }

        // Example: Atk 200 and MagicAtk 100 with AttackArgs 150 and 50 give 300 + 50 = 350.
        // AddRate 20 and remainBlood 0.1 make the multiplier 1.3, so about 455 before the factor
        // RandomUtil.Random(100, 100) / 100. Ceil is applied once, to the whole product.
        Damage = (int)Mathf.Ceil((Atk * VitalPoint1 + MagicAtk * VitalPoint2) * (1 + AddRate / 100f + remainBlood + remainChakra + debuff) * (RandomUtil.Random(100, 100) / 100f));
        // The crit roll comes after base damage is fixed, and the multiplied result is truncated:
        // 455 * 1.8 gives 819.
        if (CalculateIsBaojiFormula(queueInfo, beAttackerInfo))
        {
            float critical = CalculateCriticalAddFormula(queueInfo.HeroInfo, beAttackerInfo);
            Damage = (int)(Damage * critical);
            returnData.IsCritical = true;
        }
        else
        {
            returnData.IsCritical = false;
        }
        // The clamp keeps Value, and the reflect and lifesteal amounts derived from it, from going
        // negative.
        Damage = Mathf.Max(0, Damage);

        // Reflect (the target's reback buff) and lifesteal (the attacker's vampire buff) are
        // percentages of this final, post-crit damage, each rounded up.
        returnData.Value = Damage;
        //计算反伤
        returnData.RebackValue = (int)Mathf.Ceil(Damage * (beAttackerInfo.GetRebackBuffParam() / 100f));
        //计算吸血
        returnData.Vampire = (int)Mathf.Ceil(Damage * (queueInfo.HeroInfo.GetVampireBuffParam() / 100f));
        
        // These flags copy the target's avoid states for the caller; Value is left unchanged here.
        returnData.IsAvoidHurt = beAttackerInfo.ContainAvoidHurtBuffState();
        returnData.IsAvoidAtk = beAttackerInfo.ContainAvoidAtkBuffState();
        returnData.IsAvoidMagicAtk = beAttackerInfo.ContainAvoidMagicAtkBuffState();

        return returnData;
    }

    /// <summary>
    /// Healing counterpart of CalculateSkillHurtFormula. It uses raw AtkFix and MagicAtkFix with no
    /// defense reduction and no type, health or chakra bonuses. Only Value and IsCritical are set;
    /// the reflect, lifesteal and avoid fields keep their defaults.
    /// </summary>
    public static AIAttackInfo CalculateSkillCureFormula(AISkillQueueInfo queueInfo, AIHeroInfo beAttackerInfo)
    {
        AIAttackInfo returnData = new AIAttackInfo();
        //总伤害
        int Damage = 0;
        float VitalPoint1 = queueInfo.SkillInfo.SkillConf.AttackArgs[ 0] / 100f;
        float VitalPoint2 =queueInfo.SkillInfo.SkillConf.AttackArgs[ 1] / 100f;
        int AddRate = 0;
        // The cure bonus adds the healer's cure buff and the target's received-cure buff, both in
        // percent.
        AddRate = queueInfo.HeroInfo.GetCureBuffParam() + beAttackerInfo.GetCureBuffDefenderParam();
        Damage = (int)Mathf.Ceil((queueInfo.HeroInfo.AtkFix * VitalPoint1 + queueInfo.HeroInfo.MagicAtkFix * VitalPoint2) * (1 + AddRate / 100f) * (RandomUtil.Random(100, 100) / 100f));

        // Healing can crit, using the same crit chance and multiplier as damage, with the heal
        // target standing in as the defender in the ratio terms.
        if (CalculateIsBaojiFormula(queueInfo, beAttackerInfo))
        {
            float critical  = CalculateCriticalAddFormula(queueInfo.HeroInfo, beAttackerInfo);
            Damage = (int)(Damage * critical);
            returnData.IsCritical = true;
        }
        else
        {
            returnData.IsCritical = false;
        }
        Damage = Mathf.Max(0, Damage);
        returnData.Value = Damage;
        return returnData;
    }

    /// <summary>
    /// Revive amount comes from the caster's defenses, weighted by AttackArgs as percentages,
    /// rounded up and capped at the target's maximum Blood. DefFix 400 at 50 plus MagicDefFix 200
    /// at 100 gives 400, or Blood if that is lower.
    /// </summary>
    public static int CalculateSkillRebornBlood(AISkillQueueInfo queueInfo, AIHeroInfo targetInfo)
    {
        //实际本该恢复的生命值
        int value =(int)Mathf.Ceil(queueInfo.HeroInfo.DefFix * queueInfo.SkillInfo.SkillConf.AttackArgs[0] / 100f + queueInfo.HeroInfo.MagicDefFix * queueInfo.SkillInfo.SkillConf.AttackArgs[1] / 100f);
        return Mathf.Min(value,targetInfo.Blood);
    }


    /// <summary>
    /// 攻击公式
    /// </summary>
    /// <returns>The skil hurt formula.</returns>
    /// <param name="attackerInfo">Attacker info.</param>
    /// <param name="beAttackerInfo">Be attacker info.</param>
    public static int CalculateAtkFormula(AIHeroInfo attackerInfo,AIHeroInfo beAttackerInfo)
    {
        // Defense share is 1 - Def / (Def + attacker level * 42). DefFix 420 against level 10
        // gives 1 - 420/840 = 0.5, so AtkFix 300 yields hurt 150.
        int value = 0;
        //计算防御减伤比例
        float p1 = 1 - (float)(beAttackerInfo.DefFix / (beAttackerInfo.DefFix + attackerInfo.Level * 42f));
        float hurt = attackerInfo.AtkFix * p1;
        float percent = 0f;
        float reduce = 0f;
        float otherReduce = 0;
        // Every buff in both lists counts here with no precondition check, unlike the rating
        // methods below. Attacker buffs add percent points plus a flat amount based on each buff
        // caster's (cloneAttackHeroInfo) AtkFix.
        foreach (AIBuffInfo buffInfo in attackerInfo.BuffList)
        {
            percent += buffInfo.buffConf.atkPercent * buffInfo.buffConf.buffParam;
            reduce += buffInfo.cloneAttackHeroInfo.AtkFix * buffInfo.buffConf.atkReduce * buffInfo.buffConf.buffParam/100f;
        }
        // Target buffs use the ...Defender config fields. Their percent points go into the same
        // total, so both sides' buffs stack additively.
        foreach (AIBuffInfo buffInfo in beAttackerInfo.BuffList)
        {
            percent += buffInfo.buffConf.atkPercentDefender * buffInfo.buffConf.buffParam;
            otherReduce += buffInfo.cloneAttackHeroInfo.AtkFix * buffInfo.buffConf.atkReduceDefender * buffInfo.buffConf.buffParam/100f;
        }

        // Example: hurt 150, percent 20 and flat 30 give ceil(150 * 1.2 + 30) = 210; the clamp
        // below keeps the result at 0 or more.
        value = (int)Mathf.Ceil(hurt * (1f + percent/100f) + reduce + otherReduce);
        value = Mathf.Max(0, value);
        return value;
    }

    /// <summary>
    /// 魔法攻击公式
    /// </summary>
    /// <returns>The magic atk formula.</returns>
    /// <param name="attackerInfo">Attacker info.</param>
    /// <param name="beAttackerInfo">Be attacker info.</param>
    public static int CalculateMagicAtkFormula(AIHeroInfo attackerInfo,AIHeroInfo beAttackerInfo)
    {
        // Mirror of CalculateAtkFormula using magic defense, magic attack and the magic config
        // fields, with the same 42-per-level defense curve.
        int value = 0;
        //计算防御减伤比例
        float p1 =  1 - (float)(beAttackerInfo.MagicDefFix / (beAttackerInfo.MagicDefFix + attackerInfo.Level * 42f));
        float hurt = attackerInfo.MagicAtkFix * p1;
        float percent = 0f;
        float reduce = 0f;
        float otherReduce = 0f;
        foreach (AIBuffInfo buffInfo in attackerInfo.BuffList)
        {
            percent += buffInfo.buffConf.magicAtkPercent * buffInfo.buffConf.buffParam;
            reduce += buffInfo.cloneAttackHeroInfo.MagicAtkFix * buffInfo.buffConf.magicAtkReduce * buffInfo.buffConf.buffParam/100f;
        }
		
        foreach (AIBuffInfo buffInfo in beAttackerInfo.BuffList)
        {
            percent += buffInfo.buffConf.magicAtkPercentDefender * buffInfo.buffConf.buffParam;
            otherReduce += buffInfo.cloneAttackHeroInfo.MagicAtkFix * buffInfo.buffConf.magicAtkReduceDefender * buffInfo.buffConf.buffParam/100f;
        }
        value = (int)Mathf.Ceil(hurt * (1f + percent/100f) + reduce + otherReduce);
        value = Mathf.Max(0, value);
        return value;
    }

    //计算加血buff的值
    public static int CalculateBloodBuffFormula(AIBuffInfo buffInfo)
    {
        int value = 0;
        // Heal-over-time amount: bloodChangeParam percent of the buff caster's magic attack,
        // truncated rather than rounded up, so 250 at 33 gives 82.
        value = (int)(buffInfo.cloneAttackHeroInfo.MagicAtkFix * buffInfo.buffConf.bloodChangeParam * 1f/100f);
        return value;
    }


    #region add buff number logic
    /// <summary>
    /// 攻击评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The atk buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    /// <param name="heroInfo">Hero info.</param>
    public static int GetAtkBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        // Buff preconditions: 0 always applies, 3 only when the hero is at full health, and 9 only
        // while the hero has a living copy hero. Any other precondition value contributes nothing.
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                // Percent part: atkAdd times buffParam is in points, divided by 100 into a
                // fraction. Flat part: atk times buffParam.
                ratingPercent += buffInfo.buffConf.atkAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.atk * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.atkAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.atk * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.atkAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.atk * buffInfo.buffConf.buffParam;
            }
        }
        // Example: original 1000 and one buff with atkAdd 10, atk 50 and buffParam 2 give
        // ceil(1000 * 1.2 + 100) = 1300. The flat part is not multiplied by the percent.
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }

    /// <summary>
    /// 魔法评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The magic atk buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    /// <param name="heroInfo">Hero info.</param>
    public static int GetMagicAtkBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        // Same precondition rules and formula as GetAtkBuffRating, using the magic attack fields.
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.magicAtkAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.magicAtk * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.magicAtkAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.magicAtk * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.magicAtkAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.magicAtk * buffInfo.buffConf.buffParam;
            }
        }
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }

    /// <summary>
    /// 防御评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The def buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetDefBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;

        // Defense also adds a missing-health multiplier term for each qualifying buff, scaled by
        // remainBloodAddDef but not by buffParam.
        float ratingRemainBloodNum = 0f;

        // Health is read once before the loop, and Blood is the divisor in every qualifying buff's
        // health term.
        int heroCurrentBlood  = heroInfo.BloodCurrent;
        int heroBlood  = heroInfo.Blood;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.defAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.def * buffInfo.buffConf.buffParam;
                //RPG-920
                ratingRemainBloodNum += (1f - heroCurrentBlood * 1f/heroBlood) * (buffInfo.buffConf.remainBloodAddDef * 1f / 100f);
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.defAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.def * buffInfo.buffConf.buffParam;
                //RPG-920
                ratingRemainBloodNum += (1f - heroCurrentBlood * 1f/heroBlood) * (buffInfo.buffConf.remainBloodAddDef * 1f / 100f);
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.defAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.def * buffInfo.buffConf.buffParam;
                //RPG-920
                ratingRemainBloodNum += (1f - heroCurrentBlood * 1f/heroBlood) * (buffInfo.buffConf.remainBloodAddDef * 1f / 100f);
            }
        }

        // Example: health 500 of 1000 and one buff with remainBloodAddDef 40 add 0.5 * 0.4 = 0.2
        // to the multiplier alongside ratingPercent, before the flat part is added.
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent + ratingRemainBloodNum) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }

    /// <summary>
    /// 魔防评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The magic atk buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetMagicDefBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        float ratingRemainBloodNum = 0f;
        int heroCurrentBlood  = heroInfo.BloodCurrent;
        int heroBlood  = heroInfo.Blood;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.magicDefAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.magicDef * buffInfo.buffConf.buffParam;
                // Reads remainBloodAddDef, the same field GetDefBuffRating uses, so one config
                // value raises both defense ratings.
                ratingRemainBloodNum += (1f - heroCurrentBlood * 1f/heroBlood) * (buffInfo.buffConf.remainBloodAddDef * 1f / 100f);
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.magicDefAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.magicDef * buffInfo.buffConf.buffParam;
                ratingRemainBloodNum += (1f - heroCurrentBlood * 1f/heroBlood) * (buffInfo.buffConf.remainBloodAddDef * 1f / 100f);
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.magicDefAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.magicDef * buffInfo.buffConf.buffParam;
                ratingRemainBloodNum += (1f - heroCurrentBlood * 1f/heroBlood) * (buffInfo.buffConf.remainBloodAddDef * 1f / 100f);
            }
        }
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent + ratingRemainBloodNum) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }


    /// <summary>
    /// 暴击评级属性公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The magic atk buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetCriticalBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        // Critical rating with the criticalRating fields; the preconditions, rounding up and clamp
        // at 0 match GetAtkBuffRating.
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.criticalRatingAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.criticalRating * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.criticalRatingAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.criticalRating * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.criticalRatingAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.criticalRating * buffInfo.buffConf.buffParam;
            }
        }
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }


    /// <summary>
    /// 暴击伤害评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The critical damage buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetCriticalDamageBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        // Critical damage rating with the criticalDamage fields, under the same precondition rules
        // and rounding.
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.criticalDamageAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.criticalDamage * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.criticalDamageAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.criticalDamage * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.criticalDamageAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.criticalDamage * buffInfo.buffConf.buffParam;
            }
        }
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }

    /// <summary>
    /// 速度评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The speed buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetSpeedBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        // Besides the buff terms, this speed rating adds an order-based bonus from
        // BattleSpeedConstXml for heroInfo.speedOrder.
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.speedAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.speed * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.speedAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.speed * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.speedAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.speed * buffInfo.buffConf.buffParam;
            }
        }
        // The order bonus is added after rounding and before the clamp, so a negative bonus can
        // bring the result to 0 but not below.
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);

        //眩光也会影响队长
        result += BattleSpeedConstXml.GetSpeedBySpeedOrder(heroInfo.speedOrder);

        result = Mathf.Max(0, result);
        return result;
    }

	/// <summary>
	/// 速度评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值，这个方法用于buff生效的时候处理某些数值，不需要再由眩光影响了，
	/// 由于在AIHeroLogic.cs中的方法统一处理了眩光，所以这儿需要除去
	/// </summary>
	/// <returns>The speed buff rating.</returns>
	/// <param name="originalNum">Original number.</param>
	/// <param name="buffList">Buff list.</param>
	public static int GetSpeedBuffRatingExceptIndex(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
	{
		int result = 0;
		float ratingPercent = 0f;
		float ratingOtherNum = 0f;
		foreach(AIBuffInfo buffInfo in buffList)
		{
			if (buffInfo.buffConf.precondition == 0)
			{
                ratingPercent += buffInfo.buffConf.speedAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.speed * buffInfo.buffConf.buffParam;
			}
			//满血
			else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
			{
                ratingPercent += buffInfo.buffConf.speedAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.speed * buffInfo.buffConf.buffParam;
			}
			//有复制英雄生存的时候
			else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
			{
                ratingPercent += buffInfo.buffConf.speedAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.speed * buffInfo.buffConf.buffParam;
			}
		}
		// Ends after ceiling and clamp with no speedOrder bonus, which is the only difference from
		// GetSpeedBuffRating.
		result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
		result = Mathf.Max(0, result);
		return result;
	}

    /// <summary>
    /// 被攻击评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The atk buff rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetMultipleBuffRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        // Multiple rating with the Multiple and MultipleAdd fields; precondition rules and
        // rounding match the other ratings.
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.MultipleAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.Multiple * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.MultipleAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.Multiple * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.MultipleAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.Multiple * buffInfo.buffConf.buffParam;
            }
        }
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }


    /// <summary>
    /// buff概率评级公式 (属性修正值+buff原始数值)*（1+buff比例加成）+buff原始数值
    /// </summary>
    /// <returns>The buff probalility rating.</returns>
    /// <param name="originalNum">Original number.</param>
    /// <param name="buffList">Buff list.</param>
    public static int GetBuffProbalilityRating(int originalNum, List<AIBuffInfo> buffList,AIHeroInfo heroInfo)
    {
        // Buff-probability rating with the buffProbalility fields, using the same precondition
        // rules, rounding up and clamp at 0.
        int result = 0;
        float ratingPercent = 0f;
        float ratingOtherNum = 0f;
        foreach(AIBuffInfo buffInfo in buffList)
        {
            if (buffInfo.buffConf.precondition == 0)
            {
                ratingPercent += buffInfo.buffConf.buffProbalilityAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.buffProbalility * buffInfo.buffConf.buffParam;
            }
            //满血
            else if (buffInfo.buffConf.precondition == 3 && heroInfo.HeroIsFullBlood)
            {
                ratingPercent += buffInfo.buffConf.buffProbalilityAdd * buffInfo.buffConf.buffParam / 100f;
                ratingOtherNum += buffInfo.buffConf.buffProbalility * buffInfo.buffConf.buffParam;
            }
            //有复制英雄生存的时候
            else if (buffInfo.buffConf.precondition == 9 && heroInfo.IsHasAliveCopyHero())
            {
                ratingPercent += buffInfo.buffConf.buffProbalilityAdd * buffInfo.buffConf.buffParam/ 100f;
                ratingOtherNum += buffInfo.buffConf.buffProbalility *  buffInfo.buffConf.buffParam;
            }
        }
        result = (int)Mathf.Ceil(originalNum * (1 + ratingPercent) + ratingOtherNum);
        result = Mathf.Max(0, result);
        return result;
    }


    #endregion
}
