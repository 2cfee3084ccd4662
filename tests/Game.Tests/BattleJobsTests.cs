/*
 * Drives the client's battle and dungeon screens end to end: each test opens a screen or lets a
 * server message open one, answers the client's request through a Peer, and checks the labels,
 * colliders and manager state that result. All tests share one game booted to the login screen by
 * the Booted fixture, so each test hides what it opened and restores the static state it changes.
 * Expect reads the client's outgoing messages until the named request arrives, and Proto decodes
 * the protobuf body Expect returns. Booted.Run advances frames until a condition holds, so a check
 * that depends on a reply waits with Run before plain asserts follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The battle and dungeon jobs: each screen opened with
    /// ModuleManager.Show as its entry does, on the game booted to the login screen, talking to a
    /// Peer over the client's SocketManager; then what the screen or manager shows.
    /// </summary>
    public class BattleJobsTests : IClassFixture<BattleJobsTests.Booted>
    {
        /// <summary>
        /// The one booted game that xUnit creates for the class and shares across all its tests; it
        /// is disposed after the last test.
        /// </summary>
        private readonly Booted booted;

        /// <summary>
        /// xUnit passes the shared fixture in; nothing is booted per test, so state left by one
        /// test is seen by the next.
        /// </summary>
        public BattleJobsTests(Booted booted)
        {
            this.booted = booted;
        }

        [Fact]
        public void HeroDungeon_ModelFromServer_SetsLevelLabelsAndGreysSweepPastTheRecord()
        {
            using (Peer peer = new Peer())
            {
                HeroFubenPanel panel = booted.Show<HeroFubenPanel>(ModuleEnum.UI_HERO_FUBEN);
                // The screen's request on opening must be read before the reply is sent, so the
                // reply answers that request.
                Expect(peer, "6410");
                // Bytes writes each value as a single byte, in order, so this body is three bytes.
                peer.Send(6401u, Bytes(5, 6, 1));   // record 5, now at 6, one reset left
                // The label is filled only after the reply is handled on a later frame, so this
                // waits; the asserts after it run once it holds.
                booted.Run(() => panel.transform.Find("info/maxLevel").GetComponent<UILabel>().text == "5关");
                Assert.Equal("1", panel.transform.Find("bottom/countTxt").GetComponent<UILabel>().text);
                // Current stage 6 is past the record of 5, so the sweep button's collider is
                // expected to be off while reset stays usable.
                Assert.False(panel.transform.Find("bottom/radarBtn").GetComponent<BoxCollider>().enabled);
                Assert.True(panel.transform.Find("bottom/resetBtn").GetComponent<BoxCollider>().enabled);
                // The ladder's heads: the stages before, at and after the current one.
                Transform heads = panel.transform.Find("heroFubenCont/fubenGrid");
                // Reads the level of the first three heads in the grid and expects 5, 6 and 7 for
                // current stage 6.
                Assert.Equal(new[] { 5, 6, 7 }, new[] { 0, 1, 2 }.Select(i => heads.GetChild(i).GetComponent<HeroFubenItemGrid>().level));
                ModuleManager.Hide(ModuleEnum.UI_HERO_FUBEN);
            }
        }

        [Fact]
        public void StoryDungeon_ListsFromServer_MarkTheUnfinishedStageAndAThreeStarResultOpensItsChapter()
        {
            using (Peer peer = new Peer())
            {
                // Empties the static dungeon data first, so no earlier test's stages or chapters
                // count here.
                FubenManager.Clear();
                ModuleManager.Show(ModuleEnum.UI_FUBEN);   // a bundle: it shows, and asks, once loaded
                // Show only starts loading this screen, so the test waits for the module to
                // register before reading its request.
                booted.Run(() => ModuleManager.GetModuleByType(ModuleEnum.UI_FUBEN) != null);
                Expect(peer, "6200");
                ByteArray list = new ByteArray();
                // The list body is a count followed by four unsigned ints per stage; here one
                // stage with star 0.
                list.WriteUnsignedInt(1u);
                foreach (uint v in new uint[] { 10000, 0, 3, 0 })   // id, star, pass time, reset time
                    list.WriteUnsignedInt(v);
                peer.Send(6201u, list);
                ByteArray chapters = new ByteArray();
                // A count of zero: no chapters arrive, so any chapter found later comes from the
                // result message.
                chapters.WriteUnsignedInt(0u);
                peer.Send(6209u, chapters);
                // Stage 10000 has zero stars in the list, which is what makes it the unfinished
                // stage.
                booted.Run(() => FubenManager.CurrentUnfinishedFuben == 10000);
                Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_FUBEN));

                // The fight's result (6205, CmdListener_6205): the best star is kept, one pass is
                // used, and a chapter whose every stage has three stars is added.
                ByteArray result = new ByteArray();
                foreach (uint v in new uint[] { 10000, 3, 0, 0, 0 })   // id, star, exp, actor exp, coin
                    result.WriteUnsignedInt(v);
                // After the five ints come two single bytes, then four pairs of an int and a byte,
                // all zero.
                result.WriteUnsignedByte(0u);   // not a first elite pass
                result.WriteUnsignedByte(0u);   // no bonus items
                for (int i = 0; i < 4; i++)
                {
                    result.WriteUnsignedInt(0u);
                    result.WriteUnsignedByte(0u);
                }
                peer.Send(6205u, result);
                // The result's star 3 replaces the listed 0 because it is higher.
                booted.Run(() => FubenManager.GetInfo(10000).Star == 3);
                // The list gave a pass time of 3; the result uses one, leaving 2.
                Assert.Equal(2, FubenManager.GetInfo(10000).PassTime);
                Assert.True(FubenManager.ContainsChapter(ConfigManager.Instance.fubenMap[10000].ChapterID));
                ModuleManager.Hide(ModuleEnum.UI_FUBEN);
                // Clears again on the way out so these stages don't leak into other tests on the
                // shared game.
                FubenManager.Clear();
            }
        }

        [Fact]
        public void Enemies_ListFromServer_FillsTheDeleteScreenAndMarksThemAsEnemies()
        {
            using (Peer peer = new Peer())
            {
                // The relation manager must be set up before the enemy list arrives, or the list
                // has nowhere to be recorded.
                RelationManager.Instance.Setup();   // as the first city entry does (SceneManager)
                EnemyDeletePanel panel = booted.Show<EnemyDeletePanel>(ModuleEnum.UI_ENEMY_DELETE);
                Expect(peer, "ProtoMsg.stReqEnemyList_CS");
                ProtoMsg.stRetEnemyList_SC list = new ProtoMsg.stRetEnemyList_SC();
                foreach (ulong id in new ulong[] { 71, 72 })
                {
                    ProtoMsg.stEnemyInfo enemy = new ProtoMsg.stEnemyInfo();
                    // Two enemies, ids 71 and 72; names are built from the id so each row can be
                    // told apart.
                    enemy.charid = id;
                    enemy.name = "仇" + id;
                    enemy.level = 30;
                    enemy.online = 1;
                    list.enemy_list.Add(enemy);
                }
                peer.SendProto(list);
                Transform grid = panel.transform.Find("friendPanel/friendGrid");
                // One grid row per enemy in the list, so two rows.
                booted.Run(() => grid.childCount == 2);
                // The row text joins "Lv.", the level, a space and the name; the second row is
                // enemy 72.
                Assert.Equal("Lv.30 仇72", grid.GetChild(1).Find("nameLabel").GetComponent<UILabel>().text);
                Assert.Equal(RelationShipType.ENEMY, RelationManager.Instance.GetRelationShipType(71));
                // Id 73 was never sent, so it has no relation.
                Assert.Equal(RelationShipType.NONE, RelationManager.Instance.GetRelationShipType(73));
                ModuleManager.Hide(ModuleEnum.UI_ENEMY_DELETE);
            }
        }

        [Fact]
        public void GhostVilla_UiReplyShowsResetsTurntableAndTheChosenMode()
        {
            using (Peer peer = new Peer())
            {
                YouLingMainPanel panel = booted.Show<YouLingMainPanel>(ModuleEnum.UI_YOULINGSHANZHUANG);
                Expect(peer, "ProtoMsg.stReqXiuLianUI_CS");
                ProtoMsg.stRetXiuLianUI_SC ui = new ProtoMsg.stRetXiuLianUI_SC();
                // Only these four fields are set; the rest keep their protobuf defaults.
                ui.cur_guanka = 4;
                ui.guanka_num = 15;
                ui.reset_count = 2;
                ui.zhuanpan_num = 1;
                peer.SendProto(ui);
                Transform turntable = panel.transform.Find("ScrollView/levelNodes/zhuanPanBtn");
                // The turntable button shows once the reply is applied, and the checks after it
                // depend on that reply.
                booted.Run(() => turntable.gameObject.activeSelf);
                // The reset count of 2 from the reply is what the remaining-times label shows.
                Assert.Equal("2", panel.transform.Find("PictureScrollLayer/leftTimesLabel/intr").GetComponent<UILabel>().text);
                Assert.Equal("普通", panel.transform.Find("ScrollView/mode").GetComponent<UILabel>().text);
                // The mode picker stays closed when the UI reply alone arrives.
                Assert.False(panel.transform.Find("ModeSelectorAlert").gameObject.activeSelf);
                ModuleManager.Hide(ModuleEnum.UI_YOULINGSHANZHUANG);
            }
        }

        [Fact]
        public void GhostVilla_TheServersHardModeAnswerShowsHard()
        {
            using (Peer peer = new Peer())
            {
                YouLingMainPanel panel = booted.Show<YouLingMainPanel>(ModuleEnum.UI_YOULINGSHANZHUANG);
                Expect(peer, "ProtoMsg.stReqXiuLianUI_CS");
                ByteArray answer = new ByteArray();
                // The body is one unsigned int, the mode value 2.
                answer.WriteUnsignedInt(2u);   // hard, as picked
                peer.Send(6628u, answer);
                UILabel mode = panel.transform.Find("ScrollView/mode").GetComponent<UILabel>();
                try
                {
                    booted.Run(() => mode.text == "困难");
                }
                finally
                {
                    // The chosen mode is static, so it is put back to normal here even if the wait
                    // failed; otherwise the other mode test would see hard.
                    YouLingMainPanel.modeType.Value = YoulingModeType.normal;
                    ModuleManager.Hide(ModuleEnum.UI_YOULINGSHANZHUANG);
                    // Waits until the panel is destroyed, which Unity's overloaded equality
                    // reports as null, so no later test finds this screen.
                    booted.Run(() => panel == null);
                }
            }
        }

        [Fact]
        public void CriminalHunt_TargetFromServerIsKeptAndTheEndOfTheFightClearsIt()
        {
            using (Peer peer = new Peer())
            {
                // Counts every WANTED_TASK_UPDATE event raised while the listener is attached.
                int updates = 0;
                Action<BaseEvent> onUpdate = e => updates++;
                // No screen is opened: the message is handled by the activity manager alone.
                ActiveManager.AddEventListener("WANTED_TASK_UPDATE", onUpdate);
                try
                {
                    ProtoMsg.stAckCriminalActInfo_SC info = new ProtoMsg.stAckCriminalActInfo_SC();
                    info.act_id = 104;
                    info.criminal_id = 380002;
                    info.accept_cnt = 1;
                    peer.SendProto(info);
                    booted.Run(() => ActiveManager.Instance.CriminalID == 380002);
                    // Exactly one update event for one info message.
                    Assert.Equal(1, updates);

                    // After the criminal fight (BattleScene): the end request, then the reply clears the target.
                    ActiveManager.Instance.sendActiveOver(ActiveManager.ActiveEnum.WantedActive);
                    // The end request must carry activity 104, the id from the info message.
                    Assert.Equal(104u, Proto<ProtoMsg.stReqCriminalActEnd_CS>(Expect(peer, "ProtoMsg.stReqCriminalActEnd_CS")).act_id);
                    ProtoMsg.stAckCriminalActEnd_SC end = new ProtoMsg.stAckCriminalActEnd_SC();
                    end.act_id = 104;
                    end.finish_cnt = 1;
                    peer.SendProto(end);
                    // The end reply clears the criminal id to 0.
                    booted.Run(() => ActiveManager.Instance.CriminalID == 0);
                }
                finally
                {
                    // The listener is static, so it is removed even on failure to keep it from
                    // counting in other tests.
                    ActiveManager.RemoveEventListener("WANTED_TASK_UPDATE", onUpdate);
                }
            }
        }

        [Fact]
        public void PvpProtocol_RewardsAreKeptPerBattleQuickFightOnesGoToTheCampAndEscapeAsksToQuit()
        {
            using (Peer peer = new Peer())
            {
                ProtoMsg.stSendBattleReward_SC reward = new ProtoMsg.stSendBattleReward_SC();
                reward.rwds = new ProtoMsg.stBattleReward();
                foreach (uint id in new uint[] { 100008, 1001 })
                {
                    ProtoMsg.stItemReward item = new ProtoMsg.stItemReward();
                    item.itemid = id;
                    // Item 1001 gets a count of 1, item 100008 a count of 3.
                    item.num = id == 1001 ? 1u : 3u;
                    reward.rwds.rwd.Add(item);
                }
                peer.SendProto(reward);
                booted.Run(() => BattlePVPManager.rewardItemList.Count == 2);
                // Rewards are kept in the order received, as id and count.
                Assert.Equal(new[] { "100008x3", "1001x1" }, BattlePVPManager.rewardItemList.Select(i => i.ID + "x" + i.Count));

                ProtoMsg.stSendBattleReward_SC quick = new ProtoMsg.stSendBattleReward_SC();
                quick.quick_fight = true;
                peer.SendProto(quick);
                // A quick-fight reward goes to the camp manager instead of the battle reward list.
                booted.Run(() => CampManager.Instance.StSendBattleReward != null && CampManager.Instance.StSendBattleReward.quick_fight);
                // The list still holds the two items from the first message; the quick-fight
                // message added none.
                Assert.Equal(2, BattlePVPManager.rewardItemList.Count);

                BattlePVPManager.RequestEscapeBattle();
                // Escaping only sends the quit request here; no reply is given.
                Expect(peer, "ProtoMsg.stReqQuitBattle_CS");
            }
        }

        [Fact]
        public void MatchBattle_TheThreeRepliesFillTheWeekAndBadgeAndShowTheMatchButton()
        {
            using (Peer peer = new Peer())
            {
                PipeisaiFirstPanel panel = booted.Show<PipeisaiFirstPanel>(ModuleEnum.UI_PIPEI_FIRST);
                // The screen's opening request; the three replies 6711, 6712 and 6713 below answer
                // it.
                Expect(peer, "6710");
                ByteArray week = new ByteArray();
                week.WriteUnsignedInt(1u);   // wins today
                week.WriteUnsignedByte(0u);  // first-win reward not taken
                week.WriteUnsignedInt(3u);   // week wins
                week.WriteUnsignedInt(5u);   // week games
                week.WriteUnsignedByte(1u);  // level reward taken
                week.WriteUnsignedInt(0u);   // no cooldown
                // Two more single bytes close the week reply.
                week.WriteUnsignedByte(5u);
                week.WriteUnsignedByte(10u);
                peer.Send(6711u, week);
                ByteArray level = new ByteArray();
                // The level reply is the badge level as a byte, 2 here, then the points, 77.
                level.WriteUnsignedByte(2u);
                level.WriteUnsignedInt(77u);
                peer.Send(6712u, level);
                ByteArray free = new ByteArray();
                // The third reply is one unsigned int, zero.
                free.WriteUnsignedInt(0u);
                peer.Send(6713u, free);
                UILabel score = panel.transform.Find("levelLabel/scoreLabel").GetComponent<UILabel>();
                // The score label waits for the level reply; the checks after it assume all three
                // replies were handled.
                booted.Run(() => score.text == "胜点：77");
                // The games count of 5 from the week reply fills the total label.
                Assert.Equal("局数：5", panel.transform.Find("levelLabel/totalLabel").GetComponent<UILabel>().text);
                // Server level 2 lights Sprite_3 and not Sprite_2.
                Assert.True(panel.transform.Find("level/Sprite_3").gameObject.activeSelf);
                Assert.False(panel.transform.Find("level/Sprite_2").gameObject.activeSelf);
                // With no cooldown the match button shows and the cooldown sprite stays hidden.
                Assert.True(panel.transform.Find("pipeiSprite").gameObject.activeSelf);
                Assert.False(panel.transform.Find("cdSprite").gameObject.activeSelf);
                // Xml/match.xml: the first win's items, and the badge screen's daily and monthly rewards of the own badge
                // (server level 2 is the table's 3); the daily one, taken, can't be claimed again.
                Assert.Equal(new[] { 2, 1 }, Counts(panel.transform.Find("dayOne/bonusGrid")));
                // The click handler is called directly, without input, and its argument is null.
                UIEventListener.Get(panel.transform.Find("jiangliSprite").gameObject).onClick(null);
                PipeisaiLevelPanel badges = null;
                // The badge screen is found by type once it is active; the lambda keeps the found
                // panel in badges.
                booted.Run(() => (badges = UnityEngine.Object.FindObjectOfType<PipeisaiLevelPanel>()) != null && badges.gameObject.activeInHierarchy);
                Assert.Equal(new[] { 3, 1 }, Counts(badges.transform.Find("dayGrid")));
                Assert.Equal(new[] { 15, 3 }, Counts(badges.transform.Find("weekGrid")));
                // The daily reward is already taken, so its collider is off.
                Assert.False(badges.transform.Find("daySprite").GetComponent<BoxCollider>().enabled);
                // Hides the badge screen before the screen that opened it.
                ModuleManager.Hide(ModuleEnum.UI_PIPEI_LEVEL);
                ModuleManager.Hide(ModuleEnum.UI_PIPEI_FIRST);
            }
        }

        [Fact]
        public void Challenges_InviteListFillsTheScreenAndAcceptingRepliesToTheSelectedPlayer()
        {
            using (Peer peer = new Peer())
            {
                PkApplyPanel panel = booted.Show<PkApplyPanel>(ModuleEnum.UI_PK_APPLY_PANEL);
                Expect(peer, "ProtoMsg.stReqChallengeInvitation_CS");
                ProtoMsg.stRetChallengeInvitation_SC list = new ProtoMsg.stRetChallengeInvitation_SC();
                ProtoMsg.UserInviteInfo user = new ProtoMsg.UserInviteInfo();
                user.userid = 81;
                user.name = "挑战者";
                user.level = 20;
                // One inviting user, id 81, who wants a fight.
                user.lsec = 30;
                user.is_pk = 1;
                list.users.Add(user);
                peer.SendProto(list);
                Transform grid = panel.transform.Find("list/listPanel/listGrid");
                booted.Run(() => grid.childCount == 1);
                // Only the start is compared, since the rest of the text holds a remaining time
                // from lsec.
                Assert.StartsWith("挑战者 Lv20（剩余", grid.GetChild(0).Find("infoTxt").GetComponent<UILabel>().text);
                // The reply button answers the selected player; with one row that is user 81.
                UIEventListener.Get(panel.transform.Find("replyBtn").gameObject).onClick(null);
                ProtoMsg.stRspOtherChallenge_CS reply = Proto<ProtoMsg.stRspOtherChallenge_CS>(Expect(peer, "ProtoMsg.stRspOtherChallenge_CS"));
                Assert.Equal(81ul, reply.userid);
                // The reply carries the same user id and fight flag as the invitation.
                Assert.Equal(1u, reply.is_pk);
                ModuleManager.Hide(ModuleEnum.UI_PK_APPLY_PANEL);
            }
        }

        [Fact]
        public void CampHome_MainInfoFromServerShowsTheCampLeaderAndCoins()
        {
            using (Peer peer = new Peer())
            {
                // Sets up the player's actor before the screen opens.
                Engine.GivenActor("阵营者", 9003);
                CampPanel panel = booted.Show<CampPanel>(ModuleEnum.UI_CampPanel);
                Expect(peer, "ProtoMsg.stReqCampMainInfo_CS");
                ProtoMsg.stAckCampMainInfo_SC info = new ProtoMsg.stAckCampMainInfo_SC();
                info.camp_id = 1;   // erengu
                info.erg_master_name = "谷主甲";
                info.wlm_master_name = "盟主乙";
                // Coins and guild count are shown as given, the count with a suffix added.
                info.camp_coins = 250;
                info.guild_num = 3;
                info.zhangong = 300;
                peer.SendProto(info);
                UILabel leader = panel.transform.Find("left/leaderName").GetComponent<UILabel>();
                booted.Run(() => leader.text == "谷主甲");
                Assert.Equal("250", panel.transform.Find("left/coinNum").GetComponent<UILabel>().text);
                Assert.Equal("3个", panel.transform.Find("left/menPaiNum").GetComponent<UILabel>().text);
                Assert.Equal("300/999", panel.transform.Find("left/expSlider/Label").GetComponent<UILabel>().text);   // battleScoreLevel: next level from 1000
                // Camp 1 is shown as the player's own camp in the left title.
                Assert.Equal("恶人谷（所属）", panel.transform.Find("left/leftTitleBg/leftTitleName").GetComponent<UILabel>().text);
                ModuleManager.Hide(ModuleEnum.UI_CampPanel);
            }
        }

        [Fact]
        public void ChaseBoard_ListsPlayersFromLevel25_ANewListReplacesThem_AFledTargetClearsTheChase()
        {
            using (Peer peer = new Peer())
            {
                ChaseBoardPanel panel = booted.Show<ChaseBoardPanel>(ModuleEnum.UI_CHASE_BOARD);
                Expect(peer, "ProtoMsg.stReqCampKillRank_CS");
                ProtoMsg.stAckZSBoard_SC board = new ProtoMsg.stAckZSBoard_SC();
                // Two rows, levels 24 and 25, with char ids 524 and 525.
                foreach (int level in new[] { 24, 25 })
                {
                    ProtoMsg.stZSBoardInfo row = new ProtoMsg.stZSBoardInfo();
                    row.charid = 500 + (ulong)level;
                    row.name = "凶" + level;
                    row.level = level;
                    board.info.Add(row);
                }
                peer.SendProto(board);
                Transform grid = panel.transform.Find("ScrollView/grid");
                // Only the level 25 row is listed, so the grid has one row.
                booted.Run(() => grid.childCount == 1);
                Assert.Equal("凶25", grid.GetChild(0).Find("name").GetComponent<UILabel>().text);
                // The empty marker hides once a row is listed.
                Assert.False(panel.transform.Find("empty").gameObject.activeSelf);

                // "换一拨": the server's new list replaces the rows.
                UIEventListener.Get(panel.transform.Find("changeBtn").gameObject).onClick(null);
                Expect(peer, "ProtoMsg.stReqFreshZSBoard_CS");
                // Renames the level 25 row and sends the same board again, so a changed name shows
                // that the rows were replaced.
                board.info[1].name = "凶新";
                peer.SendProto(board);
                booted.Run(() => grid.childCount == 1 && grid.GetChild(0).Find("name").GetComponent<UILabel>().text == "凶新");

                // A non-zero chase id is set so that the clearing below can be seen.
                ActiveManager.Instance.ChaseUserID = 7;
                UIEventListener.Get(grid.GetChild(0).Find("chaseBtn").gameObject).onClick(null);
                // The chase button sends the row's char id, 525.
                Assert.Equal(525ul, Proto<ProtoMsg.stReqHuntPlayer_CS>(Expect(peer, "ProtoMsg.stReqHuntPlayer_CS")).charid);
                // An empty reply keeps every field at its default.
                peer.SendProto(new ProtoMsg.stAckHuntPlayer_SC());   // map 0: the target fled
                booted.Run(() => ActiveManager.Instance.ChaseUserID == 0);
                // The fled reply also closes the board.
                Assert.False(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_CHASE_BOARD));
            }
        }

        [Fact]
        public void LeaderHunt_SignUpInfoFromServerOpensTheApplyScreenWithTheTakenSeats()
        {
            using (Peer peer = new Peer())
            {
                // No screen is shown first: this message opens the sign-up screen.
                ProtoMsg.ackCLRegisInfo_SC info = new ProtoMsg.ackCLRegisInfo_SC();
                info.time_left = 90;
                foreach (uint no in new uint[] { 1, 2 })
                {
                    ProtoMsg.stCLPosInfo pos = new ProtoMsg.stCLPosInfo();
                    pos.no = no;
                    // Seat 1 has a name; seat 2 has an empty name, so it counts as free.
                    pos.name = no == 1 ? "首领甲" : "";
                    info.pos_info.Add(pos);
                }
                peer.SendProto(info);
                LeaderHuntApply panel = null;
                // Finds the screen by type and waits until the first seat shows the name from the
                // message.
                booted.Run(() => (panel = UnityEngine.Object.FindObjectOfType<LeaderHuntApply>()) != null
                    && panel.transform.Find("head0/icon/name").GetComponent<UILabel>().text == "首领甲");
                Assert.True(panel.transform.Find("head0/icon").gameObject.activeSelf);
                // The free seat's icon stays hidden.
                Assert.False(panel.transform.Find("head1/icon").gameObject.activeSelf);
                UILabel time = panel.transform.Find("timeLabel").GetComponent<UILabel>();
                // Waits until the time label reads 90 seconds formatted by
                // CommonUtil.GetCoolingTime.
                booted.Run(() => time.text == CommonUtil.GetCoolingTime(90u));   // the sign-up countdown ticks each second
                ModuleManager.Hide(ModuleEnum.UI_LeaderHuntApply);
            }
        }

        [Fact]
        public void ThreeKingdoms_SignUpInfoOpensTheScreenAndASignUpReplyMarksItSigned()
        {
            using (Peer peer = new Peer())
            {
                ProtoMsg.stAckRegCBRUIInfo_SC ui = new ProtoMsg.stAckRegCBRUIInfo_SC();
                // A status of 1 and reg_status 0 give a screen that is not yet signed up.
                ui.status = 1;   // before the battle
                ui.reg_status = 0;
                ui.left_time = 600;
                peer.SendProto(ui);
                CampTuiSingUp panel = null;
                // The screen is opened by the message, so it is found by type once active.
                booted.Run(() => (panel = UnityEngine.Object.FindObjectOfType<CampTuiSingUp>()) != null && panel.gameObject.activeInHierarchy);
                UILabel sign = panel.transform.Find("Sprite_singUp/Label").GetComponent<UILabel>();
                Assert.Equal("报名", sign.text);
                Assert.False(CampTuiController.isSign);

                ProtoMsg.stAckRegCBRacing_SC signed = new ProtoMsg.stAckRegCBRacing_SC();
                // A result of 0 marks the sign-up done.
                signed.res = 0;
                peer.SendProto(signed);
                booted.Run(() => CampTuiController.isSign);
                // The same label object now shows the signed text.
                Assert.Equal("已报名", sign.text);
                ModuleManager.Hide(ModuleEnum.UI_CAMP_SIGNONUP);
            }
        }

        /// <summary>Reads what the client sent until the request named (a command id, or a protobuf message's full name) comes.</summary>
        private static ByteArray Expect(Peer peer, string request)
        {
            // At most 50 messages are read; each one that does not match is dropped.
            for (int i = 0; i < 50; i++)
            {
                ByteArray sent;
                uint cmd = peer.Read(out sent);
                // A plain command matches on its number; a command of 5150 matches on the UTF name
                // in its body's first 45 bytes, and that read moves the body's position past the
                // name.
                if (cmd.ToString() == request || (cmd == 5150u && sent.ReadUTFBytes(45) == request))
                    return sent;
            }
            // Assert.Fail throws, so the null below never reaches a caller.
            Assert.Fail(request + " was not sent");
            return null;
        }

        /// <summary>The counts of a grid's shown items.</summary>
        private static int[] Counts(Transform grid)
        {
            // Keeps only item grids whose own object is active, in hierarchy order, and returns
            // each one's count.
            return grid.GetComponentsInChildren<ItemGrid>().Where(g => g.gameObject.activeSelf).Select(g => g.Info.Count).ToArray();
        }

        /// <summary>
        /// Decodes a protobuf body returned by Expect: an unsigned int length, then that many bytes
        /// read one by one and deserialized as T.
        /// </summary>
        private static T Proto<T>(ByteArray body)
        {
            // Reading starts where Expect stopped, just past the 45-byte name.
            uint length = body.ReadUnsignedInt();
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = (byte)body.ReadUnsignedByte();
            return ProtoBuf.Serializer.Deserialize<T>(new System.IO.MemoryStream(bytes));
        }

        /// <summary>
        /// Builds a body with one byte per value, in the order given.
        /// </summary>
        private static ByteArray Bytes(params byte[] values)
        {
            ByteArray b = new ByteArray();
            foreach (byte v in values)
                b.WriteByte(v);
            return b;
        }

        /// <summary>The game booted once for the class, to the login screen.</summary>
        public sealed class Booted : IDisposable
        {
            /// <summary>
            /// The game instance that every test in the class shares.
            /// </summary>
            private readonly Boot boot = new Boot();

            public Booted()
            {
                // Boots to the login screen once, when the fixture is created.
                boot.ToLogin();
            }

            /// <summary>Runs frames until done holds (asserts it within 10 s of game time).</summary>
            public void Run(Func<bool> done)
            {
                // A false return from the frame loop means done did not hold within 10 seconds,
                // and the assert fails with "timed out".
                Assert.True(boot.Run(done, 10f), "timed out");
            }

            /// <summary>Shows the screen as its entry does and runs frames until it is loaded.</summary>
            public T Show<T>(ModuleEnum type, object data = null) where T : AppModule
            {
                // The screen's entry point is used, so it sends its own opening request.
                ModuleManager.Show(type, data);
                T panel = null;
                // Waits until an object of type T exists and is active; the lambda stores it in
                // panel, which is then returned.
                Run(() => (panel = UnityEngine.Object.FindObjectOfType<T>()) != null && panel.gameObject.activeInHierarchy);
                return panel;
            }

            public void Dispose()
            {
                // Shuts the shared game down after the class's last test.
                boot.Dispose();
            }
        }
    }
}
