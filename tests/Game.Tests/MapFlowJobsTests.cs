using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Map-flow and world jobs: the program booted and logged in to the city
    /// (LoginToCityTests.ToCity), then a map of the job's flow entered through SceneManager.Load, or
    /// the city's players, NPCs and buildings tapped (a tap at the screen's centre meets the ground
    /// 7.32 ahead of the hero: the city's NPCs stand that far ahead of the spawn, in lanes 10 apart
    /// that the server moves the hero to).
    /// </summary>
    public class MapFlowJobsTests
    {
        // Map 106 is a flow-6 map, entered from its story stage 10104 (the stage of its boss, Conf/npc 910001). Its
        // monster (342001) is fought as a wild one: a loss marks the hero not alive (the server answers the mark), so he
        // comes back dead and is offered revival; revived, the monster fights him again, and a win takes it off the map.
        // The boss's fight is the stage's own: its win is reported (6204) and the server's result shown.
        [Fact]
        public void BossDungeon_TheMonstersLossRevivesAndItsWinClearsTheWayToTheBossWhoseWinFinishesTheStage()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("6300 -> 6301 ushort:0");   // no tasks: the main task is Conf/task's first, past the guide
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=52");   // the dungeon button shows
                boot.Server.AddReply("6200 -> 6201 uint:1 uint:10104 uint:0 uint:5 uint:0");   // story stage 10104, 5 tries
                boot.Server.AddReply("6200 -> 6209 uint:0");
                boot.Server.AddReply("6202 -> 6203 ubyte:0 uint:10104");
                boot.Server.AddReply("stReqTrapBoxReward_CS -> stAckTrapBoxReward_SC boxnum=0");   // a boss stage asks for its boxes first
                boot.Server.AddReply("6204 -> 6205 uint:10104 uint:2 uint:70 uint:80 uint:90 ubyte:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0 uint:0 ubyte:0");
                List<string> sent = CityJobsTests.Logged(boot);   // from the login on: its line-up request is counted whenever it is logged
                LoginToCityTests.ToCity(boot, "fuben32", "fuben32");
                Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("bottomParent/bottomList/fubenBtn").gameObject.activeSelf, 5f), "no dungeon button");
                LoginToCityTests.Do("click UI_MainMenu(Clone)/bottomParent/bottomList/fubenBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PT_FUBEN(Clone)[3]/Panel/nameLabel \"山寨后山\""), 5f), "no stage");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_FUBEN(Clone)/pt/ptRoot/UI_PT_FUBEN(Clone)[3]");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_FUBEN_ENTER(Clone)/enterButton");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 106 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 10f), "not in the dungeon");

                // the monster, 7.32 ahead, against a line-up of 30 blood: lost
                LoginToCityTests.Do("wait 1");
                LoginToCityTests.Do("click MainCamera");
                LineUp(boot, sent, 1, 30);
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no fight");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_MonsterBattleResult), 60f), "no result of the lost fight");
                boot.Server.Push("6782 uint:" + (int)BufferEnum.IS_PLAYER_NOT_ALIVE + " bool:true");   // the server takes the mark (6783)
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 106 && ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BattleDieReborn), 20f), "no revive panel");
                Assert.True(PlayerManager.Instance.HeroPlayer.IsDead());
                boot.Server.AddReply("6214 -> 6215 uint:0 uint:0");
                boot.Server.AddReply("6214 -> 6782 uint:" + (int)BufferEnum.IS_PLAYER_NOT_ALIVE + " bool:false");   // and clears the mark
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_BattleDieReborn(Clone)/rebornBtn");
                Assert.True(boot.Run(() => !ModuleManager.CheckModuleIsShow(ModuleEnum.UI_BattleDieReborn), 5f), "revive panel still up");
                Assert.False(PlayerManager.Instance.HeroPlayer.IsDead());

                // revived at the spawn, a tap on the monster fights it again, now with 900 blood each: won, it is gone from the map
                LoginToCityTests.Do("click MainCamera");
                LineUp(boot, sent, 2, 900);
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no fight");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_MonsterBattleResult), 150f), "no result of the won fight");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 106 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 20f), "not back");
                LoginToCityTests.Do("wait 1");
                Assert.Null(NpcManager.Instance.GetNpc(342001));

                // a step on, a tap on the boss behind it: the stage's fight, reported and its result shown
                LoginToCityTests.Do("click MainCamera");
                LoginToCityTests.Do("wait 3");
                LoginToCityTests.Do("click MainCamera");
                LineUp(boot, sent, 3, 900);
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no fight");
                Assert.True(boot.Run(() => CityJobsTests.Has(sent, "<<< 6204"), 150f), "no finish");
                LineUp(boot, sent, 4, 900);
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_BATTLE_RESULT(Clone)/WinSprite/oldReward/num \"90\""), 10f), "no stage result");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_BATTLE_RESULT(Clone)/Bg1");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 20f), "no way back");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>The nth request for the line-up after the login's own (5001, before each fight and by the result screen) is answered with two heroes of that blood.</summary>
        private static void LineUp(Boot boot, List<string> sent, int nth, int blood)
        {
            Assert.True(boot.Run(() => { lock (sent) return sent.FindAll(l => l.Contains("<<< 5001")).Count == nth + 1; }, 10f), "no line-up request " + nth);
            string hero = " uint:2000 uint:10 uint:1 uint:7 uint:1 ulong:0 ulong:0 uint:5000 uint:" + blood + " uint:" + blood
                + " uint:3000 uint:10 uint:11 uint:12 uint:13 uint:14 uint:15 uint:16 uint:17 uint:1 uint:600001";
            boot.Server.Push("5002 uint:0 uint:2 ulong:1" + hero + " ulong:2" + hero.Replace("uint:2000 uint:10 uint:1 uint:7 uint:1 ", "uint:2001 uint:8 uint:1 uint:7 uint:2 "));
        }

        // The escort run (flow 5): the server moves the hero to the escort map, where he walks on along a road
        // whose pieces (its collider's mesh wide) are laid ahead of him; the time the server gives ends in the result
        // with the reward of the guild's level.
        [Fact]
        public void EscortRun_TheRoadIsLaidAheadOfTheWalkingHeroAndTheTimeEndsInTheGuildLevelsReward()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("6529 -> 6530 uint:8 uint:2 ubyte:1");   // 8 s left, 2 escorts
                LoginToCityTests.ToCity(boot, "escort32", "escort32");
                GangConvoyManager.Instance.GangLevel = 1;   // the guild's level, as the convoy screen got it
                boot.Server.Push("stNotifyChangeScene_SC change_type=0 map_id=504");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_CONVOY_INFO_PANEL(Clone)/rightSprite/gangGoldTxt \"100\""), 10f), "no convoy");
                LoginToCityTests.Do("wait 5");
                float x = PlayerManager.Instance.Hero.transform.position.x;
                Assert.True(x > 40f, "the hero stands at " + x);
                Assert.Contains(UnityEngine.Object.FindObjectsOfType<MeshCollider>(), road => road.bounds.max.x > x + 10f);
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_CONVOY_RESULT_PANEL(Clone)/myGoldTxt \"2\""), 10f), "no result");
                LoginToCityTests.KickToLogin(boot);
                GangConvoyManager.Instance.Clear();   // the escort's state outlives the kick
                GangConvoyManager.Instance.GangLevel = 0;
            }
        }

        // "回到阵营" on the camp screen loads the camp's home map (137 for camp 1), where a tap on the camp creep
        // challenges it: the server's answer starts its fight, whose win is reported and shown; then a tap on a guard of
        // the other camp challenges him, and the server's answer starts the fight.
        [Fact]
        public void CampHome_BackToCampLoadsTheHomeMapWhereTheCreepAndTheOtherCampsGuardAreChallenged()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=35");   // the camp button
                boot.Server.AddReply("stReqCampMainInfo_CS -> stAckCampMainInfo_SC camp_id=1");
                boot.Server.AddReply("stReqChallengeCreep_CS -> stAckChallengeCreep_SC creep_id=930001");
                boot.Server.AddReply("stChallengeCreepRes_CS -> stAckChallengeRes_SC");
                boot.Server.AddReply("stReqChallengeNpc_CS -> stAckChallengeNpc_SC npc_id=304006 npc_infos[0].npc_id=304006 npc_infos[0].pos=1 npc_infos[0].attr.Hp=700 npc_infos[0].attr.maxHp=900");
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);
                heroes.WriteUnsignedInt(1u);
                Engine.Hero(heroes, 1, 2000, 10, 1, 1, 0, 0, 5000, 3000, 600001);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                LoginToCityTests.ToCity(boot, "camp45", "camp45");
                boot.Server.Push("stAckSelectCamp_SC res=0 camp_id=1");
                Assert.True(boot.Run(() => Global.ActorInfo.campId == 1 && MainMenu.Instance.transform.Find("topParent/leftList/zhenyingBtn").gameObject.activeSelf, 5f), "no camp 1 button");
                LoginToCityTests.Do("click UI_MainMenu(Clone)/topParent/leftList/zhenyingBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("leftTitleName \"恶人谷（所属）\""), 5f), "no camp screen");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_CampPanel(Clone)/right/btnBackToCamp");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALERT(Clone)/okBtn");   // the PK warning
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 137 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 10f), "not home");
                LoginToCityTests.Do("wait 1");
                List<string> sent = CityJobsTests.Logged(boot);
                Npc creep = NpcManager.Instance.GetNpc(930001);   // it roams: the hero steps in front of where it stands
                string challenge = "stReqChallengeCreep_CS (4 bytes) creep_id=930001";
                for (int i = 0; i < 5 && !CityJobsTests.Has(sent, challenge); i++)
                {
                    Assert.True(boot.Run(() => !creep.IsWalking, 10f), "the creep roams on");
                    MoveHeroTo(boot, creep.GameObject.transform.position.x, creep.GameObject.transform.position.z - 7.32f, false);
                    LoginToCityTests.Do("click MainCamera");
                    boot.Run(() => CityJobsTests.Has(sent, challenge), 3f);
                }
                Assert.True(CityJobsTests.Has(sent, challenge), "no creep challenge");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no creep fight");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_MonsterBattleResult(Clone)/win"), 60f), "no win banner");
                Assert.True(CityJobsTests.Has(sent, "stChallengeCreepRes_CS"), "the win went unreported");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 137 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 20f), "not back home");
                LoginToCityTests.Do("wait 1");
                MoveHeroTo(boot, -20f);
                LoginToCityTests.Do("click MainCamera");
                Assert.True(boot.Run(() => CityJobsTests.Has(sent, "stReqChallengeNpc_CS (4 bytes) npc_id=304006"), 5f), "no challenge");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no fight");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // A bounty's 缉凶 on the camp's bounty board sends the hunt, and the server's answer seeks the player on
        // the map it names.
        [Fact]
        public void BountyBoard_AHuntTheServerAnswersSeeksThePlayerOnHisMap()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqXuanShangHunt_CS -> stAckHuntPlayer_SC ret=0 mapid=136 posx=5 posy=0 posz=5");
                LoginToCityTests.ToCity(boot, "bounty46", "bounty46");
                uint other = Global.ActorInfo.campId == 1 ? 2u : 1u;
                boot.Server.AddReply("stReqCampKillRank_CS -> stAckXSBoard_SC camp_id=" + other + " info[0].rank=1 info[0].camp_id=" + other
                    + " info[0].charid=601 info[0].name=Wanted info[0].mapid=136 info[0].online=true");
                ModuleManager.Show(ModuleEnum.UI_REWARD_RANK, Global.ActorInfo.campId == 1 ? CampRank.erengu : CampRank.wulinmeng);   // the NPC's rewardRank
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("RewardRankItem(Clone)/name \"Wanted\""), 5f), "no bounty board");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_REWARD_RANK(Clone)/ScrollView/grid/RewardRankItem(Clone)/chaseBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ALERT(Clone)/okBtn"), 5f), "no PK warning");   // the seek leaves the city for a camp map
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALERT(Clone)/okBtn");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 136 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 10f), "no seek to map 136");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // The server calls the camp-1 player into the camp war; its battlefield (map 500) shows the scores, the
        // morale and the other camp's players; at the start the gates go and the banner stays; a death then shows the revive
        // countdown.
        [Fact]
        public void CampWar_TheCallLoadsTheBattlefieldWhoseScreenShowsScoresAndPlayersAndTheStartTakesTheGates()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqEnterCB_CSC -> stAckEnterCB_SC res=0 pos=1");
                boot.Server.AddReply("stReqCBInfo_CS -> stAckCBInfo_SC erg_score=120 wlm_score=80 morale=3 score=15 win_match=2 status=3 left_time=20");
                LoginToCityTests.ToCity(boot, "war47", "war47");
                boot.Server.Push("stAckSelectCamp_SC res=0 camp_id=1");
                Assert.True(boot.Run(() => Global.ActorInfo.campId == 1, 5f), "not camp 1");
                boot.Server.Push("stReqEnterCB_CSC type=1");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ALERT(Clone)/okBtn"), 5f), "no call");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALERT(Clone)/okBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_CampPlayerList(Clone)/title/morale \"3\""), 15f), "no battlefield screen");
                Assert.Equal(500, SceneManager.Instance.MapID);
                Assert.Contains("UI_CampPlayerList(Clone)/title/erenguScore \"120\"", UIScreen.Describe());
                boot.Server.Push("stRetSceneUserInfo_SC rtype=0 suinfo[0].charid=555 suinfo[0].name=foe suinfo[0].camp_id=2 suinfo[0].baseid=2000 suinfo[1].charid=556 suinfo[1].name=mate suinfo[1].camp_id=1 suinfo[1].baseid=2001");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("grid/CampPlayerName(Clone)/name \"foe\""), 5f), "no other camp's player");
                Assert.DoesNotContain("\"mate\"", UIScreen.Describe());

                Assert.NotNull(BuildManager.Instance.GetBuild(50000002).GameObject);   // the gates stand until the start
                boot.Server.Push("stNtyCBChallengeBegin_SC");
                Assert.True(boot.Run(() => BuildManager.Instance.GetBuild(50000002).GameObject == null, 5f), "the gate stands");
                Assert.Null(BuildManager.Instance.GetBuild(50000003).GameObject);
                Assert.NotNull(BuildManager.Instance.GetBuild(50000001).GameObject);

                // a death while the gates' countdown still shows: the revive countdown takes its place, its button asks
                Assert.Contains("CountDownItem(Clone)/txt \"大战即将在：", UIScreen.Describe());
                boot.Server.Push("stAckCBInfo_SC morale=2 status=5 play_st=3 reborn_time_left=10");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("CountDownItem(Clone)/txt \"00:00:08 后复活\""), 5f), "no revive countdown");
                List<string> sent = CityJobsTests.Logged(boot);
                LoginToCityTests.Do("click GUIRoot/UILayer/CountDownItem(Clone)/btnReborn");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALERT(Clone)/okBtn");
                Assert.True(boot.Run(() => CityJobsTests.Has(sent, "stReqCBReborn_CS"), 5f), "no revive request");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // The leader hunt's sign-up (the server's seats open it in the city): a seat's challenge fights its holder on
        // the battle map and returns to the city; the sign-up shown again gives the seat its new holder, the player, who is
        // then refused a second seat.
        [Fact]
        public void LeaderHunt_ASeatChallengeFightsAndReturnsAndTheSignUpShownAgainGivesTheSeatItsNewHolder()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0u);
                heroes.WriteUnsignedInt(1u);
                Engine.Hero(heroes, 1, 2000, 10, 1, 1, 0, 0, 5000, 3000, 600001);
                boot.Server.AddReply("5001 -> 5002 hex:" + Convert.ToHexString(heroes.ToArray()));
                // seat 2's holder B (6785): one hero of 50 HP
                boot.Server.AddReply("reqCLRegis_CS -> 6785 ulong:9002 uint:5 uint:2000 utf33:B ulong:0 utf33: uint:0 uint:0 uint:100 uint:1 ulong:90021 uint:2000 uint:5 uint:1 uint:1 uint:1 ulong:0 ulong:0 uint:100 uint:50 uint:50 uint:1 uint:1 uint:1 uint:1 uint:1 uint:0 uint:0 uint:0 uint:0 uint:1 uint:600001");
                LoginToCityTests.ToCity(boot, "hunt47", "hunt47");
                List<string> sent = CityJobsTests.Logged(boot);
                string seats = "ackCLRegisInfo_SC time_left=120 pos_info[0].no=1 pos_info[0].name=A pos_info[0].st=1 pos_info[2].no=3 pos_info[1].no=2 pos_info[1].st=1 pos_info[1].name=";
                boot.Server.Push(seats + "B");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_LeaderHuntApply(Clone)/head1/icon/name \"B\""), 5f), "no sign-up screen");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_LeaderHuntApply(Clone)/head1");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 10f), "no fight");
                Assert.True(CityJobsTests.SpinUntil(() => CityJobsTests.Has(sent, "charid=" + Global.ActorInfo.UserID + " result=0")), "no win reported");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 30f), "no return");

                boot.Server.Push(seats + "hunt47");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_LeaderHuntApply(Clone)/head1/icon/name \"hunt47\""), 5f), "the seat keeps its old holder");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_LeaderHuntApply(Clone)/head2");
                Assert.Contains("PopGetItems(Clone)/txt \"已经占领8强位置\"", UIScreen.Describe());
                Assert.False(CityJobsTests.Has(sent, "pos_chall=3"));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // The battleground (open) joined from the camp screen: a camp-1 player's score is his camp's (erg) after
        // the screen's own update; a death shows the revive countdown, whose button asks to revive.
        [Fact]
        public void Battleground_JoiningShowsTheOwnCampsScoreAndADeathsCountdownOffersTheRevive()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=35,40");
                boot.Server.AddReply("stReqCampMainInfo_CS -> stAckCampMainInfo_SC camp_id=1 is_campbattle_time=true");
                boot.Server.AddReply("stReqRegCBRUIInfo_CS -> stAckRegCBRUIInfo_SC status=2 reg_status=1");
                boot.Server.AddReply("stReqEnterCBR_CS -> stAckEnterCBRacing_SC res=0");
                boot.Server.AddReply("stReqCBRInfo_CS -> stAckCBRInfo_SC erg_score=120 wlm_score=80 status=3 left_time=300 score=15 inspire_info.inspire_need_gold=1000");
                LoginToCityTests.ToCity(boot, "race48", "race48");
                boot.Server.Push("stAckSelectCamp_SC res=0 camp_id=1");
                Assert.True(boot.Run(() => Global.ActorInfo.campId == 1 && MainMenu.Instance.transform.Find("topParent/leftList/zhenyingBtn").gameObject.activeSelf, 5f), "no camp 1 button");
                LoginToCityTests.Do("click UI_MainMenu(Clone)/topParent/leftList/zhenyingBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("campWar/btnGo") && SingletonInstance<CampManager>.Instance.CampModel.isCamp, 5f), "no camp screen");   // the war's time is in the main info
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_CampPanel(Clone)/right/scrollView/campWar/btnGo");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_CAMP_SIGNONUP(Clone)/Sprite_singUp"), 5f), "no sign-up screen");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_CAMP_SIGNONUP(Clone)/Sprite_singUp");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_CAMP_BATTLE(Clone)/top/label/MyScore "), 5f), "no battleground");
                Assert.Contains("UI_CAMP_BATTLE(Clone)/top/label/MyScore \"120\"", UIScreen.Describe());

                boot.Server.Push("stAckCBRDie_SC reborn_time_left=10");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_Behide/label_time \"00:00:08\""), 5f), "no revive countdown");
                List<string> sent = CityJobsTests.Logged(boot);
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_CAMP_BATTLE(Clone)/UI_Behide/Button");
                Assert.True(boot.Run(() => CityJobsTests.Has(sent, "stReqCBRReborn_CS"), 5f), "no revive request");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // The calendar's eastern invasion (activity 120) enters its map, where a tap on the boss opens his
        // dialogue in the state the server gives him, and his fight button queues for him.
        [Fact]
        public void EasternInvasion_TheCalendarEntersTheMapWhereTheBossDialogueOffersTheFight()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=80");   // the calendar's button
                boot.Server.AddReply("stReqAllActivityInfo_CS -> stAckActivityInfo_SC liveness_index=1 baseInfo[0].act_id=120 baseInfo[0].isOpen=true baseInfo[0].total_cnt=1");
                boot.Server.AddReply("stReqEnterDY_CS -> stAckEntryDY_SC res=0");
                boot.Server.AddReply("stReqEnterDY_CS -> stAckDYSceneInfo_SC state=DongYingBattleState_Running");
                boot.Server.AddReply("stReqDYBossInfo_CS -> stAckDYBossInfo_SC boss_info.bossid=307001 boss_info.boss_state=DongYingBossState_Idle");
                LoginToCityTests.ToCity(boot, "invade51", "invade51");
                List<string> sent = CityJobsTests.Logged(boot);
                Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("bottomParent/bottomList/wanfaBtn").gameObject.activeSelf, 5f), "no calendar button");
                LoginToCityTests.Do("click UI_MainMenu(Clone)/bottomParent/bottomList/wanfaBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("ActiveItem(Clone)/nameLabel \"东瀛入侵\""), 5f), "no calendar");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ACTIVE(Clone)/scrollView/itemGrid/ActiveItem(Clone)/ParticipateBtn");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 503 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 10f), "not on map 503");
                LoginToCityTests.Do("wait 1");
                LoginToCityTests.Do("click MainCamera");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("contentTxt \"凭你也想战胜我？哼，自不量力。\""), 5f), "no boss dialogue");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_DONG_YING_DIALOG_PANEL(Clone)/right/fightBtn");
                Assert.True(boot.Run(() => CityJobsTests.Has(sent, "stReqRobDYBoss_CS (4 bytes) bossid=307001"), 2f), "no queue for the boss");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>The server moves the hero to lane x of the map (in front of that lane's NPC), or to (x, z). Where
        /// (x, z) need not be walkable (in front of a roaming creep), it waits only for the walk to end.</summary>
        private static void MoveHeroTo(Boot boot, float x, float z = 0f, bool exact = true)
        {
            boot.Server.Push("stSyncSceneUserMove_CSC charid=" + Global.ActorInfo.UserID + " destx=" + x + " desty=0 destz=" + z);
            if (!exact)
            {
                boot.Run(() => PlayerManager.Instance.HeroPlayer.IsWalking, 1f);
                Assert.True(boot.Run(() => !PlayerManager.Instance.HeroPlayer.IsWalking, 5f), "the hero walks on");
                return;
            }
            // A walk ends once the hero is within its end distance (0.2) of the target.
            Assert.True(boot.Run(() => Mathf.Abs(PlayerManager.Instance.Hero.transform.position.x - x) <= 0.2f && Mathf.Abs(PlayerManager.Instance.Hero.transform.position.z - z) <= 0.2f && !PlayerManager.Instance.HeroPlayer.IsWalking, 5f), "the hero did not reach lane " + x + ", he stands at " + PlayerManager.Instance.Hero.transform.position);
        }

        // Another player of the map, moved by the server between the hero and
        // the task NPC, is what a tap meets: his actions open and ask for his profile.
        [Fact]
        public void MapPresence_ATapOnAnotherPlayerOpensHisActionsAndAsksForHisProfile()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stRetSceneUserInfo_SC rtype=0 suinfo[0].charid=30002 suinfo[0].name=Bob suinfo[0].baseid=2000 suinfo[0].level=30 suinfo[0].online=1 suinfo[0].camp_id=2");
                boot.Server.AddReply("stReqViewUserProfile_CS -> stRetViewUserProfile_SC ret=0 heros[0].baseid=2000 heros[0].name=BobHero heros[0].pos=1 heros[0].fpoint=5000 heros[0].level=30");
                LoginToCityTests.ToCity(boot, "tap16", "tap16");
                List<string> sent = CityJobsTests.Logged(boot);
                Assert.True(boot.Run(() => PlayerManager.Instance.GetPlayerBy(30002) != null && PlayerManager.Instance.GetPlayerBy(30002).GameObject != null, 5f), "Bob is not on the map");
                LoginToCityTests.Do("wait 1");
                boot.Server.Push("stSyncSceneUserMove_CSC charid=30002 destx=0 desty=0 destz=6.3");
                Assert.True(boot.Run(() => Mathf.Abs(PlayerManager.Instance.GetPlayerBy(30002).Transform.position.z - 6.3f) < 0.3f && !PlayerManager.Instance.GetPlayerBy(30002).IsWalking, 5f), "Bob did not walk");

                LoginToCityTests.Do("click MainCamera");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_PLAYER_HANDLE_PANEL), 5f), "no player actions");
                // the server answers the profile request (for Bob's id) with his heroes' power
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PLAYER_HANDLE_PANEL(Clone)/bg/fightingTxt \"5000\""), 10f), "no profile");
                Assert.True(CityJobsTests.Has(sent, "vcharid=30002"));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // With the wanted posters open (feature 42), the poster NPC's dialogue takes a hunt; the
        // server names the criminal, whom "立即前往" walks to and fights (an enemy type 10 battle, on the criminal's
        // own stage); its win ends the hunt (stReqCriminalActEnd_CS).
        [Fact]
        public void NpcEvents_TheWantedPosterNpcHandsOutACriminalWhomTheHeroWalksToAndFights()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                boot.Server.AddReply("stReqCriminalActStart_CS -> stAckCriminalActStart_SC act_id=104 criminal_id=380001");
                List<string> sent = CityJobsTests.Logged(boot);   // from the login on, as LineUp counts
                LoginToCityTests.ToCity(boot, "wanted37", "wanted37");
                boot.Server.Push("stFunOpenList funcid=42");
                Assert.True(boot.Run(() => AppOpenManager.Contains(42), 5f), "feature 42 not open");
                MoveHeroTo(boot, 10f);

                LoginToCityTests.Do("click MainCamera");
                Assert.True(boot.Run(() => PlayerManager.Instance.HeroPlayer.TargetMapObject == null && PlayerManager.Instance.HeroPlayer.TargetNpcId == 305001, 5f), "the poster NPC was not reached");
                boot.Server.Push("stAckCriminalActInfo_SC act_id=104 criminal_id=0 accept_cnt=0");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("confirmTxt \"藏宝任务\""), 5f), "no hunt offered");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_FUNCTION_NPC_DIALOG_PANEL(Clone)/select/btnActive");
                Assert.True(boot.Run(() => ActiveManager.Instance.CriminalID == 380001, 5f), "no criminal named");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_FUNCTION_NPC_DIALOG_PANEL(Clone)/fullScreenClick");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_FUNCTION_NPC_DIALOG_PANEL(Clone)/select/btnActive");
                LineUp(boot, sent, 1, 900);
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is BattleScene, 20f), "no fight with the criminal");
                Assert.True(boot.Run(() => CityJobsTests.Has(sent, "stReqCriminalActEnd_CS (2 bytes) act_id=104"), 150f), "the hunt was not ended");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 20f), "no way back");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // The server opens the city's money tree (index 0 of map 100): the tree is placed beside the
        // spawn and, the hero being in its range, its panel opens with the server's count; joined, the tree's pop
        // counts the players still needed, and with the tree's aura the gold it gave.
        [Fact]
        public void MoneyTree_TheTreeTheServerOpensStandsBesideTheHeroAndOpensItsPanel()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true))
            {
                string count = "stAckShakeMoneyInfo_SC leftcd=300 attend=false leftcnt=2 num=7 totalNum=20";
                boot.Server.AddReply("stReqShakeMoneyInfo_CS -> " + count);
                boot.Server.AddReply("stAttendShakeMoney_CS -> stAttendShakeMoney_SC ret=0 num=8 leftcnt=1");
                LoginToCityTests.ToCity(boot, "tree50", "tree50");
                Assert.Null(BuildManager.Instance.GetBuild(10010001));
                // the tree looks for the hero ten frames after it stands (a third of a second in the game, milliseconds
                // here) and wants the count it asks for by then: the server's count comes first
                boot.Server.Push(count);
                Assert.True(boot.Run(() => MoneyTreeManager.Instance.leftNum == 2, 5f), "no count");
                boot.Server.Push("stAckShakeMoneyPos_SC state=true mapid=100 index=0");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_MoneyTreePanel(Clone)/cishu \"2\""), 5f), "no money tree panel");
                Assert.Equal(6, BuildManager.Instance.GetBuild(10010001).BuildConf.type);

                List<string> sent = CityJobsTests.Logged(boot);
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_MoneyTreePanel(Clone)/participateBtn");
                Func<string, int> at = part => { lock (sent) return sent.FindLastIndex(l => l.Contains(part)); };
                Assert.True(boot.Run(() => at("<<< 5150 stReqShakeMoneyInfo_CS") >= 0 && at(">>> 5150 stAckShakeMoneyInfo_SC") > at("<<< 5150 stReqShakeMoneyInfo_CS"), 5f),
                    "the joined tree asks no count");   // and its answer (the count before the join) goes out before the one pushed
                boot.Server.Push("stAckShakeMoneyInfo_SC leftcd=290 attend=true leftcnt=1 num=8 totalNum=20");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("还差 12 人可激活"), 5f), "no count");
                boot.Server.Push("stRetSceneUserInfo_SC rtype=3 suinfo[0].charid=" + Global.ActorInfo.UserID + " suinfo[0].name=tree50 suinfo[0].online=1 suinfo[0].aura_type=Aura_Money_Tree");
                boot.Server.Push("stAckAddGoldOnMoney_SC cur_gold=500");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("MoneyTreePop(Clone)[1]/trans/contentTxt \"累积获得铜币 500\""), 5f), "no gold");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // A role of level 10 or more that logs in straight to the city gets the system notice once
        // the city has loaded.
        [Fact]
        public void LoginNotice_ARoleOfLevel12GetsTheSystemNoticeOnceTheCityHasLoaded()
        {
            LoginManager.Account = string.Empty;
            BattleAIManager.fubenID = 0;   // no guide battle was the last fight (the notice waits for its end)
            using (Boot boot = new Boot(true))
            {
                // the account's role: level 12 on map 100 (Cmd_3005, then the 32 buffer flags)
                boot.Server.AddReply("3003 -> 3005 ulong:0 utf33:notice77 ulong:10001 ubyte:2 uint:0 ushort:12 ushort:0 ulong:0 ulong:1000 uint:0 uint:0 uint:500 uint:0 uint:100000 uint:50 uint:100 ushort:0 uint:0 ushort:1 uint:100 float:0 float:0 float:0 ulong:0 utf33: utf257: ubyte:0 uint:1 uint:0 uint:0 uint:0 bool:false uint:0 ulong:0 ulong:0 hex:" + new string('0', 256));
                boot.ToLogin(30f);
                LoginToCityTests.Do("click UI_LOGIN_FIRST(Clone)/loginBtn");
                LoginToCityTests.Do("wait 1");
                LoginToCityTests.Do("type UI_LOGIN_INPUT(Clone)/accountInput notice77");
                LoginToCityTests.Do("type UI_LOGIN_INPUT(Clone)/passwordInput pw");
                LoginToCityTests.Do("click UI_LOGIN_INPUT(Clone)/loginBtn");
                Assert.True(boot.Run(() => SceneManager.Instance.Scene is MapScene city && city != null && !SceneManager.Instance.IsStartLoading, 20f), "not in the city");   // not an earlier boot's
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_SYS_PICTURE_NOTIFY_PANEL), 2f), "no system notice");   // ActiveNews type 4
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // The world map's entry of the camp map 136 walks the hero to the city's portal to it, which
        // (after the PK warning) loads the map; from there the entry 130 goes by the city to the map with a jump point.
        [Fact]
        public void WorldMap_TravelWalksToTheCitysPortalWhichLoadsTheMap()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                LoginToCityTests.ToCity(boot, "travel15", "travel15");
                LoginToCityTests.Do("click UI_MainHeroHead(Clone)/topParent/worldMapBtn");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_WORLD_MAP_PANEL), 5f), "no world map");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_WORLD_MAP_PANEL(Clone)/Panel/136");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ALERT(Clone)/okBtn"), 10f), "the portal was not reached");
                Assert.True(Vector3.Distance(PlayerManager.Instance.Hero.transform.position, new Vector3(-6f, 0f, -10f)) < 5f);
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALERT(Clone)/okBtn");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 136 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 10f), "map 136 not loaded");
                Assert.Contains("mapAddress \"武林盟\"", UIScreen.Describe());

                // The entry 130 walks back through the city to its portal; there a tap walks the hero onto the
                // jump point, which carries it to the far end.
                LoginToCityTests.Do("click UI_MainHeroHead(Clone)/topParent/worldMapBtn");
                Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_WORLD_MAP_PANEL), 5f), "no world map");
                LoginToCityTests.Do("click GUIRoot/UILayer/UI_WORLD_MAP_PANEL(Clone)/Panel/130");
                Assert.True(boot.Run(() => SceneManager.Instance.MapID == 130 && SceneManager.Instance.Scene is MapScene && !SceneManager.Instance.IsStartLoading, 30f), "map 130 not loaded");
                boot.Run(() => false, 3f);
                LoginToCityTests.Do("click MainCamera");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("QTETips(Clone)/Label \"进入轻功模式\""), 5f), "no jump");
                Transform hero = PlayerManager.Instance.Hero.transform;
                Assert.True(boot.Run(() => Vector3.Distance(hero.position, new Vector3(-6f, hero.position.y, 10f)) < 0.5f, 10f), "not at the far end");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        // A travel the server refuses leaves the hero on his map, and asked again the map is asked for again
        // (not refused as the map he is on).
        [Fact]
        public void WorldMap_ARefusedTravelStaysOnTheMapAndItsRetryAsksAgain()
        {
            LoginManager.Account = string.Empty;
            GuideConfig.funcGuideIdList.Clear();
            using (Boot boot = new Boot(true))
            {
                LoginToCityTests.ToCity(boot, "refused15", "refused15");
                boot.Server.AddReply("stReqChangeScene_CS -> stRetChangeScene_SC ret=1 map_id=136");
                int asked = 0;
                boot.Server.Logged += line => { if (line.Contains("<<< 5150 stReqChangeScene_CS")) System.Threading.Interlocked.Increment(ref asked); };
                for (int i = 1; i <= 2; i++)
                {
                    LoginToCityTests.Do("click UI_MainHeroHead(Clone)/topParent/worldMapBtn");
                    Assert.True(boot.Run(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_WORLD_MAP_PANEL), 5f), "no world map");
                    LoginToCityTests.Do("click GUIRoot/UILayer/UI_WORLD_MAP_PANEL(Clone)/Panel/136");
                    Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ALERT(Clone)/okBtn"), 10f), "the portal was not reached");
                    LoginToCityTests.Do("click GUIRoot/UILayer/UI_ALERT(Clone)/okBtn");
                    Assert.True(boot.Run(() => asked == i, 5f), "the map was not asked for");
                    Assert.True(boot.Run(() => !SceneManager.Instance.IsStartLoading, 5f));
                    Assert.Equal(100, SceneManager.Instance.MapID);
                }
                LoginToCityTests.KickToLogin(boot);
            }
        }
    }
}
