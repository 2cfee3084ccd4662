using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs that start in the main city: the program booted (Boot) and logged in
    /// to the city through its own screens (LoginToCityTests.ToCity), the server stand-in pushing
    /// what the job's listeners take; each test ends with a kick back to the login screen.
    /// </summary>
    public class CityJobsTests
    {
        private static void Do(string command)
        {
            LoginToCityTests.Do(command);
        }

        [Fact]
        public void PowerContest_AChallengeInTheCityPopsUpAcceptingShowsTheRivalAndTheEndShowsTheWin()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                LoginToCityTests.ToCity(boot, "duel42", "duel42");
                List<string> sent = Logged(boot);

                // the server tells of a challenge; in the city with no screen open the client starts it
                boot.Server.AddReply("stPinZhanStart_CS -> stPinZhanInfo_SC type=1 lefttime=30 fightPoint=3456 name=rival level=12 charid=777 sex=1 cnt=1");
                boot.Server.Push("stHasPinZhanMsg_SC");
                Assert.True(boot.Run(() => UnityEngine.Object.FindObjectOfType<YingZhanPanel>() != null && UnityEngine.Object.FindObjectOfType<ComparedMinimize>() != null, 5f), "no challenge popup");
                Assert.True(SpinUntil(() => Has(sent, "stPinZhanStart_CS")));

                // accepting opens the details: the rival from the reply beside the player's own role
                Do("click GUIRoot/UILayer/UI_FIGHT_PANEL(Clone)/YingZhan");
                FightComparePanel details = null;
                Assert.True(boot.Run(() => (details = UnityEngine.Object.FindObjectOfType<FightComparePanel>()) != null && details.gameObject.activeInHierarchy, 5f), "no details");
                Assert.Null(UnityEngine.Object.FindObjectOfType<YingZhanPanel>());
                Assert.Equal("rival", Label(details, "ComparedName"));
                Assert.Equal("Lv.12", Label(details, "ComparedLevel"));
                Assert.Equal("3456", Label(details, "ComparedForce"));
                Assert.Equal("duel42", Label(details, "MyName"));
                Do("wait 1.5");
                Assert.Equal("00:00:29", Label(details, "Layer/time"));   // the countdown from the reply's 30 s

                // the rewards of this contest (Xml/pinzhan, row cnt 1): three for a win, then one for a loss
                Do("click GUIRoot/UILayer/UI_FORCE_COMPARE(Clone)/Layer/JiangLi");
                JiangLiPanel rewards = null;
                Assert.True(boot.Run(() => (rewards = UnityEngine.Object.FindObjectOfType<JiangLiPanel>()) != null && rewards.transform.Find("pailie").childCount == 4, 5f), "no rewards");
                Assert.Equal(new[] { 3, 2, 1, 1 }, Counts(rewards.transform.Find("pailie")));

                // the end of the contest: the result screen shows the win
                boot.Server.Push("stPinZhanEnd_SC result=true");
                FightResult result = null;
                Assert.True(boot.Run(() => (result = UnityEngine.Object.FindObjectOfType<FightResult>()) != null && result.gameObject.activeInHierarchy, 5f), "no result");
                Do("wait 0.2");
                Assert.True(result.transform.Find("win").gameObject.activeSelf);
                Assert.False(result.transform.Find("fail").gameObject.activeSelf);
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// A story stage from the city (MainMenu fubenBtn, where a chapter chest not yet claimable lists its items;
        /// the stage with no tries left reset (6212 -> 6213), 挑战: 6200, 6202 -> 6203 0) fights the line-up from the
        /// server (5001 -> 5002) against the stage's bandits on level 10000, with both sides' blood on the fight
        /// screen's top and the locked auto-fight button answering its tip; the AI's win is reported (6204) and the
        /// server's result (6205, two items and their names) shown before the city comes back with the stage list.
        /// </summary>
        [Fact]
        public void StoryStage_TheLineUpFightsToTheResultScreenWithBothSidesBloodAndReturnsToTheCity()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=52");   // the dungeon button shows
                LoginToCityTests.ToCity(boot, "story31", "story31");
                Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("bottomParent/bottomList/fubenBtn").gameObject.activeSelf, 5f), "no dungeon button");
                List<string> sent = Logged(boot);
                boot.Server.AddReply("6200 -> 6201 uint:1 uint:10101 uint:1 uint:0 uint:0");   // stage 10101: one star, no tries left
                boot.Server.AddReply("6212 -> 6213 uint:10101 uint:1 uint:5 uint:1 ubyte:0");   // reset: 5 tries, one reset used
                boot.Server.AddReply("6200 -> 6209 uint:0");
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);   // no reinforcement skill
                heroes.WriteUnsignedInt(2u);
                Engine.Hero(heroes, 1, 2000, 10, 1, 1, 0, 0, 5000, 3000, 600001);   // 900 blood each
                Engine.Hero(heroes, 2, 2001, 8, 1, 2, 0, 0, 4000, 2000, 600001);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                boot.Server.AddReply("6202 -> 6203 ubyte:0 uint:10101");
                // the win: 3 stars, exp 77, actor exp 88, coin 99, no first elite pass, four hero flags, items 1001 x2 and 21001 x1
                boot.Server.AddReply("6204 -> 6205 uint:10101 uint:3 uint:77 uint:88 uint:99 ubyte:0 ubyte:2 uint:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0 uint:1001 uint:2 uint:21001 uint:1");

                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/fubenBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PT_FUBEN(Clone)/Panel/nameLabel \"山道初战\""), 5f), "no story stage");
                // a chapter chest not claimable yet (no chest states from 6209) lists its items (Conf/fubenReward chapter 1, box 2)
                Do("click GUIRoot/UILayer/UI_FUBEN(Clone)/pt/ptRoot/UI_PT_CHAPTER(Clone)/bonus");
                Do("click GUIRoot/UILayer/UI_FUBEN(Clone)/pt/ptBonus/rewardBox1");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_REWARD_LIST_PANEL(Clone)/itemGrid/ItemGrid(Clone)/count \"x5\""), 5f), "no chest list");
                Do("click GUIRoot/UILayer/UI_REWARD_LIST_PANEL(Clone)/CloseButtonByAuto/button");
                Do("wait 2");   // the menu's buttons rest 2 s after a tap
                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/fubenBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PT_FUBEN(Clone)/Panel/nameLabel \"山道初战\""), 5f), "no story stage");
                Do("click GUIRoot/UILayer/UI_FUBEN(Clone)/pt/ptRoot/UI_PT_FUBEN(Clone)");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_FUBEN_ENTER), 5f), "no stage screen");
                // a V2 role resets the stage's tries (Conf/vip: 2 resets; Xml/sysMassive reset_elite_fb: 20 the first)
                Global.ActorInfo.VipLevel = 2;
                Global.ActorInfo.Diamand = 100;
                Do("click GUIRoot/UILayer/UI_FUBEN_ENTER(Clone)/chongzhiButton");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("是否花费20元宝"), 5f), "no reset's cost");
                Do("click GUIRoot/UILayer/UI_ALERT_1(Clone)/okBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("剩余次数：5/5"), 5f), "no reset");
                Do("click GUIRoot/UILayer/UI_FUBEN_ENTER(Clone)/enterButton");
                AppModule fight = null;
                Assert.True(boot.Run(() => (fight = ModuleManager.GetModuleByType(ModuleEnum.UI_Fight)) != null
                    && Label(fight, "FightUI/Top/RightBloodTxt").EndsWith("/1800"), 15f),
                    "no fight of the line-up\n" + string.Join("\n", sent));
                Assert.Equal(2000, FightManager.Instance.GetHero(0, BattleTeamType.MY_TEAM).GetComponent<ActionAnimation>().HeroId);
                Assert.Equal(2001, FightManager.Instance.GetHero(1, BattleTeamType.MY_TEAM).GetComponent<ActionAnimation>().HeroId);
                Assert.Equal(340001, FightManager.Instance.GetHero(0, BattleTeamType.ENEMY_TEAM).GetComponent<ActionAnimation>().HeroId);
                Assert.EndsWith("/4000", Label(fight, "FightUI/Top/LeftBloodTxt"));   // four bandits of 1000 against two heroes of 900

                // auto fight opens at level 5 (Conf/appOpen 54): the level-1 role gets the tip
                List<string> log = new List<string>();
                Application.LogCallback onLog = (text, trace, type) => log.Add(text);
                Application.logMessageReceived += onLog;
                Do("click GUIRoot/UILayer/UI_Fight(Clone)/FightUI/Bottom1/UISprite_1");
                Application.logMessageReceived -= onLog;
                Assert.Contains("ShowSimplePop 等级达到5级后开启", log);

                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BATTLE_RESULT), 240f), "no result\n" + string.Join("\n", sent));
                Assert.True(SpinUntil(() => Has(sent, "<<< 6204 (16 bytes)")), "no win reported");
                AppModule result = ModuleManager.GetModuleByType(ModuleEnum.UI_BATTLE_RESULT);
                ItemGrid reward = null;
                Assert.True(boot.Run(() => (reward = result.GetComponentInChildren<ItemGrid>()) != null, 5f), "no reward");
                Assert.Equal(2, reward.Info.Count);
                Assert.Equal("99", Label(result, "WinSprite/oldReward/num"));
                Assert.True(boot.Run(() => result.transform.Find("WinSprite/itemNameGrid/Label_1").gameObject.activeInHierarchy, 5f), "no second item's name");
                Assert.Contains("金疮药", Label(result, "WinSprite/itemNameGrid/Label_0"));
                Assert.Contains("大还丹", Label(result, "WinSprite/itemNameGrid/Label_1"));
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene, 20f), "not back in the city");
                // a stage fought before (a star) reopens the stage list once the city has loaded (FubenPanel)
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_FUBEN), 10f), "no stage list");
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// The team dungeon from the city's calendar (activity 116): the stages of Xml/miss_team.xml, no tries left in
        /// red with the code's refusal; with tries left 进入战斗 fights stage 70002 with the line-up, and the win sends
        /// the team count (stReqAddTMCount_CS) before the finish (6204), shows the server's result (6205) and
        /// returns to the team dungeon.
        /// </summary>
        [Fact]
        public void TeamDungeon_ListsTheStagesRefusesWithNoTriesAndAWonFightSendsTheCountAndFinish()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=57,80");   // the team dungeon, the calendar
                boot.Server.AddReply("stReqAllActivityInfo_CS -> stAckActivityInfo_SC liveness_index=1 baseInfo[0].act_id=116 baseInfo[0].isOpen=true baseInfo[0].total_cnt=5");
                boot.Server.AddReply("stReqTMCountLeft_CS -> stRetTMCountLeft_SC left_count=0");
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);   // no reinforcement skill
                heroes.WriteUnsignedInt(2u);
                Engine.Hero(heroes, 1, 2000, 10, 1, 1, 0, 0, 5000, 3000, 600001);
                Engine.Hero(heroes, 2, 2001, 8, 1, 2, 0, 0, 4000, 2000, 600001);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                // the win: 3 stars, exp 40, actor exp 50, coin 60, no first elite pass, four hero flags, item 1001 x3
                boot.Server.AddReply("6204 -> 6205 uint:70002 uint:3 uint:40 uint:50 uint:60 ubyte:0 ubyte:1 uint:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0 uint:1001 uint:3");
                LoginToCityTests.ToCity(boot, "team36", "team36");
                List<string> sent = Logged(boot);
                Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("bottomParent/bottomList/wanfaBtn").gameObject.activeSelf, 5f), "no calendar button");
                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/wanfaBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("ActiveItem(Clone)/ParticipateBtn"), 5f), "no calendar");
                Do("click GUIRoot/UILayer/UI_ACTIVE(Clone)/scrollView/itemGrid/ActiveItem(Clone)/ParticipateBtn");
                TeamFubenPanel panel = null;
                Assert.True(boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<TeamFubenPanel>()) != null && Label(panel, "fubenCountTxt") == "[FF0000]0[-]/5", 5f), "no team dungeon");
                Assert.Equal(2, panel.transform.Find("listPanel/btnGrid").childCount);   // miss_team.xml: stages 70001, 70002
                Assert.True(panel.transform.Find("bgTexture/bg13001").gameObject.activeSelf);
                List<string> log = new List<string>();
                Application.LogCallback onLog = (text, trace, type) => log.Add(text);
                Application.logMessageReceived += onLog;
                Do("click GUIRoot/UILayer/UI_TEAM_FUBEN_PANEL(Clone)/startBtn");
                Application.logMessageReceived -= onLog;
                Assert.Contains("ShowSimplePop 今日挑战次数已用完！", log);

                boot.Server.Push("stRetTMCountLeft_SC left_count=2");
                Assert.True(boot.Run(() => Label(panel, "fubenCountTxt") == "2/5", 5f), "no tries");
                Do("click GUIRoot/UILayer/UI_TEAM_FUBEN_PANEL(Clone)/listPanel/btnGrid/2");
                Do("click GUIRoot/UILayer/UI_TEAM_FUBEN_PANEL(Clone)/startBtn");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BATTLE_RESULT), 240f), "no result\n" + string.Join("\n", sent));
                int count = sent.FindIndex(l => l.Contains("stReqAddTMCount_CS")), finish = sent.FindIndex(l => l.Contains("<<< 6204"));
                Assert.True(count >= 0 && finish > count, "no count before the finish");
                AppModule result = ModuleManager.GetModuleByType(ModuleEnum.UI_BATTLE_RESULT);
                ItemGrid reward = null;
                Assert.True(boot.Run(() => (reward = result.GetComponentInChildren<ItemGrid>()) != null, 5f), "no reward");
                Assert.Equal(3, reward.Info.Count);
                Assert.Equal("60", Label(result, "WinSprite/oldReward/num"));
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_TEAM_FUBEN_PANEL), 30f), "not back at the team dungeon");
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// The ranked duel from the calendar's 技巧竞技: the own rank from the server (6221) and the robots the
        /// server names (6225, type 0: each shows its rank bracket's fight, Conf/robitRank, its power by sysMassive's
        /// fight_point_coe); a robot challenged (6226 -> 6227) is fought on its fight (enemy type 4), and the win shows
        /// the duel's result, asks the server for it (6236) and shows the rank change it answers (6237).
        /// </summary>
        [Fact]
        public void SkillArena_TheRankAndTheRobotsFromTheServerAndAWonDuelShowsTheRankChangeItReports()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=80");   // the calendar
                boot.Server.AddReply("stReqAllActivityInfo_CS -> stAckActivityInfo_SC liveness_index=1 baseInfo[0].act_id=105 baseInfo[0].isOpen=true baseInfo[0].total_cnt=5");
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);
                heroes.WriteUnsignedInt(2u);
                Engine.Hero(heroes, 1, 2000, 10, 1, 1, 0, 0, 5000, 3000, 600001);
                Engine.Hero(heroes, 2, 2001, 8, 1, 2, 0, 0, 4000, 2000, 600001);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                boot.Server.AddReply("5018 -> 5019 uint:1 ushort:1 hex:" + Convert.ToHexString(heroes.ToArray()[4..]));   // the attack line-up
                boot.Server.AddReply("5016 -> 5017 ushort:2 uint:0 ulong:1 ulong:2" + string.Concat(Enumerable.Repeat(" ulong:0", 11)) + " uint:5000");
                boot.Server.AddReply("stReqCompSkillList_CS -> stRetCompSkillList_SC");
                // rank 12, score 300, cost 0, diamond 0, 4 tries left, power 5000, bought 0, score reward not taken
                boot.Server.AddReply("6220 -> 6221 uint:12 uint:300 uint:0 uint:0 uint:4 uint:5000 uint:0 ubyte:0 uint:0");
                boot.Server.AddReply("6224 -> 6225 ubyte:0 ubyte:0 ubyte:3 ubyte:0 uint:15 ulong:0 ubyte:0 uint:60 ulong:0 ubyte:0 uint:150 ulong:0");
                boot.Server.AddReply("6226 -> 6227 ubyte:0");
                // the win's result: ranks 12 -> 5, exp 100, gold 200, gem 30, top 5, up 7, the names, a robot
                boot.Server.AddReply("6236 -> 6237 ubyte:0 uint:12 uint:5 uint:100 uint:200 uint:30 uint:5 uint:7 utf33:me utf33:%E6%93%82%E5%8F%B0%E9%AB%98%E6%89%8B ubyte:1 ubyte:0");
                LoginToCityTests.ToCity(boot, "duel40", "duel40");
                List<string> sent = Logged(boot);
                Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("bottomParent/bottomList/wanfaBtn").gameObject.activeSelf, 5f), "no calendar button");
                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/wanfaBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ACTIVE(Clone)/bottom/currentActiveNum \"0\""), 5f), "no calendar with the server's activities");
                Do("click GUIRoot/UILayer/UI_ACTIVE(Clone)/top/jingjiBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("ActiveItem(Clone)/ParticipateBtn"), 5f), "no PvP tab");
                Do("click GUIRoot/UILayer/UI_ACTIVE(Clone)/scrollView/itemGrid/ActiveItem(Clone)/ParticipateBtn");
                QualifyingPanel panel = null;
                Assert.True(boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<QualifyingPanel>()) != null && Label(panel, "Layer/info/3/rank") == "150", 5f), "no opponents");
                Assert.Equal("12", Label(panel, "Layer/info/0/rank"));
                Assert.Equal("剩余次数:4", Label(panel, "Layer/topContainer/shengyucishu/UILabel_39"));
                Assert.Equal(new[] { "擂台高手", "擂台高手", "擂台新秀" }, new[] { 1, 2, 3 }.Select(i => Label(panel, "Layer/info/" + i + "/name")));
                Assert.Equal("1650", Label(panel, "Layer/info/3/force"));   // three bandits' stats by sysMassive's fight_point_coe

                Do("click GUIRoot/UILayer/UI_Qualifying(Clone)/Layer/btns/1");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_FORMATION_COMPARE(Clone)/fightSprite"), 5f), "no line-ups");
                Do("click GUIRoot/UILayer/UI_FORMATION_COMPARE(Clone)/fightSprite");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ALERT(Clone)/cancelBtn"), 5f), "no alert on the line-up's count (5019)");
                Do("click GUIRoot/UILayer/UI_ALERT(Clone)/cancelBtn");   // "上阵人数不足4人是否继续？": 战斗
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no duel");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Qualifying_success), 150f), "no duel result");
                Assert.True(boot.Run(() => Has(sent, "<<< 6236") && UIScreen.Describe().Contains("success1/down/UILabel_13 \"12\""), 5f), "no rank change");
                Assert.Contains("UI_Qualifying_success(Clone)/Layer6/success1/up/UILabel_12 \"5\"", UIScreen.Describe());
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// The match battle queued alone: the server's bot match (40671) picks by turns (the own by 随机选择), the
        /// server's line-ups (6737) and the formation lead to the versus screen, which names the bot by its actor hero
        /// (the hero table's 女侠; only the player's own actor, 5010, takes the role name); the fight that follows is the
        /// match's (enemy type 14): its win is reported (6738) and the server's result (6741) shown.
        /// </summary>
        [Fact]
        public void MatchBattle_QueuedAloneTheVersusScreenNamesTheBotAndTheWonFightShowsTheMatchResult()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=80");   // the calendar
                boot.Server.AddReply("stReqAllActivityInfo_CS -> stAckActivityInfo_SC liveness_index=1 baseInfo[0].act_id=106 baseInfo[0].isOpen=true baseInfo[0].total_cnt=5");
                boot.Server.AddReply("6710 -> 6711 uint:2 ubyte:0 uint:4 uint:7 ubyte:0 uint:0 ubyte:5 ubyte:10");
                boot.Server.AddReply("6710 -> 6712 ubyte:2 uint:91");
                boot.Server.AddReply("6710 -> 6713 uint:2 uint:3001 uint:3003");   // this week's free heroes: four to pick from
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);
                heroes.WriteUnsignedInt(3u);
                foreach (int h in new[] { 2000, 3002, 3004 })
                    Engine.Hero(heroes, (ulong)h, h, 30, 1, h == 2000 ? 1 : 0, 0, 0, 5000, 3000, 600001);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                ByteArray sides = new ByteArray();   // the bot's four (its actor 2001 first), then the own four
                sides.WriteUnsignedByte(4u);
                sides.WriteUnsignedByte(4u);
                foreach (int h in new[] { 2001, 3001, 3002, 3004 })
                    Engine.Hero(sides, (ulong)(900 + h), h, 30, 1, 1, 0, 0, 3000, 100, 600001);
                foreach (int h in new[] { 2000, 3001, 3002, 3003 })
                    Engine.Hero(sides, (ulong)h, h, 30, 1, 1, 0, 0, 5000, 3000, 600001);
                boot.Server.AddReply("6740 -> 6737 hex:" + Convert.ToHexString(sides.ToArray()));
                boot.Server.AddReply("6742 -> 6739 ubyte:3 uint:3001 ulong:3001 uint:3002 ulong:3002 uint:3003 ulong:3003");
                boot.Server.AddReply("stReqCompSkillList_CS -> stRetCompSkillList_SC");
                boot.Server.AddReply("5016 -> 5017 ushort:5 uint:0 ulong:2000 ulong:3001 ulong:3002 ulong:3003" + string.Concat(Enumerable.Repeat(" ulong:0", 9)) + " uint:9000");
                boot.Server.AddReply("6738 -> 6741 utf33:match41 uint:10 ubyte:1 utf33:bot uint:10 ubyte:0 ubyte:2 ubyte:9");
                LoginToCityTests.ToCity(boot, "match41", "match41");
                List<string> sent = Logged(boot);
                ByteArray actor = new ByteArray();
                actor.WriteUnsignedShort(0);
                boot.Server.Push("5010 hex:" + Convert.ToHexString(Engine.Hero(actor, 2000, 2000, 30, 1, 1, 0, 1000, 5000, 3000, 600001).ToArray()));
                Assert.True(boot.Run(() => Global.ActorHeroInfo != null && MainMenu.Instance.transform.Find("bottomParent/bottomList/wanfaBtn").gameObject.activeSelf, 5f), "no calendar button");
                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/wanfaBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ACTIVE(Clone)/bottom/currentActiveNum \"0\""), 5f), "no calendar with the server's activities");
                Do("click GUIRoot/UILayer/UI_ACTIVE(Clone)/top/jingjiBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("ActiveItem(Clone)/ParticipateBtn"), 5f), "no PvP tab");
                Do("click GUIRoot/UILayer/UI_ACTIVE(Clone)/scrollView/itemGrid/ActiveItem(Clone)/ParticipateBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PIPEI_FIRST(Clone)/pipeiSprite"), 5f), "no match screen");
                Do("click GUIRoot/UILayer/UI_PIPEI_FIRST(Clone)/pipeiSprite");
                Assert.True(boot.Run(() => Has(sent, "<<< 40670"), 5f), "not queued");
                boot.Server.Push("40671");   // matched with a bot
                for (int turn = 0; turn < 2; turn++)
                {
                    Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PIPEI_SELECT_PVE(Clone)/okSprite"), 30f), "no own pick");
                    if (turn == 1)   // the second own pick takes as many heroes as its notice says: one fewer leaves OK shut
                    {
                        PipeisaiSelectPanel_PVE pick = UnityEngine.Object.FindObjectOfType<PipeisaiSelectPanel_PVE>();
                        Transform lib = pick.transform.Find("heroPanel/heroGrid");
                        int need = int.Parse(new string(Label(pick, "selectNotice/noticeLabel").Where(char.IsDigit).ToArray()));
                        for (int i = 0, tapped = 0; tapped < need - 1; i++)
                            if (!lib.GetChild(i).GetComponent<PipeisaiSelectGrid>().SelectSprite.gameObject.activeSelf)
                            {
                                UICamera.Tap(lib.GetChild(i).Find("HeroGrid(Clone)").gameObject);
                                tapped++;
                            }
                        Assert.False(UICamera.TakesTaps(pick.transform.Find("okSprite").gameObject), "OK open with " + (need - 1) + " of " + need);
                    }
                    Do("click GUIRoot/UILayer/UI_PIPEI_SELECT_PVE(Clone)/randomSprite");
                    Do("click GUIRoot/UILayer/UI_PIPEI_SELECT_PVE(Clone)/okSprite");
                }
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PIPEI_FORMATION(Clone)/okSprite") && Has(sent, "<<< 5016"), 30f), "no formation");
                Do("click GUIRoot/UILayer/UI_PIPEI_FORMATION(Clone)/okSprite");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PIPEI_ENTER(Clone)/enemyLabel"), 5f), "no versus screen");
                Assert.Contains("UI_PIPEI_ENTER(Clone)/enemyLabel \"女侠\"", UIScreen.Describe());
                Assert.Contains("UI_PIPEI_ENTER(Clone)/self/hero_0/nameLabel \"match41\"", UIScreen.Describe());
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BATTLE_RESULT_PIPEISAI), 150f), "no match result");
                Assert.True(Has(sent, "<<< 6738"));
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// A fight the server runs (stRetBattleAtk_SC pushed in the city) plays its round packages as they come:
        /// each fstate (HAND_IN, CHANGE_ROUND, ROUND) as the step that plays the list BattlePVPManager fills, the
        /// top HP following each package, a buff's damage (Conf/buff), a heroine's attack (sex 2's skillProc), the round
        /// sync's number on screen, a unique skill's button sending stReqBattleUseSkill_CS, a combined entry (a Type 7 skill) showing
        /// UI_FIT_SKILL_PANEL, then its reward on the win screen.
        /// </summary>
        [Fact]
        public void ServerFight_EachRoundPackagePlaysAndTheTopHpFollowsIt()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                LoginToCityTests.ToCity(boot, "pvp39", "pvp39");
                List<string> sent = Logged(boot);
                // battle 77 (type 1 on stage 10101, base type 1): my 900/1000 and 500/600 against 700/800 and 650/700
                string side = "btinfo[{0}].camp={1} btinfo[{0}].bthero[0].baseid=2000 btinfo[{0}].bthero[0].pos=1 btinfo[{0}].bthero[0].hp={2} "
                    + "btinfo[{0}].bthero[0].maxhp={3} btinfo[{0}].bthero[1].baseid=2001 btinfo[{0}].bthero[1].pos=2 btinfo[{0}].bthero[1].hp={4} btinfo[{0}].bthero[1].maxhp={5} "
                    + "btinfo[{0}].bthero[0].sex=1 btinfo[{0}].bthero[1].sex=2 ";
                boot.Server.Push("stRetBattleAtk_SC ret=0 battletype=1 battleid=77 fbid=10101 selfcamp=1 round=1 base_type=1 wave_sum=1 btinfo[0].charid=10001 "
                    + string.Format(side, 0, 1, 900, 1000, 500, 600) + string.Format(side, 1, 2, 700, 800, 650, 700));
                AppModule fight = null;
                Assert.True(boot.Run(() => (fight = ModuleManager.GetModuleByType(ModuleEnum.UI_Fight)) != null && Has(sent, "stReqBattleTurnAtkPKG_CS"), 15f), "no server fight");
                Assert.Equal("1400/1600", Label(fight, "FightUI/Top/RightBloodTxt"));
                Assert.Equal("1350/1500", Label(fight, "FightUI/Top/LeftBloodTxt"));

                string hit = "stRetBattleTurnAtkPKG_SC battletype=1 battleid=77 round={0} fstate={1} camp={2} pos={3} skillid=600001 atk_type=1 "
                    + "rdef[0].camp={4} rdef[0].pos={5} rdef[0].hp_type=1 rdef[0].change_hp={6} rdef[0].change_type=1 rdef[0].cur_hp={7} rdef[0].total_hp={8}";
                boot.Server.Push(string.Format(hit, 1, BattleActionType.HAND_IN, 1, 1, 2, 1, 300, 400, 800));   // my hero hits theirs: 700 -> 400
                Assert.True(boot.Run(() => Label(fight, "FightUI/Top/LeftBloodTxt") == "1050/1500", 10f), "round 1 not played: " + Label(fight, "FightUI/Top/LeftBloodTxt"));
                boot.Server.Push("stBattleBuffEffectPKG_SC battletype=1 battleid=77 round=1 fstate=2 hbeffs[0].camp=2 hbeffs[0].pos=1 hbeffs[0].cur_hp=350 "
                    + "hbeffs[0].total_hp=800 hbeffs[0].beffs[0].buffid=920001 hbeffs[0].beffs[0].hp_type=1 hbeffs[0].beffs[0].change_hp=50 hbeffs[0].beffs[0].cur_hp=350");   // a burn: 400 -> 350
                Assert.True(boot.Run(() => Label(fight, "FightUI/Top/LeftBloodTxt") == "1000/1500", 10f), "the buff not played");
                boot.Server.Push("stSyncBattleRound_SC round=2 power=40 skills[0].pos=1 skills[0].skillid=620001");   // hero 1's unique skill ready
                boot.Server.Push(string.Format(hit, 2, BattleActionType.CHANGE_ROUND, 2, 2, 1, 2, 120, 380, 600));   // theirs hits mine: 500 -> 380
                Assert.True(boot.Run(() => Label(fight, "FightUI/Top/RightBloodTxt") == "1280/1600", 10f), "round 2 not played");
                Assert.Equal("2", Label(fight, "FightUI/Top/RoundTxt"));
                boot.Server.AddReply("stReqBattleUseSkill_CS -> stRetBattleUseSkill_SC battletype=1 battleid=77 camp=1 pos=1 round_cd=3 cur_power=40");
                Do("wait 2");
                UICamera.Tap(fight.transform.Find("FightUI/Bottom1/Skill/Grid/Skill_0/Container").gameObject);
                Assert.True(boot.Run(() => Has(sent, "stReqBattleUseSkill_CS"), 5f), "no unique skill request");
                boot.Server.Push(string.Format(hit, 2, BattleActionType.ROUND, 1, 2, 2, 2, 50, 600, 700));   // a passive: 650 -> 600
                Assert.True(boot.Run(() => Label(fight, "FightUI/Top/LeftBloodTxt") == "950/1500", 10f), "the passive not played");
                boot.Server.Push(string.Format(hit, 2, BattleActionType.HAND_IN, 1, 1, 2, 1, 350, 0, 800).Replace("600001", "920001"));   // the combined entry: 350 -> 0
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_FIT_SKILL_PANEL), 10f), "no combined entry's panel");
                Assert.True(boot.Run(() => Label(fight, "FightUI/Top/LeftBloodTxt") == "600/1500", 10f), "the combined entry not played");
                boot.Server.Push(string.Format(hit, 2, BattleActionType.ROUND, 2, 2, 1, 1, 100, 800, 1000));   // theirs hits my hero 1 (no buffs): 900 -> 800
                Assert.True(boot.Run(() => Label(fight, "FightUI/Top/RightBloodTxt") == "1180/1600", 10f), "the hit on my hero 1 not played");
                boot.Server.Push(string.Format(hit, 2, BattleActionType.ROUND, 2, 2, 1, 1, 100, 700, 1000)
                    + " rdef[0].cur_buffs.buffids=920002,920001 rdef[0].add_bufs=920002,920001");   // then stuns and burns him: his skill shows blocked
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("Skill_0/Container/Block"), 10f), "the stun does not block my hero 1's skill");

                boot.Server.Push("stSendBattleReward_SC battle_type=1 rwds.rwd[0].itemid=1001 rwds.rwd[0].num=2");
                boot.Server.Push("stBattleOver_SC reason=1 star=3 win_camp=1");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_TEAM_FUBEN_WIN_PANEL), 15f), "no win screen");
                Assert.Equal("x2", Label(ModuleManager.GetModuleByType(ModuleEnum.UI_TEAM_FUBEN_WIN_PANEL), "rewardGrid/ItemGrid(Clone)/count"));
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene, 20f), "not back in the city");
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// A lost fight's result screen (UI_BATTLE_RESULT's fail links): 强化装备 queues the equipment for the city, which
        /// shows it once the map has its camera (a bundle, as the stage list); closed, the city walks on a tap.
        /// </summary>
        [Fact]
        public void LostFight_StrengthenEquipmentOpensTheEquipmentInTheCityWhichThenWalksOnATap()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                LoginToCityTests.ToCity(boot, "lost38", "lost38");
                List<string> sent = Logged(boot);
                boot.Server.Push("stRetBattleAtk_SC ret=0 battletype=1 battleid=78 fbid=10101 selfcamp=1 round=1 base_type=1 wave_sum=1 btinfo[0].camp=1 "
                    + "btinfo[0].bthero[0].baseid=2000 btinfo[0].bthero[0].pos=1 btinfo[0].bthero[0].hp=100 btinfo[0].bthero[0].maxhp=900 "
                    + "btinfo[1].camp=2 btinfo[1].bthero[0].baseid=2000 btinfo[1].bthero[0].pos=1 btinfo[1].bthero[0].hp=900 btinfo[1].bthero[0].maxhp=900");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Fight), 15f), "no fight");
                boot.Server.Push("stBattleOver_SC reason=1 win_camp=2");
                AppModule result = null;
                Assert.True(boot.Run(() => (result = ModuleManager.GetModuleByType(ModuleEnum.UI_BATTLE_RESULT)) != null
                    && result.transform.Find("FailSprite").gameObject.activeInHierarchy, 15f), "no fail screen");
                Do("click GUIRoot/UILayer/UI_BATTLE_RESULT(Clone)/FailSprite/icon1");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_NEW_EQUIP)
                    && ModuleManager.GetModuleByType(ModuleEnum.UI_NEW_EQUIP) != null, 20f), "no equipment in the city");
                Assert.NotNull(SceneManager.Instance.MapScene.MapCameraController);
                ModuleManager.Hide(ModuleEnum.UI_NEW_EQUIP);
                Do("wait 1");
                Do("click MainCamera");
                Assert.True(boot.Run(() => Has(sent, "stSyncSceneUserMove_CSC"), 5f), "the city does not walk");
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// The hero dungeon's challenge (HeroFubenPanel: 6402 -> 6403 0) starts a turn-based battle with the
        /// player's line-up (5001 -> 5002) against the stage's dungeon group (Conf/fuben 30001): level 10000,
        /// the fight screen, both camps on the field and the client AI fighting; a retreat reports the loss and
        /// returns to the hero dungeon.
        /// </summary>
        [Fact]
        public void HeroDungeonBattle_TheChallengeFightsTheLineUpAgainstTheStagesGroupARetreatReportsTheLossAndAWinShowsItsItems()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                LoginToCityTests.ToCity(boot, "fight38", "fight38");
                List<string> sent = Logged(boot);
                boot.Server.AddReply("6410 -> 6401 ubyte:0 ubyte:1 ubyte:1");   // no record, at stage 1, one reset
                boot.Server.AddReply("6402 -> 6403 ubyte:0");                    // may enter
                // the line-up (HeroInfo's record): the player's hero 2000 in slot 1
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);            // no reinforcement skill
                heroes.WriteUnsignedInt(1u);
                heroes.WriteUnsignedLong(1UL);
                foreach (uint v in new uint[] { 2000, 10, 1, 7, 1 })   // hero, level, star, quality, slot
                    heroes.WriteUnsignedInt(v);
                heroes.WriteUnsignedLong(0UL);
                heroes.WriteUnsignedLong(0UL);
                foreach (uint v in new uint[] { 5000, 20000, 20000, 3000, 0, 100, 100, 200, 0, 0, 0, 0, 1, 600001 })   // force, blood now/max, attack .. control, one skill
                    heroes.WriteUnsignedInt(v);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                HeroFubenPanel panel = null;
                ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN);
                Assert.True(boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<HeroFubenPanel>()) != null && Has(sent, "<<< 6410")
                    && Label(panel, "bottom/countTxt") == "1", 5f), "no hero dungeon with the server's stage (6401)");
                Do("wait 0.5");

                UICamera.Tap(panel.transform.Find("bottom/tiaozhanBtn").gameObject);
                Assert.True(boot.Run(() => Application.loadedLevelName == "10000" && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Fight), 10f),
                    "no battle\n" + string.Join("\n", sent));
                // the player's hero stands in slot 1 of the own camp, the stage's bandits on the other side
                GameObject hero = null;
                Assert.True(boot.Run(() => (hero = FightManager.Instance.GetHero(0, BattleTeamType.MY_TEAM)) != null, 5f), "the line-up's hero is not on the field");
                Assert.Equal(2000, hero.GetComponent<ActionAnimation>().HeroId);
                Assert.Equal(340001, FightManager.Instance.GetHero(0, BattleTeamType.ENEMY_TEAM).GetComponent<ActionAnimation>().HeroId);
                Assert.True(AIManager.IsFighting);

                // leaving mid-fight (the retreat's confirm) reports a loss (6404, 1) and returns to the city's hero dungeon
                FightManager.Instance.Quit(true);
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_HERO_FUBEN), 20f), "not back at the hero dungeon");
                Assert.True(SpinUntil(() => Has(sent, "<<< 6404 (1 bytes)")), "no loss reported");
                Assert.False(AIManager.IsFighting);

                // a second challenge fought to its end: the hero's normal attacks (600001, on the other team) beat
                // the bandits, the win is reported (6404, 0) and the server's stage reward (6405) shown
                boot.Server.AddReply("6404 -> 6405 ubyte:2 ubyte:2 uint:100 uint:200 ubyte:2 uint:1001 uint:3 uint:21001 uint:2");   // best/now stage 2, gold, exp, two items
                bool won = false;
                Action<BaseEvent> onWin = e => won = true;
                FightManager.AddEventListener(FightResultEvent.Win, onWin);
                Assert.True(boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<HeroFubenPanel>()) != null && Label(panel, "bottom/countTxt") == "1", 5f), "no hero dungeon");
                Do("wait 0.5");
                UICamera.Tap(panel.transform.Find("bottom/tiaozhanBtn").gameObject);
                Assert.True(boot.Run(() => AIManager.IsFighting && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Fight), 10f), "no second battle");
                Assert.True(boot.Run(() => won && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_EXAM_BATTLE_RESULT), 240f),
                    "the fight does not end in a win\n" + string.Join("\n", sent));
                FightManager.RemoveEventListener(FightResultEvent.Win, onWin);
                lock (sent)
                    Assert.Equal(2, sent.FindAll(l => l.Contains("<<< 6404 (1 bytes)")).Count);   // the retreat's and the win's
                Assert.Equal(100u, HeroFubenProxy.Instance.heroFubenRewardModel.gold);
                // the win screen shows both items, each in its slot with its icon and count, and no third slot
                Transform rewards = UnityEngine.Object.FindObjectOfType<HeroFubenResultPanel>().transform.Find("WinSprite/Rewards");
                Assert.True(boot.Run(() => rewards.gameObject.activeInHierarchy && rewards.GetChild(1).gameObject.activeSelf
                    && rewards.GetChild(1).Find("icon").GetComponent<UITexture>().mainTexture != null, 10f), "no rewards shown");
                Assert.Equal(new[] { "1001 x3", "21001 x2" }, new[] { 0, 1 }.Select(i => rewards.GetChild(i).GetComponent<ItemGrid>())
                    .Select(g => g.Info.ID + " " + g.Label));
                Assert.NotNull(rewards.GetChild(0).Find("icon").GetComponent<UITexture>().mainTexture);
                Assert.False(rewards.GetChild(2).gameObject.activeSelf);
                Assert.False(AIManager.IsFighting);
                ModuleManager.Hide(ModuleEnum.UI_HERO_FUBEN);
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// The line-up tutorial's 阵容试用 fights its page's heroes (Conf/MatchingLineUp) against stage 71201's
        /// sparring NPCs, whose figures the server gives (stReqNpcConf_CS); a win, and after stronger figures a loss, each
        /// end back in the city on the tutorial.
        /// </summary>
        [Fact]
        public void LineUpTutorial_EachPagesTrialFightsItsHeroesAndAWinAndALossEndOnTheTutorial()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                string figures = "stRetNpcConf_SC" + string.Concat(new[] { 1, 2, 3 }.Select(k => string.Format(
                    " npc_list[{0}].npc=91200{1} npc_list[{0}].atk={{0}} npc_list[{0}].def=20 npc_list[{0}].blood={{1}} npc_list[{0}].blood_current={{1}} npc_list[{0}].speed={{2}}", k - 1, k)));
                boot.Server.AddReply("stReqNpcConf_CS -> " + string.Format(figures, 10, 100, 0));   // weak sparring partners
                LoginToCityTests.ToCity(boot, "tutor21", "tutor21");
                ByteArray actor = new ByteArray();
                actor.WriteUnsignedShort(0);
                boot.Server.Push("5010 hex:" + Convert.ToHexString(Engine.Hero(actor, 1, 2000, 20, 1, 5, 0, 0, 5000, 3000, 600001).ToArray()));   // level 20: past the trial's level 10
                Assert.True(boot.Run(() => Global.ActorInfo.Level == 20, 5f), "no actor");
                Do("click UI_MainMenu(Clone)/bottomParent/bottomList/zhenxingBtn");
                Assert.True(boot.Run(() => ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION) != null, 5f), "no line-up");
                Do("click GUIRoot/UILayer/UI_FORMATION(Clone)/formationTutorialBtn");
                foreach (int[] page in new[] { new[] { 2000, 3002, 3003 }, new[] { 2000, 3001, 3004 } })
                {
                    bool won = page[1] == 3002;
                    if (!won)
                    {
                        boot.Server.Push(string.Format(figures, 9000, 5000, 100));   // now they outmatch the line-up
                        Assert.True(boot.Run(() => ConfigManager.Instance.npcMap[912003].Blood == 5000, 5f), "no stronger figures");
                        Do("click GUIRoot/UILayer/UI_FORMATION_TUTORIAL_PANEL(Clone)/nextBtn");
                    }
                    Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_FORMATION_TUTORIAL_PANEL(Clone)/titleTxt \"" + (won ? "攻守兼备" : "快攻") + "\""), 5f), "no page");
                    string end = null;
                    Action<BaseEvent> onEnd = e => end = e.Type;
                    FightManager.AddEventListener(FightResultEvent.Win, onEnd);
                    FightManager.AddEventListener(FightResultEvent.Fail, onEnd);
                    Do("click GUIRoot/UILayer/UI_FORMATION_TUTORIAL_PANEL(Clone)/MatchingBtn");
                    Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Fight)
                        && FightManager.Instance.GetHeroActionList(HeroCampType.self).Count == 3, 20f), "no fight");
                    Assert.Equal(page, FightManager.Instance.GetHeroActionList(HeroCampType.self).Select(a => a.HeroId).OrderBy(h => h));
                    Assert.True(boot.Run(() => end != null && SceneManager.Instance.Scene is MapScene
                        && ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL) != null, 120f), "not back on the tutorial");
                    FightManager.RemoveEventListener(FightResultEvent.Win, onEnd);
                    FightManager.RemoveEventListener(FightResultEvent.Fail, onEnd);
                    Assert.Equal(won ? FightResultEvent.Win : FightResultEvent.Fail, end);
                }
                KickToLogin(boot);
            }
        }

        /// <summary>
        /// The recruit hall from the city (MainMenu zhaomuBtn, feature 17, level 40000): its free diamond draw
        /// (5060 -> 5061, both draws free) opens the heroes' screen beside the draw screen, its entrance effect on the screen itself.
        /// </summary>
        [Fact]
        public void Recruit_TheFreeDrawOpensTheHeroesScreenBesideTheDrawScreenWithItsEntranceEffectOnIt()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=17");   // the recruit button shows
                boot.Server.AddReply("5060 -> 5061 ubyte:0 ubyte:0 uint:0 uint:0");
                LoginToCityTests.ToCity(boot, "recruit20", "recruit20");
                Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("topParent/topList/zhaomuBtn").gameObject.activeSelf, 5f), "no recruit button");
                Do("click UI_MainMenu(Clone)/topParent/topList/zhaomuBtn");
                Transform free = null;
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is RecruitScene && ModuleManager.GetModuleByType(ModuleEnum.UI_RECRUIT_PANEL) != null
                    && (free = ModuleManager.GetModuleByType(ModuleEnum.UI_RECRUIT_PANEL).transform.Find("bottomContainer/diamondFreeBtn")).gameObject.activeInHierarchy, 20f), "no recruit hall");
                Do("wait 1");
                UICamera.Tap(free.gameObject);
                AppModule heroes = null;
                Assert.True(boot.Run(() => (heroes = ModuleManager.GetModuleByType(ModuleEnum.UI_RECRUIT_HERO_PANEL)) != null && heroes.gameObject.activeInHierarchy
                    && ModuleManager.GetModuleByType(ModuleEnum.UI_SINGLE_RECRUIT_PANEL) != null, 5f), "no heroes' screen beside the draw screen");
                Transform effect = heroes.transform.Cast<Transform>().FirstOrDefault(t => t.name.StartsWith("10001131"));   // the scene's show-hero effect
                Assert.True(effect != null && effect.gameObject.activeSelf, "no entrance effect on the heroes' screen");
                Assert.Equal(Vector3.zero, effect.localPosition);
                KickToLogin(boot);
                // the draw info stays with the process's LotteryManager: dropped, so a later recruit screen waits for its own
                typeof(LotteryManager).GetField("_lotteryPanelModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(SingletonInstance<LotteryManager>.Instance, null);
            }
        }

        /// <summary>The packets the server stand-in gets from now on, one log line each.</summary>
        internal static List<string> Logged(Boot boot)
        {
            List<string> lines = new List<string>();
            boot.Server.Logged += line => { lock (lines) lines.Add(line); };
            return lines;
        }

        /// <summary>Whether the server stand-in logged a line holding part.</summary>
        internal static bool Has(List<string> lines, string part)
        {
            lock (lines)
                return lines.Exists(l => l.Contains(part));
        }

        /// <summary>Waits (real time, no frames) up to 2 s for what the server's thread logs.</summary>
        internal static bool SpinUntil(Func<bool> done)
        {
            return System.Threading.SpinWait.SpinUntil(done, 2000);
        }

        private static string Label(Component panel, string path)
        {
            return panel.transform.Find(path).GetComponent<UILabel>().text;
        }

        private static int[] Counts(Transform grid)
        {
            int[] counts = new int[grid.childCount];
            for (int i = 0; i < counts.Length; i++)
                counts[i] = grid.GetChild(i).GetComponent<ItemGrid>().Info.Count;
            return counts;
        }

        private static void KickToLogin(Boot boot)
        {
            LoginToCityTests.KickToLogin(boot);
        }
    }
}
