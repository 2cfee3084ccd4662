using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs that start in the main city (JOBS.md section 2): the program booted (Boot) and logged in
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
        /// The hero dungeon's challenge (HeroFubenPanel: 6402 -> 6403 0) starts a turn-based battle with the
        /// player's line-up (5001 -> 5002) against the stage's dungeon group (Conf/fuben 30001): level 10000,
        /// the fight screen, both camps on the field and the client AI fighting; a retreat reports the loss and
        /// returns to the hero dungeon.
        /// </summary>
        [Fact]
        public void HeroDungeonBattle_TheChallengeFightsTheLineUpAgainstTheStagesGroupAndARetreatReportsTheLoss()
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
                Assert.True(boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<HeroFubenPanel>()) != null && Has(sent, "<<< 6410"), 5f), "no hero dungeon");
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
                boot.Server.AddReply("6404 -> 6405 ubyte:2 ubyte:2 uint:100 uint:200 ubyte:0");   // best/now stage 2, gold, exp, no items
                bool won = false;
                Action<BaseEvent> onWin = e => won = true;
                FightManager.AddEventListener(FightResultEvent.Win, onWin);
                Assert.True(boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<HeroFubenPanel>()) != null, 5f), "no hero dungeon");
                Do("wait 0.5");
                UICamera.Tap(panel.transform.Find("bottom/tiaozhanBtn").gameObject);
                Assert.True(boot.Run(() => AIManager.IsFighting && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Fight), 10f), "no second battle");
                Assert.True(boot.Run(() => won && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_EXAM_BATTLE_RESULT), 240f),
                    "the fight does not end in a win\n" + string.Join("\n", sent));
                FightManager.RemoveEventListener(FightResultEvent.Win, onWin);
                lock (sent)
                    Assert.Equal(2, sent.FindAll(l => l.Contains("<<< 6404 (1 bytes)")).Count);   // the retreat's and the win's
                Assert.Equal(100u, HeroFubenProxy.Instance.heroFubenRewardModel.gold);
                Assert.False(AIManager.IsFighting);
                ModuleManager.Hide(ModuleEnum.UI_HERO_FUBEN);
                KickToLogin(boot);
            }
        }

        /// <summary>The packets the server stand-in gets from now on, one log line each.</summary>
        private static List<string> Logged(Boot boot)
        {
            List<string> lines = new List<string>();
            boot.Server.Logged += line => { lock (lines) lines.Add(line); };
            return lines;
        }

        private static bool Has(List<string> lines, string part)
        {
            lock (lines)
                return lines.Exists(l => l.Contains(part));
        }

        /// <summary>Waits (real time, no frames) up to 2 s for what the server's thread logs.</summary>
        private static bool SpinUntil(Func<bool> done)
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
