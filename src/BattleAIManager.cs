/*
 * Runs the client side of a single battle: it gathers the player's heroes and the enemy group,
 * waits for hero and NPC data to refresh, starts the local AI simulation, loads the battle scene,
 * and routes most in-battle calls either to AIManager or, for enemy type 7, to BattlePVPManager.
 * All state is static, so only one battle's groups, type and fuben config are held at a time, and
 * each entry point overwrites them. A normal start runs as a chain of callbacks: BattleStart,
 * OnHeroUpdate, StartBattle (with an optional server entry check), BattleStartByConf,
 * StartBattleByGetNpcConfDetail, then OnGetNpcConfDetail. StartContinueBattle and
 * BattleImmediateResult join that chain at StartBattleByGetNpcConfDetail. For enemy type 12 the
 * whole fight is simulated up front and cached, and GetBattleNextAction later replays it one
 * action at a time. Outcomes reach the server through CheckIsWin, Escape and GetBattleReward, and
 * reward data reaches listeners as a BATTLE_REWARD event.
 */
using System.Collections.Generic;
using System;


public class BattleAIManager
{
    /// <summary>
    /// Fuben whose config supplies the enemy group and battle map. For enemy type 12 it is
    /// overwritten with 10001 or 999998 once the simulation has finished.
    /// </summary>
    private static int _fubenID;
    /// <summary>
    /// Battle mode code tested throughout the class. 7 routes to BattlePVPManager, 12 replays a
    /// precomputed battle, and 1, 11, 3, 14 and 19 decide which result message is sent when the
    /// battle ends.
    /// </summary>
    private static int _enemyType;
    /// <summary>
    /// The player's side. It is built in OnHeroUpdate, or passed in ready-made by
    /// StartContinueBattle and BattleImmediateResult.
    /// </summary>
    private static AIGroupInfo _group1;
    /// <summary>
    /// The enemy side. AIGroup2HeroInfoList and EnemyAIHeroInfo read its first team, so this group
    /// must be set and must hold at least one team.
    /// </summary>
    private static AIGroupInfo _group2;
    private static string _enemyHeroName = string.Empty;
    /// <summary>
    /// Config of the current fuben. Its BattleMapID selects the scene that OnGetNpcConfDetail
    /// loads.
    /// </summary>
    private static FubenConf _fubenConf;
    /// <summary>
    /// Sent as charid by SendRevengeBattleResult, so it must be set before a type 19 battle ends.
    /// </summary>
    public static ulong revengeUserId;
    private static bool _IsPVEGetBattleReward = false;
    /// <summary>
    /// Server reply code from the last EnterFuben request. BattleStart resets it to 0, the same
    /// value as EnterFubenResult.SUCCESS, before each attempt.
    /// </summary>
    public static uint enterFubenResult = 0;
    /// <summary>
    /// Queue of precomputed actions for enemy type 12. OnGetNpcConfDetail fills it and
    /// GetBattleNextAction consumes it from the front.
    /// </summary>
    private static List<BattleActionInfo> _battleActionInfoList = new List<BattleActionInfo>();
    /// <summary>
    /// The last action taken from the queue. GetBattleImmediateUniqueSkillInfo reads its team skill
    /// info.
    /// </summary>
    private static BattleActionInfo ImmediateActionInfo;
    /// <summary>
    /// Receives the final AIResultInfo once a type 12 battle has been simulated in full, before its
    /// scene loads.
    /// </summary>
    private static Action<AIResultInfo> ImmediateCallBack;
    /// <summary>
    /// 是否战斗中在PVE获得过战斗奖励，用于战斗结束返回的判断
    /// </summary>
    public static bool IsPVEGetBattleReward
    {
        // Only BattleRewardCallBack sets this to true within the class, so callers reset it
        // through this setter.
        get { return _IsPVEGetBattleReward; }
        set { _IsPVEGetBattleReward = value; }
    }

    public static BattleAnalysisData battleAnalysisData
    {
        // Forwards to AIManager's data; this class keeps no copy of its own.
        get { return AIManager.battleAnalysisData; }
    }

    public static string EnemyHeroName
    {
        get { return _enemyHeroName; }
        set { _enemyHeroName = value; }
    }

    public static int fubenID
    {
        get { return _fubenID; }
        set { _fubenID = value; }
    }

    public static AIHeroInfo EnemyAIHeroInfo
    {
        get
        {
            // Returns the first hero in the enemy's first team for which Global.IsPlayer holds, or
            // null if no such hero exists.
            List<AIHeroInfo> heroList = AIGroup2HeroInfoList;
            foreach (AIHeroInfo hero in heroList)
            {
                if (Global.IsPlayer(hero.HeroID))
                {
                    return hero;
                }
            }
            return null;
        }
    }

    public static List<AIHeroInfo> AIGroup2HeroInfoList
    {
        // Throws if _group2 is null or has no teams, for example before any battle has started.
        get { return _group2.TeamList[0].HeroList; }
    }

    public static int enemyType
    {
        get { return _enemyType; }
        set { _enemyType = value; }
    }


    /// <summary>
    /// 开始战斗
    /// </summary>
    /// <param name="fubenID">副本ID</param>
    /// <param name="enemyType">1:通过配置表获得的数据;2:通过协议获得的数据;3:校场演武战斗; 4:扫荡/加速战斗;5:玩家主城战斗; 11 帮派副本战斗; 12 本地计算战斗数据; 13:战斗中生成竞技场战斗需要的数据; 14:跨服竞技场战斗  15:战斗中生成跨服竞技场战斗需要的数据 17: 无尽试炼副本战斗</param>
    /// 如果是组队竞技等PVP类型的，不需要这个参数
    /// <param name="group">竞技场战斗双方数据，如果是组队竞技等PVP类型的，不需要这个参数</param>
    public static void BattleStart(int fubenID, int enemyType = 1, AIGroupInfo group = null)
    {
        // Entry point for config-driven battles. It only stores the ids and waits for fresh hero
        // data; the battle itself continues from OnHeroUpdate.
        if (Global.IsDebug)
        {
            UnityEngine.Debug.Log("battleStart" + fubenID);
        }
        //正在预加载资源中，不允许进入下一个场景
        if (SceneAssetsManager.isLoading == true) { return; }
        // A dead hero cannot fight. The waiting flag is cleared so a fight can be requested again,
        // and a short notice is shown.
        if (PlayerManager.Instance.HeroModel != null && PlayerManager.Instance.HeroModel.IsDead) 
        {
            PlayerManager.Instance.HeroPlayer.IsWaitingForFight = false;
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("复活中"), 1.5f);
            return; 
        }
        BattleAIManager.enterFubenResult = 0;

        _fubenID = fubenID;
        _enemyType = enemyType;
        // Every path out of StartBattle goes through BattleStartByConf, which replaces this group
        // with the one from the fuben config.
        _group2 = group;

        // The guide map uses fixed NPC heroes taken from Global, so no hero refresh is needed and
        // setup continues at once.
        if (fubenID == Global.defaultGuideMap)
        {
            OnHeroUpdate(null);
        }
        else
        {
            // The listener is registered before UpdateList is called, so the reply is caught even
            // if it is raised during that call. OnHeroUpdate removes the listener again.
            HeroManager.AddEventListener("update", OnHeroUpdate);
            HeroManager.UpdateList();
        }
    }

    public static void OnHeroUpdate(BaseEvent evt)
    {
        // Removing the listener first makes this a one-shot handler, so later hero updates do not
        // start another battle.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);

        _group1 = new AIGroupInfo();
        _group1.AutoFight = true;
        _group1.TeamID = 1;
        _group1.TeamIndex = 1;
        _group1.UserID = 0;
        _group1.TeamList = new List<AITeamInfo>();

        AITeamInfo team1 = new AITeamInfo();
        team1.UserID = 88888;
        team1.HeroList = new List<AIHeroInfo>();

        List<AIHeroInfo> listHero1;
        if (fubenID == Global.defaultGuideMap)
        {
            _group1.AutoFight = true;

            listHero1 = new List<AIHeroInfo>();
            // The two Global lists are read in parallel. NPC i takes battle slot
            // defaultGuideHeroIndexList[i], so the index list must be at least as long as the NPC
            // list, and every id must exist in npcMap.
            for (int i = 0; i < Global.defaultGuideCopyNpcIDList1.Count; i++)
            {
                int npcID1 = Global.defaultGuideCopyNpcIDList1[i];
                NpcConf npc1 = ConfigManager.Instance.npcMap[npcID1];                                  
                AIHeroInfo hero1 = npc1.AIHeroInfo;
                hero1.IsCreateByConf = true;
                hero1.TeamID = BattleTeamType.MY_TEAM;
                hero1.Index = Global.defaultGuideHeroIndexList[i];
                listHero1.Add(hero1);
                // The guide's main hero NPC also receives the combined skill. That skill id is
                // recorded in HeroManager.ReinforcementSkillID, and the NPC is stored in
                // Global.defaultHeroCopyNpc.
                if (npcID1 == Global.defaultHeroCopyNpcID)
                {
                    AISkillInfo skillInfo = new AISkillInfo();

                    HeroManager.ReinforcementSkillID = Global.defaultGuideHeroHetiSkill;

                    skillInfo.SkillID = Global.defaultGuideHeroHetiSkill;
                    hero1.AddSkillInfoToSkillList(skillInfo);
                    Global.defaultHeroCopyNpc = npc1;
                }
            }
        }
        else
        {
            // Outside the guide, the lineup comes from the hero data that was just refreshed.
            listHero1 = HeroManager.GetBattleAIHeroInfoList();

        }

        team1.HeroList = listHero1;

        team1.TeamID = 1;
        team1.SelectTeamID = 1;
        team1.SelectHeroIndex = 1;
        team1.Chakra = 0;

        _group1.TeamList.Add(team1);

        StartBattle();
    }

    private static void StartBattle()
    {
        // Outside the guide map, only types 1 and 6 need server permission to enter; every other
        // type builds the enemy from config directly.
        if (Global.defaultGuideMap == fubenID)
        {
            BattleStartByConf(_group1, _enemyType, _fubenID);
        }
        else if (_enemyType == 1 || _enemyType == 6)
        {
            int fubenID = _fubenID;
            // A result of 0 continues the start. Any other code stops it, clears the waiting flag
            // and shows the matching EnterFubenResult text, or a generic error for codes outside
            // that table.
            FubenManager.EnterFuben(fubenID, (Cmd_6203 cmd) =>
            {
                if (Global.IsDebug)
                {
                    UnityEngine.Debug.Log(LanguageXml.GetLanguage("进入副本前回调函数") + cmd.Result);
                }
                BattleAIManager.enterFubenResult = cmd.Result;
                if (cmd.Result == 0)
                {
                    BattleStartByConf(_group1, _enemyType, _fubenID);
                }
                else
                {
                    PlayerManager.Instance.HeroPlayer.IsWaitingForFight = false;
                    if (EnterFubenResult.result.ContainsKey(cmd.Result))
                    {
                        PopGetItem.ShowSimplePop(EnterFubenResult.result[cmd.Result], 1.5f);
                    }
                    else
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未知错误，请退出！"), 1.5f);
                    }
                }
            });
        }
        else
        {
            BattleStartByConf(_group1, _enemyType, _fubenID);
        }
    }

    /// <summary>
    /// 通过Coinf获得信息进入战斗
    /// </summary>
    /// <param name="selfGroupInfo"></param>
    /// <param name="enemyType"></param>
    /// <param name="fubenId"></param>
    private static void BattleStartByConf(AIGroupInfo selfGroupInfo, int enemyType, int fubenId)
    {
        // The indexer throws KeyNotFoundException if fubenId is missing from fubenMap.
        _fubenConf = ConfigManager.Instance.fubenMap[fubenId];
        // GetAIGroupInfoByConf reads _fubenID rather than fubenId. Every caller here passes
        // _fubenID, so the two values match.
        _group2 = GetAIGroupInfoByConf();

        StartBattleByGetNpcConfDetail(selfGroupInfo, _group2, enemyType);
    }

    private static void StartBattleByGetNpcConfDetail(AIGroupInfo selfGroup, AIGroupInfo enemyGroup, int enemyType = 1)
    {
        _group1 = selfGroup;
        _group2 = enemyGroup;
        _enemyType = enemyType;
        // NPC details for both sides are requested before the simulation runs. The start continues
        // in OnGetNpcConfDetail once NpcManager reports its update.
        List<int> npcIDList = AIUtils.GetNpcIDByGroupInfo(selfGroup, enemyGroup);

        NpcManager.Instance.AddEventListener("update", OnGetNpcConfDetail);
        NpcManager.Instance.UpdateNpcList(npcIDList);
    }

    private static void OnGetNpcConfDetail(BaseEvent e)
    {
        BattlePVPManager.Clear();
        
        NpcManager.Instance.RemoveEventListener("update", OnGetNpcConfDetail);

        AIUtils.RefreshEnemyGroupInfo(_group1);
        AIUtils.RefreshEnemyGroupInfo(_group2);

        // Every type except 12 starts the simulation and loads the fuben's battle map, and actions
        // are then pulled one at a time during the scene.
        if (_enemyType != 12)
        {
            AIManager.Start(_group1, _group2, enemyType, 10);
            SceneManager.Instance.Load(_fubenConf.BattleMapID, SceneEnum.BATTLE);
        }
        else
        {
            // Switching to 15 makes GetBattleNextAction take actions from AIManager instead of the
            // empty queue. CheckIsWin then sends nothing, because 15 matches none of its cases, so
            // the precomputed end action reports no result.
            enemyType = 15;
            _battleActionInfoList.Clear();

            // The simulation is started as type 12, even though the stored type is 15 at this
            // point.
            AIManager.Start(_group1, _group2, 12, 10);
            BattleActionInfo actionInfo = BattleAIManager.GetBattleNextAction();
            _battleActionInfoList.Add(actionInfo);

            // Pulls actions until the end action appears. The end action is stored too, so the
            // queue holds the whole battle including its result. If the first action is already
            // the end, the loop body never runs.
            while (actionInfo.IsEnd == false)
            {
                actionInfo = BattleAIManager.GetBattleNextAction();
                _battleActionInfoList.Add(actionInfo);
            }

            if (ImmediateCallBack != null)
            {
                // The callback receives the result before the scene loads, so the caller knows the
                // outcome before the replay starts.
                ImmediateCallBack(actionInfo.ResultInfo);
            }

            // The type is restored to 12 so that, during the scene, GetBattleNextAction replays
            // from the queue. CheckIsWin still sends nothing when the end action is replayed.
            enemyType = 12;

            // 10001 and 999998 equal FightFubenId.PVE_ENEMY_FUBEN_ID and PVE_FUBEN_ID. The first
            // is used when every enemy hero is an NPC, and the second when any enemy hero is a
            // player.
            _fubenID = 10001;

            foreach (AIHeroInfo hero in _group2.TeamList[0].HeroList)
            {
                if (Global.IsPlayer(hero.HeroID))
                {
                    _fubenID = 999998;
                    break;
                }
            }

            _fubenConf = ConfigManager.Instance.fubenMap[_fubenID];
            SceneManager.Instance.Load(_fubenConf.BattleMapID, SceneEnum.BATTLE);
        }
    }

    /// <summary>
    /// 校场演武，获胜后继续战斗，
    /// </summary>
    public static void StartContinueBattle(AIGroupInfo group1 = null, AIGroupInfo group2 = null, int fubenID = 999998, int enemyType = 5)
    {
        // Skips the hero refresh and the server entry check, because the groups arrive ready. For
        // type 5, group2 must be non-null, since its heroName is read.
        if (SceneAssetsManager.isLoading == true) { return; }
        _group1 = group1;
        _group2 = group2;
        if (enemyType == 5)
        {
            EnemyHeroName = _group2.heroName;
        }
        _fubenID = fubenID;
        _enemyType = enemyType;
        // Throws if fubenID is missing from fubenMap; the default of 999998 is
        // FightFubenId.PVE_FUBEN_ID.
        _fubenConf = ConfigManager.Instance.fubenMap[fubenID];
        StartBattleByGetNpcConfDetail(_group1,_group2,enemyType);
    }

    private static AIGroupInfo GetAIGroupInfoByConf()
    {
        // The group returned is the config's GroupInfo, set up as the enemy side: auto-fight on,
        // team id 2, index 1.
        _group2 = new AIGroupInfo();
        _fubenConf = ConfigManager.Instance.fubenMap[_fubenID];
        _group2 = _fubenConf.GroupInfo;

        _group2.AutoFight = true;
        _group2.TeamID = 2;
        _group2.TeamIndex = 1;
        return _group2;
    }

    /// <summary>
    /// 检查是是否胜利
    /// </summary>
    private static void CheckIsWin(BattleActionInfo actionInfo)
    {
        // Only the end action reports an outcome; null and mid-battle actions are ignored.
        if (actionInfo != null && actionInfo.IsEnd == true)
        {
            //历练 或者 扫荡
            if (_enemyType == 1 || _enemyType == 11 )
            {
                // Types 1 and 11 report only losses here, by calling FinishFuben with 0. A win
                // sends nothing from here; GetBattleReward finishes those types with a star count
                // instead.
                if (actionInfo.ResultInfo.WinnerID != BattleTeamType.MY_TEAM)
                {
                    //发送历练完成协议
                    FubenManager.FinishFuben(_fubenID, 0);
                }
            }
            else if (_enemyType == 3)
            {
                // Type 3 sends 0 for a win and 1 for a loss.
                if (actionInfo.ResultInfo.WinnerID == BattleTeamType.MY_TEAM)
                {
                    HeroFubenProxy.Instance.SendFubenResult(0);
                }
                else
                {
                    HeroFubenProxy.Instance.SendFubenResult(1);
                }
            }
            else if (_enemyType == 14)
            {
                // Type 14 uses the opposite encoding: message 6738 carries 1 for a win and 0 for a
                // loss.
                if (actionInfo.ResultInfo.WinnerID != BattleTeamType.MY_TEAM)
                {
                    //失败
                    SocketManager.Send(6738, new object[] { 0 });
                }
                else
                {
                    //胜利
                    SocketManager.Send(6738, new object[] { 1 });
                }
            }
            else if (_enemyType == 19)//仇人刺杀战
            {
                // Starts as a loss (1) and becomes 0 only when the player's team won, matching
                // SendRevengeBattleResult's encoding of 0 for a win and 1 for a loss.
                uint winType = 1;
                if (actionInfo.ResultInfo.WinnerID == BattleTeamType.MY_TEAM)
                {
                    //胜利
                    winType = 0;
                }
                
                SendRevengeBattleResult(winType);
            }
        }
    }

    /// <summary>
    /// 仇人刺杀战结果，0胜利，1失败
    /// </summary>
    /// <param name="result"></param>
    public static void SendRevengeBattleResult(uint result)
    {
        ///仇人刺杀战5分钟协议 
        ProtoMsg.stNtyRevengeBattleRet_CS retData = new ProtoMsg.stNtyRevengeBattleRet_CS();
        // For example, a win sends res 0 together with revengeUserId, and the battle is then
        // closed straight back to the main city.
        retData.res = result;
        retData.charid = revengeUserId;
        ProtoManager.Send(retData);
        
        //关闭战斗界面，回到主城
        FightManager.Instance.Quit(true);

    }

    /// <summary>
    /// 获得下一个战斗信息
    /// </summary>
    /// <returns></returns>
    public static BattleActionInfo GetBattleNextAction(Action<BattleActionInfo> function = null)
    {
        // This fresh default is what the method returns when nothing else is produced. That
        // happens for type 7, which answers through the callback, and for type 12 once the queue
        // is empty. Its IsEnd is false.
        BattleActionInfo actionInfo = new BattleActionInfo();

        if (BattleAIManager.enemyType != 7)
        { 
            if (_enemyType == 12)
            {
                // Type 12 takes the oldest precomputed action. Remembering it lets
                // GetTeamUnqueSkillInfo answer from the replayed data.
                if (_battleActionInfoList.Count > 0)
                {
                    actionInfo = _battleActionInfoList[0];
                    ImmediateActionInfo = actionInfo;
                    _battleActionInfoList.Remove(actionInfo);
                }
            }
            else
            {
                actionInfo = AIManager.GetNextAction();
            }

            // Runs for every action, so the result message is sent by whichever call returns the
            // end action.
            CheckIsWin(actionInfo);


            if (function != null) 
            {
                function(actionInfo);
            }
        }
        else
        {
            // The return value is then the empty default rather than the PVP action, so PVP
            // callers must read the action from the function argument.
            BattlePVPManager.GetBattleNextAction(function);
        }
        return actionInfo;
    }

    public static BattleTeamUniqueSkillInfo GetTeamUnqueSkillInfo(int teamID)
    {
        if (BattleAIManager.enemyType != 7)
        {
            // Type 12 reads skill state from the last replayed action rather than from AIManager.
            if (enemyType == 12)
            {
                return GetBattleImmediateUniqueSkillInfo(teamID);
            }
            else
            {
                return AIManager.GetTeamUniqueSkillInfo(teamID);
            }
        }
        else
        {
            return BattlePVPManager.GetTeamUniqueSkillInfo(teamID);
        }
    }

    private static BattleTeamUniqueSkillInfo GetBattleImmediateUniqueSkillInfo(int teamID)
    {
        // Returns null until the first queued action has been replayed. Any team id other than
        // MY_TEAM gets the enemy team's info.
        if (ImmediateActionInfo != null && _enemyType == 12)
        {
            if (teamID == BattleTeamType.MY_TEAM)
            {
                return ImmediateActionInfo.selfTeamUniqueSkillInfo;
            }
            else
            {
                return ImmediateActionInfo.enemyTeamUniqueSkillInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// 点击英雄技能按钮
    /// </summary>
    /// <param name="teamID">队伍ID</param>
    /// <param name="selectIndex">战位原索引</param>
    /// <param name="targetIndex">目标战位索引</param>
    public static void ClickUniqueSkill(int teamID, int selectIndex, int targetIndex, Action<BattleTeamUniqueSkillInfo> callBackFunc = null)
    {
        if (BattleAIManager.enemyType != 7)
        {
            // The callback is skipped when AIManager returns null, so a click that yields no skill
            // info produces no call.
            BattleTeamUniqueSkillInfo battleTeamUniqueSkillInfo = AIManager.ClickSkill(teamID, selectIndex, targetIndex);
            if (callBackFunc != null)
            {
                if (battleTeamUniqueSkillInfo != null)
                {
                    callBackFunc(battleTeamUniqueSkillInfo);
                }
            }
        }
        else
        {
            BattlePVPManager.ClickUniqueSkill(teamID, selectIndex, targetIndex, callBackFunc);
        }
    }

    /// <summary>
    /// 点击合体技能按钮
    /// </summary>
    /// <param name="teamID"></param>
    /// <param name="targetIndex"></param>
    public static void ClickAssitantSkill(int teamID, int targetIndex = 0, Action<BattleAssistantComboInfo> callBackFunc = null)
    {
        if (BattleAIManager.enemyType != 7)
        {
            // Unlike ClickUniqueSkill, the callback runs even when the result is null.
            BattleAssistantComboInfo battleAssistantComboInfo = AIManager.ClickAssistantSkill(teamID, targetIndex);
            if (callBackFunc != null)
            {
                callBackFunc(battleAssistantComboInfo);
            }
        }
        else
        {
            BattlePVPManager.ClickAssitantSkill(teamID, targetIndex, callBackFunc);
        }
    }

    /// <summary>
    /// 设置自动战斗
    /// </summary>
    /// <param name="autoFight"></param>
    public static void SetAutoFight(bool autoFight, Action<int> callBackFunc = null)
    {
        if (BattleAIManager.enemyType != 7)
        {
            // Local auto-fight is applied first and its returned type goes to the callback. The
            // request is then also sent to BattlePVPManager, as it is in the PVP branch.
            int autoFightType = AIManager.SetAutoFight(BattleTeamType.MY_TEAM, autoFight);
            if (callBackFunc != null)
            {
                callBackFunc(autoFightType);
            }

            BattlePVPManager.RequestAutoBattle(autoFight);
        }
        else
        {
            BattlePVPManager.RequestAutoBattle(autoFight);
        }
    }

    /// <summary>
    /// 战斗逃跑
    /// </summary>
    public static void Escape()
    {
        // Escaping sends the same values a loss sends in CheckIsWin: type 3 sends 1 and type 14
        // sends 0. Types 1 and 11 call FinishFuben with 0, except on the guide map, where 1 is
        // passed.
        if (_enemyType != 7)
        {
            AIManager.Escape(BattleTeamType.MY_TEAM);

            if (_enemyType == 3)
            {
                HeroFubenProxy.Instance.SendFubenResult(1);
            }
            if (_enemyType == 1 || _enemyType == 11)
            {
                if (_fubenID == Global.defaultGuideMap)
                {
                    FubenManager.FinishFuben(_fubenID, 1);
                }
                else
                {
                    FubenManager.FinishFuben(_fubenID, 0);
                }
            }
            if (_enemyType == 14)
            {
                SocketManager.Send(6738, new object[] { 0 });
            }
        }
        else
        {
            BattlePVPManager.RequestEscapeBattle();
        }
    }

    /// <summary>
    /// 领取触发式获得奖励
    /// </summary>
    public static BattleTriggerRewardModel ClickTriggerRewardItem()
    {
        // Both trigger-reward calls forward to AIManager unchanged, without the type 7 check the
        // other calls make.
        return AIManager.ClickTriggerReward();
    }

    /// <summary>
    /// 发送点击了触发式选中的触发式类型
    /// </summary>
    public static bool SendTriggerReward(int index)
    {
        return AIManager.RefreshTriggerRewardList(index);
    }

    /// <summary>
    /// 战斗获得的奖励
    /// </summary>
    public static void GetBattleReward(int star = 1, int addFubenId = 0, List<ItemSimpleInfo> list = null)
    {
        // Each branch sends a win to the system that matches the enemy type; types not listed do
        // nothing. FinishFuben replies through BattleRewardCallBack, which raises BATTLE_REWARD.
        if (_enemyType == 1)
        {
            FubenManager.FinishFuben(_fubenID, star, addFubenId, list, BattleRewardCallBack);
        }
        else if (_enemyType == FightType.TEAM_FUBEN)
        {
            // Team fuben sends stReqAddTMCount_CS first, then finishes in the same way as type 1.
            ProtoMsg.stReqAddTMCount_CS msg = new ProtoMsg.stReqAddTMCount_CS();
            ProtoManager.Send(msg);

            FubenManager.FinishFuben(_fubenID, star, addFubenId, list, BattleRewardCallBack);
        }
        else if (_enemyType == 11)
        {
            FubenManager.FinishFuben(_fubenID, star,addFubenId, list, BattleRewardCallBack);
            // Type 11 finishes the fuben and also calls ReqSaveScore on GangProxy.
            GangProxy.Instance.ReqSaveScore();
        }
        else if (_enemyType == 3)
        {
            // Type 3 shows its result screen only when HeroFubenProxy already holds reward data.
            if (HeroFubenProxy.Instance.heroFubenRewardModel != null)
            {
                ModuleManager.Show(ModuleEnum.UI_EXAM_BATTLE_RESULT, HeroFubenProxy.Instance.heroFubenRewardModel);
            }
        }
        else if (_enemyType == 10)
        {
            // Type 10 uses FinishFubenNotInList with the same arguments and callback.
            FubenManager.FinishFubenNotInList(_fubenID, star,addFubenId, list, BattleRewardCallBack);
        }
        else if(_enemyType == 13)
        {
            //帮派拦截
            GangConvoyManager.Instance.ReqPveWrestResult(0);
        }
        //跨服竞技场  
        else if (_enemyType == 14)
        {
            PipeisaiController.ShowBattleResult();
        }
        else if (_enemyType == 7)
        {
            //PVP战斗胜利
            if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.MATCH_RACE)
            {

                // Each PVP win is shown through the module that matches BattlePVPManager.PvpType.
                // PvpType values with no case fall through to a synthesized reward event.
                PipeisaiController.ShowBattleResult();
            }
            else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.CONVOY)
            {
                GangConvoyManager.Instance.ShowWinResult();
            }
            else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.CAMP_WAR || BattlePVPManager.PvpType == (uint)PvpTypeEnum.CAMP)
            {
                FightManager.Instance.Quit(true);
            }
            else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.GANG_WAR)
            {
                ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN);
            }
            else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.ONLINE_PVE_TEAM_TASK)
            {
                ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN);
            }
            else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.DEFAULT)
            {
                ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN);
            }
            else if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.ONLINE_PVE_WORLD_BOSS)
            {
                ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN);
            }
            else
            {
                // Builds a Cmd_6205 with zero exp and coin for fuben 10001, using
                // BattlePVPManager.rewardItemList as its bonus list, so listeners get the same
                // event shape as a PVE reward. IsPVEGetBattleReward is not set on this path.
                Cmd_6205 cmd6205 = new Cmd_6205(null);
                cmd6205.ActorExp = 0;
                cmd6205.Coin = 0;
                cmd6205.Exp = 0;
                cmd6205.FubenID = 10001;
                cmd6205.BonusList = BattlePVPManager.rewardItemList;
                BattleAIManager.DispathcEvent(new BattleEvent(BattleEvent.BATTLE_REWARD, cmd6205));
            }
        }
    }

    public static void EnterNextHeroFuben()
    {
        HeroFubenProxy.Instance.RequestEnterFuben();
    }

    private static void BattleRewardCallBack(Cmd_6205 data)
    {
        // Listeners receive the Cmd_6205 in BattleEvent.data. The flag is set after dispatch, so
        // handlers run while it still holds its previous value.
        BattleAIManager.DispathcEvent(new BattleEvent(BattleEvent.BATTLE_REWARD, data));
        IsPVEGetBattleReward = true;
    }

    /// <summary>
    /// 一次性返回战斗结果
    /// </summary>
    public static void BattleImmediateResult(AIGroupInfo group1 = null, AIGroupInfo group2 = null, Action<AIResultInfo> callBack = null, int battleType = 12)
    {
        // Runs a battle without the server entry check. With the default battleType of 12, the
        // whole fight is simulated, callBack gets the result and the replay scene loads. The call
        // is ignored while scenes are loading, and callBack is then never invoked.
        if (SceneAssetsManager.isLoading == true) { return; }
        _group1 = group1;
        _group2 = group2;
        ImmediateCallBack = callBack;
        _enemyType = battleType;
        StartBattleByGetNpcConfDetail(_group1,_group2,_enemyType);
    }

    /// <summary>
    /// A single dispatcher serves every caller of these static event methods.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();
    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }
    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }
    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }
    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}


/// <summary>
/// 999998 and 10001 also appear as literals in OnGetNpcConfDetail, GetBattleReward and the default
/// of StartContinueBattle.
/// </summary>
public class FightFubenId
{
    /// <summary>
    /// PVP
    /// </summary>
    public const int PVP_FUBEN_ID = 999999;
    /// <summary>
    /// PVE
    /// </summary>
    public const int PVE_FUBEN_ID = 999998;
    /// <summary>
    /// 敌人	
    /// </summary>
    public const int PVE_ENEMY_FUBEN_ID = 10001;
}

public class EnterFubenResult
{
    public const uint SUCCESS = 0;
    /// <summary>
    /// Messages keyed by EnterFuben result code. Codes with no entry, such as 0, are not in the
    /// table; StartBattle shows a generic error for any nonzero code it cannot find. The texts are
    /// looked up once, when the class is initialized.
    /// </summary>
    public static Dictionary<uint, string> result = new Dictionary<uint, string>()
    {
        {1,LanguageXml.GetLanguage("体力不足，无法进入战斗！")},
        {2,LanguageXml.GetLanguage("次数已用完！")},
        {3,LanguageXml.GetLanguage("前置任务尚未接取！")},
        {4,LanguageXml.GetLanguage("等级不够，无法进入！")},
        {5,LanguageXml.GetLanguage("未知错误！")},
        {6,LanguageXml.GetLanguage("门派等级不足，无法进入！")}
    };
}

/// <summary>
/// One step of a battle, either produced live by AIManager or replayed from the type 12 queue.
/// IsEnd marks the final step, whose ResultInfo carries the winner.
/// </summary>
public class BattleActionInfo
{
    public int refreshType;  //刷新类型
    public Boolean IsEnd = false;    //是战斗结束
    public int Round;       //回合数
    public int CurWave;         //当前波数
    public int TotalWave;   //总波数
    public int ActionType;  //操作类型
    public int TeamIndex_1; //队伍1的战位
    public int TeamIndex_2; //队伍2的战位
    public int TotalCombo;  //总连击
    public int AddCombo;    //增加的连击数
    public int AltogetherCombo; //合体连击数
    public BattleAssistantComboInfo battleAssistantComboInfo;  //合体技能的消息
    public int Chakra_1;    //队伍1的查克拉
    public int Chakra_2;    //队伍2的查克拉
    public List<BattleHeroInfo> ComeInFirstList;        //玩家开场登场的列表    
    public List<BattleBuffAttackInfo> BuffAttackList;   //尸爆，中毒等debuff的list
    public List<BattleBuffSyncInfo> BuffSyncList;        //同步给服务端的Buff信息的list
    public List<BattleHeroSimpleInfo> CopyHeroSyncList;   //同步给服务端的影分身的list
    public List<BattleRebornHeroInfo> RebornHeroSyncList;    //英雄复活信息list
    public List<BattleCastSkillInfo> PassiveSkillList;  //被动技能信息list
    public BattleTeamUniqueSkillInfo TeamUnigueSkillInfo;
    public List<BattleCastSkillInfo> CastSkillList;    //英雄技能大招的信息
    public List<BattleRoundCureInfo> RoundCureList;     //回合补血信息list
    public List<BattleHeroSimpleInfo> ComeInFightingList;   //玩家战斗中取得的登场List
    public BattleTeamUniqueSkillInfo selfTeamUniqueSkillInfo;
    public BattleTeamUniqueSkillInfo enemyTeamUniqueSkillInfo;
    public AIResultInfo ResultInfo;
    public bool IsTriggerReward;
    public int triggerRewardType;
    public List<BattleLuckyRewardInfo> luckyRewardList;
    public int EnemyType = 1; //1为通用服务器，9尸解仙服务器，
    /// <summary>
    /// Restores every field to the value its declaration gives it. Lists become null rather than
    /// empty, so readers must null-check after a reset.
    /// </summary>
    public void Clear()
    {
        refreshType = 0;
        EnemyType = 1;
        IsEnd = false;
        Round = 0;          //回合数
        CurWave = 0;        //当前波数
        TotalWave = 0;      ////总波数
        ActionType = 0;     ////操作类型操作类型 1：英雄行动，2：玩家选择战场移动的英雄，3战斗胜利，4战斗失败
        TeamIndex_1 = 0;    ////队伍1的战位
        TeamIndex_2 = 0;    ////队伍2的战位
        TotalCombo = 0;     //总连击
        AddCombo = 0;       //增加的连击数
        AltogetherCombo = 0; //合体连击数
        Chakra_1 = 0;    ////队伍1的查克拉
        Chakra_2 = 0;    ////队伍2的查克拉
        triggerRewardType = 0;
        IsTriggerReward = false;
        battleAssistantComboInfo = null;
        ComeInFirstList= null;        //玩家开场登场的列表    
        BuffSyncList= null;    ////同步给服务端的Buff信息的list
        BuffAttackList= null;   ////尸爆，中毒等debuff的list
        CopyHeroSyncList= null;   //同步给服务端的影分身的list
        PassiveSkillList= null;  ////被动技能信息list
        TeamUnigueSkillInfo= null;//队伍尊位风貌
        CastSkillList= null;    ////英雄技能大招的信息
        RoundCureList= null;     //回合补血信息list
        ComeInFightingList= null;    //玩家战斗中取得的登场List
        selfTeamUniqueSkillInfo= null;
        enemyTeamUniqueSkillInfo= null;
        ResultInfo= null;
        luckyRewardList = null;
    }
}
/// <summary>
/// 战斗分析数据
/// </summary>
public class BattleAnalysisData
{
    /// <summary>
    /// 总生命值
    /// </summary>
    public int totalBlood;
    /// <summary>
    /// 剩余生命值
    /// </summary>
    public int blood;
    /// <summary>
    /// 花费回合数
    /// </summary>
    public int costRound;
    /// <summary>
    /// 死亡次数
    /// </summary>
    public int deadHeroNum;
    /// <summary>
    /// 伤害值
    /// </summary>
    public int hurtPoint;

    /// <summary>
    /// Zeroes every counter so the next battle's analysis starts from nothing.
    /// </summary>
    public void Reset()
    {
        this.totalBlood = 0;
        this.blood = 0;
        this.costRound = 0;
        this.deadHeroNum = 0;
        this.hurtPoint = 0;
    }
}


public class BattleAssistantComboInfo
{
    public int curAssistantCombo;
    public int maxAssistantCombo;
    public bool IsCastSuccess;
}

public class BattleBuffAttackInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public List<BattleSingleBuffAttackInfo> AttackList = new List<BattleSingleBuffAttackInfo>();
}

public class BattleBuffSyncInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public List<int> BuffList;
}


public class BattleCastSkillInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public int SkillID;
    public bool IsMutliple;
    public List<BattleHeroInfo> CopyHeroList = new List<BattleHeroInfo>();
    public List<BattleRebornHeroInfo> BattleRebornHeroInfoList = new List<BattleRebornHeroInfo>();// 复活英雄id
    public int AttackType;
    public int PursueType;
    public List<BattleSkillAttackInfo> AttackList;
    public List<BattleBuffSyncInfo> BuffSyncList;
}

public class BattleClickSkillInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public int UniqueSkillID;
    public int UniqueSkillColdTime;
    public bool UniqueSkillIsClick;
}

public class BattleHeroSimpleInfo
{
    public int TeamID;
    public int Index;
    public int HeroID;
    public int BloodCurrent;
    public int BloodTotal;
    public int DBloodCurrent;
    public int DBloodTotal;
    public string Name = string.Empty;
    public uint sex = 1;
}

public class BattleLuckyRewardInfo
{
    private FubenLuckyRewardConf _conf;
    public int rewardType;
    public AIHeroInfo heroInfo;
    public int quality;
    public int itemType;
    private int _itemCount;
    public int remainTime;
    public bool isHighestQuality = false;
    public bool IsHadReward = true;//是否已经抽到奖励，如果客户端提示出抽奖失败的奖励，那么就要重置为false，
    // 并且不通知服务器已抽到奖励，然后在战斗结束时可以继续进行抽奖
    public FubenLuckyRewardConf conf
    {
        // Setting the config copies quality, reward type, item type and remaining time into the
        // public fields. isHighestQuality is true only when the config value is exactly 1, and
        // assigning null throws.
        set
        {
            _conf = value;
            quality = _conf.quality;
            rewardType = _conf.rewardType;
            itemType = _conf.itemType;
            remainTime = _conf.remainTime;
            isHighestQuality = _conf.isHighestQuality == 1;
        }
        get { return _conf; }
    }

    public int itemCount
    {
        get
        {
            // Re-reads the count from conf on every get, and throws if conf was never set.
            _itemCount = conf.count;
            return _itemCount;
        }
    }
}

public class BattleRebornHeroInfo
{
    public int replaceIndex;
    public BattleHeroInfo battleHeroInfo;

}

public class BattleRoundCureInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public int AttackType;
    public int BloodChange;
    public int BloodCurrent;
}

/// <summary>
/// Static counters shared by every battle; nothing in this file changes them.
/// </summary>
public class BattleSetInfoFromService
{
    /// <summary>
    /// 总的触发式宝箱子 奖励的数目
    /// </summary>
    public static int triggerRewardCount = 0;//1--3
    /// <summary>
    /// 当前战斗成功的战斗次数
    /// </summary>
    public static int CompCount = 0;
}

public class BattleSingleBuffAttackInfo
{
    public int BuffID;
    public int AttackType;
    public int BloodChange;
    public int BloodCurrent;
}

public class BattleSkillAttackInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public int AttackType;
    public int PursueType;
    public bool IsDodge;
    public bool IsCritical;
    public bool IsAvoidHurt;
    public bool IsAvoidMagicAtk;
    public bool IsAvoidAtk;
    public int BloodChange;
    public int BloodCurrent;
    public int BloodTotal;
    public int DBloodCurrent;
    public int DBloodTotal;
    public List<int> BuffList;
    public List<int> AddBuffList = new List<int>();
    public int BloodChangeType;
    public bool UniqueSkillIsClick;
}

public class BattleTeamUniqueSkillInfo
{
    public int Chakra;//队伍查克拉
    public int MaxChakra;//队伍的查克上限
    public int ClickUseChakra;
    public List<BattleUniqueSkillInfo> UniqueSkillList = new List<BattleUniqueSkillInfo>();//队伍优势英雄技能List
}

public class BattleTriggerRewardModel
{
    /// <summary>
    /// 触发式类型
    /// </summary>
    public int triggerRewardType = 0;
    /// <summary>
    /// 战斗中获得的触发式抽奖的物品信息
    /// </summary>
    public List<BattleLuckyRewardInfo> luckyRewardList;
    /// <summary>
    /// 每场战斗获得的带抽奖的宝箱子数目
    /// </summary>
    public int totalWave = 0;

    /// <summary>
    /// 抽中多少的"银币"类型
    /// </summary>
    public int coinNum = 0;
}

public class BattleUniqueSkillInfo
{
    public BattleHeroSimpleInfo HeroInfo;
    public int UniqueSkillID;
    public int UniqueSkillColdTime;
    public bool UniqueSkillIsClick;
    public bool IsHeroDead;
}

public class ProbabilityItemInfo
{
    public int type;
    public int percent;
}
/// <summary>
/// Raised through BattleAIManager's dispatcher. data holds the payload, for example a Cmd_6205 for
/// BATTLE_REWARD.
/// </summary>
public class BattleEvent : BaseEvent
{	
	public const string BATTLE_REWARD			= "battleReward"; 
    public const string BATTLE_TRIGGER_REWARD_COUNT = "BattleTriggerRewardCount";
	public const string ADD_HP_GUIDE = "ADD_HP_GUIDE";
    public object data;
    public BattleEvent(string type, object data = null) : base(type)
    {
        this.data = data;
    }
}
