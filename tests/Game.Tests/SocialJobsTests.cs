using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Camp, guild and social jobs (JOBS.md section 2, rows 49-64) through their managers as the
    /// screens join them: the request the manager sends, the server's reply on the client's real
    /// socket, then the state and event the screen reads.
    /// </summary>
    public class SocialJobsTests : IClassFixture<SocialJobsTests.Booted>
    {
        private readonly Boot boot;

        public SocialJobsTests(Booted booted)
        {
            boot = booted.Boot;
        }

        /// <summary>The program booted once for the class, to its login screen (config tables read, managers set up).</summary>
        public sealed class Booted : IDisposable
        {
            internal readonly Boot Boot = new Boot();

            public Booted()
            {
                Boot.ToLogin();
            }

            public void Dispose()
            {
                Boot.Dispose();
            }
        }

        [Fact]
        public void GuildList_OwnCampsGuildsAreListed_ApplyMarksTheRow_CreateSendsTheRandomNameAndBanner()
        {
            Engine.GivenActor("founder", 5);
            Global.ActorInfo.campId = 1;
            using (Peer server = new Peer())
            {
                // MainMenu's menpaiBtn without a guild.
                ModuleManager.Show(ModuleEnum.UI_GUILD_LIST);
                ByteArray sent;
                Assert.Equal(40629u, server.Read(out sent));
                Assert.Equal(0u, sent.ReadUnsignedInt());   // page
                Assert.Equal(1u, sent.ReadUnsignedInt());   // camp
                ByteArray list = new ByteArray();
                foreach (uint v in new uint[] { 0, 2, 0 })  // cooldown, count, page
                    list.WriteUnsignedInt(v);
                list.WriteUnsignedByte(0);
                Guild(list, 71, "青城", 1, 10);
                Guild(list, 72, "唐门", 2, 20);
                server.Send(40609u, list);
                Transform rows = ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_LIST).transform.Find("list/listPanel");
                Pump(() => rows.childCount == 1);
                Assert.Equal("青城", Label(rows.GetChild(0), "nameLabel"));
                Assert.Equal("10/30", Label(rows.GetChild(0), "memberLabel"));

                UICamera.Tap(rows.GetChild(0).Find("applySprite").gameObject);
                Assert.Equal(40602u, server.Read(out sent));
                Assert.Equal(71ul, sent.ReadUnsignedLong());
                ByteArray applied = new ByteArray();
                applied.WriteUnsignedLong(71);
                applied.WriteUnsignedByte(0);
                server.Send(40603u, applied);
                Pump(() => rows.childCount == 1 && rows.GetChild(0).Find("applyLabel").gameObject.activeSelf);
                Assert.False(rows.GetChild(0).Find("applySprite").gameObject.activeSelf);

                UICamera.Tap(rows.parent.parent.Find("normal/createSprite").gameObject);
                Transform create = ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_CREATE).transform;
                UICamera.Tap(create.Find("randomNameBtn").gameObject);
                UICamera.Tap(create.Find("createSprite").gameObject);
                Alert confirm = UnityEngine.Object.FindObjectOfType<Alert>();
                UICamera.Tap(confirm.transform.Find("okBtn").gameObject);
                Assert.Equal(6500u, server.Read(out sent));
                Assert.Equal("青城派", sent.ReadUTFBytes(33));   // conf gangName's only row
                string banner = sent.ReadUTFBytes(257);
                Assert.Equal(GangLogo.MAX_GRIDS, banner.Length);

                ByteArray created = new ByteArray();
                created.WriteUnsignedLong(90);
                created.WriteUTFBytes("青城派", 33);
                created.WriteUnsignedByte(0);
                server.Send(6501u, created);
                Pump(() => Global.ActorInfo.GuildID == 90);
                Assert.Equal(banner, Global.ActorInfo.GuildFlag);
                Assert.Equal(3u, Global.ActorInfo.GuildJob);
                Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_GUILD_INFO));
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
                Assert.Equal(40630u, server.Read(out sent));
                ByteArray applicants = new ByteArray();
                applicants.WriteUnsignedInt(2);
                Applicant(applicants, 201, "weak", 30, 1000);
                Applicant(applicants, 202, "strong", 20, 5000);
                server.Send(40631u, applicants);
                Transform grid = ModuleManager.GetModuleByType(ModuleEnum.UI_GUILD_VERIFY).transform.Find("list/listPanel/listGrid");
                Pump(() => grid.childCount == 2);
                Assert.Equal(40635u, server.Read(out sent));
                Assert.Equal("strong", Label(grid.GetChild(0), "nameLabel"));
                ByteArray guild = new ByteArray();
                guild.WriteUTFBytes("", 151);
                guild.WriteUnsignedInt(1);
                guild.WriteUTFBytes("founder", 33);
                foreach (uint v in new uint[] { 0, 10, 30, 0 })   // money, members, member cap, leader offline
                    guild.WriteUnsignedInt(v);
                guild.WriteBytes(new byte[17]);
                server.Send(40636u, guild);
                boot.Run(() => false, 0.2f);

                UICamera.Tap(grid.GetChild(0).Find("okSprite").gameObject);
                Assert.Equal(40632u, server.Read(out sent));
                Assert.Equal(202ul, sent.ReadUnsignedLong());
                ByteArray approved = new ByteArray();
                approved.WriteUnsignedLong(202);
                approved.WriteUnsignedByte(0);
                server.Send(40632u, approved);
                Pump(() => grid.childCount == 1);
                Assert.Equal("weak", Label(grid.GetChild(0), "nameLabel"));
                ModuleManager.Hide(ModuleEnum.UI_GUILD_VERIFY);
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
                Assert.Equal(1, ReadProto<stReqBubbleBox_CS>(server).flag);   // the usable bubbles
                stRetBubbleBox_SC box = new stRetBubbleBox_SC();
                box.bubble_list.Add(Bubble(301, (uint)ActiveTypeEnum.ACTIVE_TYPE_GOLD));
                box.bubble_list.Add(Bubble(302, (uint)ActiveTypeEnum.ACTIVE_TYPE_FIGHT));
                server.SendProto(box);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_PAOPAO_BOX);
                Pump(() => panel.GetComponentsInChildren<BasePaopao>().Length == 2);
                GoldPaopao gold = panel.GetComponentInChildren<GoldPaopao>();
                Assert.Equal(301ul, gold.Info.ID);
                Assert.True(PaopaoManager.Instance.IsBoxContainPaopao(302));
                boot.Run(() => false, 0.1f);   // the bubbles' Start

                // Open it, pick a quick reply (conf paopao, type 3), then send.
                UICamera.Tap(gold.transform.Find("bgContainer").gameObject);
                GameObject send = gold.transform.Find("Content/user/send_btn").gameObject;
                Assert.False(send.activeSelf);
                UICamera.Tap(gold.transform.Find("Content/user/txt_btn").gameObject);
                Transform reply = gold.transform.Find("TxtContent/scrollView/TxtGrid/1");
                Assert.Equal("谢谢", reply.GetComponent<UILabel>().text);
                UICamera.Tap(reply.gameObject);
                Assert.True(send.activeSelf);
                UICamera.Tap(send);
                stReqOptBubble_CS opt = ReadProto<stReqOptBubble_CS>(server);
                Assert.Equal(301ul, opt.bid);
                Assert.Equal(0, (int)opt.opt);   // accepted
                ModuleManager.Hide(ModuleEnum.UI_PAOPAO_BOX);
                Assert.False(PaopaoManager.Instance.IsBoxContainPaopao(301));
            }
        }

        [Fact]
        public void Banquet_EnteringThePartyAreaTakesTheServersStaminaAndLaterGains()
        {
            DrinkActivityManager drink = DrinkActivityManager.Instance;
            drink.Clear();
            drink.Setup();
            int goldEvents = 0;
            Action<BaseEvent> onGold = e => goldEvents++;
            drink.AddEventListener("updateGold", onGold);
            try
            {
                using (Peer peer = new Peer())
                {
                    drink.IsInDrinkArea = true;
                    Assert.Equal("ProtoMsg.stReqEntryCampParty_CS", ReadProto(peer));
                    stAckEntryCampParty_SC entry = new stAckEntryCampParty_SC();
                    entry.curPhyPower = 50;
                    peer.SendProto(entry);
                    Peer.Pump(() => goldEvents == 1);
                    Assert.Equal(50, drink.CurrentPhyPower);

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
            MoneyTreeManager.AddEventListener("MoneyTree_PanelInfo", onEvent);
            MoneyTreeManager.AddEventListener("MoneyTree_Join", onEvent);
            try
            {
                using (Peer peer = new Peer())
                {
                    tree.applyMoneyTreePanelInfo();
                    Assert.Equal("ProtoMsg.stReqShakeMoneyInfo_CS", ReadProto(peer));
                    stAckShakeMoneyInfo_SC info = new stAckShakeMoneyInfo_SC();
                    info.leftcnt = 3;
                    peer.SendProto(info);
                    Peer.Pump(() => events.Count == 1);
                    Assert.Equal(3, tree.leftNum);
                    Assert.False(tree.IsJoinMoneyTreeActive);

                    tree.applyJoinMoneyTreeActive();
                    Assert.Equal("ProtoMsg.stAttendShakeMoney_CS", ReadProto(peer));
                    peer.SendProto(new stAttendShakeMoney_SC());
                    Peer.Pump(() => events.Count == 2);
                    Assert.Equal("MoneyTree_Join", events[1]);
                    Assert.True(tree.IsJoinMoneyTreeActive);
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
                    stAckDYSceneInfo_SC scene = new stAckDYSceneInfo_SC();
                    scene.state = enumDongYingBattleState.DongYingBattleState_Running;
                    peer.SendProto(scene);
                    Peer.Pump(() => events.Count == 1);

                    dy.ReqFightBossQueue(7);
                    ByteArray body;
                    Assert.Equal("ProtoMsg.stReqRobDYBoss_CS", ReadProto(peer, out body));
                    Assert.Equal(7u, Proto<stReqRobDYBoss_CS>(body).bossid);
                    stAckRobDYBoss_SC rob = new stAckRobDYBoss_SC();
                    rob.left_time = 45;
                    peer.SendProto(rob);
                    Peer.Pump(() => events.Count == 2);
                    Assert.Equal(45u, (uint)events[1].Data);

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
                    boss.RequestBuffCountInfo();
                    Assert.Equal("ProtoMsg.stReqWBBufCount_CS", ReadProto(peer));
                    stRetWBBufCount_SC count = new stRetWBBufCount_SC();
                    count.gc = 2;
                    count.dc = 1;
                    peer.SendProto(count);
                    Peer.Pump(() => events == 1);
                    Assert.Equal(15, boss.addPercent);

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
                boss.worldBossMainInfo = null;
            }
        }

        [Fact]
        public void GuildMembers_TheMemberPageAsksForTheListAndKeepsTheReply()
        {
            GangMemberProxy proxy = SingletonInstance<GangMemberProxy>.Instance;
            int updates = 0;
            Action<BaseEvent> onUpdate = e => updates++;
            proxy.AddEventListener(GangMemberProxy.UPDATE_MEMBER_LSIT, onUpdate);
            try
            {
                using (Peer peer = new Peer())
                {
                    proxy.Setup();
                    ByteArray sent;
                    Assert.Equal(40604u, peer.Read(out sent));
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
            proxy.Setup();
            try
            {
                using (Peer peer = new Peer())
                {
                    proxy.ReqTrialInfo();
                    ByteArray sent;
                    Assert.Equal(6552u, peer.Read(out sent));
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
                    ByteArray counts = new ByteArray();
                    foreach (uint v in new uint[] { 1, 3, 2, 2 })   // escorts used/max, robberies used/max
                        counts.WriteUnsignedInt(v);
                    peer.Send(6528u, counts);
                    Peer.Pump(() => infoEvents == 1);
                    Assert.True(convoy.Cmd6528.IsHaveCount);
                    Assert.Equal(2u, convoy.Cmd6528.WrestMaxNum);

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

                stGuildBattleUser_SC join = new stGuildBattleUser_SC();
                join.opt = 0;
                join.group = 2;
                join.user_info = new stGPreBUserInfo();
                join.user_info.charid = 31;
                peer.SendProto(join);
                Peer.Pump(() => FactionBattleManager.Instance.GetStGPreBUserGroup(31) != -1);
                Assert.Equal(2, FactionBattleManager.Instance.GetStGPreBUserGroup(31));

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

        [Fact]
        public void Friends_ListReplyIsSortedOnlineFirstThenByLevelAndKeepsOnlineStates()
        {
            if (PlayerManager.Instance.GetPlayerList() == null)
                PlayerManager.Instance.Setup();   // as Main.Setup: the friend marks go on the roles in the scene
            RelationshipManager friends = RelationshipManager.Instance;
            int events = 0;
            Action<BaseEvent> onList = e => events++;
            RelationshipManager.AddEventListener(RelationshipEvent.GET_FRIEND_LIST, onList);
            try
            {
                using (Peer peer = new Peer())
                {
                    friends.GetFriendList();
                    ByteArray sent;
                    Assert.Equal(40002u, peer.Read(out sent));
                    ByteArray list = new ByteArray();
                    list.WriteUnsignedShort(0);
                    list.WriteUnsignedInt(3);
                    Friend(list, 11, "offline50", 50, false);
                    Friend(list, 12, "online10", 10, true);
                    Friend(list, 13, "online20", 20, true);
                    peer.Send(40003u, list);
                    Peer.Pump(() => events == 1);
                    Assert.Equal(new ulong[] { 13, 12, 11 }, friends.FriendList.ConvertAll(f => f.UserID));
                    Assert.True(friends.IsFriend(11));
                    Assert.True(friends.IsOnline(12));
                    Assert.False(friends.IsOnline(11));
                }
            }
            finally
            {
                RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, onList);
            }
        }

        [Fact]
        public void Team_ListKeepsTeamsWithDungeonTypesAndOwnTeamTellsLeaderFromMember()
        {
            Engine.GivenActor("me", 5);
            TeamManager team = TeamManager.Instance;
            team.Setup();
            int events = 0;
            Action<BaseEvent> onEvent = e => events++;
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

                    stTeamInfo mine = new stTeamInfo();
                    mine.member_list.Add(Member(9, "lead"));
                    mine.member_list.Add(Member(5, "me"));
                    peer.SendProto(mine);
                    Peer.Pump(() => events == 2);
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

        [Fact]
        public void Mail_ListOverTwoPagesArrivesAsOneModelSplitIntoReadAndUnread()
        {
            MailManager mail = MailManager.Instance;
            List<MailModel> models = new List<MailModel>();
            Action<BaseEvent> onModel = e => models.Add((MailModel)((MailEvent)e).data);
            MailManager.AddEventListener(MailEvent.MAIL_MODEL, onModel);
            mail.AddCmdListener();
            try
            {
                using (Peer peer = new Peer())
                {
                    mail.RequestMailModel();
                    ByteArray sent;
                    Assert.Equal(40121u, peer.Read(out sent));
                    peer.Send(40122u, MailPage(2, 1, 1, MailStateConst.UN_READ, 2, 1));
                    peer.Send(40122u, MailPage(2, 2, 3, MailStateConst.UN_READ));
                    Peer.Pump(() => models.Count == 1);
                    Assert.Equal(3u, models[0].count);
                    Assert.Equal(new uint[] { 1, 3 }, new List<uint>(models[0].mailUnReadListMap.Keys).ToArray());
                    Assert.True(models[0].mailReadListMap.ContainsKey(2));
                    Assert.Equal("mail 3", models[0].mailListMap[3].title);
                }
            }
            finally
            {
                mail.Dispose();
                MailManager.RemoveEventListener(MailEvent.MAIL_MODEL, onModel);
            }
        }

        // ---- helpers ----

        /// <summary>Runs the program's frames until done holds (5 s of game time at most).</summary>
        private void Pump(Func<bool> done)
        {
            Assert.True(boot.Run(done, 5f), "timed out");
        }

        private static string Label(Transform t, string path)
        {
            return t.Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>The next protobuf message the client sent, skipping other packets.</summary>
        private static T ReadProto<T>(Peer peer)
        {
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
            b.WriteUnsignedLong(id);
            b.WriteUTFBytes(name, 33);
            b.WriteUnsignedInt(level);
            b.WriteUnsignedInt(power);
        }

        /// <summary>A bubble another player sent (main type 2) that is still running.</summary>
        private static stNotifyBubble_SC Bubble(ulong id, uint type)
        {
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
            ByteArray body;
            return ReadProto(peer, out body);
        }

        private static string ReadProto(Peer peer, out ByteArray body)
        {
            Assert.Equal(5150u, peer.Read(out body));
            return body.ReadUTFBytes(45);
        }

        private static T Proto<T>(ByteArray body)
        {
            uint length = body.ReadUnsignedInt();
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = (byte)body.ReadUnsignedByte();
            return ProtoBuf.Serializer.Deserialize<T>(new System.IO.MemoryStream(bytes));
        }

        private static void Friend(ByteArray b, ulong id, string name, uint level, bool online)
        {
            b.WriteUnsignedLong(id);
            b.WriteUTFBytes(name, 33);
            foreach (uint v in new uint[] { 1, level, 0, online ? 1u : 0u })   // sex, level, vip, online
                b.WriteUnsignedShort(v);
            b.WriteBytes(new byte[24]);   // last offline, relation exp/max/level, icon
        }

        private static TeamMember Member(ulong id, string name)
        {
            TeamMember m = new TeamMember();
            m.userid = id;
            m.username = name;
            return m;
        }

        /// <summary>A 40122 page: total pages, this page, then (mail id, state) pairs without rewards.</summary>
        private static ByteArray MailPage(uint pages, uint page, params uint[] idState)
        {
            ByteArray b = new ByteArray();
            b.WriteUnsignedInt(pages);
            b.WriteUnsignedInt(page);
            b.WriteUnsignedInt((uint)(idState.Length / 2));
            for (int i = 0; i < idState.Length; i += 2)
            {
                b.WriteUnsignedInt(idState[i]);
                b.WriteUnsignedShort(idState[i + 1]);
                b.WriteUnsignedInt(0);
                b.WriteUTFBytes("mail " + idState[i], 51);
                b.WriteUTFBytes("text", 401);
                b.WriteUnsignedShort(0);
                b.WriteBytes(new byte[32]);
            }
            return b;
        }
    }
}
