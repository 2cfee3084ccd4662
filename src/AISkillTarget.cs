/*
 * Chooses the heroes a skill hits on a 3x3 grid of positions 1 to 9, given the caster, both teams
 * and an optional selected position. GetTargetList picks the team to draw from using the skill's
 * TargetTeam, sends confused casters to a random ally, and lets a living taunting hero override
 * the selected index. It then dispatches on skillTargetType to one of the private selectors, which
 * often build on each other: one selector finds a single anchor hero, and another adds extra
 * heroes around it. GetTargetList has to run first in any call chain, because it writes the static
 * _skillInfo and _chaofengIndex. CheckNormalSkillChaoFeng, GetTargetByColumn and the cast-skill
 * selectors read those two statics. Two lazily built static maps record which positions lie behind
 * a position and which positions a position faces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ai技能目标计算类
/// </summary>

public class AISkillTarget
{
    /// <summary>
    /// Set at the top of GetTargetList and read later by CheckNormalSkillChaoFeng and the
    /// cast-skill selectors. Because it is static, it holds the skill from the most recent
    /// GetTargetList call, so those helpers depend on being reached from inside that call.
    /// </summary>
    private static AISkillInfo _skillInfo;  //临时的技能数据

    /// <summary>
    /// These codes are compared with SkillConf.skillTargetType in the switch in GetTargetList, and
    /// each code sends the request to the selector named in that switch.
    /// </summary>
    private const int _TARGET_TYPE_SELF_TEAM = 2005;  //己方所有英雄，从目标开始按有序列选择
    private const int _TARGET_TYPE_SELF = 2022;  //己方单个英雄，嘲讽目标处理
    private const int _TARGET_TYPE_CITIESSELF_RANDOM = 2006;  //己方所有英雄，从目标开始计算，如果数量不够，再取随机补足
    private const int _TARGET_TYPE_TEAM_RANDOM = 2007; //己方或对方随机数量英雄
    private const int _TARGET_TYPE_MULTIPLE_RANDOM = 2024;  //己方或对方随机数量英雄，嘲讽目标处理，嘲讽目标使用
    private const int _TARGET_TYPE_MARK_MULTIPLE_RANDOM = 2025;  //随机数量的被标记的存活英雄，一定包括选中的那个
    private const int _TARGET_TYPE_SELF_BEHIND = 2008; //本身及其后方英雄
    private const int _TARGET_TYPE_COUNTRY_AROUND = 2009;  //国家的一定数量的对方全局最血少的英雄
    private const int _TARGET_TYPE_COUNTRY_AROUND_Copy = 2026;  //国家的一定数量的对方全局最血少的替身英雄
    private const int _TARGET_TYPE_COUNTRY_AROUND_ExceptCopy = 2027;  //国家的一定数量的对方全局最血少除去替身的英雄
    private const int _TARGET_TYPE_COUNTRY_AROUND_DEAD_HERO = 2028;  //国家的一定数量的死亡英雄
    private const int _TARGET_TYPE_COUNTRY_AROUND_BEHIND = 2010;  //对方英雄中血最少的英雄及其后方英雄
    private const int _TARGET_TYPE_COUNTRY_TARGET_AROUND = 2012;  //国家的一定数量的对方全局最血多的英雄
    private const int _TARGET_TYPE_COUNTRY_TARGET_AROUND_BEHIND = 2013;  //对方英雄中血最多的及其后方的英雄
    private const int _TARGET_TYPE_FACE_RANDOM_TARGET = 2001;  //对方一定数量的面对一定规则的英雄
    private const int _TARGET_TYPE_FACE_MUTIPLE_TARGET = 2023;  //对方一定数量的面对一定规则的英雄
    private const int _TARGET_TYPE_FACE_TARGET_AROUND = 2002;  //对方面对一定规则的英雄以及一定数量的随机的英雄
    private const int _TARGET_TYPE_FACE_BEHIND_TARGET = 2003;  //对方面对一定规则的英雄以及其后方英雄
    //按照九宫格列：1为前排，2为中排，3为后排，0为随机前中后
    //1（前排）：123 4（中排）：456  7（后排）：789
    //如果目标不足攻击该列，就不能攻击，不能说顺延到后一列攻击
    private const int _TARGET_TYPE_COLUMN_1 = 2018;  //对方前排所有英雄
    private const int _TARGET_TYPE_COLUMN_2 = 2019;  //对方中排所有英雄
    private const int _TARGET_TYPE_COLUMN_3 = 2020;  //对方后排所有英雄
    /// <summary>
    /// Column 0 makes GetTargetByColumn shuffle the three row groups instead of searching them in a
    /// fixed order.
    /// </summary>
    private const int _TARGET_TYPE_COLUMN_WITH_RANDOM = 2021; //对方前中后排随机的所有英雄
    private const int _TARGET_TYPE_CAST_SKILL_RANDOM = 2015; //当前释放技能的目标和一定数量的随机的英雄
    private const int _TARGET_TYPE_CAST_SKILL_BEHIND = 2016;   //当前释放技能的目标和其后方英雄
    private const int _TARGET_TYPE_COUNTRY_AROUND_MARK = 2011; //国家的一定数量的对方全局最血少的被标记的英雄
    private const int _TARGET_TYPE_COUNTRY_TARGET_AROUND_MARK = 2014;   //对方国家的一定数量的全局最血多的被标记的英雄
    private const int _TARGET_TYPE_FACE_TARGET_AROUND_MARK = 2004;  //对方一定数量的面对一定规则的英雄以及一定数量的随机的被标记的英雄
    private const int _TARGET_TYPE_CAST_SKILL_AROUND_MARK = 2017;  //当前释放技能的目标和一定数量的随机的被标记的英雄

    //随机嘲讽目标
    private static int _chaofengIndex = 0;

    /// <summary>
    /// Lazily built in GetTargetBehind. It maps a grid position to the positions behind it in the
    /// same lane, for example 2 maps to 5 and 8. Back-row positions 7 to 9 have no entry.
    /// </summary>
    private static Dictionary<int, List<int>> totalListMap;
    /// <summary>
    /// Lazily built in GetTargetFaceAndMultiple. It is keyed by position % 3, and each entry lists
    /// all nine positions, starting with the lane picked by that key and then the other two lanes.
    /// </summary>
    private static Dictionary<int, List<int>> faceListMap;

    public AISkillTarget()
    {
    }

    /// <summary>
    /// 动态计算目标位置
    /// </summary>
    public static List<AIHeroInfo> GetTargetList(AISkillInfo skillInfo, AIHeroInfo castHeroInfo, int selectTeam, int selectIndex, AITeamInfo teamInfo_1, AITeamInfo teamInfo_2)
    {
        // Stored statically so the helpers called below can read SkillConf without a parameter; it
        // has to be set before CheckNormalSkillChaoFeng runs.
        _skillInfo = skillInfo;
        List<AIHeroInfo> selectHeroList = new List<AIHeroInfo>();

        AITeamInfo mineTeamInfo;
        AITeamInfo oppositeTeamInfo;
        // The caster's team becomes mineTeamInfo whichever of the two arguments it was passed as,
        // so the order of the team arguments does not matter.
        if (castHeroInfo.TeamID == teamInfo_1.TeamID)
        {
            mineTeamInfo = teamInfo_1;
            oppositeTeamInfo = teamInfo_2;
        }
        else
        {
            mineTeamInfo = teamInfo_2;
            oppositeTeamInfo = teamInfo_1;
        }
        AITeamInfo selfTeamInfo;
        // Despite its name, selfTeamInfo is the team that targets are drawn from. It is the
        // caster's team for MY_TEAM skills and the opponents for any other value, and every
        // selector below receives it.
        if (skillInfo.SkillConf.TargetTeam == BattleTeamType.MY_TEAM)
        {
            selfTeamInfo = mineTeamInfo;
        }
        else
        {
            selfTeamInfo = oppositeTeamInfo;
        }

        //混乱状态目标处理，随机当前释放英雄
        if (skillInfo.SkillConf.IsCanHunluan != 0 && castHeroInfo.ContainHunluanBuffState())
        {
            selectHeroList = GetTargetByTeamRandomExceptCastHeroIndex(mineTeamInfo, castHeroInfo);
            return selectHeroList;
        }

        // Reset before the check so that a taunt found in an earlier call cannot carry into
        // GetTargetByColumn, which reads this static.
        _chaofengIndex = 0;
        //检测普通技能是否嘲讽
        _chaofengIndex = CheckNormalSkillChaoFeng(castHeroInfo, selfTeamInfo);
        // A taunt replaces the caller's selection; for example, selectIndex 7 with a living
        // taunter at 4 becomes 4. Some cases below pass _chaofengIndex directly, so they ignore
        // the caller's selection whenever no taunt was found and the value is 0.
        if (_chaofengIndex != 0)
        {
            selectIndex = _chaofengIndex;
        }

        int skillTargetType = skillInfo.SkillConf.skillTargetType;
        int targetNum = skillInfo.SkillConf.TargetNum;

        // A target type that matches no case leaves the list empty, and the empty list then goes
        // to the fallback below.
        switch (skillTargetType)
        {
            case _TARGET_TYPE_SELF_TEAM:   //己方英雄
                selectHeroList = GetTargetByAllTeamSelf(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_SELF:   //己方单个英雄
                // Passing _chaofengIndex instead of selectIndex means this single-ally skill
                // ignores the caller's selection unless a taunt was found. With 0 it picks the
                // hero at the caster's own position.
                selectHeroList = GetTargetByTeamSelf(selfTeamInfo, castHeroInfo, _chaofengIndex);
                break;
            case _TARGET_TYPE_CITIESSELF_RANDOM:   //自己的英雄及自己随机
                selectHeroList = GetTargetByTeamSelfAndRandom(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_TEAM_RANDOM:   //己方或对方随机数量英雄
                selectHeroList = GetTargetByTeamMultipleRandom(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_MULTIPLE_RANDOM:   //己方或对方随机数量英雄，嘲讽目标使用
                selectHeroList = GetTargetByTeamMultipleRandom(selfTeamInfo, castHeroInfo, targetNum, _chaofengIndex);
                break;
            case _TARGET_TYPE_SELF_BEHIND:   //本身及其后方英雄
                selectHeroList = GetTargetTeamRandomAndBehind(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_AROUND:   //国家的一定数量的对方全局最血少的英雄
                selectHeroList = GetTargetLeastBlood(selfTeamInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_AROUND_ExceptCopy:   //国家的一定数量的对方全局最血少除去替身的英雄
                selectHeroList = GetTargetLeastBloodExceptCopy(selfTeamInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_AROUND_Copy:   //国家的一定数量的对方全局最血少的替身英雄
                selectHeroList = GetTargetLeastBloodCopy(selfTeamInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_AROUND_BEHIND:   //对方英雄中血最少的英雄及其后方英雄
                selectHeroList = GetTargetLeastBloodAndBehind(selfTeamInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_TARGET_AROUND:   //国家的一定数量的对方全局最血多的英雄
                selectHeroList = GetTargetMostBlood(selfTeamInfo, targetNum, selectIndex);
                break;            
            case _TARGET_TYPE_COUNTRY_TARGET_AROUND_BEHIND:   //对方英雄中血最多的英雄及其后方的英雄
                selectHeroList = GetTargetMostBloodBehind(selfTeamInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_FACE_RANDOM_TARGET:   //对方一定数量的面对一定规则的英雄
                selectHeroList = GetTargetFaceAndMultiple(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_FACE_MUTIPLE_TARGET:   //嘲讽目标使用
                selectHeroList = GetTargetFaceAndMultiple(selfTeamInfo, castHeroInfo, targetNum, _chaofengIndex);
                break;
            case _TARGET_TYPE_FACE_TARGET_AROUND:   //对方面对一定规则的英雄以及一定数量的随机的英雄
                selectHeroList = GetTargetFaceAndMultipleAndRondom(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_FACE_BEHIND_TARGET:   //对方面对一定规则的英雄以及其后方英雄
                selectHeroList = GetTargetFaceAndBehind(selfTeamInfo, castHeroInfo, targetNum, selectIndex);            
                break;
            case _TARGET_TYPE_COLUMN_1:   //对方前排所有英雄
                // The row cases ignore selectIndex, but a taunt still applies because
                // GetTargetByColumn reads _chaofengIndex itself.
                selectHeroList = GetTargetByColumn(selfTeamInfo, 1, targetNum);
                break;
            case _TARGET_TYPE_COLUMN_2:   //对方中排所有英雄
                selectHeroList = GetTargetByColumn(selfTeamInfo, 2, targetNum);
                break;
            case _TARGET_TYPE_COLUMN_3:   //对方后排所有英雄
                selectHeroList = GetTargetByColumn(selfTeamInfo, 3, targetNum);
                break;
            case _TARGET_TYPE_COLUMN_WITH_RANDOM:   //对方前中后排随机的所有英雄
                selectHeroList = GetTargetByColumn(selfTeamInfo, 0, targetNum);
                break;
            case _TARGET_TYPE_CAST_SKILL_RANDOM:   //当前释放技能的目标和一定数量的随机的英雄
                selectHeroList = GetTargetByCastSkillAndRandom(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_CAST_SKILL_BEHIND:   //当前释放技能的目标和其后方英雄
                selectHeroList = GetTargetByCastSkillAndBehind(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_AROUND_MARK:   //国家的一定数量的对方全局最血少的被标记的英雄
                selectHeroList = GetTargetByLeastBloodAndMark(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_TARGET_AROUND_MARK:   //国家的一定数量的对方全局最血多的被标记的英雄
                selectHeroList = GetTargetByMostBloodAndMark(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_FACE_TARGET_AROUND_MARK:   //对方一定数量的面对一定规则的英雄以及一定数量的随机的被标记的英雄
                selectHeroList = GetTargetByFaceAndMark(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_CAST_SKILL_AROUND_MARK:   //当前释放技能的目标和一定数量的随机的被标记的英雄
                selectHeroList = GetTargetByCastSkillAndMark(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_MARK_MULTIPLE_RANDOM:   //随机几个存活的英雄 ，一定包括选中的那个
                selectHeroList = GetTargetByMarkMultipleRandom(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
            case _TARGET_TYPE_COUNTRY_AROUND_DEAD_HERO:   //国家的一定数量的死亡英雄
                selectHeroList = GetTargetByDeadHeroMultiple(selfTeamInfo, castHeroInfo, targetNum, selectIndex);
                break;
        }

        // Fallback for an empty result. An ally-targeting skill falls back to the hero at the
        // caster's own position, and an enemy-targeting skill falls back to the first living enemy
        // in the caster's facing order. Skills with AttackType 3 keep the empty list.
        if (skillInfo.SkillConf.AttackType != 3 && selectHeroList.Count == 0)   //如果是验证是治疗类，一个没有就不攻击了
        {
            //选取第一行的英雄，有玩到困住后面无英雄，可攻击的bug
            if (skillInfo.SkillConf.TargetTeam == BattleTeamType.MY_TEAM)
            {
                selectHeroList = GetTargetByTeamSelf(selfTeamInfo, castHeroInfo, 0);
            }
            else
            {
                selectHeroList = GetTargetFaceAndMultiple(selfTeamInfo, castHeroInfo, 1, 0);
            }
        }

        return selectHeroList;
    }

    /// <summary>
    /// 己方英雄 有指定选中的英雄则选择指定英雄，否则选择目标英雄
    /// </summary>
    private static List<AIHeroInfo> GetTargetByTeamSelf(AITeamInfo selfTeam, AIHeroInfo heroInfo, int selectIndex)
    {
        // Returns at most one hero. A nonzero selectIndex is applied strictly: if the hero there
        // is dead, the result is empty rather than falling back to the caster's position. With 0
        // it matches by the caster's Index, so on the enemy team it finds the enemy standing at
        // the caster's grid position.
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            if (selectIndex != 0)
            {
                if (selectIndex == selfTeamHero.Index && !selfTeamHero.IsDead)
                {
                    selectList.Add(selfTeamHero);
                    break;
                }
            }
            else
            {
                if (heroInfo.Index == selfTeamHero.Index && !selfTeamHero.IsDead)
                {
                    selectList.Add(selfTeamHero);
                    break;
                }
            }
        }
        return selectList;
    }
    //己方所有英雄
    private static List<AIHeroInfo> GetTargetByAllTeamSelf(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        // Takes the anchor first, then fills up to targetNum with other living heroes in HeroList
        // order. Example: targetNum 3, selected 5 alive, and living heroes 1, 2, 5, 8 in that
        // order give [5, 1, 2].
        List<AIHeroInfo> selectList = GetTargetByTeamSelf(selfTeam, heroInfo, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            // When no anchor was found, selectedIndex is 0, so the exclusion skips only a hero
            // whose Index is 0.
            if (selectedIndex != selfTeamHero.Index && !selfTeamHero.IsDead)
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;
                }
            }
        }
        return selectList;    
    }
    //己方英雄及自己随机数量英雄
    private static List<AIHeroInfo> GetTargetByTeamSelfAndRandom(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        // The anchor is found as in GetTargetByTeamSelf and counts toward targetNum before any
        // random pick is made.
        List<AIHeroInfo> selectList = GetTargetByTeamSelf(selfTeam, heroInfo, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        System.Random random = new System.Random();
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            if (!selfTeamHero.IsDead && selfTeamHero.Index != selectedIndex)
            {
                heroList.Add(selfTeamHero);
            }
        }
        // Draws without replacement: each pick is removed from heroList, so no hero repeats. The
        // loop ends when targetNum is reached or the pool runs out. Example: an anchor plus four
        // other living heroes with targetNum 3 gives the anchor and two random heroes.
        while (heroList.Count > 0)
        {
            int randomIndex = random.Next(heroList.Count);
            AIHeroInfo teamHero = heroList[randomIndex];
            if (selectList.Count < targetNum)
            {
                selectList.Add(teamHero);
            }
            else
            {
                break;
            }
            heroList.Remove(teamHero);
        }
        return selectList;
    }
    //己方或对方随机数量英雄 选中的英雄在随机攻击，一定包括选中的那个
    private static List<AIHeroInfo> GetTargetByTeamMultipleRandom(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        System.Random random = new System.Random();
        // The selected living hero goes straight into the result before any cap check, so the
        // random draw cannot leave it out. With selectIndex 0, every pick is random.
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            if (!selfTeamHero.IsDead)
            {
                if (selectIndex != 0 && selectIndex == selfTeamHero.Index)   //和随机英雄一个样处理
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    heroList.Add(selfTeamHero);
                }
            }
        }
        // Same draw without replacement as in GetTargetByTeamSelfAndRandom. If the selected hero
        // is dead or absent, all targetNum slots are filled at random.
        while (heroList.Count > 0)
        {
            int randomIndex = random.Next(heroList.Count);
            AIHeroInfo teamHero = heroList[randomIndex];
            if (selectList.Count < targetNum)
            {
                selectList.Add(teamHero);
            }
            else
            {
                break;
            }
            heroList.Remove(teamHero);
        }
        return selectList;
    }
    //随机的英雄以及其后方英雄
    private static List<AIHeroInfo> GetTargetTeamRandomAndBehind(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        System.Random random = new System.Random();
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            if (!selfTeamHero.IsDead)
            {
                if (selectIndex == selfTeamHero.Index)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    heroList.Add(selfTeamHero);
                }
            }
        }
        int frontIndex;
        // The anchor is the selected hero if it is alive; otherwise it is one random living hero.
        // That random hero is moved out of heroList so it cannot be added again as a behind
        // target.
        if (selectList.Count > 0)
        {
            frontIndex = selectList[0].Index;
        }
        else
        {
            int randomIndex = random.Next(heroList.Count);
            AIHeroInfo teamHero = heroList[randomIndex];
            selectList.Add(teamHero);
            heroList.Remove(teamHero);
            frontIndex = teamHero.Index;
        }
        // Only heroes still in heroList can be added behind, which means living heroes other than
        // the anchor. The total, anchor included, is capped at targetNum.
        selectList = GetTargetBehind(frontIndex, heroList, targetNum, selectList);        
        return selectList;
    }
    //指定位置英雄后方的英雄
    private static List<AIHeroInfo> GetTargetBehind(int frontIndex, List<AIHeroInfo> heroList, int targetNum, List<AIHeroInfo> outList)
    {
        // Built once on first use and shared by all later calls.
        if (totalListMap == null)
        {
            totalListMap = new Dictionary<int, List<int>>();
            totalListMap.Add(1, new List<int> { 4, 7 });
            totalListMap.Add(2, new List<int> { 5, 8 });
            totalListMap.Add(3, new List<int> { 6, 9 });
            totalListMap.Add(4, new List<int> { 7 });
            totalListMap.Add(5, new List<int> { 8 });
            totalListMap.Add(6, new List<int> { 9 });
        }
        // Front positions 7 to 9 have no key, so the list comes back unchanged. For example,
        // frontIndex 2 with targetNum 3 can add heroes at 5 and 8, taken in heroList order rather
        // than grid order.
        if (totalListMap.ContainsKey(frontIndex))
        {
            List<int> behindIndexList = new List<int>();
            behindIndexList.AddRange(totalListMap[frontIndex]);
            foreach (AIHeroInfo hero in heroList)
            {
                if (behindIndexList.Contains(hero.Index) && !hero.IsDead)
                {
                    // The cap counts what outList already holds, so a one-hero anchor with
                    // targetNum 2 gets at most one behind hero.
                    if (outList.Count < targetNum)
                    {
                        outList.Add(hero);
                    }
                    else
                    {
                        break;  //跳出循环
                    }
                }
            }
        }
        // outList is changed in place, and the same instance is returned to the caller.
        return outList;
    }
    //国家的一定数量的对方全局最血少的英雄
    private static List<AIHeroInfo> GetTargetLeastBlood(AITeamInfo selfTeam, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // A living selected hero is taken first, whatever its blood, and it counts against
        // targetNum.
        if (selectIndex != 0)
        {
            foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
            {
                if (!selfTeamHero.IsDead)
                {
                    if (selfTeamHero.Index == selectIndex)
                    {
                        selectList.Add(selfTeamHero);
                        break;
                    }
                }
            }
        }
        // Sorts a copy so that selfTeam.HeroList keeps its order for other selectors. Heroes are
        // then taken from the front of the order produced by AIUtils.SortAIHeroByBloodPercent,
        // while GetTargetMostBlood reads the same order from the back.
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        heroList.AddRange(selfTeam.HeroList);
        heroList.Sort(AIUtils.SortAIHeroByBloodPercent);
        List<int> list = new List<int>();
        for (int i = 0; i < heroList.Count; i++)
        {
            AIHeroInfo selfTeamHero = heroList[i];
            // Skipping selectIndex keeps the anchor from appearing twice. When selectIndex is 0,
            // the test excludes only a hero whose Index is 0.
            if (!selfTeamHero.IsDead && selfTeamHero.Index != selectIndex)
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    //国家的一定数量的对方全局最血少的英雄 除去替身英雄
    private static List<AIHeroInfo> GetTargetLeastBloodExceptCopy(AITeamInfo selfTeam, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        if (selectIndex != 0)
        {
            foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
            {
                if (!selfTeamHero.IsDead)
                {
                    // The selected hero is kept only if it is not a copy. A selected copy is
                    // dropped without a replacement, and the sorted fill below then supplies the
                    // remaining slots from non-copy heroes.
                    if (selfTeamHero.Index == selectIndex && !selfTeamHero.IsCopy)
                    {
                        selectList.Add(selfTeamHero);
                        break; //跳出循环
                    }
                }
            }
        }
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        heroList.AddRange(selfTeam.HeroList);
        heroList.Sort(AIUtils.SortAIHeroByBloodPercent);
        for (int i = 0; i < heroList.Count; i++)
        {
            AIHeroInfo selfTeamHero = heroList[i];
            // Same blood-order fill as GetTargetLeastBlood, but heroes with IsCopy set are
            // skipped.
            if (!selfTeamHero.IsDead && selfTeamHero.Index != selectIndex && !selfTeamHero.IsCopy)
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }

    //国家的一定数量的对方全局最血少的替身英雄
    private static List<AIHeroInfo> GetTargetLeastBloodCopy(AITeamInfo selfTeam, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        if (selectIndex != 0)
        {
            foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
            {
                if (!selfTeamHero.IsDead)
                {
                    // Mirror of GetTargetLeastBloodExceptCopy with the IsCopy test inverted: a
                    // selected non-copy is ignored, and only living copies are collected.
                    if (selfTeamHero.Index == selectIndex && selfTeamHero.IsCopy)
                    {
                        selectList.Add(selfTeamHero);
                        break; //跳出循环
                    }
                }
            }
        }
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        heroList.AddRange(selfTeam.HeroList);
        heroList.Sort(AIUtils.SortAIHeroByBloodPercent);
        for (int i = 0; i < heroList.Count; i++)
        {
            AIHeroInfo selfTeamHero = heroList[i];
            if (!selfTeamHero.IsDead && selfTeamHero.Index != selectIndex && selfTeamHero.IsCopy)
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }

    //对方英雄中血最少的英雄及其后方英雄
    private static List<AIHeroInfo> GetTargetLeastBloodAndBehind(AITeamInfo selfTeam, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // The anchor is one hero: the selected one if alive, otherwise the first in blood order.
        // Behind heroes come from the full HeroList. A position is never behind itself, so the
        // anchor is not duplicated, and GetTargetBehind filters out dead heroes.
        selectList = GetTargetLeastBlood(selfTeam, 1, selectIndex);
        if (selectList.Count > 0)
        {
            selectList = GetTargetBehind(selectList[0].Index, selfTeam.HeroList, targetNum, selectList);
        }
        return selectList;
    }
    //国家的一定数量的对方全局最血多的英雄
    private static List<AIHeroInfo> GetTargetMostBlood(AITeamInfo selfTeam, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        if (selectIndex != 0)
        {
            foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
            {
                if (!selfTeamHero.IsDead)
                {
                    if (selfTeamHero.Index == selectIndex)
                    {
                        selectList.Add(selfTeamHero);
                    }
                }
            }
        }
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        heroList.AddRange(selfTeam.HeroList);
        heroList.Sort(AIUtils.SortAIHeroByBloodPercent);
        List<int> list = new List<int>();
        // Walks the sorted copy from the end, which is the reverse of the order used by
        // GetTargetLeastBlood.
        for (int i = heroList.Count - 1; i >= 0; i--)
        {
            AIHeroInfo selfTeamHero = heroList[i];
            if (!selfTeamHero.IsDead && selfTeamHero.Index != selectIndex)
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    //对方英雄中血最多的英雄及其后方的英雄
    private static List<AIHeroInfo> GetTargetMostBloodBehind(AITeamInfo selfTeam, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // Same shape as GetTargetLeastBloodAndBehind, but the anchor comes from the opposite end
        // of the blood order.
        selectList = GetTargetMostBlood(selfTeam, 1, selectIndex);
        if (selectList.Count > 0)
        {
            selectList = GetTargetBehind(selectList[0].Index, selfTeam.HeroList, targetNum, selectList);
        }
        return selectList;
    }
    //对方面对一定规则的英雄
    private static List<AIHeroInfo> GetTargetFaceAndMultiple(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        int frontIndex;
        // The lane key comes from the selected position if there is one, otherwise from the
        // caster's own Index, taken modulo 3. Positions 1, 4, 7 give 1; positions 2, 5, 8 give 2;
        // positions 3, 6, 9 give 0.
        if (selectIndex != 0)
        {
            frontIndex = selectIndex % 3;
            foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
            {
                if (!selfTeamHero.IsDead)
                {
                    // The selected hero is added only when it is alive and targetNum is above 0. A
                    // dead selection still decides the lane order.
                    if (selfTeamHero.Index == selectIndex && selectList.Count < targetNum)
                    {
                        selectList.Add(selfTeamHero);   //先把选中的英雄添加到列表中
                        break;
                    }
                }
            }
        }
        else
        {
            frontIndex = heroInfo.Index % 3;
        }
        if (faceListMap == null)
        {
            faceListMap = new Dictionary<int, List<int>>();
            faceListMap.Add(0, new List<int> { 3, 6, 9, 2, 5, 8, 1, 4, 7 });
            faceListMap.Add(1, new List<int> { 1, 4, 7, 2, 5, 8, 3, 6, 9 });
            faceListMap.Add(2, new List<int> { 2, 5, 8, 1, 4, 7, 3, 6, 9 });
        }
        // Walks the positions in faceListMap order and, for each one, scans HeroList for a living
        // hero there. Example: a caster at 5 with no selection gives key 2 and the order 2, 5, 8,
        // 1, 4, 7, 3, 6, 9. With targetNum 1, the living hero at 2 is hit, or the one at 5 if 2 is
        // dead.
        if (faceListMap.ContainsKey(frontIndex))
        {
            List<int> selfTeamIndexList = new List<int>();
            selfTeamIndexList.AddRange(faceListMap[frontIndex]);
            for (int i = 0; i < selfTeamIndexList.Count; i++)
            {
                int targetHeroIndex = selfTeamIndexList[i];
                foreach (AIHeroInfo targetHero in selfTeam.HeroList)
                {
                    if (!targetHero.IsDead)
                    {
                        if (targetHero.Index == targetHeroIndex && targetHero.Index != selectIndex)
                        {
                            if (selectList.Count < targetNum)
                            {
                                selectList.Add(targetHero);
                            }
                            else
                            {
                                // Returns as soon as another match turns up after the list is
                                // full. If no match turns up, the loops run out and the final
                                // return gives the same list.
                                return selectList;  //找到目标了，跳出循环
                            }
                        }
                    }
                }
            }
        }
        return selectList;
    }
    //对方面对一定规则的英雄以及一定数量的随机的英雄
    private static List<AIHeroInfo> GetTargetFaceAndMultipleAndRondom(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // Finds one facing anchor, then passes its index to GetTargetByTeamMultipleRandom. That
        // call rebuilds the result as the anchor plus random living heroes up to targetNum. If
        // there is no facing anchor, the result is empty.
        selectList = GetTargetFaceAndMultiple(selfTeam, heroInfo, 1, selectIndex);
        if (selectList.Count > 0)
        {
            selectList = GetTargetByTeamMultipleRandom(selfTeam, heroInfo, targetNum, selectList[0].Index);
        }
        return selectList;
    }
    //对方面对一定规则的英雄以及其后方英雄
    private static List<AIHeroInfo> GetTargetFaceAndBehind(AITeamInfo selfTeam, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // One facing anchor, followed by the living heroes behind it in its lane, capped at
        // targetNum in total.
        selectList = GetTargetFaceAndMultiple(selfTeam, heroInfo, 1, selectIndex);
        if (selectList.Count > 0)
        {
            selectList = GetTargetBehind(selectList[0].Index, selfTeam.HeroList, targetNum, selectList);
        }
        return selectList;
    }
    //按照九宫格列：1为前排，2为中排，3为后排，0为随机前中后
    //1（前排）：123 4（中排）：456  7（后排）：789
    //如果目标不足攻击该列，就不能攻击，不能说顺延到后一列攻击
    private static List<AIHeroInfo> GetTargetByColumn(AITeamInfo selfTeam, int column, int targetNum)
    {
        //随机了嘲讽技能目标，就只攻击嘲讽技能目标
        if (_chaofengIndex != 0)
        {
            // A taunt overrides the requested row. Mathf.CeilToInt(index / 3f) maps positions 1 to
            // 3 to row 1, 4 to 6 to row 2 and 7 to 9 to row 3; for example, a taunter at 5 gives
            // ceil(1.67) = 2.
            int _chaofengColumn = Mathf.CeilToInt(_chaofengIndex / 3f);
            column = _chaofengColumn;
        }

        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // targetList holds the three row groups in search order: the requested row first, then the
        // other rows. A later row is used only when every earlier row has no living hero. A column
        // value outside 0 to 3 leaves targetList empty, so the result is empty.
        List<List<int>> targetList = new List<List<int>>();
        if (column == 1)
        {
            targetList.Add(new List<int> { 1, 2, 3 });
            targetList.Add(new List<int> { 4, 5, 6 });
            targetList.Add(new List<int> { 7, 8, 9 });
        }
        else if (column == 2)
        {
            targetList.Add(new List<int> { 4, 5, 6 });
            targetList.Add(new List<int> { 1, 2, 3 });
            targetList.Add(new List<int> { 7, 8, 9 });
        }
        else if (column == 3)
        {
            targetList.Add(new List<int> { 7, 8, 9 });
            targetList.Add(new List<int> { 4, 5, 6 });
            targetList.Add(new List<int> { 1, 2, 3 });
        }
        else if (column == 0)
        {
            // Column 0 shuffles the three rows by drawing them without replacement.
            System.Random random = new System.Random();
            List<List<int>> randomList = new List<List<int>>();
            randomList.Add(new List<int> { 1, 2, 3 });
            randomList.Add(new List<int> { 4, 5, 6 });
            randomList.Add(new List<int> { 7, 8, 9 });
            while (randomList.Count > 0)
            {
                int randomIndex = random.Next(randomList.Count);
                List<int> temper = randomList[randomIndex];
                targetList.Add(temper);
                randomList.Remove(temper);
            }
        }
        // Each row's positions are visited in order, and HeroList is scanned for a living hero at
        // each position. Example: column 1, targetNum 3 and only hero 2 alive in the front row
        // return [2], even when the middle row is full.
        for (int i = 0; i < targetList.Count; i++)
        {
            List<int> targetIndexList = targetList[i];
            foreach (int index in targetIndexList)
            {
                foreach (AIHeroInfo hero in selfTeam.HeroList)
                {
                    if (!hero.IsDead && hero.Index == index)
                    {
                        if (selectList.Count < targetNum)
                        {
                            selectList.Add(hero);
                        }
                        else
                        {
                            return selectList;  //找到目标了，跳出循环
                        }
                    }
                }
            }
            //如果目标不足攻击该列，就不能攻击，不能说顺延到后一列攻击
            if (selectList.Count > 0)
            {
                return selectList;
            }
        }
        return selectList;
    }
    //当前释放技能的目标及一定数量的随机英雄
    private static List<AIHeroInfo> GetTargetByCastSkillAndRandom(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // Without a selection, the anchor becomes the hero of the first entry in
        // AIManager.skillQueueList whose skill Type is 2 and whose living hero belongs to the
        // target team. Queue order decides between candidates.
        if (selectIndex == 0)
        {
            foreach (AISkillQueueInfo skillQueue in AIManager.skillQueueList)
            {
                if (skillQueue.SkillInfo.SkillConf.Type == 2 && skillQueue.HeroInfo.TeamID == teamInfo.TeamID && !skillQueue.HeroInfo.IsDead)
                {
                    selectIndex = skillQueue.HeroInfo.Index;
                    break;
                }
            }
        }
        // If the queue offers no anchor, this picks the same single target as the empty-result
        // fallback in GetTargetList. It reads the static _skillInfo, so it relies on GetTargetList
        // having set it.
        if (selectIndex == 0)
        {
            List<AIHeroInfo> existList;
            if (_skillInfo.SkillConf.TargetTeam == BattleTeamType.MY_TEAM)
            {
                existList = GetTargetByTeamSelf(teamInfo, heroInfo, 0);
            }
            else
            {
                existList = GetTargetFaceAndMultiple(teamInfo, heroInfo, 1, 0);
            }
            if (existList.Count > 0)
            {
                selectIndex = existList[0].Index;
            }
        }
        // With an anchor, the result is that hero plus random heroes. If selectIndex is still 0,
        // every slot is random.
        selectList = GetTargetByTeamMultipleRandom(teamInfo, heroInfo, targetNum, selectIndex);
        return selectList;
    }
    //当前释放技能的目标及英雄后方英雄
    private static List<AIHeroInfo> GetTargetByCastSkillAndBehind(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // Chooses the anchor exactly as GetTargetByCastSkillAndRandom does, then extends it with
        // heroes behind the anchor instead of random heroes.
        if (selectIndex == 0)
        {
            foreach (AISkillQueueInfo skillQueue in AIManager.skillQueueList)
            {
                if (skillQueue.SkillInfo.SkillConf.Type == 2 && skillQueue.HeroInfo.TeamID == teamInfo.TeamID && !skillQueue.HeroInfo.IsDead)
                {
                    selectIndex = skillQueue.HeroInfo.Index;
                    break;
                }
            }
        }
        if (selectIndex == 0)
        {
            List<AIHeroInfo> existList;
            if (_skillInfo.SkillConf.TargetTeam == BattleTeamType.MY_TEAM)
            {
                existList = GetTargetByTeamSelf(teamInfo, heroInfo, 0);
            }
            else
            {
                existList = GetTargetFaceAndMultiple(teamInfo, heroInfo, 1, 0);
            }
            if (existList.Count > 0)
            {
                selectIndex = existList[0].Index;
            }
        }
        // If the anchor position is 0 or holds a dead hero, GetTargetTeamRandomAndBehind picks a
        // random living hero as the front.
        selectList = GetTargetTeamRandomAndBehind(teamInfo, heroInfo, targetNum, selectIndex);
        return selectList;
    }
    //国家的一定数量的对方全局最血少的被标记的英雄
    private static List<AIHeroInfo> GetTargetByLeastBloodAndMark(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // The anchor is one least-blood or selected hero. The remaining slots go to marked living
        // heroes, taken in HeroList order until targetNum is reached.
        selectList = GetTargetLeastBlood(teamInfo, 1, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        foreach (AIHeroInfo selfTeamHero in teamInfo.HeroList)
        {
            // Heroes without the mark buff are never added, so the result can be shorter than
            // targetNum.
            if (!selfTeamHero.IsDead && selectedIndex != selfTeamHero.Index && selfTeamHero.ContainMarkBuffState())
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    //国家的一定数量的对方全局最血多的被标记的英雄
    private static List<AIHeroInfo> GetTargetByMostBloodAndMark(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // Same fill as GetTargetByLeastBloodAndMark, with the anchor taken from the most-blood
        // end.
        selectList = GetTargetMostBlood(teamInfo, 1, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        foreach (AIHeroInfo selfTeamHero in teamInfo.HeroList)
        {
            if (!selfTeamHero.IsDead && selectedIndex != selfTeamHero.Index && selfTeamHero.ContainMarkBuffState())
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    //对方一定数量的面对一定规则的英雄以及一定数量的随机的被标记的英雄
    private static List<AIHeroInfo> GetTargetByFaceAndMark(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // The anchor is the first living hero in the caster's facing order, or the selected hero,
        // before marked heroes are added.
        selectList = GetTargetFaceAndMultiple(teamInfo, heroInfo, 1, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        foreach (AIHeroInfo selfTeamHero in teamInfo.HeroList)
        {
            if (!selfTeamHero.IsDead && selectedIndex != selfTeamHero.Index && selfTeamHero.ContainMarkBuffState())
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    //当前释放技能的目标和一定数量的随机的被标记的英雄
    private static List<AIHeroInfo> GetTargetByCastSkillAndMark(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        // Passing 1 to GetTargetByCastSkillAndRandom gives just the anchor, with no random extras,
        // before marked heroes fill the remaining slots.
        selectList = GetTargetByCastSkillAndRandom(teamInfo, heroInfo, 1, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        foreach (AIHeroInfo selfTeamHero in teamInfo.HeroList)
        {
            if (!selfTeamHero.IsDead && selectedIndex != selfTeamHero.Index && selfTeamHero.ContainMarkBuffState())
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    //随机几个被标记的存活英雄，一定包括选中的那个
    private static List<AIHeroInfo> GetTargetByMarkMultipleRandom(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        System.Random random = new System.Random();
        // Splits the living heroes into the selected one, which goes straight into the result, and
        // a pool of other marked heroes. Unmarked heroes other than the selection are dropped.
        foreach (AIHeroInfo selfTeamHero in teamInfo.HeroList)
        {
            if (!selfTeamHero.IsDead)
            {
                //选中目标-必定攻击
                if (selectIndex != 0 && selectIndex == selfTeamHero.Index)
                {
                    selectList.Add(selfTeamHero);
                }
                //随机目标-只要是被标记的
                else if(selfTeamHero.ContainMarkBuffState())
                {
                    heroList.Add(selfTeamHero);
                }
            }
        }
        // Draws at random without replacement from the marked pool until targetNum is reached.
        while (heroList.Count > 0)
        {
            int randomIndex = random.Next(heroList.Count);
            AIHeroInfo teamHero = heroList[randomIndex];
            if (selectList.Count < targetNum)
            {
                selectList.Add(teamHero);
            }
            else
            {
                break;
            }
            heroList.Remove(teamHero);
        }
        return selectList;
    }
    //检测普通技能是否嘲讽，如果嘲讽，则返回嘲讽技能释放者的index
    private static int CheckNormalSkillChaoFeng(AIHeroInfo heroInfo, AITeamInfo teamInfo)
    {
        // Returns 0 when no taunt applies, and callers treat 0 as no override.
        int chaofengIndex = 0;
        //只有普通技能才会嘲讽
        if (_skillInfo.SkillConf.Type == 1 && !heroInfo.ContainMianYiChaoFengBuffState())
        {
            // Redirects only skills of Type 1 whose caster lacks the taunt-immunity buff. If
            // several heroes taunt, the first living one in HeroList order wins. teamInfo is the
            // skill's target team, so a taunting ally also redirects ally-targeting skills.
            foreach (AIHeroInfo hero in teamInfo.HeroList)
            {
                if (!hero.IsDead && hero.ContainChaoFengBuffState())
                {
                    chaofengIndex = hero.Index;
                    break;
                }
            }
        }
        return chaofengIndex;
    }
    //混乱状态下目标（除了自己以外的随机存活的英雄）
    private static List<AIHeroInfo> GetTargetByTeamRandomExceptCastHeroIndex(AITeamInfo selfTeam, AIHeroInfo heroInfo)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        List<AIHeroInfo> heroList = new List<AIHeroInfo>();
        System.Random random = new System.Random();
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            // The exclusion is by Index, and selfTeam here is the caster's own team, so this
            // removes the caster itself.
            if (!selfTeamHero.IsDead && heroInfo.Index != selfTeamHero.Index)
            {
                heroList.Add(selfTeamHero);
            }
        }
        // With no other living hero the result is empty, and GetTargetList returns it unchanged
        // without reaching the later fallback.
        if (heroList.Count > 0)
        {
            int randomIndex = random.Next(heroList.Count);
            AIHeroInfo teamHero = heroList[randomIndex];
            selectList.Add(teamHero);
        }
        return selectList;
    }
    /// <summary>
    /// 国家的一定数量的死亡英雄
    /// </summary>
    private static List<AIHeroInfo> GetTargetByDeadHeroMultiple(AITeamInfo teamInfo, AIHeroInfo heroInfo, int targetNum, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();

        // The anchor is the selected hero only if that hero is dead and not a copy; otherwise the
        // list starts empty.
        selectList = GetDeadTargetByHeroIndex(teamInfo, selectIndex);
        int selectedIndex = 0;
        if (selectList.Count > 0)
        {
            selectedIndex = selectList[0].Index;
        }
        foreach (AIHeroInfo selfTeamHero in teamInfo.HeroList)
        {
            // Fills with other dead non-copy heroes in HeroList order. Living heroes and copies
            // are never chosen, so an empty result goes to the fallback in GetTargetList unless
            // AttackType is 3.
            if (selectedIndex != selfTeamHero.Index && selfTeamHero.IsDead && !selfTeamHero.IsCopy)
            {
                if (selectList.Count < targetNum)
                {
                    selectList.Add(selfTeamHero);
                }
                else
                {
                    break;  //跳出循环
                }
            }
        }
        return selectList;
    }
    /// <summary>
    /// 根据指定index英雄（死亡状态）为目标
    /// </summary>
    private static List<AIHeroInfo> GetDeadTargetByHeroIndex(AITeamInfo selfTeam, int selectIndex)
    {
        List<AIHeroInfo> selectList = new List<AIHeroInfo>();
        foreach (AIHeroInfo selfTeamHero in selfTeam.HeroList)
        {
            // With selectIndex 0 no hero can match, so the list stays empty.
            if (selectIndex != 0)
            {
                if (selectIndex == selfTeamHero.Index && selfTeamHero.IsDead && !selfTeamHero.IsCopy) //目标死亡才进行技能，没死亡则由普通攻击
                {
                    selectList.Add(selfTeamHero);
                    break;
                }
            }
        }
        return selectList;
    }
}
