/*
 * Static helpers for the battle AI. They decide whether a hero may cast each kind of skill, supply
 * comparers for skill queues, heroes and buffs, and score skills for AI choice. They also pick
 * free formation slots, roll a weighted type from a probability list, and collect or refresh NPC
 * configuration for groups. GetSkillUseable is the entry point for queued skills and dispatches on
 * the configured skill type to per-type checks. Those checks share a pattern of early false
 * returns for sleep, death, the Contain...BuffState tests, cooldown and the IsCanHunluan rule.
 * Buff, skill and NPC data come from the ConfigManager singleton and team data from
 * AIManager.GetTeamInfo, while the only state kept here is static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
///AI工具方法
/// </summary>
public class AIUtils
{

    /// <summary>
    /// Filled lazily by GetFreeHeroIndexList on its first call and kept for the life of the
    /// process; keys are formation positions 1 to 9, and each value lists the other eight positions
    /// in the order they are offered as free slots.
    /// </summary>
    private static Dictionary<int, List<int>> totalListMap;

    private static System.Random _random = new System.Random();

    /// <summary>
    /// 是否有存活的英雄
    /// </summary>
    /// <param name="aiTeamInfo"></param>
    /// <returns></returns>
    public static bool HasLiveHero(AITeamInfo aiTeamInfo)
    {
        // A hero counts as alive here by BloodCurrent above zero, not by IsDead; an empty HeroList
        // yields false.
        foreach (AIHeroInfo heroInfo in aiTeamInfo.HeroList)
        {
            if (heroInfo.BloodCurrent > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 是否有已经死亡的英雄
    /// </summary>
    /// <param name="aiTeamInfo"></param>
    /// <returns></returns>
    public static bool HasDeadHero(AITeamInfo aiTeamInfo)
    {
        // Mirror of HasLiveHero: the first hero with BloodCurrent at or below zero gives true, and
        // an empty list gives false.
        foreach (AIHeroInfo heroInfo in aiTeamInfo.HeroList)
        {
            if (heroInfo.BloodCurrent <= 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 解析绝技释放条件
    /// </summary>
    /// <param name="teamInfo"></param>
    /// <param name="heroInfo"></param>
    /// <returns></returns>
    public static bool GetUniqueUseable(AITeamInfo teamInfo, AIHeroInfo heroInfo)
    {
        // Checks run in order and the first failing one returns false; the skill is fetched first
        // but tested only after the sleep check, so a sleeping hero is rejected whether or not it
        // has a unique skill.
        AISkillInfo skillInfo = heroInfo.GetUniqueSkill();
        if (heroInfo.ContainSleepBuffState())
        {
            //沉睡无法释放技能
            return false;
        }

        if (skillInfo == null)
        {
            return false;
        }

        // Copies (IsCopy) can never cast the unique skill, whatever their other state.
        if(heroInfo.IsCopy)
        {
            //镜像
            return false;
        }

        if (heroInfo.BloodCurrent <= 0)
        {
            return false;
        }

        if (heroInfo.ContainXuanYunBuffState() || heroInfo.ContainJinMoBuffState())
        {
            return false;
        }

        // Unlike GetUniqueUseable_1, this variant also requires zero cooldown, a round cast not
        // yet finished and enough team chakra.
        if (skillInfo == null || skillInfo.CD > 0 || skillInfo.IsRoundCastFinish())
        {
            return false;
        }

        // The cost is compared with the team's pooled Chakra, not a per-hero value; for example
        // cost 40 against team Chakra 30 returns false, while cost 30 against 30 passes.
        if (skillInfo.SkillConf.CostChakra > teamInfo.Chakra)
        {
            return false;
        }

        // IsCanHunluan 0 means the skill is blocked while the hero has the Hunluan buff; any other
        // value lets it through here.
        if (skillInfo.SkillConf.IsCanHunluan == 0)
        {
            if (heroInfo.ContainHunluanBuffState())
            {
                return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// 解析绝技释放条件 20150728修改 屏蔽掉查霸气的地方
    /// </summary>
    /// <param name="queueInfo"></param>
    /// <param name="heroInfo"></param>
    /// <returns></returns>
    public static bool GetUniqueUseable_1(AISkillQueueInfo queueInfo, AIHeroInfo heroInfo)
    {
        // Used by GetSkillUseable for type 2 entries; queueInfo is not read, and there is no check
        // of cooldown, round cast or chakra, so a unique skill on cooldown or above the team's
        // chakra still passes here.
        AISkillInfo skillInfo = heroInfo.GetUniqueSkill();
        if (heroInfo.ContainSleepBuffState())
        {
            //沉睡无法释放技能
            return false;
        }

        if (skillInfo == null)
        {
            return false;
        }

        if (heroInfo.IsCopy)
        {
            //镜像
            return false;
        }

        if (heroInfo.BloodCurrent <= 0)
        {
            return false;
        }

        if (heroInfo.ContainXuanYunBuffState() || heroInfo.ContainJinMoBuffState())
        {
            return false;
        }

        if (skillInfo.SkillConf.IsCanHunluan == 0)
        {
            if (heroInfo.ContainHunluanBuffState())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 解析普通技能
    /// </summary>
    /// <param name="heroInfo"></param>
    /// <param name="skillInfo"></param>
    /// <returns></returns>
    public static bool GetNormalSkillUseable(AIHeroInfo heroInfo, AISkillInfo skillInfo)
    {
        // Normal skills are blocked by the DingShen buff, where the unique checks use JinMo.
        if (heroInfo.ContainSleepBuffState())
        {
            //沉睡无法释放技能
            return false;
        }

        if (heroInfo.BloodCurrent <= 0)
        {
            return false;
        }

        if (heroInfo.ContainXuanYunBuffState() || heroInfo.ContainDingShenBuffState())
        {
            return false;
        }

        // A null skill returns false here, so the SkillConf lookup below is never reached with
        // null.
        if (skillInfo == null || skillInfo.CD > 0 || skillInfo.IsRoundCastFinish())
        {
            return false;
        }

        if (skillInfo.SkillConf.IsCanHunluan == 0)
        {
            if (heroInfo.ContainHunluanBuffState())
            {
                return false;
            }
        }
        else
        {
            // When the skill may be used under Hunluan, a confused hero still loses it if its team
            // has fewer than two living heroes by IsDead; one survivor gives count 1 and returns
            // false, two survivors pass.
            if (heroInfo.ContainHunluanBuffState() && CalculateTeamInfoAliveHeroCount(heroInfo.TeamID) < 2)
            {
                //如果最后一个死人了，可以继续造成伤害
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 解析追击技能
    /// </summary>
    /// <param name="heroInfo"></param>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public static bool GetPursueSkillUseable(AIHeroInfo heroInfo, int skillId)
    {
        // The skill is found on the hero by id, so an id the hero does not own yields null and a
        // false result below.
        AISkillInfo skillInfo = heroInfo.GetPursueSkillById(skillId);

        if (heroInfo.ContainSleepBuffState())
        {
            //沉睡无法释放技能
            return false;
        }

        if (heroInfo.BloodCurrent <= 0)
        {
            return false;
        }

        // Pursue skills are blocked by the MaBi buff instead of JinMo or DingShen.
        if (heroInfo.ContainXuanYunBuffState() || heroInfo.ContainMaBiBuffState())
        {
            return false;
        }

        if (skillInfo == null || skillInfo.CD > 0 || skillInfo.IsRoundCastFinish())
        {
            return false;
        }

        if (skillInfo.SkillConf.IsCanHunluan == 0)
        {
            if (heroInfo.ContainHunluanBuffState())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 解析被动技能
    /// </summary>
    /// <param name="heroInfo"></param>
    /// <param name="skillInfo"></param>
    /// <returns></returns>
    public static bool GetPassiveSkillUseable(AIHeroInfo heroInfo, AISkillInfo skillInfo)
    {
        // Passive checks test the skill before the hero, and among the control buffs only XuanYun
        // blocks them.
        if (skillInfo == null || skillInfo.CD > 0 || skillInfo.IsRoundCastFinish())
        {
            return false;
        }

        if (heroInfo.ContainSleepBuffState())
        {
            //沉睡无法释放技能
            return false;
        }

        if (heroInfo.BloodCurrent <= 0)
        {
            return false;
        }

        if (heroInfo.ContainXuanYunBuffState())
        {
            return false;
        }


        if (skillInfo.SkillConf.IsCanHunluan == 0)
        {
            if (heroInfo.ContainHunluanBuffState())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 解析技能是否可用
    /// </summary>
    /// <param name="queueInfo"></param>
    /// <returns></returns>
    public static bool GetSkillUseable(AISkillQueueInfo queueInfo)
    {
        // Dispatch on the configured Type: 1 normal, 2 unique through GetUniqueUseable_1, 3
        // pursue, and 4 and 6 both through the passive rules.
        int skillType = queueInfo.SkillInfo.SkillConf.Type;
        if (skillType == 1)
        {
            //普通技能
            return AIUtils.GetNormalSkillUseable(queueInfo.HeroInfo, queueInfo.SkillInfo);
        }
        else if (skillType == 3)
        {
            //追击技能
            return AIUtils.GetPursueSkillUseable(queueInfo.HeroInfo, queueInfo.SkillID);
        }
        else if (skillType == 4)
        {
            //被动技能
            return AIUtils.GetPassiveSkillUseable(queueInfo.HeroInfo, queueInfo.SkillInfo);
        }
        else if (skillType == 2)
        {
            //绝技
            return AIUtils.GetUniqueUseable_1(queueInfo, queueInfo.HeroInfo);
        }
        else if(skillType == 6)
        {
            //天赋技能
            return AIUtils.GetPassiveSkillUseable(queueInfo.HeroInfo, queueInfo.SkillInfo);
        }

        // Any other type is treated as usable.
        return true;
    }

    /// <summary>
    /// 获取下一技能追击类型
    /// </summary>
    /// <returns></returns>
    public static int GetNextSkillPursueType(int curSkillPursueType)
    {
        // Inputs 1, 2 and 3 all map to 2; any other input keeps the default 1.
        int nextPursueType = 1;

        switch (curSkillPursueType)
        {
            case 1:
                nextPursueType = 2;
                break;
            case 2:
                nextPursueType = 2;
                break;
            case 3:
                nextPursueType = 2;
                break;
        }

        return nextPursueType;
    }

    /// <summary>
    /// 计算回合次数
    /// </summary>
    /// <param name="round"></param>
    /// <param name="curChakra"></param>
    /// <returns></returns>
    public static int CalculateChakraRoundCure(int round, int curChakra)
    {
        int roundChakra = 0;
        // Chakra grows by 20 per round through round 5 and is 100 from round 6, but never falls
        // below the current value; round 3 gives 60, and with curChakra 80 the result is 80.
        if (round < 6)
        {
            roundChakra = 20 * round;
        }
        else
        {
            roundChakra = 100;
        }

        roundChakra = Math.Max(roundChakra, curChakra);
        return roundChakra;
    }

    /// <summary>
    /// 获取HeroList中不存在的Index
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static List<int> GetFreeHeroIndexList(List<AIHeroInfo> heroList, int parentIndex)
    {
        // Built once and shared; the lists are copied into result with AddRange below, so removing
        // entries never alters the table.
        if (totalListMap == null)
        {
            totalListMap = new Dictionary<int, List<int>>();
            totalListMap.Add(1, new List<int>() { 2, 3, 5, 6, 8, 9, 4, 7 });
            totalListMap.Add(2, new List<int>() { 1, 3, 4, 6, 7, 9, 5, 8 });
            totalListMap.Add(3, new List<int>() { 1, 2, 4, 5, 7, 8, 6, 9 });
            totalListMap.Add(4, new List<int>() { 1, 2, 3, 5, 6, 7, 8, 9 });
            totalListMap.Add(5, new List<int>() { 2, 1, 3, 4, 6, 7, 8, 9 });
            totalListMap.Add(6, new List<int>() { 3, 1, 2, 4, 5, 7, 8, 9 });
            totalListMap.Add(7, new List<int>() { 4, 1, 5, 6, 2, 3, 8, 9 });
            totalListMap.Add(8, new List<int>() { 2, 5, 4, 6, 1, 3, 7, 9 });
            totalListMap.Add(9, new List<int>() { 3, 6, 4, 5, 1, 2, 7, 8 });
        }

        List<int> result = new List<int>();
        // Example: parentIndex 5 starts from 2,1,3,4,6,7,8,9; heroes at positions 2 and 4 leave
        // 1,3,6,7,8,9 in that order.
        if (totalListMap.ContainsKey(parentIndex))
        {
            result.AddRange(totalListMap[parentIndex]);
            foreach (AIHeroInfo heroInfo in heroList)
            {
                //如果是死的镜像则就不考虑排除
                if (heroInfo.IsCopy && heroInfo.IsDead)
                {
                    continue;
                }

                // Occupied positions are removed, including those of dead heroes that are not
                // copies, so only a dead copy frees its slot.
                if (result.Contains(heroInfo.Index))
                {
                    result.Remove(heroInfo.Index);
                }
            }
        }
        else
        {
            // An unknown parentIndex logs an error and returns an empty list, not null.
            Debug.LogError("阵型位置有问题");
        }

        return result;
    }

    /// <summary>
    /// 获取存活的镜像的数量
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static int GetAliveCopyHeroCount(List<AIHeroInfo> heroList)
    {
        int count = 0;
        foreach (AIHeroInfo heroInfo in heroList)
        {
            // Counts copies still alive by IsDead; dead copies and all non-copies are skipped.
            if (!heroInfo.IsDead && heroInfo.IsCopy)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// 解析是否是阵型技能
    /// </summary>
    /// <param name="queueInfo"></param>
    /// <param name="targetInfo"></param>
    /// <returns></returns>
    public static bool IsMutlipleSkill(AISkillQueueInfo queueInfo, AIHeroInfo targetInfo)
    {
        // True only for a type 1 or type 2 skill with a non-zero OutputPursueType, cast by a hero
        // without the Hunluan buff, when AIBuffFormula.CalulateIsPursueFormula agrees for this
        // target; the two branches differ only in the Type tested, and the formula runs only after
        // the cheaper checks pass.
        return (queueInfo.SkillInfo.SkillConf.Type == 1
            && queueInfo.SkillInfo.SkillConf.OutputPursueType != 0
            && !(queueInfo.HeroInfo.ContainHunluanBuffState())
            && AIBuffFormula.CalulateIsPursueFormula(queueInfo, targetInfo)
            ) ||
            (queueInfo.SkillInfo.SkillConf.Type == 2
            && queueInfo.SkillInfo.SkillConf.OutputPursueType != 0
            && !(queueInfo.HeroInfo.ContainHunluanBuffState())
            && AIBuffFormula.CalulateIsPursueFormula(queueInfo, targetInfo)
            );
    }

    /// <summary>
    /// 解析已经死亡的玩家数
    /// </summary>
    /// <returns></returns>
    public static int HadDeadPlayerCount(List<AIHeroInfo> heroList)
    {
        int deadCount = 0;
        foreach (AIHeroInfo heroInfo in heroList)
        {
            // Dead is judged by IsDead here, so copies count as well.
            if (heroInfo.IsDead)
            {
                deadCount += 1;
            }
        }

        return deadCount;
    }

    /// <summary>
    /// 判断现场是否有被标记的角色
    /// </summary>
    /// <param name="heroList"></param>
    /// <returns></returns>
    public static bool HadMarkTarget(List<AIHeroInfo> heroList)
    {
        foreach (AIHeroInfo heroInfo in heroList)
        {
            // Dead heroes still carrying the mark buff are ignored.
            if (!heroInfo.IsDead && heroInfo.ContainMarkBuffState())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 按照技能速度进行排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortSkillQueue(object obj_1, object obj_2)
    {
        // Sorts by descending SkillSpeed, then descending TeamSpeed; the casts throw if the
        // objects are not AISkillQueueInfo. With speeds 120 and 90, the 120 entry gets -1 and goes
        // first.
        AISkillQueueInfo queueInfo_1 = (AISkillQueueInfo)obj_1;
        AISkillQueueInfo queueInfo_2 = (AISkillQueueInfo)obj_2;
        if (queueInfo_1.SkillSpeed > queueInfo_2.SkillSpeed)
        {
            return -1;
        }
        else if (queueInfo_1.SkillSpeed < queueInfo_2.SkillSpeed)
        {
            return 1;
        }
        else
        {
            if (queueInfo_1.TeamSpeed > queueInfo_2.TeamSpeed)
            {
                return -1;
            }
            else if (queueInfo_1.TeamSpeed < queueInfo_2.TeamSpeed)
            {
                return 1;
            }
            else
            {
                // Equal skill speed and team speed fall back to team id, lower first. Entries of
                // the same team compare equal.
                return queueInfo_1.HeroInfo.TeamID.CompareTo(queueInfo_2.HeroInfo.TeamID);
            }
        }
    }

    /// <summary>
    /// Comparer for passive queue entries: ascending TargetTeam first, so every entry aimed at the
    /// lower TargetTeam value runs before the others, then ascending team id, then the speed rules
    /// below.
    /// </summary>
    public static int SortPassiveSkillQueue(object obj_1, object obj_2)
    {
        AISkillQueueInfo queueInfo_1 = (AISkillQueueInfo)obj_1;
        AISkillQueueInfo queueInfo_2 = (AISkillQueueInfo)obj_2;
        if (queueInfo_1.SkillInfo.SkillConf.TargetTeam < queueInfo_2.SkillInfo.SkillConf.TargetTeam)
        {
            return -1;
        }
        else if (queueInfo_1.SkillInfo.SkillConf.TargetTeam > queueInfo_2.SkillInfo.SkillConf.TargetTeam)
        {
            return 1;
        }
        else
        {
            // A lower team id always sorts first and a higher one after. Only entries of the same
            // team fall through to the speed rules below.
            if (queueInfo_1.TeamInfo.TeamID < queueInfo_2.TeamInfo.TeamID)
            {
                return -1;
            }
            else if (queueInfo_1.TeamInfo.TeamID > queueInfo_2.TeamInfo.TeamID)
            {
                return 1;
            }
            //如果是挑战队伍的话：由速度区分
            else if (queueInfo_1.SkillInfo.SkillConf.TargetTeam == BattleTeamType.MY_TEAM)
            {
                // For MY_TEAM targets the slower TeamSpeed goes first, then the lower hero order;
                // equal order returns 1 rather than 0.
                if (queueInfo_1.TeamSpeed < queueInfo_2.TeamSpeed)
                {
                    return -1;
                }
                else if (queueInfo_1.TeamSpeed > queueInfo_2.TeamSpeed)
                {
                    return 1;
                }
                else
                {
                    return queueInfo_1.HeroInfo.order < queueInfo_2.HeroInfo.order ? -1 : 1;
                }
            }
            //如果是被动技能是作用在敌人身上，则由技能速度区分
            else
            {
                // For other targets the faster SkillSpeed goes first, the opposite direction from
                // the MY_TEAM branch.
                if (queueInfo_1.SkillSpeed > queueInfo_2.SkillSpeed)
                {
                    return -1;
                }
                else if (queueInfo_1.SkillSpeed < queueInfo_2.SkillSpeed)
                {
                    return 1;
                }
                else
                {
                    //互杀伤害不排序
                    return 1;
                }
            }
        }
    }

    /// <summary>
    /// 按照位置从小到大排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortAIHeroInfo(object obj_1, object obj_2)
    {
        // Ascending by Index; equal indexes return 1, never 0, and the single-key comparers below
        // share this form.
        AIHeroInfo heroInfo_1 = (AIHeroInfo)obj_1;
        AIHeroInfo heroInfo_2 = (AIHeroInfo)obj_2;
        return heroInfo_1.Index < heroInfo_2.Index ? -1 : 1;
    }

    /// <summary>
    /// 按照当前血量值排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortAIHeroByCurrentBlood(object obj_1, object obj_2)
    {
        AIHeroInfo heroInfo_1 = (AIHeroInfo)obj_1;
        AIHeroInfo heroInfo_2 = (AIHeroInfo)obj_2;
        // Ascending BloodCurrent, lowest first.
        return heroInfo_1.BloodCurrent < heroInfo_2.BloodCurrent ? -1 : 1;
    }

    /// <summary>
    /// 按照复活回合排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortAIBuffInfoByRoundReborn(object obj_1, object obj_2)
    {
        AIBuffInfo buffInfo_1 = (AIBuffInfo)obj_1;
        AIBuffInfo buffInfo_2 = (AIBuffInfo)obj_2;
        // Ascending roundReborn from the buff config, soonest first.
        return buffInfo_1.buffConf.roundReborn < buffInfo_2.buffConf.roundReborn ? -1 : 1;
    }

    /// <summary>
    /// 按照复活概率排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortAIBuffInfoByProbalilityReborn(object obj_1, object obj_2)
    {
        AIBuffInfo buffInfo_1 = (AIBuffInfo)obj_1;
        AIBuffInfo buffInfo_2 = (AIBuffInfo)obj_2;
        // Descending probabilityReborn, highest first.
        return buffInfo_1.buffConf.probabilityReborn > buffInfo_2.buffConf.probabilityReborn ? -1 : 1;
    }

    /// <summary>
    /// 按照人物当前血量百分比排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortAIHeroByBloodPercent(object obj_1, object obj_2)
    {
        AIHeroInfo heroInfo_1 = (AIHeroInfo)obj_1;
        AIHeroInfo heroInfo_2 = (AIHeroInfo)obj_2;

        // Multiplying by 1f forces float division, so 300 of 1000 gives 0.3 rather than integer 0;
        // lower percentages sort first.
        float heroPercent_1 = (float)(heroInfo_1.BloodCurrent * 1f / heroInfo_1.Blood);
        float heroPercent_2 = (float)(heroInfo_2.BloodCurrent * 1f / heroInfo_2.Blood);
        return heroPercent_1 < heroPercent_2 ? -1 : 1;
    }

    /// <summary>
    /// 按照剩余回合数排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortBuffListByRemainTime(object obj_1, object obj_2)
    {
        AIBuffInfo buffInfo_1 = (AIBuffInfo)obj_1;
        AIBuffInfo buffInfo_2 = (AIBuffInfo)obj_2;
        // Descending RemainTime, longest-lasting buff first.
        return buffInfo_1.RemainTime > buffInfo_2.RemainTime ? -1 : 1;
    }

    /// <summary>
    /// 按照AI技能选择规则排序
    /// </summary>
    /// <param name="obj_1"></param>
    /// <param name="obj_2"></param>
    /// <returns></returns>
    public static int SortAISkillInfoByAIRules(object obj_1, object obj_2)
    {
        AISkillInfo skillInfo_1 = (AISkillInfo)obj_1;
        AISkillInfo skillInfo_2 = (AISkillInfo)obj_2;
        // Each comparison recomputes both scores, reading the buff config every time; the higher
        // score sorts first.
        int sortValue_1 = CalculateSkillInfoSortValue(skillInfo_1);
        int sortValue_2 = CalculateSkillInfoSortValue(skillInfo_2);
        return sortValue_1 > sortValue_2 ? -1 : 1;
    }

    /// <summary>
    /// 计算SkillInfo的排序值
    /// </summary>
    /// <param name="skillInfo"></param>
    /// <returns></returns>
    private static int CalculateSkillInfoSortValue(AISkillInfo skillInfo)
    {
        // The score stacks tiers of different size so a higher tier outweighs all lower ones; a
        // buffList entry with non-zero chaofeng (100000000), AttackType 1 (10000), hero order 2
        // ((5-2)*1000 = 3000) and CostChakra 20 (100 + 20) total 100013120.
        int retValue = 0;

        //攻击自身列表的 反控计数为1亿
        foreach (int buffId in skillInfo.SkillConf.buffList)
        {
            // Each loop breaks on its first matching buff, so a tier adds at most once; the first
            // two tiers test different lists and can both add, up to 200000000.
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                if ((buffConf.chaofeng != 0 || buffConf.normalSkillDodge != 0 || buffConf.Dodge != 0))
                {
                    retValue += 100000000;
                    break;
                }
            }
        }

        //自己给自己buff的 反控计数为1亿
        foreach (int buffId in skillInfo.SkillConf.selfBuffList)
        {
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                if ((buffConf.chaofeng != 0 || buffConf.normalSkillDodge != 0 || buffConf.Dodge != 0))
                {
                    retValue += 100000000;
                    break;
                }
            }
        }

        //加ct控 前置条件为0的 计数为1000w
        foreach (int buffId in skillInfo.SkillConf.buffList)
        {
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                // Only buffs with precondition 0 count toward this tier.
                if ((buffConf.jinmo != 0 && (buffConf.precondition == 0))
                    || (buffConf.xuanyun != 0 && (buffConf.precondition == 0))
                    || (buffConf.sleep != 0 && (buffConf.precondition == 0))
                    || (buffConf.interrupt != 0 && (buffConf.precondition == 0)))
                {
                    retValue += 10000000;
                    break;
                }
            }
        }

        //寂静 如果有人没满血，计数为100w
        if (skillInfo.SkillConf.AttackType == 2 && !CheckTeamHeroIsAllFullBlood(skillInfo.heroInfo.TeamID))
        {
            // AttackType 2 skills gain this when any hero on the caster's team is not at full
            // blood, and also when the team is not found, since CheckTeamHeroIsAllFullBlood
            // returns false then.
            retValue += 1000000;
        }

        //加马蓓+ 前置条件为0的  计数为10w
        foreach (int buffId in skillInfo.SkillConf.buffList)
        {
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                if ((buffConf.mabi != 0 && (buffConf.precondition == 0)) || (buffConf.dingshen != 0 && buffConf.precondition == 0))
                {
                    retValue += 100000;
                    break;
                }
            }
        }

        //群体伤害比单体伤害的计数 +1w
        if (skillInfo.SkillConf.AttackType == 1)
        {
            // AttackType 1 skills get 10000 over all other attack types.
            retValue += 10000;
        }

        //技能前端英雄优先
        if (skillInfo.heroInfo.order != 0)
        {
            // Hero order 1 adds 4000 and order 4 adds 1000; order 0 adds nothing.
            retValue += (5 - skillInfo.heroInfo.order) * 1000;
        }

        //技能蓝耗大的优先计数
        if (skillInfo.SkillConf.CostChakra == 20)
        {
            // Exactly 20 chakra earns a 100 bonus, and the cost itself is added after; a 20-cost
            // skill scores 120 here against 40 for a 40-cost skill.
            retValue += 100;
        }

        retValue += skillInfo.SkillConf.CostChakra;

        return retValue;
    }

    /// <summary>
    /// 检测一方武将是不是都满血
    /// </summary>
    /// <param name="teamId"></param>
    /// <returns></returns>
    private static bool CheckTeamHeroIsAllFullBlood(int teamId)
    {
        // A missing team returns false, an empty HeroList returns true; full means BloodCurrent
        // equals Blood, so any other value, above or below, counts as not full.
        AITeamInfo teamInfo = AIManager.GetTeamInfo(teamId);
        if (teamInfo != null)
        {
            foreach (AIHeroInfo heroInfo in teamInfo.HeroList)
            {
                if (heroInfo.BloodCurrent != heroInfo.Blood)
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 计算活着的武将数量
    /// </summary>
    /// <param name="teamId"></param>
    /// <returns></returns>
    private static int CalculateTeamInfoAliveHeroCount(int teamId)
    {
        int aliveCount = 0;
        // A missing team gives 0; living means not IsDead, copies included.
        AITeamInfo teamInfo = AIManager.GetTeamInfo(teamId);
        if (teamInfo != null)
        {
            foreach (AIHeroInfo heroInfo in teamInfo.HeroList)
            {
                if (!heroInfo.IsDead)
                {
                    aliveCount++;
                }
            }
        }

        return aliveCount;
    }

    /// <summary>
    /// 是否包含免伤buff
    /// </summary>
    /// <param name="buffList"></param>
    /// <returns></returns>
    public static bool ContainAvoidHurtBuffState(List<int> buffList)
    {
        // Only buffs with precondition 0 and non-zero avoidHurt count; the two methods below
        // follow the same rule for avoidMagicAtk and avoidAtk.
        foreach (int buffId in buffList)
        {
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                if (buffConf.precondition == 0 && buffConf.avoidHurt != 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否包含免魔伤buff
    /// </summary>
    /// <param name="buffList"></param>
    /// <returns></returns>
    public static bool ContainAvoidMagicAtkBuffState(List<int> buffList)
    {
        foreach (int buffId in buffList)
        {
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                if (buffConf.precondition == 0 && buffConf.avoidMagicAtk != 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否包含免物伤buff
    /// </summary>
    /// <param name="buffList"></param>
    /// <returns></returns>
    public static bool ContainAvoidAtkBuffState(List<int> buffList)
    {
        foreach (int buffId in buffList)
        {
            BuffConf buffConf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
            if (buffConf != null)
            {
                if (buffConf.precondition == 0 && buffConf.avoidAtk != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 根据随机数获取触发奖励的类型
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static int GetTriggerRewardTypeByRandom(List<ProbabilityItemInfo> list)
    {
        // Each entry owns the rolls above the sum of the percents before it, up to that sum plus
        // its own; with percents 30 and 50, entry 0 takes 1 to 30, entry 1 takes 31 to 80, and any
        // higher roll falls through to NO_TRIGGER_TYPE.
        int randomValue = RandomUtil.Random(1, 101);
        int curPercent = 0;
        int nextPercent = 0;
        if (list != null && list.Count > 0)
        {
            // Both bounds are summed from the start of the list on every pass, so the work grows
            // with the square of the list length.
            for (int i = 0; i < list.Count; i++)
            {
               curPercent = GetRandomPercentByIndex(i, list);
               nextPercent = GetRandomPercentByIndex(i + 1, list);
               if (randomValue > curPercent && randomValue <= nextPercent)
               {
                   return list[i].type;
               }
            }
        }

       // A null or empty list always yields NO_TRIGGER_TYPE.
       return AITriggerRewardType.NO_TRIGGER_TYPE;
    }

    private static int GetRandomPercentByIndex(int index, List<ProbabilityItemInfo> list)
    {
        // Returns the sum of the percents of the first index entries; index 0 gives 0 and index
        // equal to Count gives the total.
        int percent = 0;
        if (list != null && list.Count > 0 && index > 0)
        {
            for (int i = 0; i < index; i++)
            {
               percent += list[i].percent;
            }
        }

        return percent;
    }

    /// <summary>
    /// 计算团队Buff普通平均概率
    /// </summary>
    /// <param name="teamId"></param>
    /// <returns></returns>
    public static float GetTeamAverageBuffProbalility(int teamId)
    {
        float totalBuffProbality = 0f;
        float averageBuffProbalility = 0f;
        float totalHeroCount = 0;

        AITeamInfo teamInfo = AIManager.GetTeamInfo(teamId);
        if (teamInfo != null)
        {
            foreach (AIHeroInfo heroInfo in teamInfo.HeroList)
            {
                // Only living heroes that are not copies contribute BuffProbalilityFix.
                if (!heroInfo.IsCopy && !heroInfo.IsDead)
                {
                    totalBuffProbality += heroInfo.BuffProbalilityFix;
                    totalHeroCount += 1;
                }
            }
            // If no hero qualifies, the float division 0/0 gives NaN; a missing team returns 0.
            averageBuffProbalility = totalBuffProbality / totalHeroCount;
        }

        return averageBuffProbalility;
    }

    /// <summary>
    /// 获取activeGroup和enemyInfo中所有用到的配置表中的NpcID
    /// </summary>
    /// <param name="groupInfo1"></param>
    /// <param name="groupInfo2"></param>
    /// <returns></returns>
    public static List<int> GetNpcIDByGroupInfo(AIGroupInfo groupInfo1, AIGroupInfo groupInfo2)
    {
        // One list is threaded through GetNpcIDByHeroInfo and the hero checks, so ids stay unique
        // across both groups and keep first-seen order.
        List<int> npcIDList = new List<int>();
        if (groupInfo1 != null)
        {
            foreach (AITeamInfo teamInfo in groupInfo1.TeamList)
            {
                foreach (AIHeroInfo heroInfo in teamInfo.HeroList)
                {
                    npcIDList = GetNpcIDByHeroInfo(heroInfo, npcIDList);
                    // In the first group a hero's own id is added only when IsCreateByConf is set;
                    // the second group below drops that condition.
                    if (heroInfo.HeroID != 0 && heroInfo.IsCreateByConf && !npcIDList.Contains(heroInfo.HeroID))
                    {
                        if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(heroInfo.HeroID))
                        {
                            npcIDList.Add(heroInfo.HeroID);
                        }
                    }
                }
            }
        }

        if (groupInfo2 != null)
        {
            foreach (AITeamInfo teamInfo in groupInfo2.TeamList)
            {
                foreach (AIHeroInfo heroInfo in teamInfo.HeroList)
                {
                    npcIDList = GetNpcIDByHeroInfo(heroInfo, npcIDList);
                    if (heroInfo.HeroID != 0 && !npcIDList.Contains(heroInfo.HeroID))
                    {
                        if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(heroInfo.HeroID))
                        {
                            npcIDList.Add(heroInfo.HeroID);
                        }
                    }
                }
            }
        }

        return npcIDList;
    }

    /// <summary>
    /// 解析需要刷新的npcId
    /// </summary>
    /// <param name="heroInfo"></param>
    /// <param name="tempList"></param>
    /// <returns></returns>
    private static List<int> GetNpcIDByHeroInfo(AIHeroInfo heroInfo, List<int> tempList)
    {
        foreach (AISkillInfo skillInfo in heroInfo.SkillList)
        {
            if (skillInfo.SkillConf != null)
            {
                // For AttackType 4 skills, entries 0 and 2 of skillExtraArgs are read as NPC ids;
                // zero, already-listed or unknown ids are skipped.
                if (skillInfo.SkillConf.AttackType == 4)
                {
                    if (skillInfo.SkillConf.skillExtraArgs[0] != 0 && !tempList.Contains(skillInfo.SkillConf.skillExtraArgs[0]))
                    {
                        if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(skillInfo.SkillConf.skillExtraArgs[0]))
                        {
                            tempList.Add(skillInfo.SkillConf.skillExtraArgs[0]);
                        }
                    }
                    if (skillInfo.SkillConf.skillExtraArgs[2] != 0 && !tempList.Contains(skillInfo.SkillConf.skillExtraArgs[2]))
                    {
                        if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(skillInfo.SkillConf.skillExtraArgs[2]))
                        {
                            tempList.Add(skillInfo.SkillConf.skillExtraArgs[2]);
                        }
                    }
                }

                // The post-condition skill is followed one level only; its own
                // postConditionSkillId is not read.
                if (skillInfo.SkillConf.postConditionSkillId != 0 && SingletonInstance<ConfigManager>.Instance.skillMap.ContainsKey(skillInfo.SkillConf.postConditionSkillId))
                {
                    SkillConf postContionSkillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillInfo.SkillConf.postConditionSkillId];
                    if (postContionSkillConf.AttackType == 4)
                    {
                        if (postContionSkillConf.skillExtraArgs[0] != 0 && !tempList.Contains(postContionSkillConf.skillExtraArgs[0]))
                        {
                            if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(postContionSkillConf.skillExtraArgs[0]))
                            {
                                tempList.Add(postContionSkillConf.skillExtraArgs[0]);
                            }
                        }
                        if (postContionSkillConf.skillExtraArgs[2] != 0 && !tempList.Contains(postContionSkillConf.skillExtraArgs[2]))
                        {
                            if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(postContionSkillConf.skillExtraArgs[2]))
                            {
                                tempList.Add(postContionSkillConf.skillExtraArgs[2]);
                            }
                        }
                    }
                }
            }
        }

        // The list passed in is mutated and the same instance returned.
        return tempList;
    }

    /// <summary>
    /// 刷新初始血量和怒气
    /// </summary>
    /// <param name="groupInfo"></param>
    public static void RefreshEnemyGroupInfo(AIGroupInfo groupInfo)
    {
        foreach (AITeamInfo teamInfo in groupInfo.TeamList)
        {
            foreach (AIHeroInfo heroInfo in teamInfo.HeroList)
            {
                // Only heroes flagged IsCreateByConf with an entry in npcMap are overwritten;
                // others keep their current stats.
                if (heroInfo.IsCreateByConf && SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(heroInfo.HeroID))
                {
                    NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[heroInfo.HeroID];
                    heroInfo.Atk = npcConf.Atk;
                    heroInfo.MagicAtk = npcConf.MagicAtk;
                    heroInfo.Def = npcConf.Def;
                    heroInfo.MagicDef = npcConf.MagicDef;
                    heroInfo.Blood = npcConf.Blood;
                    heroInfo.Speed = npcConf.Speed;
                    heroInfo.RoundCure = npcConf.RoundCure;
                    heroInfo.Multiple = npcConf.Multipue;
                    heroInfo.Critical = npcConf.Critical;
                    heroInfo.CriticalAdd = npcConf.CritiacalAdd;
                    // BloodCurrent comes from the config's own BloodCurrent, not from Blood, so
                    // the two can differ at the start.
                    heroInfo.BloodCurrent = npcConf.BloodCurrent;
                    heroInfo.BuffProbalility = npcConf.BuffProbalility;
                }
            }
        }
    }
}
