/*
 * Runs the camp, guild and social features end to end inside one booted client. Each case shows a
 * screen or calls a manager, reads the request the client wrote to a Peer socket, and answers as
 * that peer. The answers are raw ByteArray packets with fixed-width fields, or protobuf messages
 * sent with SendProto. The case then runs frames until the reply is handled and checks the manager
 * state, the raised events or the screen's rows. The Booted fixture starts the program once, and
 * every case shares that Boot, so each one clears listeners, managers and screens in finally
 * blocks or by hiding what it showed. The helpers at the end build the packets and decode the
 * client's requests, including protobuf frames carried under opcode 5150.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Camp, guild and social jobs through their managers as the
    /// screens join them: the request the manager sends, the server's reply on the client's real
    /// socket, then the state and event the screen reads.
    /// </summary>
    public class SocialJobsTests : IClassFixture<SocialJobsTests.Booted>
    {
        /// <summary>
        /// The fixture's Boot, shared by every case in the class. Pump, Run and the Expect calls
        /// all drive frames of this one program instance, so state left by one case is seen by the
        /// next.
        /// </summary>
        private readonly Boot boot;

        /// <summary>
        /// xUnit makes one Booted for the class and passes that same instance to the constructor of
        /// each case, because the class implements IClassFixture&lt;Booted&gt;.
        /// </summary>
        public SocialJobsTests(Booted booted)
        {
            boot = booted.Boot;
        }

        /// <summary>The program booted once for the class, to its login screen (config tables read, managers set up).</summary>
        public sealed class Booted : IDisposable
        {
            /// <summary>
            /// Made when the fixture is made. The constructor below must take it to the login
            /// screen before any case uses its managers or screens.
            /// </summary>
            internal readonly Boot Boot = new Boot();

            /// <summary>
            /// xUnit runs this once, before the first case of the class. ToLogin reads the config
            /// tables and sets up the managers that later ModuleManager.Show calls rely on.
            /// </summary>
            public Booted()
            {
                Boot.ToLogin();
            }

            /// <summary>
            /// xUnit runs this after the last case of the class, so the booted program lives for
            /// the whole class.
            /// </summary>
            public void Dispose()
            {
                Boot.Dispose();
            }
        }

        [Fact]
        public void GuildList_OwnCampsGuildsAreListed_ApplyMarksTheRow_CreateSendsTheRandomNameAndBanner()
        {
            // The actor is given camp 1 before the list is shown, because the list request built
            // from it must carry camp 1. The assertion at the second read below checks this.
            Engine.GivenActor("founder", 5);
            Global.ActorInfo.campId = 1;
            using (Peer server = new Peer())
            {
                // MainMenu's menpaiBtn without a guild.
                ModuleManager.Show(ModuleEnum.UI_GUILD_LIST);
                ByteArray sent;
                // Showing the list screen sends 40629 right away. Read returns the opcode and
                // hands back the body, whose fields are page 0 and then camp 1, in that order.
                Assert.Equal(40629u, server.Read(out sent));
                Assert.Equal(0u, sent.ReadUnsignedInt());   // page
                Assert.Equal(1u, sent.ReadUnsignedInt());   // camp
                // The 40609 reply is three header ints, a byte and then the rows. Of the three
                // guilds, 72 is in camp 2, so only 71 and 73 (camp 1) are shown, in the order they
                // came.
                ByteArray list = new ByteArray();
                foreach (uint v in new uint[] { 0, 3, 0 })  // cooldown, count, page
                    list.WriteUnsignedInt(v);
                list.WriteUnsignedByte(0);
                // Guild takes the id, the name, the camp and the member count. Each row is written
                // with a member cap of 30, so 73 shows 5/30.
                Guild(list, 71, "青城", 1, 10);
                Guild(list, 72, "唐门", 2, 20);
                Guild(list, 73, "峨眉", 1, 5);
                server.Send(40609u, list);
                // The rows are children of list/listPanel. A change in their count is the only
                // sign that the reply was handled, so Pump waits on it.
                Transform rows = ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_LIST).transform.Find("list/listPanel");
                Pump(() => rows.childCount == 2);
                Assert.Equal("青城", Label(rows.GetChild(0), "nameLabel"));
                // The second row is guild 73: 5 members out of the cap of 30 that Guild writes.
                Assert.Equal("5/30", Label(rows.GetChild(1), "memberLabel"));
                // The server's empty answer for the page after the last (a drag past the end) keeps the shown page.
                ByteArray empty = new ByteArray();
                // The header here is cooldown 0, count 0 and page 1, with no rows. The Pump after
                // the apply step still expects two rows, which shows that this answer left the
                // list as it was.
                foreach (uint v in new uint[] { 0, 0, 1 })
                    empty.WriteUnsignedInt(v);
                empty.WriteUnsignedByte(0);
                server.Send(40609u, empty);

                // The second row applies with its own guild's id.
                UICamera.Tap(rows.GetChild(1).Find("applySprite").gameObject);
                // Tapping the apply sprite of the second row sends 40602 with that row's guild id,
                // 73, not with the row's index.
                Assert.Equal(40602u, server.Read(out sent));
                Assert.Equal(73ul, sent.ReadUnsignedLong());
                // The 40603 reply echoes guild id 73 and ends with result byte 0.
                ByteArray applied = new ByteArray();
                applied.WriteUnsignedLong(73);
                applied.WriteUnsignedByte(0);
                server.Send(40603u, applied);
                // The row is looked up again after the reply: its apply label becomes active and
                // its apply sprite is hidden.
                Pump(() => rows.childCount == 2 && rows.GetChild(1).Find("applyLabel").gameObject.activeSelf);
                Assert.False(rows.GetChild(1).Find("applySprite").gameObject.activeSelf);

                // The create button sits two levels above the rows, under normal/createSprite.
                // Tapping it shows the guild-create module, whose buttons are tapped next.
                UICamera.Tap(rows.parent.parent.Find("normal/createSprite").gameObject);
                Transform create = ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_CREATE).transform;
                UICamera.Tap(create.Find("randomNameBtn").gameObject);
                // Create raises an Alert, and only its ok button sends 6500.
                UICamera.Tap(create.Find("createSprite").gameObject);
                Alert confirm = UnityEngine.Object.FindObjectOfType<Alert>();
                UICamera.Tap(confirm.transform.Find("okBtn").gameObject);
                // The 6500 body is a 33-byte name field and then a 257-byte banner field. The
                // random name is fixed because the gangName table has a single row.
                Assert.Equal(6500u, server.Read(out sent));
                Assert.Equal("青城派", sent.ReadUTFBytes(33));   // conf gangName's only row
                string banner = sent.ReadUTFBytes(257);
                // The banner string holds exactly GangLogo.MAX_GRIDS characters.
                Assert.Equal(GangLogo.MAX_GRIDS, banner.Length);

                // The 6501 reply gives new guild id 90, the name in 33 bytes and result byte 0.
                ByteArray created = new ByteArray();
                created.WriteUnsignedLong(90);
                created.WriteUTFBytes("青城派", 33);
                created.WriteUnsignedByte(0);
                server.Send(6501u, created);
                // Once 6501 is handled, the actor holds guild 90, the banner that was sent as its
                // GuildFlag, and job 3. The guild info screen is also open.
                Pump(() => Global.ActorInfo.GuildID == 90);
                Assert.Equal(banner, Global.ActorInfo.GuildFlag);
                Assert.Equal(3u, Global.ActorInfo.GuildJob);
                Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_GUILD_INFO));
                // Hiding the guild info screen keeps it out of the cases that follow, which share
                // this program.
                ModuleManager.Hide(ModuleEnum.UI_GUILD_INFO);
            }
        }

        [Fact]
        public void GuildApprovals_ApplicantsByPower_ApprovingOneSendsItAndTheServersNoticeRemovesTheRow()
        {
            Engine.GivenActor("founder", 5);
            using (Peer server = new Peer())
            {
                // GuildInfoMemberPage's verify button.
                ModuleManager.Show(ModuleEnum.UI_GUILD_VERIFY);
                ByteArray sent;
                // Showing the verify screen sends 40630 before any reply comes back.
                Assert.Equal(40630u, server.Read(out sent));
                // Each 40631 applicant is an id, a 33-byte name, a level and a power, after a
                // count of 2. The grid orders them by power, so strong (5000) comes first even
                // though it was written second.
                ByteArray applicants = new ByteArray();
                applicants.WriteUnsignedInt(2);
                Applicant(applicants, 201, "weak", 30, 1000);
                Applicant(applicants, 202, "strong", 20, 5000);
                server.Send(40631u, applicants);
                Transform grid = ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_VERIFY).transform.Find("list/listPanel/listGrid");
                Pump(() => grid.childCount == 2);
                // The screen sends 40635 only after the applicant list is handled, so this read
                // comes after the rows appear.
                Assert.Equal(40635u, server.Read(out sent));
                Assert.Equal("strong", Label(grid.GetChild(0), "nameLabel"));
                // The 40636 reply has a 151-byte field, an int, the 33-byte leader name, four ints
                // and 17 zero bytes. The third int gives a cap of 30, above the 10 members.
                ByteArray guild = new ByteArray();
                guild.WriteUTFBytes("", 151);
                guild.WriteUnsignedInt(1);
                guild.WriteUTFBytes("founder", 33);
                foreach (uint v in new uint[] { 0, 10, 30, 0 })   // money, members, member cap, leader offline
                    guild.WriteUnsignedInt(v);
                guild.WriteBytes(new byte[17]);
                server.Send(40636u, guild);
                // The screen keeps the 40636 reply in its private field cmd_40636. Reflection
                // waits until that field is set, because approving reads the member count from it.
                Pump(() => typeof(GuildVerifyPanel).GetField("cmd_40636", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_VERIFY)) != null);   // the member count the approval checks

                // Approving the first row sends 40632 with that applicant's id, 202.
                UICamera.Tap(grid.GetChild(0).Find("okSprite").gameObject);
                Assert.Equal(40632u, server.Read(out sent));
                Assert.Equal(202ul, sent.ReadUnsignedLong());
                // The server answers on the same opcode, 40632, with the id and result byte 0. The
                // row for 202 is then removed, and weak is left as the only row.
                ByteArray approved = new ByteArray();
                approved.WriteUnsignedLong(202);
                approved.WriteUnsignedByte(0);
                server.Send(40632u, approved);
                Pump(() => grid.childCount == 1);
                Assert.Equal("weak", Label(grid.GetChild(0), "nameLabel"));
                ModuleManager.Hide(ModuleEnum.UI_GUILD_VERIFY);
                // Guild info is hidden as well, so neither guild screen stays up for later cases.
                ModuleManager.Hide(ModuleEnum.UI_GUILD_INFO);
            }
        }

        [Fact]
        public void BubbleBox_TheBoxsBubblesAreLoadedIntoIt_OpeningAGoldBubbleAndSendingAcceptsIt()
        {
            Engine.GivenActor("helper", 5);
            using (Peer server = new Peer())
            {
                // ChatInToolBar's paopao button.
                ModuleManager.Show(ModuleEnum.UI_PAOPAO_BOX);
                // ReadProto<T> skips packets until a protobuf frame of this type arrives. Here the
                // frame asks with flag 1.
                Assert.Equal(1, ReadProto<stReqBubbleBox_CS>(server).flag);   // the usable bubbles
                // The reply holds a gold bubble, 301, and a fight bubble, 302. Both are built by
                // Bubble, so both are another player's still-running bubbles.
                stRetBubbleBox_SC box = new stRetBubbleBox_SC();
                box.bubble_list.Add(Bubble(301, (uint)ActiveTypeEnum.ACTIVE_TYPE_GOLD));
                box.bubble_list.Add(Bubble(302, (uint)ActiveTypeEnum.ACTIVE_TYPE_FIGHT));
                server.SendProto(box);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_PAOPAO_BOX);
                // Each bubble becomes a BasePaopao under the panel, and the gold one is a
                // GoldPaopao. Both also stay in the manager's box, as the check on 302 shows.
                Pump(() => panel.GetComponentsInChildren<BasePaopao>().Length == 2);
                GoldPaopao gold = panel.GetComponentInChildren<GoldPaopao>();
                Assert.Equal(301ul, gold.Info.ID);
                Assert.True(PaopaoManager.Instance.IsBoxContainPaopao(302));
                // The predicate never holds, so Run simply plays 0.1 s of frames. This lets the
                // bubbles' Start run before any tap.
                boot.Run(() => false, 0.1f);   // the bubbles' Start

                // Open it, pick a quick reply (conf paopao, type 3), then send.
                UICamera.Tap(gold.transform.Find("bgContainer").gameObject);
                GameObject send = gold.transform.Find("Content/user/send_btn").gameObject;
                Assert.False(send.activeSelf);
                UICamera.Tap(gold.transform.Find("Content/user/txt_btn").gameObject);
                // Row 1 of TxtGrid is filled from the paopao table's type-3 rows. Picking it is
                // what makes send active.
                Transform reply = gold.transform.Find("TxtContent/scrollView/TxtGrid/1");
                Assert.Equal("谢谢", reply.GetComponent<UILabel>().text);
                UICamera.Tap(reply.gameObject);
                Assert.True(send.activeSelf);
                UICamera.Tap(send);
                // The send tap writes stReqOptBubble_CS with the bubble id 301 and opt 0.
                stReqOptBubble_CS opt = ReadProto<stReqOptBubble_CS>(server);
                Assert.Equal(301ul, opt.bid);
                Assert.Equal(0, (int)opt.opt);   // accepted
                ModuleManager.Hide(ModuleEnum.UI_PAOPAO_BOX);
                // Hiding the box takes 301 out of the manager's box, even though no server answer
                // was sent.
                Assert.False(PaopaoManager.Instance.IsBoxContainPaopao(301));
            }
        }

        [Fact]
        public void Banquet_EnteringThePartyAreaTakesTheServersStaminaAndLaterGains()
        {
            DrinkActivityManager drink = DrinkActivityManager.Instance;
            // Clear and then Setup give the singleton fresh state and fresh listeners. The finally
            // block clears it again for later cases.
            drink.Clear();
            drink.Setup();
            int goldEvents = 0;
            Action<BaseEvent> onGold = e => goldEvents++;
            // updateGold fires once for each stamina update that is handled. The counter serves as
            // the wait condition for both replies.
            drink.AddEventListener("updateGold", onGold);
            try
            {
                using (Peer peer = new Peer())
                {
                    // Setting IsInDrinkArea to true sends stReqEntryCampParty_CS, and it must be
                    // the very next packet.
                    drink.IsInDrinkArea = true;
                    Assert.Equal("ProtoMsg.stReqEntryCampParty_CS", ReadProto(peer));
                    // The entry answer sets the stamina to 50 and raises the first updateGold.
                    stAckEntryCampParty_SC entry = new stAckEntryCampParty_SC();
                    entry.curPhyPower = 50;
                    peer.SendProto(entry);
                    Peer.Pump(() => goldEvents == 1);
                    Assert.Equal(50, drink.CurrentPhyPower);

                    // A later gain to 80 sets CurrentPhyPower to 80 and addPhyPower to the
                    // difference, 80 − 50 = 30. The player also stays in the area.
                    stAckAddPhyOnCPT_SC gain = new stAckAddPhyOnCPT_SC();
                    gain.curPhyPower = 80;
                    peer.SendProto(gain);
                    Peer.Pump(() => goldEvents == 2);
                    Assert.Equal(80, drink.CurrentPhyPower);
                    Assert.Equal(30, drink.addPhyPower);
                    Assert.True(drink.IsInDrinkArea);
                }
            }
            finally
            {
                // The listener is removed before Clear so the lambda does not outlive this case.
                drink.RemoveEventListener("updateGold", onGold);
                drink.Clear();
            }
        }

        [Fact]
        public void MoneyTree_PanelInfoThenJoiningMarksThePlayerAsAttending()
        {
            MoneyTreeManager tree = MoneyTreeManager.Instance;
            tree.Clear();
            tree.Setup();
            List<string> events = new List<string>();
            Action<BaseEvent> onEvent = e => events.Add(e.Type);
            // The money tree's listeners are static, so they are added and removed on the type,
            // not on the instance.
            MoneyTreeManager.AddEventListener("MoneyTree_PanelInfo", onEvent);
            MoneyTreeManager.AddEventListener("MoneyTree_Join", onEvent);
            try
            {
                using (Peer peer = new Peer())
                {
                    // applyMoneyTreePanelInfo sends stReqShakeMoneyInfo_CS. Its answer with
                    // leftcnt 3 sets leftNum to 3 and raises the first event, while the player is
                    // not marked as joined yet.
                    tree.applyMoneyTreePanelInfo();
                    Assert.Equal("ProtoMsg.stReqShakeMoneyInfo_CS", ReadProto(peer));
                    stAckShakeMoneyInfo_SC info = new stAckShakeMoneyInfo_SC();
                    info.leftcnt = 3;
                    peer.SendProto(info);
                    Peer.Pump(() => events.Count == 1);
                    Assert.Equal(3, tree.leftNum);
                    Assert.False(tree.IsJoinMoneyTreeActive);

                    // applyJoinMoneyTreeActive sends stAttendShakeMoney_CS. The empty answer is
                    // enough to mark the player as attending and to raise MoneyTree_Join as the
                    // second event.
                    tree.applyJoinMoneyTreeActive();
                    Assert.Equal("ProtoMsg.stAttendShakeMoney_CS", ReadProto(peer));
                    peer.SendProto(new stAttendShakeMoney_SC());
                    Peer.Pump(() => events.Count == 2);
                    Assert.Equal("MoneyTree_Join", events[1]);
                    Assert.True(tree.IsJoinMoneyTreeActive);
                    // Joining leaves AlreadyGiveUp false.
                    Assert.False(tree.AlreadyGiveUp);
                }
            }
            finally
            {
                MoneyTreeManager.RemoveEventListener("MoneyTree_PanelInfo", onEvent);
                MoneyTreeManager.RemoveEventListener("MoneyTree_Join", onEvent);
                tree.Clear();
            }
        }

        [Fact]
        public void EasternInvasion_RobbingTheBossQueuesWithTheTimeLeftAndTheEndClosesTheEvent()
        {
            DongYingManager dy = DongYingManager.Instance;
            dy.Clear();
            dy.Setup();
            List<DongYingEvent> events = new List<DongYingEvent>();
            Action<BaseEvent> onEvent = e => events.Add((DongYingEvent)e);
            dy.AddEventListener("ACK_DY_SCENE_INFO", onEvent);
            dy.AddEventListener("ACK_ROB_DY_BOSS", onEvent);
            dy.AddEventListener("ACK_DY_BATTLE_END", onEvent);
            try
            {
                using (Peer peer = new Peer())
                {
                    // The scene info in the Running state is sent first and handled as the first
                    // event. The rob request is made after that.
                    stAckDYSceneInfo_SC scene = new stAckDYSceneInfo_SC();
                    scene.state = enumDongYingBattleState.DongYingBattleState_Running;
                    peer.SendProto(scene);
                    Peer.Pump(() => events.Count == 1);

                    // ReqFightBossQueue(7) sends stReqRobDYBoss_CS. The out overload leaves the
                    // body after the 45-byte name, so Proto reads the length-prefixed message that
                    // follows and gets bossid 7.
                    dy.ReqFightBossQueue(7);
                    ByteArray body;
                    Assert.Equal("ProtoMsg.stReqRobDYBoss_CS", ReadProto(peer, out body));
                    Assert.Equal(7u, Proto<stReqRobDYBoss_CS>(body).bossid);
                    // The left_time of 45 comes back unchanged as the second event's Data.
                    stAckRobDYBoss_SC rob = new stAckRobDYBoss_SC();
                    rob.left_time = 45;
                    peer.SendProto(rob);
                    Peer.Pump(() => events.Count == 2);
                    Assert.Equal(45u, (uint)events[1].Data);

                    // The empty battle-end message raises the third event and sets the held
                    // SceneInfo's state to End.
                    peer.SendProto(new stAckDYBattleEnd_SC());
                    Peer.Pump(() => events.Count == 3);
                    Assert.Equal(enumDongYingBattleState.DongYingBattleState_End, dy.SceneInfo.state);
                }
            }
            finally
            {
                dy.RemoveEventListener("ACK_DY_SCENE_INFO", onEvent);
                dy.RemoveEventListener("ACK_ROB_DY_BOSS", onEvent);
                dy.RemoveEventListener("ACK_DY_BATTLE_END", onEvent);
                dy.Clear();
            }
        }

        [Fact]
        public void WorldBoss_BuffCountsGiveTheBonusAndAChallengeGoesOutOnlyWhileTheBossFights()
        {
            // The XML gives one gold buff row (count 2, add_pct 5) and one diamond buff row (count
            // 1, add_pct 10). These rows are what the buff counts below are matched against.
            SingletonInstance<WorldBossXml>.Instance.Setup(
                "<Config><buy_gbuff><i count=\"2\" gold=\"20\" add_pct=\"5\" perCent=\"0\"/></buy_gbuff>" +
                "<buy_dbuff><i count=\"1\" diamond=\"10\" add_pct=\"10\" perCent=\"0\"/></buy_dbuff></Config>");
            WorldBossManager boss = SingletonInstance<WorldBossManager>.Instance;
            boss.Setup();
            int events = 0;
            Action<BaseEvent> onEvent = e => events++;
            WorldBossManager.AddEventListener("WorldBossBuffCount", onEvent);
            WorldBossManager.AddEventListener("WorldBossMainInfo", onEvent);
            try
            {
                using (Peer peer = new Peer())
                {
                    // The answer has gc 2 and dc 1, which match both rows, so addPercent comes to
                    // 5 + 10 = 15.
                    boss.RequestBuffCountInfo();
                    Assert.Equal("ProtoMsg.stReqWBBufCount_CS", ReadProto(peer));
                    stRetWBBufCount_SC count = new stRetWBBufCount_SC();
                    count.gc = 2;
                    count.dc = 1;
                    peer.SendProto(count);
                    Peer.Pump(() => events == 1);
                    Assert.Equal(15, boss.addPercent);

                    // A main info with state 2 and blood 9000 is stored as bossBlood. In that
                    // state RequestChallengeWorldBoss sends stReqWBChallenge_CS as the very next
                    // packet.
                    stRetWBMainInfo_SC main = new stRetWBMainInfo_SC();
                    main.state = 2;
                    main.blood = 9000;
                    peer.SendProto(main);
                    Peer.Pump(() => events == 2);
                    Assert.Equal(9000, boss.bossBlood);
                    boss.RequestChallengeWorldBoss();
                    Assert.Equal("ProtoMsg.stReqWBChallenge_CS", ReadProto(peer));
                }
            }
            finally
            {
                WorldBossManager.RemoveEventListener("WorldBossBuffCount", onEvent);
                WorldBossManager.RemoveEventListener("WorldBossMainInfo", onEvent);
                // worldBossMainInfo is set back to null so that the state-2 info does not carry
                // into other cases.
                boss.worldBossMainInfo = null;
            }
        }

        [Fact]
        public void WorldBossRank_TheFailureMarkShowsOnlyWhenTheBossWasNotBeaten()
        {
            Engine.GivenActor("hunter", 8);
            // No Peer is used here. The rank screen builds from the stWBIsDie_SC passed to Show.
            stWBIsDie_SC result = new stWBIsDie_SC();
            result.win = 1;
            // The reward screen's rankBtn once the boss is beaten.
            ModuleManager.Show(ModuleEnum.UI_WORLD_BOSS_RANK, result, true, false, true);
            AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_WORLD_BOSS_RANK);
            Assert.Equal(LanguageXml.GetLanguage("倭寇已被击退"), Label(panel.transform, "resultLabel"));
            Assert.False(panel.transform.Find("failSp").gameObject.activeSelf);

            // The same result object is shown again with win 0, and the module is fetched again
            // before failSp is checked.
            result.win = 0;
            ModuleManager.Show(ModuleEnum.UI_WORLD_BOSS_RANK, result, true, false, true);
            panel = ModuleManager.GetModuleByType(ModuleEnum.UI_WORLD_BOSS_RANK);
            Assert.True(panel.transform.Find("failSp").gameObject.activeSelf);
            ModuleManager.Hide(ModuleEnum.UI_WORLD_BOSS_RANK);
        }

        [Fact]
        public void GuildMembers_TheMemberPageAsksForTheListAndKeepsTheReply()
        {
            // The proxy is a singleton. The listener is added before Setup so the update raised by
            // the first reply is counted.
            GangMemberProxy proxy = SingletonInstance<GangMemberProxy>.Instance;
            int updates = 0;
            Action<BaseEvent> onUpdate = e => updates++;
            proxy.AddEventListener(GangMemberProxy.UPDATE_MEMBER_LSIT, onUpdate);
            try
            {
                using (Peer peer = new Peer())
                {
                    // Setup sends 40604 at once, so it is called inside the using block, after the
                    // Peer exists.
                    proxy.Setup();
                    ByteArray sent;
                    Assert.Equal(40604u, peer.Read(out sent));
                    // The reply is a protobuf stGuildMemberList with one member. GangMemberList
                    // keeps its name and contribution as sent.
                    stGuildMemberList list = new stGuildMemberList();
                    stGuildMember member = new stGuildMember();
                    member.id = 77;
                    member.membername = "elder";
                    member.contribute = 300;
                    list.memberlist.Add(member);
                    peer.SendProto(list);
                    Peer.Pump(() => updates == 1);
                    Assert.Equal("elder", proxy.GangMemberList[0].membername);
                    Assert.Equal(300u, proxy.GangMemberList[0].contribute);
                }
            }
            finally
            {
                // Dispose comes before the listener is removed, and the proxy is disposed even if
                // an assertion fails.
                proxy.Dispose();
                proxy.RemoveEventListener(GangMemberProxy.UPDATE_MEMBER_LSIT, onUpdate);
            }
        }

        [Fact]
        public void GuildTrial_InfoReplyBuildsTheTrialAndAClaimedRewardIsReported()
        {
            GangProxy proxy = GangProxy.Instance;
            List<GangEvent> events = new List<GangEvent>();
            Action<BaseEvent> onEvent = e => events.Add((GangEvent)e);
            proxy.AddEventListener("BACK_TRIAL_INFO", onEvent);
            proxy.AddEventListener("BACK_TRIAL_REWARD", onEvent);
            // Setup comes after both listeners are added, and ReqTrialInfo then sends 6552.
            proxy.Setup();
            try
            {
                using (Peer peer = new Peer())
                {
                    proxy.ReqTrialInfo();
                    ByteArray sent;
                    Assert.Equal(6552u, peer.Read(out sent));
                    // The 6553 body holds score 1200, trial index 3, guild level 4, then a byte
                    // and a count of 2 followed by indices 1 and 2. The byte 1 sets isPassed, and
                    // the two indices become gettedIndexList.
                    ByteArray info = new ByteArray();
                    foreach (uint v in new uint[] { 1200, 3, 4 })   // score, trial index, guild level
                        info.WriteUnsignedInt(v);
                    info.WriteUnsignedByte(1);                      // passed
                    info.WriteUnsignedInt(2);
                    info.WriteUnsignedInt(1);
                    info.WriteUnsignedInt(2);
                    peer.Send(6553u, info);
                    Peer.Pump(() => events.Count == 1);
                    Assert.Equal(1200u, proxy.TrialModel.score);
                    Assert.True(proxy.TrialModel.isPassed);
                    Assert.Equal(new List<uint> { 1, 2 }, proxy.TrialModel.gettedIndexList);

                    // ReqGetTrialReward(3) sends 6550 with index 3. The 6551 answer echoes 3 with
                    // result byte 0 and raises BACK_TRIAL_REWARD with Data 3.
                    proxy.ReqGetTrialReward(3);
                    Assert.Equal(6550u, peer.Read(out sent));
                    Assert.Equal(3u, sent.ReadUnsignedInt());
                    ByteArray reward = new ByteArray();
                    reward.WriteUnsignedInt(3);
                    reward.WriteUnsignedByte(0);
                    peer.Send(6551u, reward);
                    Peer.Pump(() => events.Count == 2);
                    Assert.Equal("BACK_TRIAL_REWARD", events[1].Type);
                    Assert.Equal(3u, (uint)events[1].Data);
                }
            }
            finally
            {
                proxy.Dispose();
                proxy.RemoveEventListener("BACK_TRIAL_INFO", onEvent);
                proxy.RemoveEventListener("BACK_TRIAL_REWARD", onEvent);
            }
        }

        [Fact]
        public void Convoy_CountsFromTheServerAndTheResultCommandReachTheConvoyState()
        {
            // The program's global listeners are set up along with the convoy's own. The 6533
            // result below is sent without any request and is waited on through ConvoyResult.
            Engine.SetupListeners();
            GangConvoyManager convoy = GangConvoyManager.Instance;
            int infoEvents = 0;
            Action<BaseEvent> onInfo = e => infoEvents++;
            convoy.AddEventListener(GangConvoyManager.RET_CONVOY_INFO, onInfo);
            convoy.Setup();
            try
            {
                using (Peer peer = new Peer())
                {
                    convoy.ReqConvoyInfo();
                    ByteArray sent;
                    Assert.Equal(6527u, peer.Read(out sent));
                    // The reply says 1 of 3 escorts used, so IsHaveCount is true, and the robbery
                    // maximum of 2 reads back as WrestMaxNum.
                    ByteArray counts = new ByteArray();
                    foreach (uint v in new uint[] { 1, 3, 2, 2 })   // escorts used/max, robberies used/max
                        counts.WriteUnsignedInt(v);
                    peer.Send(6528u, counts);
                    Peer.Pump(() => infoEvents == 1);
                    Assert.True(convoy.Cmd6528.IsHaveCount);
                    Assert.Equal(2u, convoy.Cmd6528.WrestMaxNum);

                    // The 6533 body is three bytes. The first sets ConvoyResult to 2 and the
                    // second sets TeamType to 1.
                    ByteArray result = new ByteArray();
                    result.WriteUnsignedByte(2);   // robbed
                    result.WriteUnsignedByte(1);   // as a team
                    result.WriteUnsignedByte(0);
                    peer.Send(6533u, result);
                    Peer.Pump(() => convoy.ConvoyResult == 2);
                    Assert.Equal(1u, convoy.TeamType);
                }
            }
            finally
            {
                // Dispose, listener removal and Clear leave the singleton empty for later cases.
                convoy.Dispose();
                convoy.RemoveEventListener(GangConvoyManager.RET_CONVOY_INFO, onInfo);
                convoy.Clear();
            }
        }

        [Fact]
        public void GuildBattle_PrelimLineupFollowsTheServersJoinAndLeaveNotices()
        {
            FactionBattleManager.Instance.Setup();
            FactionBattleManager.primary = null;
            using (Peer peer = new Peer())
            {
                // The lineup holds groups 1 and 2 in that order, so index 1 of mgr.group_list is
                // group 2.
                stRetGBPreInfoMgr_SC lineup = new stRetGBPreInfoMgr_SC();
                lineup.ui_info = new stGuildPreBattleMgr();
                foreach (uint g in new uint[] { 1, 2 })
                {
                    stGPreBGroupInfo group = new stGPreBGroupInfo();
                    group.group = g;
                    lineup.ui_info.group_list.Add(group);
                }
                peer.SendProto(lineup);
                Peer.Pump(() => FactionBattleManager.mgr.group_list.Count == 2);

                // With opt 0, charid 31 is added to group 2. GetStGPreBUserGroup returns the
                // user's group, or -1 while the user is in none.
                stGuildBattleUser_SC join = new stGuildBattleUser_SC();
                join.opt = 0;
                join.group = 2;
                join.user_info = new stGPreBUserInfo();
                join.user_info.charid = 31;
                peer.SendProto(join);
                Peer.Pump(() => FactionBattleManager.Instance.GetStGPreBUserGroup(31) != -1);
                Assert.Equal(2, FactionBattleManager.Instance.GetStGPreBUserGroup(31));

                // With opt 1, the same user leaves group 2, and GetStGPreBUserGroup goes back to
                // -1. Group 2's user_list is then empty.
                stGuildBattleUser_SC leave = new stGuildBattleUser_SC();
                leave.opt = 1;
                leave.group = 2;
                leave.user_info = new stGPreBUserInfo();
                leave.user_info.charid = 31;
                peer.SendProto(leave);
                Peer.Pump(() => FactionBattleManager.Instance.GetStGPreBUserGroup(31) == -1);
                Assert.Empty(FactionBattleManager.mgr.group_list[1].user_list);
            }
        }

        // MainMenu's jianghuBtn shows the friends screen, which asks for the lists (40002) and shows
        // the friends online first, then by level; accepting the applicant (40009) adds it once the server confirms (40003
        // type 1); the third tab asks for the enemies; the blacklist tab's rows follow the answers to a removal and to an
        // addition of a searched player.
        [Fact]
        public void Friends_TheScreenListsOnlineFirstThenByLevel_AnAcceptedApplicantJoins_TheThirdTabAsksForTheEnemies_TheBlacklistFollowsRemovalsAndAdditions()
        {
            Engine.GivenActor("me", 5);
            if (PlayerManager.Instance.GetPlayerList() == null)
                PlayerManager.Instance.Setup();   // as Main.Setup: the friend marks go on the roles in the scene
            using (Peer peer = new Peer())
            {
                // The relation manager is set up inside the using block, after the Peer exists,
                // and just before the friends screen is shown.
                RelationManager.Instance.Setup();   // as the first city entry does (SceneManager)
                ModuleManager.Show(ModuleEnum.UI_FRIEND);
                try
                {
                    // boot.Expect checks that the friend-list request 40002 went out. Its return
                    // value is the request body, which is read below for 40009.
                    boot.Expect(peer, 40002u);
                    // A 40003 of type 0 with two friends. online10 is shown first despite its
                    // lower level, because online friends come first, and offline50 follows.
                    ByteArray list = new ByteArray();
                    list.WriteUnsignedShort(0);
                    list.WriteUnsignedInt(2);
                    Friend(list, 11, "offline50", 50, false);
                    Friend(list, 12, "online10", 10, true);
                    peer.Send(40003u, list);
                    // 40010 carries the one applicant, which fills the apply grid.
                    ByteArray applicants = new ByteArray();
                    applicants.WriteUnsignedInt(1);
                    Friend(applicants, 13, "applicant", 20, true);
                    peer.Send(40010u, applicants);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_FRIEND).transform;
                    Transform friends = panel.Find("friendMain/friend/friendPanel/friendGrid");
                    Transform applyRows = panel.Find("friendMain/apply/applyPanel/applyGrid");
                    Pump(() => friends.childCount == 2 && applyRows.childCount == 1);
                    Assert.Equal("Lv.10 online10", Label(friends.GetChild(0), "nameLabel"));
                    Assert.Equal("Lv.50 offline50", Label(friends.GetChild(1), "nameLabel"));

                    // Accepting sends 40009 with the applicant's id, 13. The friend row appears
                    // only once the 40003 of type 1 confirms the addition.
                    UICamera.Tap(applyRows.GetChild(0).Find("okSprite").gameObject);
                    Assert.Equal(13ul, boot.Expect(peer, 40009u).ReadUnsignedLong());
                    ByteArray added = new ByteArray();
                    added.WriteUnsignedShort(1);
                    added.WriteUnsignedInt(1);
                    Friend(added, 13, "applicant", 20, true);
                    peer.Send(40003u, added);
                    Pump(() => friends.childCount == 3);
                    // The new friend is online and at level 20, so it goes above online10. The
                    // header label then reads 2/3 with three friends.
                    Assert.Equal("Lv.20 applicant", Label(friends.GetChild(0), "nameLabel"));
                    Assert.Equal("好友(2/3)", Label(panel, "friendMain/friendSprite/friendLabel"));

                    // Tab 2 of tagGroup asks for the enemy list as a protobuf stReqEnemyList_CS.
                    UICamera.Tap(panel.Find("tagGroup/2").gameObject);
                    boot.ExpectProto<stReqEnemyList_CS>(peer);

                    // The blacklist tab: each answer to a removal or an addition changes its rows.
                    UICamera.Tap(panel.Find("tagGroup/1").gameObject);
                    // Tab 1 asks for the blacklist. BlackList(51, 52) answers with two rows.
                    boot.ExpectProto<stReqBlackList_CS>(peer);
                    peer.SendProto(BlackList(51, 52));
                    Transform black = panel.Find("blackList/friend/friendPanel/friendGrid");
                    Pump(() => black.childCount == 2);
                    // Delete on the first row sends stReqRemoveBlack_CS with 51. The refreshed
                    // list and the removal answer follow, and then only black52 remains.
                    UICamera.Tap(black.GetChild(0).Find("deleteBtn").gameObject);
                    Assert.Equal(51ul, boot.ExpectProto<stReqRemoveBlack_CS>(peer).charid);
                    peer.SendProto(BlackList(52));
                    stRetRemoveBlack_SC removed = new stRetRemoveBlack_SC();
                    removed.charid = 51;
                    peer.SendProto(removed);
                    Pump(() => black.childCount == 1);
                    Assert.Equal("名字：black52", Label(black.GetChild(0), "nameTxt"));

                    // addSprite opens the search module. Its search button sends 40008, and a
                    // 40003 of type 3 lists the found player as row 0.
                    UICamera.Tap(panel.Find("blackList/addSprite").gameObject);
                    Transform search = ModuleManager.GetModuleByType(ModuleEnum.UI_FRIEND_ADD).transform;
                    search.Find("searchLabel").GetComponent<UIInput>().value = "black61";
                    UICamera.Tap(search.Find("searchButton").gameObject);
                    boot.Expect(peer, 40008u);
                    ByteArray found = new ByteArray();
                    found.WriteUnsignedShort(3);
                    found.WriteUnsignedInt(1);
                    Friend(found, 61, "black61", 15, true);
                    peer.Send(40003u, found);
                    // Child is used here instead of Find, so only a row that really exists ends
                    // the wait.
                    Pump(() => Child(search.Find("friendPanel/friendGrid"), "0") != null);
                    UICamera.Tap(search.Find("friendPanel/friendGrid/0/addButton").gameObject);
                    Assert.Equal(61ul, boot.ExpectProto<stReqAddBlack_CS>(peer).charid);
                    // Under BlackList, 61 is odd and so online, while 52 is even and so offline.
                    // With both rows in the list, the header's figures read 1/2.
                    peer.SendProto(BlackList(52, 61));
                    stRetAddBlack_SC added61 = new stRetAddBlack_SC();
                    added61.charid = 61;
                    peer.SendProto(added61);
                    Pump(() => black.childCount == 2);
                    Assert.Equal("黑名单(1/2)", Label(panel, "blackList/applySprite/applyLabel"));
                }
                finally
                {
                    // The search screen is hidden before the friends screen, whether or not the
                    // steps above passed.
                    ModuleManager.Hide(ModuleEnum.UI_FRIEND_ADD);
                    ModuleManager.Hide(ModuleEnum.UI_FRIEND);
                }
            }
        }

        [Fact]
        public void Team_ListKeepsTeamsWithDungeonTypesTheScreenNamesTheirActivitiesAndOwnTeamTellsLeaderFromMember()
        {
            Engine.GivenActor("me", 5);
            TeamManager team = TeamManager.Instance;
            team.Setup();
            int events = 0;
            Action<BaseEvent> onEvent = e => events++;
            // Both listeners share one counter: the first list makes it 1, the screen's list makes
            // it 2 and the own team info makes it 3.
            team.AddEventListener(TeamManager.UPDATE_ALL_TEAM_LIST, onEvent);
            team.AddEventListener(TeamManager.UPDATE_MY_TEAM_INFO, onEvent);
            try
            {
                using (Peer peer = new Peer())
                {
                    team.ReqAllTeamList();
                    ByteArray sent;
                    Assert.Equal(40506u, peer.Read(out sent));
                    stTeamList list = new stTeamList();
                    // Mask 5 is 1 + 4, bits 0 and 2, which read as types 1 and 3. The team with
                    // mask 1024 is dropped, so AllTeamList keeps only one team.
                    foreach (uint mask in new uint[] { 5, 1024 })   // types 1 and 3; a bit past the tenth type
                    {
                        stTeam t = new stTeam();
                        t.teamid = 100 + mask;
                        t.team_type = mask;
                        t.leader = Member(9, "lead");
                        list.team_list.Add(t);
                    }
                    peer.SendProto(list);
                    Peer.Pump(() => events == 1);
                    Assert.Single(team.AllTeamList);
                    Assert.Equal(new List<int> { 1, 3 }, team.AllTeamList[0].TeamTypeList);

                    // The team screen asks again; a team's activities are named by the appOpen rows with its teamTypes (1 the
                    // team dungeon, 2 the wanted posters), and a team made on the wanted posters' tab asks for that type only.
                    ModuleManager.Show(ModuleEnum.UI_TEAM_PANEL);
                    // The screen may write other packets first. The loop throws them away until
                    // its 40506 request is read.
                    while (peer.Read(out sent) != 40506u) { }
                    list.team_list.RemoveAt(1);
                    // The list is reused with only team 101, now with mask 3: bits 0 and 1, which
                    // are types 1 and 2. Its activity label joins the names of the appOpen rows
                    // for those types.
                    list.team_list[0].team_type = 3;
                    peer.SendProto(list);
                    Transform screen = ModuleManager.GetModuleByType(ModuleEnum.UI_TEAM_PANEL).transform;
                    Assert.True(boot.Run(() => screen.GetComponentInChildren<TeamInfoGrid>() != null, 5f));
                    Assert.Equal("组队副本、通缉令", Label(screen.GetComponentInChildren<TeamInfoGrid>().transform, "activeNameTxt"));
                    Assert.Equal("通缉令", Label(screen, "teamList/btnSprite/btnPanel/3/nameTxt"));
                    // Tab 3 of the screen is the wanted-poster tab. The create button then sends
                    // 6745, and the loop skips any packets written before it.
                    UICamera.Tap(screen.Find("teamList/btnSprite/btnPanel/3").gameObject);
                    UICamera.Tap(screen.Find("btn").gameObject);
                    while (peer.Read(out sent) != 6745u) { }
                    Assert.Equal(2u, sent.ReadUnsignedInt());   // bit 1: teamType 2
                    ModuleManager.Hide(ModuleEnum.UI_TEAM_PANEL);

                    // In the own team info, the leader, 9, comes first and the actor, 5, second,
                    // so the actor counts as a member but not as the leader.
                    stTeamInfo mine = new stTeamInfo();
                    mine.member_list.Add(Member(9, "lead"));
                    mine.member_list.Add(Member(5, "me"));
                    peer.SendProto(mine);
                    Peer.Pump(() => events == 3);
                    Assert.True(team.IsTeamMember);
                    Assert.False(team.IsTeamLeader);
                }
            }
            finally
            {
                team.RemoveEventListener(TeamManager.UPDATE_ALL_TEAM_LIST, onEvent);
                team.RemoveEventListener(TeamManager.UPDATE_MY_TEAM_INFO, onEvent);
                team.Clear();
            }
        }

        // MainMenu's youjianBtn shows the mail screen: it asks for the mail (40121), whose pages arrive as one list
        // (the unread tab shows the unread mails); opening one asks the server (40123) and shows it, its claim (40125)
        // marks it claimed and moves it to the read tab, where opening it again asks nothing.
        [Fact]
        public void Mail_PagesListTheUnreadMails_OpeningOneShowsIt_ItsClaimMovesItToTheReadTab()
        {
            // Showing the mail screen sends 40121. Both 40122 pages are answered before any frame
            // runs.
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_MAIL);
                try
                {
                    boot.Expect(peer, 40121u);
                    // The first page has mail 1 unread and mail 2 read, and the second page has
                    // mail 3 unread. The unread tab shows 1 and 3 and hides its third row.
                    peer.Send(40122u, MailPage(2, 1, 1, MailStateConst.UN_READ, 2, MailStateConst.READ));
                    peer.Send(40122u, MailPage(2, 2, 3, MailStateConst.UN_READ));
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_MAIL).transform;
                    Transform rows = panel.Find("mailCont/mailList/hasGrid");
                    Pump(() => rows.gameObject.activeSelf && rows.GetChild(1).gameObject.activeSelf);
                    Assert.Equal("mail 1", Label(rows.GetChild(0), "Info/titleTxt"));
                    Assert.Equal("mail 3", Label(rows.GetChild(1), "Info/titleTxt"));
                    Assert.False(rows.GetChild(2).gameObject.activeSelf);

                    // Tapping a row sends 40123 with the mail id, 1. A Result(0) answer opens the
                    // detail screen.
                    UICamera.Tap(rows.GetChild(0).gameObject);
                    Assert.Equal(1u, boot.Expect(peer, 40123u).ReadUnsignedInt());
                    peer.Send(40124u, Result(0));
                    Pump(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_MAIL_DETAIL));
                    Transform detail = ModuleManager.GetModuleByType(ModuleEnum.UI_MAIL_DETAIL).transform;
                    Assert.Equal("mail 1", Label(detail, "mailTitleTxt"));
                    // Claiming sends 40125 with id 1. The Result(0) answer shows hadRewardSp, and
                    // mail 1 leaves the unread rows, so mail 3 moves up to row 0.
                    UICamera.Tap(detail.Find("rewardCont/getRewardBtn").gameObject);
                    Assert.Equal(1u, boot.Expect(peer, 40125u).ReadUnsignedInt());
                    peer.Send(40126u, Result(0));
                    Pump(() => detail.Find("rewardCont/hadRewardSp").gameObject.activeSelf);
                    Assert.Equal("mail 3", Label(rows.GetChild(0), "Info/titleTxt"));
                    Assert.False(rows.GetChild(1).gameObject.activeSelf);

                    ModuleManager.Hide(ModuleEnum.UI_MAIL_DETAIL);
                    // Tab 1 lists the read mails with mail 2 before mail 1. Opening mail 1 again
                    // shows the detail screen and sends nothing, which the Available check of 0
                    // confirms.
                    UICamera.Tap(panel.Find("tagGroup/1").gameObject);
                    Assert.Equal(new[] { "mail 2", "mail 1" }, new[] { Label(rows.GetChild(0), "Info/titleTxt"), Label(rows.GetChild(1), "Info/titleTxt") });
                    UICamera.Tap(rows.GetChild(1).gameObject);
                    Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_MAIL_DETAIL));
                    Assert.Equal(0, peer.Available);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_MAIL_DETAIL);
                    ModuleManager.Hide(ModuleEnum.UI_MAIL);
                }
            }
        }

        // The profile's message board (ActorInfoPanel's MesePanel asks for the own card, pink by default): it lists
        // the moods; a message left under one (an empty one is refused) goes out with the mood's date and shows once the
        // server's refreshed card arrives; its menu deletes it, and an own mood is deleted after the alert, each when the
        // server confirms.
        [Fact]
        public void SocialCard_ListsTheMoods_LeavesAMessageUnderOne_DeletesTheMessageAndAMood()
        {
            Engine.GivenActor("me", 5);
            using (Peer peer = new Peer())
            {
                // OPEN_SOCIAL_PANEL with charid 5 sends stReqGetTwExtraInfo_CS for 5. The card
                // from Card has the pink colour, so the pink module opens.
                SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, 5ul));
                Assert.Equal(5ul, boot.ExpectProto<stReqGetTwExtraInfo_CS>(peer).charid);
                stRetGetTwExtraInfo_SC card = Card(100, 200);
                peer.SendProto(card);
                Pump(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Information_Pink));
                Transform info = ModuleManager.GetModuleByType(ModuleEnum.UI_Information_Pink).transform.Find("Info");
                Transform moods = info.Find("MessageScorllView/container");
                try
                {
                    // The mood rows are named by their dates, 100 and 200, so they are found by
                    // name.
                    Pump(() => moods.childCount == 2);
                    Assert.Equal("me", Label(info, "Name"));
                    Assert.Equal("mood 200", Label(moods.Find("200"), "content"));

                    // The message button under mood 200 opens WriteMessage. The first Ok tap, with
                    // the input empty, sends nothing, so the next frame read is the later request.
                    UICamera.Tap(moods.Find("200/messageBtn").gameObject);
                    UICamera.Tap(info.Find("WriteMessage/Info/Ok").gameObject);   // nothing typed: refused, nothing sent
                    info.Find("WriteMessage/Info/messageInput").GetComponent<UIInput>().value = "well said";
                    UICamera.Tap(info.Find("WriteMessage/Info/Ok").gameObject);
                    // The request carries the mood's date, 200, and the typed text in the field
                    // messae.
                    stReqLeaveMessage_CS left = boot.ExpectProto<stReqLeaveMessage_CS>(peer);
                    Assert.Equal(200u, left.date);
                    Assert.Equal("well said", left.messae);
                    // After the empty acknowledgement, the client asks for the card again. The
                    // fresh card adds the message to entry 1 of message_list, which is mood 200,
                    // the second date given.
                    peer.SendProto(new stRetLeaveMessage_SC());
                    boot.ExpectProto<stReqGetTwExtraInfo_CS>(peer);
                    stFansMessageInfo message = new stFansMessageInfo();
                    message.name = "me";
                    message.message = "well said";
                    card = Card(100, 200);
                    card.message_list[1].message_list.Add(message);
                    peer.SendProto(card);
                    // Child is nested because the mood row may not exist yet, and Child returns
                    // null for a null parent.
                    Pump(() => Child(Child(moods, "200"), "0") != null);
                    Assert.Equal("me:well said", Label(moods.Find("200"), "0"));
                    // Tapping the message opens MenuList. DelBtn and the alert's ok then send
                    // stReqDelLevMessage_CS with date 200, and the empty answer removes row 0.
                    UICamera.Tap(moods.Find("200/0").gameObject);
                    UICamera.Tap(info.Find("MenuList/DelBtn").gameObject);
                    UICamera.Tap(UnityEngine.Object.FindObjectOfType<Alert>().transform.Find("okBtn").gameObject);
                    Assert.Equal(200u, boot.ExpectProto<stReqDelLevMessage_CS>(peer).date);
                    peer.SendProto(new stRetDelLevMessage_SC());
                    Pump(() => Child(Child(moods, "200"), "0") == null);

                    // Tapping an own mood's content raises an Alert. Ok sends stReqDelMessage_CS
                    // with date 100, and an answer with the same date leaves one mood.
                    UICamera.Tap(moods.Find("100/content").gameObject);
                    UICamera.Tap(UnityEngine.Object.FindObjectOfType<Alert>().transform.Find("okBtn").gameObject);
                    Assert.Equal(100u, boot.ExpectProto<stReqDelMessage_CS>(peer).date);
                    stRetDelMessage_SC deleted = new stRetDelMessage_SC();
                    deleted.date = 100;
                    peer.SendProto(deleted);
                    Pump(() => moods.childCount == 1);
                }
                finally
                {
                    // The panel is closed through the same event channel that opened it.
                    SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.CLOSE_SOCIAL_PANEL));
                }
            }
        }

        // Another player's profile (the chat's look button) asks for it and shows the first hero with its skills'
        // kinds, one label under each skill, the unused labels hidden.
        [Fact]
        public void PlayerProfile_ShowsTheFirstHerosSkillsUnderTheirSlots()
        {
            using (Peer peer = new Peer())
            {
                // The profile is shown for player 555 with a PlayerData. The request's vcharid
                // must match that id.
                ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(555, 0), false, false, true);
                try
                {
                    Assert.Equal(555ul, boot.ExpectProto<stReqViewUserProfile_CS>(peer).vcharid);
                    stRetViewUserProfile_SC profile = new stRetViewUserProfile_SC();
                    // Two heroes, each with the single skill 600001. Only the first, hero2000, is
                    // previewed, as the name label shows.
                    foreach (uint baseId in new uint[] { 2000, 2001 })
                    {
                        stViewHeroInfo hero = new stViewHeroInfo();
                        hero.baseid = baseId;
                        hero.name = "hero" + baseId;
                        hero.level = 30;
                        hero.attr = new stViewHeroAttr();
                        hero.equip = new stViewEquip();
                        hero.skills.Add(600001);
                        profile.heros.Add(hero);
                    }
                    peer.SendProto(profile);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_PLAYER_INFO).transform;
                    Pump(() => Label(panel, "preview/nameLabel") == "Lv.30 hero2000");
                    // Label0 shows the kind of the one skill, and Label1 is hidden because that
                    // hero has no second skill.
                    Assert.Equal("普攻", Label(panel, "info/skillLabelGrid/Label0"));
                    Assert.False(panel.Find("info/skillLabelGrid/Label1").gameObject.activeSelf);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_PLAYER_INFO);
                }
            }
        }

        // A duel invitation and a team invitation each put their notice icon on the toolbar; the icons
        // open the duel invitations (asked for, stReqChallengeInvitation_CS) and the team invitations.
        [Fact]
        public void NoticeIcons_ADuelAndATeamInvitationPutTheirIconsUp_WhichOpenTheirScreens()
        {
            Engine.GivenActor("me", 5);
            // The team manager is set up so that the stTeamInvite below is handled.
            TeamManager.Instance.Setup();
            using (Peer peer = new Peer())
            {
                Toolbar.Instance.Show();   // as the city's map does
                // An empty challenge notice is enough to put the duel icon on the toolbar.
                stNotifyChallengeInvite_SC duel = new stNotifyChallengeInvite_SC();
                peer.SendProto(duel);
                stTeamInvite invite = new stTeamInvite();
                invite.id = 801;
                invite.username = "leader";
                invite.level = 30;
                invite.time_end = 4000000000;
                peer.SendProto(invite);
                Transform toolbar = Toolbar.Instance.transform;
                // The icons are clones of their grid prefabs under the toolbar, so the wait uses
                // Child to find them by their (Clone) names.
                Pump(() => Child(toolbar, "PkApplyNotifyGrid(Clone)") != null && Child(toolbar, "InviteNotifyGrid(Clone)") != null);
                try
                {
                    // The duel icon shows the PK apply screen, which then asks for the
                    // invitations.
                    UICamera.Tap(toolbar.Find("PkApplyNotifyGrid(Clone)").gameObject);
                    Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_PK_APPLY_PANEL));
                    boot.ExpectProto<stReqChallengeInvitation_CS>(peer);

                    // The team icon opens the invitation screen, whose row text joins the
                    // inviter's name and level.
                    UICamera.Tap(toolbar.Find("InviteNotifyGrid(Clone)").gameObject);
                    Pump(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_TEAM_INVITE_PANEL));
                    Transform rows = ModuleManager.GetModuleByType(ModuleEnum.UI_TEAM_INVITE_PANEL).transform.Find("list/listPanel/listGrid");
                    Assert.Equal("leader Lv30", Label(rows.GetChild(0), "infoTxt"));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_PK_APPLY_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_TEAM_INVITE_PANEL);
                    // The notices and the team state are cleared, and the toolbar is hidden, so
                    // later cases start without icons.
                    NotifyManager.Instance.Clear();
                    TeamManager.Instance.Clear();
                    Toolbar.Instance.Hide();
                }
            }
        }

        // ---- helpers ----

        /// <summary>Runs the program's frames until done holds (5 s of game time at most).</summary>
        private void Pump(Func<bool> done)
        {
            // Run returns false when done has not held within 5 s of game time, and the assertion
            // then fails with "timed out".
            Assert.True(boot.Run(done, 5f), "timed out");
        }

        private static string Label(Transform t, string path)
        {
            // Label throws NullReferenceException when the path is missing or has no UILabel, so a
            // wrong path fails the case instead of returning an empty text.
            return t.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>The next protobuf message the client sent, skipping other packets.</summary>
        private static T ReadProto<T>(Peer peer)
        {
            // Each pass reads one packet. A frame counts only when its opcode is 5150 and its
            // 45-byte name equals the type's full name, such as ProtoMsg.stReqBubbleBox_CS; Proto
            // then reads the body from its length prefix.
            while (true)
            {
                ByteArray body;
                if (peer.Read(out body) == 5150u && body.ReadUTFBytes(45) == typeof(T).FullName)
                    return Proto<T>(body);
            }
        }

        /// <summary>A 40609 guild row (see GuildInfo): full flag of colour 1, captain, 30 places.</summary>
        private static void Guild(ByteArray b, ulong id, string name, uint camp, uint members)
        {
            // The row is an id, a 33-byte name, 256 '1' characters in a 257-byte field, an int 2,
            // a 33-byte captain name, then members, the cap of 30, the camp and a zero byte.
            b.WriteUnsignedLong(id);
            b.WriteUTFBytes(name, 33);
            b.WriteUTFBytes(new string('1', 256), 257);
            b.WriteUnsignedInt(2);
            b.WriteUTFBytes("captain", 33);
            foreach (uint v in new uint[] { members, 30, camp })
                b.WriteUnsignedInt(v);
            b.WriteUnsignedByte(0);
        }

        private static void Applicant(ByteArray b, ulong id, string name, uint level, uint power)
        {
            // An applicant row: the id, a 33-byte name, the level and the power, in the order the
            // verify grid reads them.
            b.WriteUnsignedLong(id);
            b.WriteUTFBytes(name, 33);
            b.WriteUnsignedInt(level);
            b.WriteUnsignedInt(power);
        }

        /// <summary>A bubble another player sent (main type 2) that is still running.</summary>
        private static stNotifyBubble_SC Bubble(ulong id, uint type)
        {
            // Every bubble comes from sender 9 with an empty str_data and a miss_time of 60. Only
            // the id and the type change between calls.
            stNotifyBubble_SC b = new stNotifyBubble_SC();
            b.bid = id;
            b.main_type = 2;
            b.bubble_type = type;
            b.charid = 9;
            b.name = "sender";
            b.str_data = "";
            b.miss_time = 60;
            return b;
        }

        /// <summary>The next packet must be a protobuf frame (5150): its message name.</summary>
        private static string ReadProto(Peer peer)
        {
            // Unlike ReadProto<T>, this one skips nothing: the next packet must be a protobuf
            // frame.
            ByteArray body;
            return ReadProto(peer, out body);
        }

        private static string ReadProto(Peer peer, out ByteArray body)
        {
            // Only the name is read, so the body stays at the length prefix for Proto.
            Assert.Equal(5150u, peer.Read(out body));
            return body.ReadUTFBytes(45);
        }

        private static T Proto<T>(ByteArray body)
        {
            // A uint length comes first, then that many bytes read one by one, which protobuf-net
            // deserializes. A length of 0 gives a message with default values.
            uint length = body.ReadUnsignedInt();
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = (byte)body.ReadUnsignedByte();
            return ProtoBuf.Serializer.Deserialize<T>(new System.IO.MemoryStream(bytes));
        }

        private static void Friend(ByteArray b, ulong id, string name, uint level, bool online)
        {
            // A friend row is the id, a 33-byte name, four ushorts and then 24 zero bytes. The
            // layout is shared by the list, applicant and search answers.
            b.WriteUnsignedLong(id);
            b.WriteUTFBytes(name, 33);
            foreach (uint v in new uint[] { 1, level, 0, online ? 1u : 0u })   // sex, level, vip, online
                b.WriteUnsignedShort(v);
            b.WriteBytes(new byte[24]);   // last offline, relation exp/max/level, icon
        }

        /// <summary>A blacklist (stRetBlackList_SC) of these ids, "blackID", online when odd.</summary>
        private static stRetBlackList_SC BlackList(params ulong[] ids)
        {
            // For example, BlackList(52, 61) gives black52 with online 0 and black61 with online
            // 1.
            stRetBlackList_SC list = new stRetBlackList_SC();
            foreach (ulong id in ids)
            {
                stBlackInfoMsg row = new stBlackInfoMsg();
                row.charid = id;
                row.name = "black" + id;
                row.online = (int)(id % 2);
                list.black_list.Add(row);
            }
            return list;
        }

        /// <summary>The child of that name, if there is one (Find on a placeholder makes a blank one).</summary>
        private static Transform Child(Transform t, string name)
        {
            // A null t returns null, so calls can be nested. Rows are matched by their exact
            // GameObject name.
            for (int i = 0; t != null && i < t.childCount; i++)
                if (t.GetChild(i).name == name)
                    return t.GetChild(i);
            return null;
        }

        /// <summary>A ushort result (0: done).</summary>
        private static ByteArray Result(uint code)
        {
            // One ushort code. Used for the 40124 and 40126 answers.
            ByteArray b = new ByteArray();
            b.WriteUnsignedShort(code);
            return b;
        }

        /// <summary>The own card (charid 5, pink: the default colour) with a mood of each date ("mood DATE").</summary>
        private static stRetGetTwExtraInfo_SC Card(params uint[] dates)
        {
            // The date order decides message_list indices. Card(100, 200) puts mood 200 at index
            // 1, where the message is added.
            stRetGetTwExtraInfo_SC card = new stRetGetTwExtraInfo_SC();
            card.charid = 5;
            card.name = "me";
            card.color = (uint)SocialInfoManager.Skin.Pink;
            card.pos_id = 9999;
            foreach (uint date in dates)
            {
                stMessageInfo mood = new stMessageInfo();
                mood.date = date;
                mood.message = "mood " + date;
                card.message_list.Add(mood);
            }
            return card;
        }

        /// <summary>
        /// Only the id and the name are set. The team list and team info cases use these to tell
        /// the leader (first) from the members.
        /// </summary>
        private static TeamMember Member(ulong id, string name)
        {
            TeamMember m = new TeamMember();
            m.userid = id;
            m.username = name;
            return m;
        }

        /// <summary>A 40122 page: total pages, this page, then (mail id, state) pairs, each mail with five of item 1001.</summary>
        private static ByteArray MailPage(uint pages, uint page, params uint[] idState)
        {
            // For example, MailPage(2, 1, 1, UN_READ, 2, READ) writes count 2 from four values. An
            // odd number of values throws at idState[i + 1].
            ByteArray b = new ByteArray();
            b.WriteUnsignedInt(pages);
            b.WriteUnsignedInt(page);
            b.WriteUnsignedInt((uint)(idState.Length / 2));
            for (int i = 0; i < idState.Length; i += 2)
            {
                b.WriteUnsignedInt(idState[i]);
                // Each mail is the id, a ushort state, an int 0, the title "mail ID" in 51 bytes,
                // text in 401 bytes, one item (1001, 5), and 24 zero bytes.
                b.WriteUnsignedShort(idState[i + 1]);
                b.WriteUnsignedInt(0);
                b.WriteUTFBytes("mail " + idState[i], 51);
                b.WriteUTFBytes("text", 401);
                b.WriteUnsignedShort(1);
                b.WriteUnsignedInt(1001);
                b.WriteUnsignedInt(5);
                b.WriteBytes(new byte[24]);
            }
            return b;
        }
    }
}
