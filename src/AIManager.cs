using System.Collections.Generic;
using UnityEngine;

public class AIManager {
    private static System.Random _random = new System.Random();

    private const int MAX_COMBO = 1000;
    private static bool _isFighting = false;
    private static bool _isAutoFight = false;

    private static AIGroupInfo _groupInfo_1;
    private static AIGroupInfo _groupInfo_2;

    private static AIResultInfo _resultInfo = new AIResultInfo();
    private static int _maxRound;
    private static int _enemyType;
    private static int _round;
    private static int _curWave;
    private static int _totalWave;
    private static int _roundStep;
    private static bool _skillQueueFlag;
    private static int _selectTeamID = 1;
    private static int _selectHeroIndex = 0;

    private static int _teamIndex_2;

    private static AITeamInfo _teamInfo_1;
    private static AITeamInfo _teamInfo_2;

    private static BattleActionInfo _curBattleActionInfo;

    private static List<AISkillQueueInfo> _UnCastSkillList = new List<AISkillQueueInfo>();
    private static List<AISkillQueueInfo> _clickSkillList = new List<AISkillQueueInfo>();
    private static List<AISkillQueueInfo> _skillQueueList = new List<AISkillQueueInfo>();
    private static List<AISkillQueueInfo> _pursueSkillQueueList = new List<AISkillQueueInfo>();
    private static AIHeroInfo _pursueTargetHeroInfo;
    private static bool _isPursue = false;
    private static int _totalCombo = 0;
    private static int _addCombo = 0;
    private static int _altogetherCombo = 0;
    private static int _pursueCombo = 0;

    private static int _curAssistantCombo = 0;
    private static int _maxAssistantCombo = 0;
    private static BattleAssistantComboInfo _battleAssistantComboInfo = new BattleAssistantComboInfo();

    private static int _triggerRewardType = 0;
    private static bool _IsTriggerReward = false;
    private static FubenConf _fubenConf = null;
    private static FubenConf _addFubenConf = null;

    private static bool _IsUsedTriggerLucky = false;
    private static List<int> _bloodList = new List<int>();
    private static BattleAnalysisData _battleAnalysisData = new BattleAnalysisData();

    private static List<BattleLuckyRewardInfo> luckyRewardList = new List<BattleLuckyRewardInfo>();
    private static List<BattleLuckyRewardInfo> luckyTotalRewardList = new List<BattleLuckyRewardInfo>();

    public static BattleAnalysisData battleAnalysisData {
        get { return _battleAnalysisData; }
    }

    public static List<AISkillQueueInfo> skillQueueList {
        get { return _skillQueueList; }
    }

    public static BattleAssistantComboInfo battleAssistantComboInfo {
        get {
            if (_battleAssistantComboInfo != null) {
                _battleAssistantComboInfo.curAssistantCombo = curAssistantCombo;
                _battleAssistantComboInfo.maxAssistantCombo = maxAssistantCombo;
            }
            return _battleAssistantComboInfo;
        }
    }

    public static int curAssistantCombo {
        get {
            AISkillInfo skillInfo = GetAssistantSkillInfo(BattleTeamType.MY_TEAM);
            if (skillInfo != null) {
                return Mathf.Min(skillInfo.SkillConf.CostCombo, _altogetherCombo);
            }
            return 0;
        }
        set { _curAssistantCombo = value; }
    }

    public static int maxAssistantCombo {
        get {
            AISkillInfo skillInfo = GetAssistantSkillInfo(BattleTeamType.MY_TEAM);
            if (skillInfo != null) {
                return skillInfo.SkillConf.CostCombo;
            }
            return 0;
        }
        set { _maxAssistantCombo = value; }
    }

    public static int round {
        get { return _round; }
        set {
            _round = value;
            if (_teamInfo_1 != null && _teamInfo_2 != null) {
                _teamInfo_1.Chakra = AIUtils.CalculateChakraRoundCure(_round, _teamInfo_1.Chakra);
                _teamInfo_1.Chakra = System.Math.Min(_teamInfo_1.MaxChakra, _teamInfo_1.Chakra);

                _teamInfo_2.Chakra = AIUtils.CalculateChakraRoundCure(_round, _teamInfo_2.Chakra);
                _teamInfo_2.Chakra = System.Math.Min(_teamInfo_2.MaxChakra, _teamInfo_2.Chakra);
            }
        }
    }

    public static bool IsFighting {
        get { return _isFighting; }
    }

    public static AIResultInfo ResultInfo {
        get { return _resultInfo.Clone(); }
    }

    public static void OutSkillFromSkillQueue(AISkillInfo skillInfo) {
        if (_skillQueueList != null) {
            for (int i = _skillQueueList.Count - 1; i >= 0; i--) {
                AISkillQueueInfo item = _skillQueueList[i];
                if (skillInfo.SkillID == item.SkillID && skillInfo.heroInfo.TeamID == item.HeroInfo.TeamID &&
                    skillInfo.heroInfo.Index == item.HeroInfo.Index) {
                    _skillQueueList.Remove(item);
                }
            }
        }
    }

    //开始战斗    
    public static void Start(AIGroupInfo groupInfo_1, AIGroupInfo groupInfo_2, int enemyType = 1, int maxRound = 10) {
        int compCount = BattleSetInfoFromService.CompCount;
        Clear();
        _isFighting = true;

        _groupInfo_1 = groupInfo_1;
        _groupInfo_2 = groupInfo_2;

        _maxRound = maxRound;
        _enemyType = enemyType;
        _resultInfo.battleEnemyType = enemyType;

        //有配置读配置
        if (SingletonInstance<ConfigManager>.Instance.fubenMap.ContainsKey(BattleAIManager.fubenID)) {
            _fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[BattleAIManager.fubenID];
        }
        if (_fubenConf != null) {
            if (_fubenConf.bloodList != null) {
                _bloodList.AddRange(_fubenConf.bloodList);
            }
        }
        //递增顺序，方便GetNextAction时循环便利
        _teamInfo_1 = groupInfo_1.TeamList[_groupInfo_1.TeamIndex - 1];
        _teamInfo_2 = groupInfo_2.TeamList[_groupInfo_2.TeamIndex - 1];
        //计算双方队伍行动次序
        _teamInfo_1.SetSpeedOrderIndex();
        _teamInfo_2.SetSpeedOrderIndex();
        _teamIndex_2 = _groupInfo_2.TeamIndex;

        _totalWave = _groupInfo_2.TeamList.Count;
        _curWave = 1;
        round = 1;
        _roundStep = 1;
        _skillQueueFlag = false;

        //初始化连击数
        _altogetherCombo = compCount;
    }

    //开始战斗之前设置自动战斗，会影响伙伴技能计算
    public static int SetAutoFight(int teamID, bool autoFight) {
        if (!_isFighting) {
            return 0;
        }

        AIGroupInfo groupInfo = GetGroupInfo(teamID);
        groupInfo.AutoFight = autoFight;
        int beginChakra = 0;
        int endChakra = 0;
        if (groupInfo.AutoFight && _roundStep == 6) {
            if (teamID == BattleTeamType.MY_TEAM) {
                beginChakra = _teamInfo_1.Chakra;
                UseUniqueSkill(_teamInfo_1, _teamInfo_1.HeroList, _clickSkillList);
                endChakra = _teamInfo_1.Chakra - beginChakra;
            } else {
                beginChakra = _teamInfo_2.Chakra;
                UseUniqueSkill(_teamInfo_2, _teamInfo_2.HeroList, _clickSkillList);
                endChakra = _teamInfo_2.Chakra - beginChakra;
            }
            _skillQueueList.AddRange(_clickSkillList);
            _clickSkillList.Clear();
            _skillQueueList.Sort(AIUtils.SortSkillQueue);
        }
        return endChakra;
    }

    //逃跑
    public static void Escape(int teamID) {
        if (!_isFighting) {
            return;
        }

        _resultInfo.IsEnd = true; //战斗结束
        _resultInfo.WinnerID = GetAnotherGroupInfo(teamID).TeamID; //非本方获胜
        _resultInfo.EndReason = 1; //逃跑
        _resultInfo.Star = 1;
        AIResultInfo escapeResultInfo = _resultInfo.Clone();
        Clear();
        _resultInfo = escapeResultInfo;
    }

    //选择英雄
    public static void ClickHero(int teamID, int selectTeamID, int selectHeroIndex) {
        if (!_isFighting) {
            return;
        }

        AITeamInfo teamInfo = GetTeamInfo(teamID);
        teamInfo.SelectTeamID = selectTeamID;
        teamInfo.SelectHeroIndex = selectHeroIndex;
    }

    public static BattleTeamUniqueSkillInfo ClickSkill(int teamID, int heroIndex, int targetIndex = 0) {
        if (!_isFighting) {
            return null;
        }

        AITeamInfo teamInfo = GetTeamInfo(teamID);
        AIHeroInfo heroInfo = GetHeroInfo(teamID, heroIndex);
        if (AIUtils.GetUniqueUseable(teamInfo, heroInfo)) {
            heroInfo.UniqueSkillIsClick = true;
            AISkillQueueInfo queueInfo = GetUseUniqueSkillQueueInfo(heroInfo, teamInfo, targetIndex);
            if (queueInfo != null) {
                queueInfo.SkillInfo.IsRoundCast = true;
                if (_roundStep == 6) {
                    _skillQueueList.Add(queueInfo);
                    _skillQueueList.Sort(AIUtils.SortSkillQueue);
                } else {
                    _clickSkillList.Add(queueInfo);
                }
                BattleTeamUniqueSkillInfo uniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
                if (uniqueSkillInfo != null) {
                    uniqueSkillInfo.ClickUseChakra = queueInfo.SkillInfo.SkillConf.CostChakra;
                    return uniqueSkillInfo;
                }
            }
        }

        return null;
    }

    public static BattleAssistantComboInfo ClickAssistantSkill(int teamID, int targetIndex = 0) {
        if (!_isFighting) {
            return battleAssistantComboInfo;
        }
        battleAssistantComboInfo.IsCastSuccess = false;
        AITeamInfo teamInfo = GetTeamInfo(teamID);
        foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
            AISkillQueueInfo skillQueueInfo = GetAssistantSkillQueueInfo(heroInfo, teamInfo, targetIndex);
            if (skillQueueInfo != null) {
                battleAssistantComboInfo.IsCastSuccess = true;
                if (_roundStep == 6) {
                    _skillQueueList.Add(skillQueueInfo);
                    _skillQueueList.Sort(AIUtils.SortSkillQueue);
                } else {
                    _clickSkillList.Add(skillQueueInfo);
                }
            }
        }
        return battleAssistantComboInfo;
    }

    private static AISkillInfo GetAssistantSkillInfo(int teamID) {
        AITeamInfo teamInfo = GetTeamInfo(teamID);
        if (teamInfo != null) {
            foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
                AISkillInfo skillInfo = heroInfo.GetAssitantSkill();
                if (skillInfo != null) {
                    return skillInfo;
                }
            }
        }
        return null;
    }

    private static AISkillQueueInfo GetAssistantSkillQueueInfo(AIHeroInfo heroInfo, AITeamInfo team, int selectIndex) {
        AISkillInfo skillInfo = heroInfo.GetAssitantSkill();

        if (skillInfo != null && !skillInfo.IsRoundCastFinish() && skillInfo.CD <= 0 &&
            curAssistantCombo >= skillInfo.SkillConf.CostCombo) {
            _altogetherCombo -= skillInfo.SkillConf.CostCombo;
            skillInfo.CastCnt++;
            skillInfo.RefreshInComeQueueCnt();
            skillInfo.ResetSkillCD();
            AISkillQueueInfo queueInfo = AISkillProcess.GetAISkillQueueInfo(heroInfo, skillInfo, team, _selectTeamID,
                selectIndex);

            return queueInfo;
        }
        return null;
    }

    private static AISkillQueueInfo GetUseUniqueSkillQueueInfo(AIHeroInfo heroInfo, AITeamInfo team, int selectIndex) {
        AISkillInfo skillInfo = heroInfo.GetUniqueSkill();

        if (AIUtils.GetUniqueUseable(team, heroInfo)) {
            int notCostChakraNoCdBuffValue = heroInfo.ContainNotCostChakraNoCdBuff();
            skillInfo.CastCnt++;
            skillInfo.RefreshInComeQueueCnt();
            skillInfo.ResetSkillCD();
            if (notCostChakraNoCdBuffValue != 0 && team.Chakra > notCostChakraNoCdBuffValue) {
                skillInfo.CD = 0;
            } else {
                team.Chakra -= skillInfo.SkillConf.CostChakra;
            }

            AISkillQueueInfo queueInfo = AISkillProcess.GetAISkillQueueInfo(heroInfo, skillInfo, team, _selectTeamID,
                selectIndex);

            return queueInfo;
        }

        return null;
    }

    //获取大招信息 
    public static BattleTeamUniqueSkillInfo GetTeamUniqueSkillInfo(int teamID, bool isAllTeam = false) {
        if (!_isFighting) {
            return null;
        }

        AITeamInfo teamInfo = GetTeamInfo(teamID);
        BattleTeamUniqueSkillInfo uniqueSkillInfo = new BattleTeamUniqueSkillInfo();
        uniqueSkillInfo.Chakra = teamInfo.Chakra;
        uniqueSkillInfo.MaxChakra = teamInfo.MaxChakra;
        foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
            AISkillInfo skillInfo = heroInfo.GetUniqueSkill();
            if (skillInfo != null) {
                BattleUniqueSkillInfo uniqueInfo = new BattleUniqueSkillInfo();
                uniqueInfo.UniqueSkillID = skillInfo.SkillID;
                uniqueInfo.HeroInfo = heroInfo.BattleHeroSimpleInfo;
                uniqueInfo.UniqueSkillColdTime = skillInfo.CD;
                uniqueInfo.UniqueSkillIsClick = heroInfo.UniqueSkillIsClick;
                uniqueInfo.IsHeroDead = heroInfo.IsDead;
                uniqueSkillInfo.UniqueSkillList.Add(uniqueInfo);
            }
        }

        if (isAllTeam) {
            teamInfo = GetAnotherTeamInfo(teamID);
            foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
                AISkillInfo skillInfo = heroInfo.GetUniqueSkill();
                if (skillInfo != null) {
                    BattleUniqueSkillInfo uniqueInfo = new BattleUniqueSkillInfo();
                    uniqueInfo.UniqueSkillID = skillInfo.SkillID;
                    uniqueInfo.HeroInfo = heroInfo.BattleHeroSimpleInfo;
                    uniqueInfo.UniqueSkillColdTime = skillInfo.CD;
                    uniqueInfo.UniqueSkillIsClick = heroInfo.UniqueSkillIsClick;
                    uniqueInfo.IsHeroDead = heroInfo.IsDead;
                    uniqueSkillInfo.UniqueSkillList.Add(uniqueInfo);
                }
            }
        }

        return uniqueSkillInfo;
    }

    //获取下一步信息
    public static BattleActionInfo GetNextAction() {
        if (!_isFighting) {
            return null;
        }

        if (_enemyType == 12) {
            _curBattleActionInfo = new BattleActionInfo();
        } else {
            SingletonInstance<AIBattleModelPool>.Instance.ReturnBattleActionInfoToPool(_curBattleActionInfo);
            _curBattleActionInfo = SingletonInstance<AIBattleModelPool>.Instance.GetBattleActionInfoFromPool();
        }

        if (_roundStep == 1) {
            return GetNextAction_1(_curBattleActionInfo);
        } else if (_roundStep == 2) {
            return GetNextAction_2(_curBattleActionInfo);
        } else if (_roundStep == 3) {
            return GetNextAction_3(_curBattleActionInfo);
        } else if (_roundStep == 4) {
            return GetNextAction_4(_curBattleActionInfo);
        } else if (_roundStep == 5) {
            return GetNextAction_5(_curBattleActionInfo);
        } else if (_roundStep == 6) {
            return GetNextAction_6(_curBattleActionInfo);
        } else if (_roundStep == 7) {
            return GetNextAction_7(_curBattleActionInfo);
        } else if (_roundStep == 8) {
            return GetNextAction_8(_curBattleActionInfo);
        }
        return null;
    }

    private static AIGroupInfo GetGroupInfo(int teamID) {
        if (teamID == BattleTeamType.MY_TEAM) {
            return _groupInfo_1;
        }
        if (teamID == BattleTeamType.ENEMY_TEAM) {
            return _groupInfo_2;
        }
        return null;
    }

    public static AITeamInfo GetTeamInfo(int teamID) {
        if (teamID == BattleTeamType.MY_TEAM) {
            return _teamInfo_1;
        }
        if (teamID == BattleTeamType.ENEMY_TEAM) {
            return _teamInfo_2;
        }

        return null;
    }

    private static AIGroupInfo GetAnotherGroupInfo(int teamID) {
        if (teamID == BattleTeamType.MY_TEAM) {
            return _groupInfo_2;
        }
        if (teamID == BattleTeamType.ENEMY_TEAM) {
            return _groupInfo_1;
        }
        return null;
    }

    private static AITeamInfo GetAnotherTeamInfo(int teamID) {
        if (teamID == BattleTeamType.MY_TEAM) {
            return _teamInfo_2;
        }
        if (teamID == BattleTeamType.ENEMY_TEAM) {
            return _teamInfo_1;
        }

        return null;
    }

    private static AIHeroInfo GetHeroInfo(int teamID, int index) {
        AITeamInfo teamInfo = GetTeamInfo(teamID);
        foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
            if (heroInfo.Index == index) {
                return heroInfo;
            }
        }

        return null;
    }

    //获取第一步信息-进场
    private static BattleActionInfo GetNextAction_1(BattleActionInfo actionInfo) {
        List<BattleHeroInfo> comeInFirstList = new List<BattleHeroInfo>();
        if (!_teamInfo_1.HasComeIn) {
            _teamInfo_1.HasComeIn = true;
            foreach (AIHeroInfo heroInfo in _teamInfo_1.HeroList) {
                comeInFirstList.Add(heroInfo.BattleHeroInfo);
            }
            AISkillProcess.SetSkillCdInfo(_teamInfo_1);
        }

        if (!_teamInfo_2.HasComeIn) {
            _teamInfo_2.HasComeIn = true;
            foreach (AIHeroInfo heroInfo in _teamInfo_2.HeroList) {
                comeInFirstList.Add(heroInfo.BattleHeroInfo);
            }
            AISkillProcess.SetSkillCdInfo(_teamInfo_2);
        }

        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = false;
        actionInfo.Round = _round;
        actionInfo.TotalWave = _totalWave;
        actionInfo.CurWave = _curWave;
        actionInfo.ActionType = 1;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;
        actionInfo.ComeInFirstList = comeInFirstList;

        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);

        _roundStep = 2;
        return actionInfo;
    }

    //获取第二步信息-增益和复活
    private static BattleActionInfo GetNextAction_2(BattleActionInfo actionInfo) {
        List<BattleBuffAttackInfo> buffAttackList = new List<BattleBuffAttackInfo>();
        List<BattleRebornHeroInfo> rebornHeroSyncList = new List<BattleRebornHeroInfo>();
        buffAttackList = AIBuffProcess.GetBattleBuffAttackInfoList(buffAttackList, _teamInfo_1.HeroList, rebornHeroSyncList);
        buffAttackList = AIBuffProcess.GetBattleBuffAttackInfoList(buffAttackList, _teamInfo_2.HeroList, rebornHeroSyncList);

        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = false;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 2;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;
        actionInfo.BuffAttackList = buffAttackList;
        actionInfo.RebornHeroSyncList = rebornHeroSyncList;

        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);
        _roundStep = 3;

        CheckBattleIsEnd();
        GetTriggerReward(actionInfo);

        return actionInfo;
    }

    //获取第三步信息-同步增益buff
    private static BattleActionInfo GetNextAction_3(BattleActionInfo actionInfo) {
        List<BattleBuffSyncInfo> buffSyncList = new List<BattleBuffSyncInfo>();
        BattleBuffSync(buffSyncList, true);

        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = false;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 3;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;
        actionInfo.BuffSyncList = buffSyncList;
        actionInfo.CopyHeroSyncList = GetSyncCopyHeroList();
        actionInfo.RebornHeroSyncList = GetSyncRebornHeroList();

        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);
        _roundStep = 4;

        return actionInfo;
    }

    private static void GetTriggerReward(BattleActionInfo actionInfo) {
        if (BattleSetInfoFromService.triggerRewardCount > 0 && _fubenConf != null &&
            _triggerRewardType != 2 && CheckSatisfyConditionByBlood()) {
            //1人 2队
            int type = AIUtils.GetTriggerRewardTypeByRandom(_fubenConf.ProbabilityList);
            if (type == 1) {
                _triggerRewardType = type;
                ClickTriggerReward();
                actionInfo.IsTriggerReward = _IsTriggerReward;
                actionInfo.triggerRewardType = _triggerRewardType;
                actionInfo.luckyRewardList = luckyRewardList;
                _IsUsedTriggerLucky = true;
                if (luckyRewardList != null && luckyRewardList.Count > 0) {
                    if (BattleSetInfoFromService.triggerRewardCount > 0) {
                        BattleSetInfoFromService.triggerRewardCount--;
                    }
                }
            } else if (type == 2) {
                //幸运一击和奇袭 只会出现一种
                if (!_IsUsedTriggerLucky) {
                    _triggerRewardType = type;
                    actionInfo.IsTriggerReward = _IsTriggerReward;
                    actionInfo.triggerRewardType = _triggerRewardType;
                    if (BattleSetInfoFromService.triggerRewardCount > 0) {
                        BattleSetInfoFromService.triggerRewardCount--;
                    }
                }
            }
        }
    }

    private static bool CheckSatisfyConditionByBlood() {
        int curTotalBlood = 0;
        int totalBlood = 0;
        foreach (AIHeroInfo heroInfo in _teamInfo_2.HeroList) {
            curTotalBlood += heroInfo.BloodCurrent;
            //加上护盾值
            curTotalBlood += heroInfo.DBloodCurrent;
            totalBlood += heroInfo.Blood;
            //加上护盾值
            totalBlood += heroInfo.DBloodTotal;
        }
        float curPercent = 0.0f;
        curPercent = (curTotalBlood * 1.0f / totalBlood);
        int satisfy = CheckIsSatisfyInBloodList(_bloodList, curPercent);
        if (curPercent != 0 && satisfy > 0) {
            _bloodList.Remove(satisfy);
            return true;
        } else {
            return false;
        }
    }

    private static int CheckIsSatisfyInBloodList(List<int> list, float curPercent) {
        float stepPencent = 0.0f;
        if (list != null) {
            foreach (int item in list) {
                stepPencent = (item * 1.0f / 100.0f);
                if (curPercent < stepPencent) {
                    return item;
                }
            }
        }
        return 0;
    }

    public static BattleTriggerRewardModel ClickTriggerReward() {
        if (!IsFighting) {
            return null;
        }

        BattleTriggerRewardModel triggerRewardModel = new BattleTriggerRewardModel();
        _IsTriggerReward = true;
        if (_triggerRewardType == 2) {
            int level = 0;
            level = (int)Global.ActorInfo.Level % 10;
            level = level * 10;

            _addFubenConf =
                    SingletonInstance<ConfigManager>.Instance.GetFubenConf(18, level);
            if (_addFubenConf != null) {
                _groupInfo_2.TeamList.Add(_addFubenConf.GroupInfo.TeamList[0]);
                _totalWave = _groupInfo_2.TeamList.Count;
                triggerRewardModel.coinNum = _addFubenConf.GoldBonus;
            }
        } else if (_triggerRewardType == 1) {
            if (_fubenConf != null) {
                luckyRewardList = new List<BattleLuckyRewardInfo>();
                RefreshLuckyRewardList(luckyRewardList, _fubenConf.personProbList);
            }
        }

        triggerRewardModel.triggerRewardType = _triggerRewardType;
        triggerRewardModel.totalWave = _totalWave;
        triggerRewardModel.luckyRewardList = luckyRewardList;
        return triggerRewardModel;
    }

    private static void RefreshLuckyRewardList(List<BattleLuckyRewardInfo> list,
            List<ProbabilityItemInfo> randomInfoList) {
        foreach (AIHeroInfo heroInfo in _teamInfo_2.HeroList) {
            if (!heroInfo.IsDead && !heroInfo.IsTriggerReward) {
                ProbabilityItemInfo randomInfo = randomInfoList[heroInfo.Index - 1];
                int randomValue = RandomUtil.Random(0, 100);
                if (randomValue < randomInfo.percent) {
                    //抽取随机物品
                    int rewardType = AIUtils.GetTriggerRewardTypeByRandom(_fubenConf.rewardTypeProbList);
                    int qualityType = AIUtils.GetTriggerRewardTypeByRandom(_fubenConf.qualityProbList);
                    FubenLuckyRewardConf reward = SingletonInstance<ConfigManager>.Instance
                            .GetFubenLuckyRewardConf(rewardType, qualityType, 1);
                    heroInfo.IsTriggerReward = true;
                    //初始化列表
                    BattleLuckyRewardInfo info = new BattleLuckyRewardInfo();
                    info.conf = reward;
                    info.heroInfo = heroInfo;
                    info.rewardType = _triggerRewardType;
                    list.Add(info);
                    luckyTotalRewardList.Add(info);
                }
            }
        }
    }

    private static void CheckIsHasTriggerReward(AIResultInfo resultInfo, List<ItemSimpleInfo> rewardList) {
        if (_IsTriggerReward && ResultInfo.WinnerID == BattleTeamType.MY_TEAM) {
            if (_triggerRewardType == 2) {
                //奇袭小怪
                if (_addFubenConf != null) {
                    resultInfo.addFubenId = _addFubenConf.ID;
                }
            } else if (rewardList != null && rewardList.Count > 0) {
                //幸运一击点中的英雄
                resultInfo.itemList.AddRange(rewardList);
            }
        }
    }

    private static List<ItemSimpleInfo> _rewardList = new List<ItemSimpleInfo>();

    public static bool RefreshTriggerRewardList(int index) {
        bool find = false;
        ItemSimpleInfo simple = null;
        foreach (BattleLuckyRewardInfo info in luckyTotalRewardList) {
            if (info.heroInfo.Index == index) {
                simple = new ItemSimpleInfo(null);
                simple.ID = info.conf.itemId;
                simple.Count = info.itemCount;
                find = true;
                break;
            }
        }
        if (simple != null) {
            bool existItem = false;
            foreach (ItemSimpleInfo info in _rewardList) {
                if (info.ID == simple.ID) {
                    info.Count = info.Count + simple.Count;
                    existItem = true;
                    break;
                }
            }
            if (!existItem) {
                _rewardList.Add(simple);
            }
        }
        return find;
    }

    //同步闪现、召唤
    private static List<BattleHeroSimpleInfo> GetSyncCopyHeroList() {
        List<BattleHeroSimpleInfo> infoList = new List<BattleHeroSimpleInfo>();
        infoList = AIBuffProcess.GetSyncCopyHeroList(_teamInfo_1);
        List<BattleHeroSimpleInfo> infoList_1 = AIBuffProcess.GetSyncCopyHeroList(_teamInfo_2);
        infoList.AddRange(infoList_1);
        return infoList;
    }

    //同步复活
    private  static List<BattleRebornHeroInfo> GetSyncRebornHeroList() {
        List<BattleRebornHeroInfo> infoList = new List<BattleRebornHeroInfo>();
        infoList = AIBuffProcess.GetSyncRebornHeroList(_teamInfo_1);
        List<BattleRebornHeroInfo> infoList_1 = AIBuffProcess.GetSyncRebornHeroList(_teamInfo_2);
        infoList.AddRange(infoList_1);
        return infoList;
    }

    private static void BattleBuffSync(List<BattleBuffSyncInfo> list, bool isRoundFinish) {
        //双方都需要同步
        list = AIBuffProcess.GetBattleBuffSyncInfoList(list, _teamInfo_1.HeroList, isRoundFinish);
        list = AIBuffProcess.GetBattleBuffSyncInfoList(list, _teamInfo_2.HeroList, isRoundFinish);
    }

    //获取第四步信息-被动技能
    private static BattleActionInfo GetNextAction_4(BattleActionInfo actionInfo) {
        if (!_skillQueueFlag) {
            //计算英雄技能
            _skillQueueFlag = true;
            //双方队伍英雄信息
            _skillQueueList = AISkillProcess.GetSkillQueueListInfo(_skillQueueList, _teamInfo_1);
            _skillQueueList = AISkillProcess.GetSkillQueueListInfo(_skillQueueList, _teamInfo_2);
            _skillQueueList.Sort(AIUtils.SortPassiveSkillQueue);
        }

        if (_skillQueueList.Count <= 0) {
            //英雄技能结束
            _skillQueueFlag = false;
            _skillQueueList.Clear();
            _roundStep = 5;
            return GetNextAction();
        }

        List<BattleCastSkillInfo> castSkillInfoList = new List<BattleCastSkillInfo>();
        AISkillQueueInfo queueInfo = _skillQueueList[0];
        _skillQueueList.RemoveAt(0);

        if (CheckSkillIsCanUseable(queueInfo, _teamInfo_1, _teamInfo_2)) {
            BattleCastSkillInfo castSkillInfo = CastSkill(queueInfo);
            castSkillInfoList.Add(castSkillInfo);
        } else {
            //如果延迟施法的英雄死亡了，放弃这个技能，施放下一个英雄的技能
            return GetNextAction();
        }

        actionInfo.EnemyType = _enemyType;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 4;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;
        actionInfo.PassiveSkillList = castSkillInfoList;

        //本方大招信息
        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);

        return actionInfo;
    }

    //获取第五步信息-类型2的卡牌拆出来
    private static BattleActionInfo GetNextAction_5(BattleActionInfo actionInfo) {
        CheckIsAutoUseUniqueSkill();

        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = false;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 5;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;

        actionInfo.TeamUnigueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM, true);
        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);
        _roundStep = 6;
        return actionInfo;
    }

    private static bool CheckIsAutoUseUniqueSkill() {
        bool isUsed = false;
        if (_groupInfo_1.AutoFight) {
            isUsed = UseUniqueSkill(_teamInfo_1, _teamInfo_1.HeroList, _clickSkillList);
        }

        if (_groupInfo_2.AutoFight) {
            UseUniqueSkill(_teamInfo_2, _teamInfo_2.HeroList, _clickSkillList);
        }
        _skillQueueList.AddRange(_clickSkillList);
        _clickSkillList.Clear();
        _skillQueueList.Sort(AIUtils.SortSkillQueue);
        return isUsed;
    }

    private static bool UseUniqueSkill(AITeamInfo team, List<AIHeroInfo> heroInfoList,
            List<AISkillQueueInfo> clickSkillList) {
        bool isUsed = false;
        List<AISkillInfo> skillInfoList = new List<AISkillInfo>();
        foreach (AIHeroInfo heroInfo in heroInfoList) {
            if (AIUtils.GetUniqueUseable(team, heroInfo)) {
                AISkillInfo skillInfo = heroInfo.GetUniqueSkill();
                skillInfoList.Add(skillInfo);
                isUsed = true;
            }
        }
        skillInfoList.Sort(AIUtils.SortAISkillInfoByAIRules);
        foreach (AISkillInfo skillInfo in skillInfoList) {
            if (AIUtils.GetUniqueUseable(team, skillInfo.heroInfo)) {
                skillInfo.heroInfo.UniqueSkillIsClick = true;
                AISkillQueueInfo queueInfo = GetUseUniqueSkillQueueInfo(
                        skillInfo.heroInfo, team, _selectHeroIndex);
                queueInfo.SkillInfo.IsRoundCast = true;
                clickSkillList.Add(queueInfo);
            }
        }

        return isUsed;
    }

    private static void NormalSkillIntoQueue(AITeamInfo teamInfo) {
        foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
            AISkillInfo normalSkillInfo = heroInfo.GetNormalSkill();
            if (normalSkillInfo != null && normalSkillInfo.CD <= 0) {
                while (normalSkillInfo.IsCanInComeQueueCnt()) {
                    AISkillQueueInfo queueInfo = AISkillProcess.GetAISkillQueueInfo(
                            heroInfo, normalSkillInfo, teamInfo, _selectTeamID, _selectHeroIndex);

                    if (_roundStep == 6) {
                        _skillQueueList.Add(queueInfo);
                        _skillQueueList.Sort(AIUtils.SortSkillQueue);
                    } else {
                        _clickSkillList.Add(queueInfo);
                    }
                    normalSkillInfo.RefreshInComeQueueCnt();
                    NormalPrevSkillIntoQueue(queueInfo, heroInfo, teamInfo);
                }
            }
        }
    }

    private static void NormalPrevSkillIntoQueue(AISkillQueueInfo queueInfo, AIHeroInfo heroInfo, AITeamInfo teamInfo) {
        List<AISkillInfo> normalPrevSkillInfoList = heroInfo.GetNormalPrevSkill();
        foreach (AISkillInfo prevSkillInfo in normalPrevSkillInfoList) {
            if (prevSkillInfo.CD <= 0 && prevSkillInfo.IsCanInComeQueueCnt()) {
                AISkillQueueInfo prevInfo = AISkillProcess.GetAISkillQueueInfo(
                        heroInfo, prevSkillInfo, teamInfo, _selectTeamID, _selectHeroIndex);
                queueInfo.prevSkillQueueList.Add(prevInfo);
                prevSkillInfo.RefreshInComeQueueCnt();
            }
        }
    }

    //获取第六步信息-释放普通技能
    private static BattleActionInfo GetNextAction_6(BattleActionInfo actionInfo) {
        if (!_skillQueueFlag) {
            _skillQueueFlag = true;

            NormalSkillIntoQueue(_teamInfo_1);
            NormalSkillIntoQueue(_teamInfo_2);
            _skillQueueList.AddRange(_clickSkillList);
            _clickSkillList.Clear();
            _skillQueueList.AddRange(_UnCastSkillList);
            _UnCastSkillList.Clear();
            _skillQueueList.Sort(AIUtils.SortSkillQueue);
        }

        if (_skillQueueList.Count <= 0) {
            //释放技能结束 进入下一步骤
            _skillQueueFlag = false;
            _skillQueueList.Clear();
            _roundStep = 7;
            return GetNextAction();
        }

        if (CheckIsAutoUseUniqueSkill()) {
            //检查是否有自动释放大招
            BattleActionInfo wizardActionInfo = new BattleActionInfo();
            wizardActionInfo.Round = round;
            wizardActionInfo.ActionType = 5;
            wizardActionInfo.Chakra_1 = _teamInfo_1.Chakra;
            return wizardActionInfo;
        }

        List<BattleCastSkillInfo> castSkillInfoList = new List<BattleCastSkillInfo>();
        AISkillQueueInfo queueInfo = _skillQueueList[0];

        List<BattleHeroSimpleInfo> heroSimpleInfoList = new List<BattleHeroSimpleInfo>();
        if (queueInfo.prevSkillQueueList.Count <= 0 || !CheckSkillIsCanUseable(queueInfo, _teamInfo_1, _teamInfo_2)) {
            _skillQueueList.RemoveAt(0);
        }

        if (CheckSkillIsCanUseable(queueInfo, _teamInfo_1, _teamInfo_2)) {
            BattleCastSkillInfo castSkillInfo;
            if (queueInfo.SkillInfo.SkillConf.Type == 1) {
                if (queueInfo.prevSkillQueueList.Count > 0) {
                    AISkillQueueInfo prevQueueInfo = queueInfo.prevSkillQueueList[0];
                    queueInfo.prevSkillQueueList.RemoveAt(0);

                    if (CheckSkillIsCanUseable(prevQueueInfo, _teamInfo_1, _teamInfo_2)) {
                        castSkillInfo = CastSkill(prevQueueInfo);
                        castSkillInfoList.Add(castSkillInfo);
                    } else {
                        return GetNextAction();
                    }
                } else {
                    castSkillInfo = CastSkill(queueInfo);
                    castSkillInfoList.Add(castSkillInfo);
                }
            } else {
                castSkillInfo = CastSkill(queueInfo);
                castSkillInfoList.Add(castSkillInfo);
            }
            if (castSkillInfo.IsMutliple) {
                //多牌触发免疫超风一次，自己的buff被触发了一次
                heroSimpleInfoList.Add(castSkillInfo.HeroInfo);
                PursueCastSkillInfoList(castSkillInfoList, heroSimpleInfoList);
            }
        } else {
            if (AIUtils.HasLiveHero(_teamInfo_2) == false)
                if (queueInfo.SkillInfo.SkillConf.Type == 2
                    || queueInfo.SkillInfo.SkillConf.Type == 5) {
                _UnCastSkillList.Add(queueInfo);
            }
            //如果延迟施法的英雄死亡了，放弃这个技能，施放下一个英雄的技能
            return GetNextAction();
        }

        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = false;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 6;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;
        actionInfo.CastSkillList = castSkillInfoList;

        actionInfo.TeamUnigueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM, true);
        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);

        if (_isPursue) {
            actionInfo.ComeInFightingList = heroSimpleInfoList;
            actionInfo.ActionType = 9;
            _isPursue = false;
        }
        GetTriggerReward(actionInfo);
        return actionInfo;
    }

    private static bool CheckSkillIsCanUseable(AISkillQueueInfo queueInfo, AITeamInfo team1, AITeamInfo team2) {
        if (AIUtils.GetSkillUseable(queueInfo) && AIUtils.HasLiveHero(team1) && AIUtils.HasLiveHero(team2)) {
            //如果是地刺 检查预判断目标是否死亡
            if (queueInfo.SkillInfo.SkillConf.Type == 2
                && queueInfo.SkillInfo.SkillConf.AttackType == 3) {
                //放前检查目标是否还活着
                List<AIHeroInfo> targetList = AISkillTarget.GetTargetList(queueInfo.SkillInfo
                        , queueInfo.HeroInfo
                        , queueInfo.SelectTeamID
                        , queueInfo.SelectHeroIndex
                        , _teamInfo_1
                        , _teamInfo_2);
                if (targetList.Count == 0) {
                    //reset skill
                    queueInfo.HeroInfo.UniqueSkillIsClick = false;
                    return false;
                }
            }
            return true;
        } else {
            return false;
        }
    }

    private static void PursueCastSkillInfoList(List<BattleCastSkillInfo> temp, List<BattleHeroSimpleInfo> heroSimpleInfoList) {
        if (_addCombo != 0) {
            _pursueCombo = _addCombo;
        }
        while (_pursueSkillQueueList.Count > 0) {
            AISkillQueueInfo queueInfo = _pursueSkillQueueList[0];
            _pursueSkillQueueList.RemoveAt(0);
            if (AIUtils.GetSkillUseable(queueInfo) && _pursueTargetHeroInfo.BloodCurrent > 0) {
                BattleCastSkillInfo castSkillInfo = CastSkill(queueInfo);

                heroSimpleInfoList.Add(castSkillInfo.HeroInfo);
                temp.Add(castSkillInfo);
                if (castSkillInfo.HeroInfo.TeamID == BattleTeamType.MY_TEAM) {
                    _pursueCombo = _pursueCombo + _addCombo;
                }
            }
        }
        if (_pursueSkillQueueList.Count == 0) {
            //连击计算
            if (_pursueCombo != 0) {
                _addCombo = _pursueCombo;
            }
            _pursueCombo = 0;
            _pursueSkillQueueList.Clear();
        }
    }

    //输出每回合结束状态 跟改U
    private static BattleActionInfo GetNextAction_7(BattleActionInfo actionInfo) {
        //回合结束 计算BUFF
        List<BattleRoundCureInfo> battleRoundCureList = new List<BattleRoundCureInfo>();
        RoundCureTeam(_teamInfo_1, battleRoundCureList);
        RoundCureTeam(_teamInfo_2, battleRoundCureList);

        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = false;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 7;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.RoundCureList = battleRoundCureList;

        //结算技能CD同步信息
        AISkillProcess.SkillCdSyncInfo(_teamInfo_1);
        AISkillProcess.SkillCdSyncInfo(_teamInfo_2);

        HeroSkillCountReset();
        //计算英雄BUFFeffectRounds
        HeroBuffEffectRoundReset();

        //自己行动+1 143 1 行动回合重置
        NextRound();
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;

        actionInfo.selfTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.MY_TEAM);
        actionInfo.enemyTeamUniqueSkillInfo = GetTeamUniqueSkillInfo(BattleTeamType.ENEMY_TEAM);
        return actionInfo;
    }

    private static BattleActionInfo GetNextAction_8(BattleActionInfo actionInfo) {
        actionInfo.EnemyType = _enemyType;
        actionInfo.IsEnd = true;
        actionInfo.Round = _round;
        actionInfo.CurWave = _curWave;
        actionInfo.TotalWave = _totalWave;
        actionInfo.ActionType = 8;
        actionInfo.TeamIndex_1 = _groupInfo_1.TeamIndex;
        actionInfo.TeamIndex_2 = _groupInfo_2.TeamIndex;
        actionInfo.TotalCombo = _totalCombo;
        actionInfo.AddCombo = _addCombo;
        actionInfo.AltogetherCombo = _altogetherCombo;
        actionInfo.battleAssistantComboInfo = battleAssistantComboInfo;
        actionInfo.Chakra_1 = _teamInfo_1.Chakra;
        actionInfo.Chakra_2 = _teamInfo_2.Chakra;
        
        CheckIsHasTriggerReward(_resultInfo, _rewardList);
        actionInfo.ResultInfo = ResultInfo;

        AnalysisBattleResultData();
        Clear();
        return actionInfo;
    }

    private static void RoundCureTeam(AITeamInfo team, List<BattleRoundCureInfo> battleRoundCureList) {
        foreach (AIHeroInfo heroInfo in team.HeroList) {
            if (heroInfo.BloodCurrent > 0 && heroInfo.RoundCure > 0) {
                heroInfo.BloodCurrent = System.Math.Min(heroInfo.Blood, heroInfo.BloodCurrent + heroInfo.RoundCure);
                BattleRoundCureInfo info = new BattleRoundCureInfo();
                info.HeroInfo = heroInfo.BattleHeroSimpleInfo;
                info.AttackType = 2;
                info.BloodChange = heroInfo.RoundCure;
                info.BloodCurrent = heroInfo.BloodCurrent;
                battleRoundCureList.Add(info);
            }
        }
    }

    private static void NextRound() {
        if (!CheckIsEnd()) {
            if (!AIUtils.HasLiveHero(_teamInfo_2) && _teamIndex_2 < _groupInfo_2.TeamList.Count) {
                _teamIndex_2++;
                _groupInfo_2.TeamIndex = _teamIndex_2;
                _teamInfo_2 = _groupInfo_2.TeamList[_groupInfo_2.TeamIndex - 1];
                //计算双方队伍行动次序
                _teamInfo_2.SetSpeedOrderIndex();
                _curWave++;
                if (_fubenConf != null) {
                    if (_fubenConf.bloodList != null) {
                        _bloodList.AddRange(_fubenConf.bloodList);
                        luckyTotalRewardList.Clear();
                    }
                }
                _roundStep = 1;
            } else {
                _roundStep = 2;
            }

            round++;
        } else {
            _roundStep = 8;
        }
    }

    private static void HeroSkillCountReset() {
        foreach (AIHeroInfo heroInfo in _teamInfo_1.HeroList) {
            heroInfo.ResetSkillCountPerRound();
        }
        foreach (AIHeroInfo heroInfo in _teamInfo_2.HeroList) {
            heroInfo.ResetSkillCountPerRound();
        }
    }

    private static void HeroBuffEffectRoundReset() {
        foreach (AIHeroInfo heroInfo in _teamInfo_1.HeroList) {
            if (!heroInfo.IsDead) {
                heroInfo.ResetBuffEffectCountPerRound();
            }
        }
        foreach (AIHeroInfo heroInfo in _teamInfo_2.HeroList) {
            if (!heroInfo.IsDead) {
                heroInfo.ResetBuffEffectCountPerRound();
            }
        }
    }

    //检查战斗结束，设置结果信息 round use
    private static void CheckBattleIsEnd() {
        if (!CheckIsEnd()) {
            if (!AIUtils.HasLiveHero(_teamInfo_2) && _teamIndex_2 < _groupInfo_2.TeamList.Count) {
                _teamIndex_2++;
                _groupInfo_2.TeamIndex = _teamIndex_2;
                _teamInfo_2 = _groupInfo_2.TeamList[_groupInfo_2.TeamIndex - 1];
                //计算双方队伍行动次序
                _teamInfo_2.SetSpeedOrderIndex();
                _curWave++;
                if (_fubenConf != null) {
                    if (_fubenConf.bloodList != null) {
                        _bloodList.AddRange(_fubenConf.bloodList);
                        luckyTotalRewardList.Clear();
                    }
                }
                _roundStep = 1;
                round++;
            } else {
                _roundStep = 3;
            }
        } else {
            _roundStep = 8;
        }
    }

    private static bool CheckIsEnd() {
        if (!AIUtils.HasLiveHero(_teamInfo_1)) {
            _resultInfo.IsEnd = true; //战斗结束
            _resultInfo.EndReason = 2; //非本方封印石为0
            _resultInfo.WinnerID = GetAnotherTeamInfo(_teamInfo_1.TeamID).TeamID; //非本方获胜
            _resultInfo.Star = GetWinnerRewardStar();
            return true;
        }


        if (!AIUtils.HasLiveHero(_teamInfo_2) && _teamIndex_2 >= _groupInfo_2.TeamList.Count) {
            _resultInfo.IsEnd = true; //战斗结束
            _resultInfo.EndReason = 2; //非本方封印石为0
            _resultInfo.WinnerID = GetAnotherTeamInfo(_teamInfo_2.TeamID).TeamID; //非本方获胜
            _resultInfo.Star = GetWinnerRewardStar();
            return true;
        }

        if (_round >= _maxRound) {
            _resultInfo.IsEnd = true; //战斗结束
            _resultInfo.EndReason = 3; //本方回合超上限
            _resultInfo.WinnerID = GetAnotherTeamInfo(_teamInfo_1.TeamID).TeamID; //非本方获胜
            _resultInfo.Star = GetWinnerRewardStar();
            return true;
        }


        return false;
    }

    private static int GetWinnerRewardStar() {
        int star = 1;
        int deadHeroCount = 0;
        foreach (AIHeroInfo heroInfo in _teamInfo_1.HeroList) {
            if (!heroInfo.IsCopy) {
                if (heroInfo.IsDead) {
                    deadHeroCount++;
                }
            }
        }
        if (deadHeroCount == 0)
            star = 3;
        else if (deadHeroCount == 1)
            star = 2;
        else
            star = 1;
        return star;
    }

    private static void CalculateCombo(AISkillQueueInfo queueInfo) {
        //我方释放技能给予连击值减免
        if (queueInfo.TeamInfo.TeamID == BattleTeamType.MY_TEAM) {
            _addCombo = 0;
            //需求：我方卡牌技不能算连击了！
            if (queueInfo.SkillInfo.SkillConf.Type != 5) {
                _addCombo = queueInfo.SkillInfo.SkillConf.ComboCount;
                _totalCombo = _totalCombo + queueInfo.SkillInfo.SkillConf.ComboCount;
                _altogetherCombo = _altogetherCombo + queueInfo.SkillInfo.SkillConf.ComboCount;
            }
            _altogetherCombo = System.Math.Min(_altogetherCombo, MAX_COMBO);
        } else {
            _addCombo = 0;
            _totalCombo = 0;
        }
    }

    private static int CheckNormalSkillSelcetIndex(AISkillQueueInfo queueInfo) {
        //如果普通技能攻击几目标 且目标中有潮风状态 则改攻击目标为具有潮风状态的英雄
        if (!queueInfo.HeroInfo.ContainMianYiChaoFengBuffState()) {
            AITeamInfo targetTeamInfo = GetAnotherTeamInfo(queueInfo.TeamInfo.TeamID);
            //默认只会有一次子牌技能触发 暂时不处理多目标情况
            foreach (AIHeroInfo heroInfo in targetTeamInfo.HeroList) {
                if (heroInfo.ContainChaoFengBuffState()) {
                    queueInfo.SelectHeroIndex = heroInfo.Index;
                    return queueInfo.SelectHeroIndex;
                }
            }
        }
        return queueInfo.SelectHeroIndex;
    }

    private static BattleCastSkillInfo CastSkill(AISkillQueueInfo queueInfo) {
        AISkillInfo temp = new AISkillInfo();
        if (queueInfo.SkillInfo.SkillConf.Type == 1) {
            CheckNormalSkillSelcetIndex(queueInfo);
        }
        temp.SkillConf = queueInfo.SkillInfo.SkillConf;
        //刷新目标信息
        List<AIHeroInfo> targetHeroList = AISkillTarget.GetTargetList(queueInfo.SkillInfo
                , queueInfo.HeroInfo
                , queueInfo.SelectTeamID
                , queueInfo.SelectHeroIndex
                , _teamInfo_1
                , _teamInfo_2);

        if (queueInfo.SkillInfo.SkillConf.Type == 2
            && queueInfo.RefreshQueueInfo(targetHeroList)) {
            //回调一次CastSkill 刷新queueInfo信息
            return CastSkill(queueInfo);
        }
        CalculateCombo(queueInfo);
        BattleCastSkillInfo castSkillInfo = new BattleCastSkillInfo();
        castSkillInfo.IsMutliple = false;
        castSkillInfo.HeroInfo = queueInfo.HeroInfo.BattleHeroSimpleInfo;
        castSkillInfo.SkillID = queueInfo.SkillInfo.SkillID;
        castSkillInfo.AttackType = queueInfo.SkillInfo.SkillConf.AttackType;
        castSkillInfo.PursueType = queueInfo.SkillInfo.SkillConf.OutputPursueType;
        castSkillInfo.AttackList = new List<BattleSkillAttackInfo>();
        castSkillInfo.CopyHeroList = new List<BattleHeroInfo>();
        castSkillInfo.BuffSyncList = new List<BattleBuffSyncInfo>();
        queueInfo.HeroInfo.ResetAddBuffList();

        //根据技能发动类型判断
        if (queueInfo.SkillInfo.SkillConf.AttackType == 1) {
            if (_isPursue && _pursueTargetHeroInfo != null) {
                targetHeroList.Clear();
                targetHeroList.Add(_pursueTargetHeroInfo);
            }
            int attackCnt = 0;
            List<BattleSkillAttackInfo> attackInfoList = new List<BattleSkillAttackInfo>();
            foreach (AIHeroInfo targetInfo in targetHeroList) {
                targetInfo.ResetAddBuffList();
                BuffAddByBeAttack(queueInfo, targetInfo);
                BuffAddSelfByBeAttack(targetInfo);

                AIAttackInfo attackInfo;
                if (AIBuffFormula.CalculateIsHitFormula(queueInfo, targetInfo)) {
                    attackInfo = AIBuffFormula.CalculateSkillHurtFormula(queueInfo, targetInfo);
                    BuffAddByNormalSkillBaoji(attackInfo, queueInfo, targetInfo);
                    BuffAddByAttack(queueInfo, targetInfo);
                    attackInfo.IsDodge = false;
                    TargetHeroBloodReduceChange(queueInfo.HeroInfo, targetInfo, attackInfo.Value);
                    AISkillProcess.CalculateSkillBuffInfo(queueInfo, targetInfo);
                    attackCnt++;
                } else {
                    attackInfo = new AIAttackInfo();
                    attackInfo.IsDodge = true;
                    attackInfo.IsCritical = false;
                }

                AIBuffProcess.ReduceDogdeBuffEffectCount(targetInfo, queueInfo.SkillInfo.SkillConf.Type);

                BattleSkillAttackInfo attackSkillInfo = new BattleSkillAttackInfo();
                attackSkillInfo.HeroInfo = targetInfo.BattleHeroSimpleInfo;
                attackSkillInfo.AttackType = 1;
                attackSkillInfo.PursueType = 0;
                attackSkillInfo.IsDodge = attackInfo.IsDodge;
                attackSkillInfo.IsCritical = attackInfo.IsCritical;
                attackSkillInfo.IsAvoidAtk = attackInfo.IsAvoidAtk;
                attackSkillInfo.IsAvoidMagicAtk = attackInfo.IsAvoidMagicAtk;
                attackSkillInfo.IsAvoidHurt = attackInfo.IsAvoidHurt;
                attackSkillInfo.BloodChange = attackInfo.Value;
                attackSkillInfo.BloodChangeType = 2;
                attackSkillInfo.BloodCurrent = targetInfo.BloodCurrent;
                attackSkillInfo.BloodTotal = targetInfo.Blood;
                attackSkillInfo.DBloodCurrent = targetInfo.DBloodCurrent;
                attackSkillInfo.DBloodTotal = targetInfo.DBloodTotal;
                attackSkillInfo.BuffList = targetInfo.BuffSimpleList;
                castSkillInfo.AttackList.Add(attackSkillInfo);

                //相关NPC吸血
                if (attackInfo.Vampire != 0 && !queueInfo.HeroInfo.IsDead) {
                    TargetHeroBloodAddChange(queueInfo.HeroInfo, attackInfo.Vampire);
                    attackSkillInfo = new BattleSkillAttackInfo();
                    attackSkillInfo.HeroInfo = queueInfo.HeroInfo.BattleHeroSimpleInfo;
                    attackSkillInfo.AttackType = 2;
                    attackSkillInfo.PursueType = 0;
                    attackSkillInfo.IsDodge = false;
                    attackSkillInfo.IsCritical = false;
                    attackSkillInfo.BloodChange = attackInfo.Vampire;
                    attackSkillInfo.BloodChangeType = 1;
                    attackSkillInfo.BloodCurrent = queueInfo.HeroInfo.BloodCurrent;
                    attackSkillInfo.BloodTotal = queueInfo.HeroInfo.Blood;
                    attackSkillInfo.DBloodCurrent = queueInfo.HeroInfo.DBloodCurrent;
                    attackSkillInfo.DBloodTotal = queueInfo.HeroInfo.DBloodTotal;
                    attackSkillInfo.BuffList = queueInfo.HeroInfo.BuffSimpleList;
                    attackInfoList.Add(attackSkillInfo);
                }

                //相关伤害反弹计算
                if (attackInfo.RebackValue != 0 && !queueInfo.HeroInfo.IsDead) {
                    TargetHeroBloodReduceChange(targetInfo, queueInfo.HeroInfo, attackInfo.RebackValue);
                    attackSkillInfo = new BattleSkillAttackInfo();
                    attackSkillInfo.HeroInfo = queueInfo.HeroInfo.BattleHeroSimpleInfo;
                    attackSkillInfo.AttackType = 1;
                    attackSkillInfo.PursueType = 0;
                    attackSkillInfo.IsDodge = false;
                    attackSkillInfo.IsCritical = false;
                    attackSkillInfo.BloodChange = attackInfo.RebackValue;
                    attackSkillInfo.BloodChangeType = 1;
                    attackSkillInfo.BloodCurrent = queueInfo.HeroInfo.BloodCurrent;
                    attackSkillInfo.BloodTotal = queueInfo.HeroInfo.Blood;
                    attackSkillInfo.DBloodCurrent = queueInfo.HeroInfo.DBloodCurrent;
                    attackSkillInfo.DBloodTotal = queueInfo.HeroInfo.DBloodTotal;
                    attackSkillInfo.BuffList = queueInfo.HeroInfo.BuffSimpleList;
                    attackInfoList.Add(attackSkillInfo);
                }
            }
            if (attackInfoList.Count > 0) {
                castSkillInfo.AttackList.AddRange(attackInfoList);
            }

            if (attackCnt > 0) {
                //通用专属BUFF，只要击杀敌人就附带给自己增加BUFF
                AddBuffByNormalSkillKillEnermy(queueInfo, targetHeroList);
                castSkillInfo = TargetAddBuffByBeAttacker(queueInfo.HeroInfo, castSkillInfo);
                castSkillInfo = TargetAddSelfBuff(queueInfo.HeroInfo, queueInfo.SkillInfo.SkillConf.selfBuffList, castSkillInfo);
            }
            if (targetHeroList.Count > 0 && !castSkillInfo.AttackList[0].IsDodge) {
                castSkillInfo.IsMutliple = AIUtils.IsMutlipleSkill(queueInfo, targetHeroList[0]);
                if (castSkillInfo.IsMutliple) {
                    BuffAddByPursue(queueInfo);
                    _pursueTargetHeroInfo = targetHeroList[0];
                    AISkillProcess.PursueSkillQueueList(_pursueSkillQueueList, queueInfo, _pursueTargetHeroInfo);
                }
            }
            TargetListAddSkillBuff(targetHeroList, castSkillInfo);
            GetAddSkillBuffChangeBloodInfo(queueInfo.HeroInfo, castSkillInfo);
            TargetListAddSkillBuffChangeBlood(targetHeroList, castSkillInfo);
            castSkillInfo.BattleRebornHeroInfoList = AIBuffProcess.GetProbalilityRebornHeroList(targetHeroList);
        }
        //根据技能类型为治疗
        else if (queueInfo.SkillInfo.SkillConf.AttackType == 2) {
            foreach (AIHeroInfo targetInfo in targetHeroList) {
                targetInfo.ResetAddBuffList();
                AIAttackInfo attackInfo = AIBuffFormula.CalculateSkillCureFormula(queueInfo, targetInfo);
                AISkillProcess.CalculateSkillBuffInfo(queueInfo, targetInfo);
                targetInfo.ReceiveCure(attackInfo.Value);
                targetInfo.BloodCurrent = System.Math.Min(targetInfo.Blood, targetInfo.BloodCurrent);
                BattleSkillAttackInfo attackSkillInfo = new BattleSkillAttackInfo();
                attackSkillInfo.HeroInfo = targetInfo.BattleHeroSimpleInfo;
                attackSkillInfo.AttackType = 2;
                attackSkillInfo.PursueType = 0;
                attackSkillInfo.IsDodge = attackInfo.IsDodge;
                attackSkillInfo.IsCritical = attackInfo.IsCritical;
                attackSkillInfo.BloodChange = attackInfo.Value;
                attackSkillInfo.BloodChangeType = 2;
                attackSkillInfo.BloodCurrent = targetInfo.BloodCurrent;
                attackSkillInfo.BloodTotal = targetInfo.Blood;
                attackSkillInfo.DBloodCurrent = targetInfo.DBloodCurrent;
                attackSkillInfo.DBloodTotal = targetInfo.DBloodTotal;
                attackSkillInfo.BuffList = targetInfo.BuffSimpleList;
                castSkillInfo.AttackList.Add(attackSkillInfo);
            }
            TargetListAddSkillBuff(targetHeroList, castSkillInfo);
            castSkillInfo = TargetAddSelfBuff(queueInfo.HeroInfo, queueInfo.SkillInfo.SkillConf.selfBuffList, castSkillInfo);
        }
        //唤醒该英雄副本！副本！副本！
        else if (queueInfo.SkillInfo.SkillConf.AttackType == 4) {
            int npcID = queueInfo.SkillInfo.SkillConf.skillExtraArgs[0];
            if (queueInfo.HeroInfo.sex == 2) {
                npcID = queueInfo.SkillInfo.SkillConf.skillExtraArgs[2];
            }
            NpcConf copyNpcConf = SingletonInstance<ConfigManager>.Instance.npcMap[npcID];
            List<int> pos = AIUtils.GetFreeHeroIndexList(queueInfo.TeamInfo.HeroList, queueInfo.HeroInfo.Index);
            int realAddCopyCnt = System.Math.Min(queueInfo.SkillInfo.SkillConf.skillExtraArgs[3] - AIUtils.GetAliveCopyHeroCount(queueInfo.HeroInfo.CopyHeroList), queueInfo.SkillInfo.SkillConf.skillExtraArgs[1]);
            //召唤几个副本
            for (int i = 0; i < realAddCopyCnt; i++) {
                if (pos.Count > 0) {
                    //召唤一个副本
                    AIHeroInfo copyInfo = copyNpcConf.AIHeroInfo;
                    copyInfo.IsCopy = true;
                    copyInfo.TeamID = queueInfo.HeroInfo.TeamID;
                    copyInfo.CopyAliveRound = queueInfo.SkillInfo.SkillConf.skillExtraArgs[4];
                    //放入英雄信息
                    copyInfo.Atk = (int)(queueInfo.HeroInfo.AtkFix * copyInfo.Atk / 100f);
                    copyInfo.MagicAtk = (int)(queueInfo.HeroInfo.MagicAtkFix * copyInfo.MagicAtk / 100f);
                    copyInfo.Def = (int)(queueInfo.HeroInfo.DefFix * copyInfo.Def / 100f);
                    copyInfo.Speed = (int)(queueInfo.HeroInfo.SpeedCopyFix * copyInfo.Speed / 100f);
                    copyInfo.Multiple = (int)(queueInfo.HeroInfo.MultipleFix * copyInfo.Multiple / 100f);
                    copyInfo.Critical = (int)(queueInfo.HeroInfo.CriticalFix * copyInfo.Critical / 100f);
                    copyInfo.CriticalAdd = (int)(queueInfo.HeroInfo.CriticalAddFix * copyInfo.CriticalAdd / 100f);
                    copyInfo.BloodCurrent = (int)(queueInfo.HeroInfo.Blood * copyInfo.BloodCurrent / 100f);
                    copyInfo.Blood = (int)(queueInfo.HeroInfo.Blood * copyInfo.Blood / 100f);
                    copyInfo.BuffProbalility = (int)(queueInfo.HeroInfo.BuffProbalilityFix * copyInfo.BuffProbalility / 100f);
                    copyInfo.Level = (int)(queueInfo.HeroInfo.Level * copyInfo.Level / 100f);
                    copyInfo.sex = queueInfo.HeroInfo.sex;
                    //副本的BUFF增加
                    copyInfo.Index = pos[0];
                    pos.RemoveAt(0);
                    copyInfo.ParentInfo = queueInfo.HeroInfo;
                    copyInfo.BuffList = AIBuffProcess.GetCopyHeroBornBuffList(queueInfo.HeroInfo.BuffList, copyInfo.BuffList);

                    queueInfo.TeamInfo.HeroList.Add(copyInfo);
                    queueInfo.HeroInfo.CopyHeroList.Add(copyInfo);

                    BattleHeroInfo copy_battleHeroInfo = copyInfo.BattleHeroInfo;
                    copy_battleHeroInfo.ParentInfo = queueInfo.HeroInfo.BattleHeroSimpleInfo;
                    castSkillInfo.CopyHeroList.Add(copyInfo.BattleHeroInfo);
                }
            }
            queueInfo.TeamInfo.SetSpeedOrderIndex();
            castSkillInfo = TargetAddSelfBuff(queueInfo.HeroInfo, queueInfo.SkillInfo.SkillConf.selfBuffList, castSkillInfo);
        }
        //为了使后续技能cd正确 一个事件复活一个英雄
        else if (queueInfo.SkillInfo.SkillConf.AttackType == 3) {
            if (targetHeroList.Count > 0) {
                foreach (AIHeroInfo info in targetHeroList) {
                    BattleRebornHeroInfo rebornHeroInfo = new BattleRebornHeroInfo();
                    info.BloodCurrent = AIBuffFormula.CalculateSkillRebornBlood(queueInfo, info);
                    rebornHeroInfo.battleHeroInfo = info.BattleHeroInfo;
                    castSkillInfo.BattleRebornHeroInfoList.Add(rebornHeroInfo);
                }
                castSkillInfo = TargetAddSelfBuff(queueInfo.HeroInfo, queueInfo.SkillInfo.SkillConf.selfBuffList, castSkillInfo);
            }
        } else if (queueInfo.SkillInfo.SkillConf.AttackType == 0) {
            foreach (AIHeroInfo targetInfo in targetHeroList) {
                targetInfo.ResetAddBuffList();
                if (queueInfo.SkillInfo.SkillConf.buffList.Count > 0) {
                    AIBuffInfo buffInfo = new AIBuffInfo();
                    buffInfo.BuffID = queueInfo.SkillInfo.SkillConf.buffList[0];
                    if (SkillBuff.IsDeBuff(buffInfo.buffConf.isDebuff)) {
                        BattleSkillAttackInfo attackInfo = new BattleSkillAttackInfo();
                        attackInfo.HeroInfo = targetInfo.BattleHeroSimpleInfo;
                        attackInfo.PursueType = 0;
                        if (AIBuffFormula.CalculateIsHitFormula(queueInfo, targetInfo)) {
                            AISkillProcess.CalculateSkillBuffInfo(queueInfo, targetInfo);
                            attackInfo.IsDodge = false;
                            attackInfo.IsCritical = false;
                        } else {
                            attackInfo.IsDodge = true;
                            attackInfo.IsCritical = false;
                        }
                        attackInfo.BloodChange = 0;
                        attackInfo.BloodChangeType = 0;
                        attackInfo.BloodCurrent = targetInfo.BloodCurrent;
                        attackInfo.BloodTotal = targetInfo.Blood;
                        attackInfo.DBloodCurrent = targetInfo.DBloodCurrent;
                        attackInfo.DBloodTotal = targetInfo.DBloodTotal;
                        attackInfo.BuffList = targetInfo.BuffSimpleList;
                        attackInfo.AddBuffList = targetInfo.AddBuffList;
                        castSkillInfo.AttackList.Add(attackInfo);
                    } else {
                        AISkillProcess.CalculateSkillBuffInfo(queueInfo, targetInfo);
                        BattleSkillAttackInfo attackInfo = new BattleSkillAttackInfo();
                        attackInfo.HeroInfo = targetInfo.BattleHeroSimpleInfo;
                        attackInfo.PursueType = 0;
                        attackInfo.IsDodge = false;
                        attackInfo.IsCritical = false;
                        attackInfo.BloodChange = 0;
                        attackInfo.BloodChangeType = 0;
                        attackInfo.BloodCurrent = targetInfo.BloodCurrent;
                        attackInfo.BloodTotal = targetInfo.Blood;
                        attackInfo.DBloodCurrent = targetInfo.DBloodCurrent;
                        attackInfo.DBloodTotal = targetInfo.DBloodTotal;
                        attackInfo.BuffList = targetInfo.BuffSimpleList;
                        attackInfo.AddBuffList = targetInfo.AddBuffList;
                        castSkillInfo.AttackList.Add(attackInfo);
                    }
                }
            }
            castSkillInfo = TargetAddSelfBuff(queueInfo.HeroInfo, queueInfo.SkillInfo.SkillConf.selfBuffList, castSkillInfo);
        }
        if (castSkillInfo.IsMutliple) {
            _isPursue = true;
        }

        if (_isPursue) {
            castSkillInfo.PursueType = queueInfo.SkillInfo.SkillConf.OutputPursueType;
        }

        //扣除英雄施法技能CD
        if (queueInfo.SkillInfo.SkillConf.Type != 2
            && queueInfo.SkillInfo.SkillConf.Type != 5) {
            queueInfo.SkillInfo.CastCnt++;
            queueInfo.SkillInfo.ResetSkillCD();
        }

        RefreshSkillQueueList();

        //攻击时触发BUFF
        BattleBuffSync(castSkillInfo.BuffSyncList, false);

        //重置点击状态
        if (queueInfo.SkillInfo.SkillConf.Type == 2) {
            queueInfo.HeroInfo.UniqueSkillIsClick = false;
            queueInfo.SkillInfo.SetResetSkill();
        }

        return castSkillInfo;
    }

    private static void RefreshSkillQueueList() {
        if (_roundStep == 6) {
            NormalSkillIntoQueue(_teamInfo_1);
            NormalSkillIntoQueue(_teamInfo_2);
        }
    }

    //多段必杀
    private static void BuffAddByPursue(AISkillQueueInfo queueInfo) {
        //buff增加 前置buff  攻击时
        for (int i = queueInfo.HeroInfo.EffectBuffList.Count - 1; i >= 0; i--) {
            AIBuffInfo buffInfo = queueInfo.HeroInfo.BuffList[i];
            if (buffInfo.buffConf.precondition == 2) {
                AISkillProcess.CalcluateAddSingleBuff(buffInfo.buffConf.beAttackerBuff, queueInfo.HeroInfo
                    , queueInfo.HeroInfo);
            }
        }
    }

    private static void BuffAddByAttack(AISkillQueueInfo queueInfo, AIHeroInfo targetInfo) {
        //buff增加 前置buff  攻击时
        for (int i = queueInfo.HeroInfo.EffectBuffList.Count - 1; i >= 0; i--) {
            AIBuffInfo buffInfo = queueInfo.HeroInfo.BuffList[i];
            if (buffInfo.buffConf.precondition == 6) {
                AISkillProcess.CalcluateAddSingleBuff(buffInfo.buffConf.beAttackerBuff, queueInfo.HeroInfo
                    , targetInfo);
            }
        }
    }
    //被攻击时目标的BUFF增加
    private static void BuffAddByBeAttack(AISkillQueueInfo queueInfo, AIHeroInfo targetInfo) {
        //buff增加 有一个甲 自己被攻击后 攻击方增加一个buff 
        for (int i = targetInfo.EffectBuffList.Count - 1; i >= 0; i--) {
            AIBuffInfo buffInfo = targetInfo.BuffList[i];
            if (buffInfo.buffConf.precondition == 7) {
                AISkillProcess.CalcluateAddSingleBuff(buffInfo.buffConf.beAttackerBuff, targetInfo
                    , queueInfo.HeroInfo);
            }
        }
    }

    private static void BuffAddSelfByBeAttack(AIHeroInfo targetInfo) {
        //buff增加 有一个甲 自己被攻击后 自己增加一个buff 
        for (int i = targetInfo.EffectBuffList.Count - 1; i >= 0; i--) {
            AIBuffInfo buffInfo = targetInfo.BuffList[i];
            if (buffInfo.buffConf.precondition == 8) {
                AISkillProcess.CalcluateAddSingleBuff(buffInfo.buffConf.beAttackerBuff, targetInfo
                    , targetInfo);
            }
        }
    }

    //buff增加 前置buff  被暴击时
    private static void BuffAddByNormalSkillBaoji(AIAttackInfo attackInfo, AISkillQueueInfo queueInfo,
            AIHeroInfo targetInfo) {
        //暴击时的BUFF增加，只会对普通技能有效
        if (attackInfo.IsCritical && queueInfo.SkillInfo.SkillConf.Type == 1) {
            //buff增加 前置buff  暴击几时
            for (int i = queueInfo.HeroInfo.EffectBuffList.Count - 1; i >= 0; i--) {
                AIBuffInfo buffInfo = queueInfo.HeroInfo.BuffList[i];
                if (buffInfo.buffConf.precondition == 1) {
                    AISkillProcess.CalcluateAddSingleBuff(buffInfo.buffConf.beAttackerBuff, queueInfo.HeroInfo
                        , targetInfo);
                }
            }
        }
    }

    private static void AddBuffByNormalSkillKillEnermy(AISkillQueueInfo queueInfo, List<AIHeroInfo> targetList) {
        //自身战斗状态相关BUFF增加 前置buff  击杀敌人时 自己增加一个BUFF
        if (queueInfo.SkillInfo.SkillConf.Type == 1) {
            int deadHeroCount = AIUtils.HadDeadPlayerCount(targetList);
            if (deadHeroCount > 0) {
                for (int i = queueInfo.HeroInfo.EffectBuffList.Count - 1; i >= 0; i--) {
                    AIBuffInfo buffInfo = queueInfo.HeroInfo.BuffList[i];
                    if (buffInfo.buffConf.precondition == 5) {
                        for (int j = 0; j < deadHeroCount; j++) {
                            AISkillProcess.CalcluateAddSingleBuff(buffInfo.buffConf.beAttackerBuff, queueInfo.HeroInfo
                                , queueInfo.HeroInfo);
                        }
                    }
                }
            }
        }
    }

    //目标伤害自己受击时增加BUFF
    private static BattleCastSkillInfo TargetAddSelfBuff(AIHeroInfo targetInfo, List<int> selfBuffList,
            BattleCastSkillInfo castSkillInfo) {
        if (selfBuffList.Count > 0 && !targetInfo.IsDead) {
            foreach (int buffID in selfBuffList) {
                AISkillProcess.CalcluateAddSingleBuff(buffID, targetInfo, targetInfo);
            }
            BattleSkillAttackInfo attackInfo = GetAddSkillBuffInfo(targetInfo);
            castSkillInfo.AttackList.Add(attackInfo);
        }
        return castSkillInfo;
    }

    //目标伤害自己受击时增加BUFF
    private static BattleCastSkillInfo TargetAddBuffByBeAttacker(AIHeroInfo targetInfo,
            BattleCastSkillInfo castSkillInfo) {
        if (!targetInfo.IsDead && targetInfo.AddBuffList.Count > 0) {
            BattleSkillAttackInfo attackInfo = GetAddSkillBuffInfo(targetInfo);
            castSkillInfo.AttackList.Add(attackInfo);
        }
        return castSkillInfo;
    }

    //目标目标目标都添加BUFF
    private static BattleCastSkillInfo TargetListAddSkillBuff(List<AIHeroInfo> targetList,
            BattleCastSkillInfo castSkillInfo) {
        foreach (AIHeroInfo targetInfo in targetList) {
            castSkillInfo.AttackList.Add(GetAddSkillBuffInfo(targetInfo));
        }
        return castSkillInfo;
    }

    private static BattleSkillAttackInfo GetAddSkillBuffInfo(AIHeroInfo targetInfo) {
        BattleSkillAttackInfo attackInfo = new BattleSkillAttackInfo();
        attackInfo.HeroInfo = targetInfo.BattleHeroSimpleInfo;
        attackInfo.PursueType = 0;
        attackInfo.IsDodge = false;
        attackInfo.IsCritical = false;
        attackInfo.BloodChange = 0;
        attackInfo.BloodChangeType = 0;
        attackInfo.BloodCurrent = targetInfo.BloodCurrent;
        attackInfo.BloodTotal = targetInfo.Blood;
        attackInfo.DBloodCurrent = targetInfo.DBloodCurrent;
        attackInfo.DBloodTotal = targetInfo.DBloodTotal;
        attackInfo.BuffList = targetInfo.BuffSimpleList;
        attackInfo.AddBuffList = targetInfo.AddBuffList;

        return attackInfo;
    }

    //目标目标目标都刷新BUFF收到的值
    private static BattleCastSkillInfo TargetListAddSkillBuffChangeBlood(List<AIHeroInfo> targetList,
            BattleCastSkillInfo castSkillInfo) {
        foreach (AIHeroInfo targetInfo in targetList) {
            GetAddSkillBuffChangeBloodInfo(targetInfo, castSkillInfo);
        }
        return castSkillInfo;
    }

    private static BattleCastSkillInfo GetAddSkillBuffChangeBloodInfo(AIHeroInfo heroInfo,
            BattleCastSkillInfo castSkillInfo) {
        foreach (AIBuffInfo buffInfo in heroInfo.AddBuffInfoList) {
            if (buffInfo.buffConf.bloodChangeParam != 0) {
                BattleSkillAttackInfo attackInfo = new BattleSkillAttackInfo();
                int value = AIBuffFormula.CalculateBloodBuffFormula(buffInfo);
                if (SkillBuff.IsBuff(buffInfo.buffConf.isDebuff)) {
                    TargetHeroBloodAddChange(heroInfo, value);
                    attackInfo.AttackType = 2;
                } else {
                    TargetHeroBloodReduceChange(buffInfo.AttackHeroInfo, heroInfo, value);
                    attackInfo.AttackType = 1;
                }
                attackInfo.HeroInfo = heroInfo.BattleHeroSimpleInfo;
                attackInfo.PursueType = 0;
                attackInfo.IsDodge = false;
                attackInfo.IsCritical = false;
                attackInfo.BloodChange = value;
                attackInfo.BloodChangeType = 1;
                attackInfo.BloodCurrent = heroInfo.BloodCurrent;
                attackInfo.BloodTotal = heroInfo.Blood;
                attackInfo.DBloodCurrent = heroInfo.DBloodCurrent;
                attackInfo.DBloodTotal = heroInfo.DBloodTotal;
                attackInfo.BuffList = heroInfo.BuffSimpleList;
                castSkillInfo.AttackList.Add(attackInfo);
            }
        }
        return castSkillInfo;
    }

    //攻击时用 把护盾减去
    private static void TargetHeroBloodReduceChange(AIHeroInfo attackerInfo, AIHeroInfo targetInfo, int changeValue) {
        if (targetInfo.DBloodCurrent >= changeValue) {
            targetInfo.DBloodCurrent = targetInfo.DBloodCurrent - changeValue;
            return;
        }
        int realChangeValue = changeValue - targetInfo.DBloodCurrent;
        targetInfo.DBloodCurrent = 0;
        if (realChangeValue >= targetInfo.BloodCurrent) {
            if (attackerInfo.ContainNotKillEnemy()) {
                //防ko
                targetInfo.BloodCurrent = 1;
            } else {
                targetInfo.ReceiveDamage(realChangeValue);
            }
        } else {
            targetInfo.ReceiveDamage(realChangeValue);
        }
    }

    //行动后 回血 最大值判定
    private static void TargetHeroBloodAddChange(AIHeroInfo targetInfo, int changeValue) {
        targetInfo.BloodCurrent += changeValue;
        targetInfo.BloodCurrent = System.Math.Min(targetInfo.Blood, targetInfo.BloodCurrent);
    }

    private static void ResetAltogetherCombo() {
        if (BattleSetInfoFromService.CompCount > 0) {
            BattleSetInfoFromService.CompCount = 0;
        }
        _altogetherCombo = 0;
    }

    private static void SendTriggerRewardCount() {
        if (BattleSetInfoFromService.triggerRewardCount >= 0) {
            BattleEventDispatcher.Instance.DispatchEvent(
                    new BattleEvent("BattleTriggerRewardCount",
                            BattleSetInfoFromService.triggerRewardCount));
        }
    }

    //战斗结束后 统计数据
    private static void AnalysisBattleResultData() {
        if (_enemyType == 11) {
            _battleAnalysisData.Reset();
            _battleAnalysisData.costRound = round;
            foreach (AIHeroInfo heroInfo in _teamInfo_1.HeroList) {
                if (!heroInfo.IsCopy) {
                    _battleAnalysisData.blood += heroInfo.BloodCurrent;
                    _battleAnalysisData.totalBlood += heroInfo.Blood;
                    if (heroInfo.IsDead) {
                        _battleAnalysisData.deadHeroNum++;
                    }
                }
            }

            foreach (AITeamInfo teamInfo in _groupInfo_2.TeamList) {
                foreach (AIHeroInfo heroInfo in teamInfo.HeroList) {
                    if (!heroInfo.IsCopy) {
                        _battleAnalysisData.hurtPoint += heroInfo.Blood;
                    }
                }
            }
        }
    }

    private static void Clear() {
        SendTriggerRewardCount();
        _resultInfo.Clear();
        ResetAltogetherCombo();
        _isFighting = false;
        _isAutoFight = false;
        _IsTriggerReward = false;
        _IsUsedTriggerLucky = false;
        _rewardList.Clear();
        _bloodList.Clear();
        _maxRound = 0;
        _groupInfo_2 = null;
        _teamInfo_1 = null;
        _teamInfo_2 = null;
        _teamIndex_2 = 0;
        _round = 0;
        _totalWave = 0;
        _curWave = 0;
        _roundStep = 1;
        _skillQueueFlag = false;
        _selectTeamID = 1;
        _selectHeroIndex = 0;
        _clickSkillList.Clear();
        _skillQueueList.Clear();
        _UnCastSkillList.Clear();
        _totalCombo = 0;
        _addCombo = 0;
        luckyRewardList.Clear();
        luckyTotalRewardList.Clear();
        _triggerRewardType = 0;
        _addFubenConf = null;
        _fubenConf = null;
    }
}
