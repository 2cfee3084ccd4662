using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The city's shop, reward and notice jobs: each screen opened as
    /// its menu button opens it, fed by the server's replies over the client's socket.
    /// </summary>
    public class ShopJobsTests : IClassFixture<ShopJobsTests.Started>
    {
        /// <summary>The program booted once to its login screen (config tables read, managers set up), with a logged-in role.</summary>
        public sealed class Started : IDisposable
        {
            internal readonly Boot Boot = new Boot();

            public Started()
            {
                Boot.ToLogin();
                Engine.GivenActor("shopper", 77);
            }

            public void Dispose()
            {
                Boot.Dispose();
            }
        }

        private readonly Boot boot;

        public ShopJobsTests(Started started)
        {
            boot = started.Boot;
        }

        [Fact]
        public void Rankings_MenuOpensThePowerBoard_RowsAndMyRankComeFromTheReply()
        {
            using (Peer server = new Peer())
            {
                // MainMenu's paihangBtn.
                ModuleManager.Show(ModuleEnum.UI_RANKING_MAIN, RankMainPanel.TypeB.genrenxinxi_zhandouli);
                Assert.Equal(2u, ReadProto<stReqRankList_CS>(server).rank_type);

                stRetRankList_SC ret = new stRetRankList_SC();
                ret.rank_type = 2;
                ret.my_rank = 2;
                ret.urinfos.Add(RankRow(1, 501, "first", 9000));
                ret.urinfos.Add(RankRow(2, 77, "shopper", 8000));
                server.SendProto(ret);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_RANKING_MAIN);
                Pump(() => panel.transform.Find("Layer5/myRankObj").childCount == 1);

                List<RankItemGrid> rows = new List<RankItemGrid>(panel.transform.Find("Layer5/scroll/grid").GetComponentsInChildren<RankItemGrid>());
                Assert.Equal(2, rows.Count);   // only active rows
                Assert.Equal("first", Label(rows[0].transform, "UILabel_36"));
                Assert.Equal("9000", Label(rows[0].transform, "UILabel_26"));
                Assert.Equal("j", rows[0].transform.Find("UISprite_28").GetComponent<UISprite>().spriteName);
                Transform mine = panel.transform.Find("Layer5/myRankObj").GetChild(0);
                Assert.Equal("shopper", Label(mine, "UILabel_36"));
                Assert.Equal("y", mine.Find("UISprite_28").GetComponent<UISprite>().spriteName);
                ModuleManager.Hide(ModuleEnum.UI_RANKING_MAIN);
            }
        }

        private static stUserRankInfo RankRow(uint rank, ulong charid, string name, uint value)
        {
            stUserRankInfo row = new stUserRankInfo();
            row.rank = rank;
            row.charid = charid;
            row.name = name;
            row.value = value;
            row.data = "";
            return row;
        }

        [Fact]
        public void Recharge_WithoutThePlatformsPayment_ShowsNotRechargedAndSendsNothing()
        {
            bool debug = Global.IsDebug;
            using (Peer server = new Peer())
            {
                try
                {
                    // MainMenu's rechargeBtn in a release build: the billing stand-in answers unpaid.
                    Global.IsDebug = false;
                    PayManager.Pay();
                    Alarm alarm = UnityEngine.Object.FindObjectOfType<Alarm>();
                    Assert.Equal(LanguageXml.GetLanguage("weichongzhi"), Label(alarm.transform, "label"));
                    Assert.False(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_VIP_TEST));
                    boot.Run(() => false, 0.2f);
                    Assert.Equal(0, server.Available);
                    UICamera.Tap(alarm.transform.Find("okBtn").gameObject);
                }
                finally
                {
                    Global.IsDebug = debug;
                }
            }
        }

        [Fact]
        public void Vip7_TheServersStatesMarkTheConfiguredRewardRowsAndAClaimableRowIsClaimed()
        {
            using (Peer server = new Peer())
            {
                // MainHeroHead's DPBtn, for a VIP 0 role.
                ModuleManager.Show(ModuleEnum.UI_DISTINGSHUED_PRIVILEGE);
                ReadProto<stReqVip7Info_CS>(server);
                stRetVip7Info_SC info = new stRetVip7Info_SC();
                stNormalVip7Info week = new stNormalVip7Info();
                week.type = 10;   // the weekly gift of VIP 0, claimable
                week.state = 1;
                info.normal_list.Add(week);
                server.SendProto(info);
                Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_DISTINGSHUED_PRIVILEGE).transform;
                Transform grid = panel.Find("EveryWeek/scroll/grid");
                Pump(() => grid.childCount == 2);   // vip7.xml: this level's weekly gift and the next level's
                Transform row = grid.GetChild(0);
                Assert.Equal("V0每周礼包", Label(row, "label"));
                Assert.Equal(LanguageXml.GetLanguage("可领取"), Label(row, "receive/Label"));
                Assert.Equal(5, row.Find("bouns").GetComponentInChildren<ItemGrid>().Info.Count);
                Assert.Equal(LanguageXml.GetLanguage("未达成"), Label(panel, "MonthPresent/scroll/grid/DP_BounsReceive_Month(Clone)/receive/Label"));

                UICamera.Tap(row.Find("receive").gameObject);
                stReqVip7GetRew_CS get = ReadProto<stReqVip7GetRew_CS>(server);
                Assert.Equal(10u, get.type);
                Assert.Equal(0u, get.value);
                ModuleManager.Hide(ModuleEnum.UI_DISTINGSHUED_PRIVILEGE);
            }
        }

        [Fact]
        public void FirstRecharge_AClaimableDayShowsItsRewardsAndTheClaimAsksForThatDay()
        {
            using (Peer server = new Peer())
            {
                // MainMenu's firstRechargeBtn.
                ModuleManager.Show(ModuleEnum.UI_FIRST_RECHARGE_PANEL);
                ReadProto<stReqDayRechargeInfo_CS>(server);
                stRetDayRechargeInfo_SC info = new stRetDayRechargeInfo_SC();
                info.id = 1;
                info.left = 2;
                info.state = 1;   // can claim
                server.SendProto(info);
                AppModule screen = ModuleManager.GetModuleByType(ModuleEnum.UI_FIRST_RECHARGE_PANEL);
                Transform panel = screen.transform;
                GameObject claim = panel.Find("reward/getRewardBtn").gameObject;
                Pump(() => claim.activeSelf);

                Assert.False(panel.Find("reward/rechargeBtn").gameObject.activeSelf);
                // dayfirstrecharge.xml, day 1: 10 shards of 花无缺 (97001) and 10 of item 1001; the shard's hero shows its five
                // skills at the day's star, and a skill's tap shows that skill.
                Assert.Equal(new[] { "970002x10", "1001x10" }, Array.ConvertAll(panel.Find("itemGrid").GetComponentsInChildren<ItemGrid>(), g => g.Info.ID + "x" + g.Info.Count));
                SkillGrid[] skills = panel.Find("reward/skillGrid").GetComponentsInChildren<SkillGrid>();
                Assert.Equal(new[] { 600002, 620001, 630001, 640001, 640002 }, Array.ConvertAll(skills, g => g.SkillID));
                UICamera.Tap(skills[1].gameObject);
                Assert.StartsWith("破军刀", Label(ModuleManager.GetModuleByType(ModuleEnum.UI_SKILL_INFO_PANEL).transform, "nameTxt"));
                ModuleManager.Hide(ModuleEnum.UI_SKILL_INFO_PANEL);
                ModuleManager.Show(ModuleEnum.UI_FIRST_RECHARGE_PANEL);   // the tip hid the screen
                ReadProto<stReqDayRechargeInfo_CS>(server);
                server.SendProto(info);
                screen = ModuleManager.GetModuleByType(ModuleEnum.UI_FIRST_RECHARGE_PANEL);
                panel = screen.transform;
                claim = panel.Find("reward/getRewardBtn").gameObject;
                Pump(() => claim.activeSelf);

                UICamera.Tap(claim);
                Assert.Equal(1u, ReadProto<stReqGetDayRechargeRwd_CS>(server).id);

                // The next day, not recharged yet: its own rewards (day 2: the shards, 10 of 1001, 2 of 21001) and the days left.
                info.id = 2;
                info.left = 1;
                info.state = 0;
                server.SendProto(info);
                Pump(() => panel.Find("reward/rechargeBtn").gameObject.activeSelf);
                Assert.Equal(new[] { "970002x10", "1001x10", "21001x2" }, Array.ConvertAll(panel.Find("itemGrid").GetComponentsInChildren<ItemGrid>(), g => g.Info.ID + "x" + g.Info.Count));
                Assert.StartsWith(LanguageXml.GetLanguage("再首充") + 1, Label(panel, "tipTxt"));

                // Everything claimed: the screen closes itself.
                info.left = 0;
                info.state = 2;
                server.SendProto(info);
                Pump(() => screen.IsHide);
            }
        }

        [Fact]
        public void OnlineGift_CountsDownThenTheClaimOfTheLastGiftClosesTheScreen()
        {
            using (Peer server = new Peer())
            {
                stNtyOnlineInfo_SC online = new stNtyOnlineInfo_SC();
                online.id = 1;
                online.left_time = 2;
                server.SendProto(online);
                Pump(() => OnlineGiftManager.Instance.OnlineGiftInfo != null && OnlineGiftManager.Instance.OnlineGiftInfo.id == 1);

                // MainMenu's onlineGiftBtn.
                ModuleManager.Show(ModuleEnum.UI_ONLINE_GIFT_PANEL);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_ONLINE_GIFT_PANEL);
                GameObject claim = panel.transform.Find("getRewardBtn").gameObject;
                Assert.False(claim.activeSelf);
                Assert.Equal("00:00:02", Label(panel.transform, "timeContainer/timeTxt"));
                ItemGrid reward = panel.transform.Find("itemGrid").GetComponentInChildren<ItemGrid>();
                Assert.Equal(3, reward.Info.Count);   // online_rew.xml gift 1, rewitem1 (sex other than 1)

                Pump(() => claim.activeSelf);
                UICamera.Tap(claim);
                Assert.Equal(1u, ReadProto<stReqGetOnlineRew_CS>(server).id);
                stRetGetOnlineRew_SC ret = new stRetGetOnlineRew_SC();
                ret.ret = 0;
                server.SendProto(ret);
                // Gift 1 is not the last: the screen stays and counts down gift 2 with its rewards.
                online.id = 2;
                online.left_time = 1;
                server.SendProto(online);
                Pump(() => !claim.activeSelf);
                Assert.Equal(new[] { "1001x6", "21001x1" }, Array.ConvertAll(panel.transform.Find("itemGrid").GetComponentsInChildren<ItemGrid>(), g => g.Info.ID + "x" + g.Info.Count));

                Pump(() => claim.activeSelf);
                UICamera.Tap(claim);
                Assert.Equal(2u, ReadProto<stReqGetOnlineRew_CS>(server).id);
                server.SendProto(ret);
                Pump(() => panel.IsHide);
            }
        }

        [Fact]
        public void SevenDayGift_TheDaysClaimedAreMarkedAndClaimingADaySendsItsIndex()
        {
            using (Peer server = new Peer())
            {
                // Every boot in this process read the gift table; a read once more numbers its days from 0 again.
                SevenLoginGiftsXML gifts = SingletonInstance<SevenLoginGiftsXML>.Instance;
                gifts.Setup(System.IO.File.ReadAllText(System.IO.Path.Combine(Application.streamingAssetsPath, "Android", "Xml", "seven_login.xml")));
                // No screen opens it: shown as ModuleManager shows it.
                ModuleManager.Show(ModuleEnum.UI_SEVEN_GIFTS);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_SEVEN_GIFTS);
                Transform day2 = panel.transform.Find("Layer/Parent/scrollview/content1");
                Assert.Equal("第二天", Label(day2, "daySprite/dayTxt"));   // seven_login.xml
                Assert.Equal(new[] { 1001, 21001 }, Array.ConvertAll(day2.Find("daoju1").GetComponentsInChildren<ItemGrid>(), g => g.Info.ID));
                boot.Expect(server, 0x1ACA);
                ByteArray days = new ByteArray();
                days.WriteUnsignedByte(2u);
                foreach (uint v in new uint[] { 1, 1, 2, 0 })   // day 1 claimed, day 2 not yet
                    days.WriteUnsignedByte(v);
                server.Send(0x1ACB, days);
                Pump(() => day2.Find("pickbg1").gameObject.activeSelf);
                Assert.Equal(LanguageXml.GetLanguage("已领取"), Label(panel.transform, "Layer/Parent/scrollview/content0/pickbg0/picktext0"));
                Assert.False(panel.transform.Find("Layer/Parent/scrollview/content0/pickbg0").GetComponent<BoxCollider>().enabled);
                Assert.Contains("燕青", Label(panel.transform, "Layer/name"));   // the second day's hero until it is claimed

                UICamera.Tap(day2.Find("pickbg1").gameObject);
                Assert.Equal(1, boot.Expect(server, 0x1ACC).ReadInt());
                ModuleManager.Hide(ModuleEnum.UI_SEVEN_GIFTS);
            }
        }

        [Fact]
        public void Cheats_AltPeriodTogglesTenfoldTimeOnlyInADebugBuild()
        {
            bool debug = Global.IsDebug;
            try
            {
                Global.IsDebug = false;
                PressAltPeriod();
                Assert.False(CheatsManager.Instance.Active);
                Assert.Equal(1f, Time.timeScale);

                Global.IsDebug = true;
                PressAltPeriod();
                Assert.True(CheatsManager.Instance.Active);
                Assert.Equal(10f, Time.timeScale);
                Assert.Equal(10f, Global.TimeScale);

                PressAltPeriod();
                Assert.False(CheatsManager.Instance.Active);
                Assert.Equal(1f, Time.timeScale);
            }
            finally
            {
                Global.IsDebug = debug;
                CheatsManager.Instance.SetActive(false);
            }
        }

        [Fact]
        public void SystemNotices_QueueAndEachStaysThreeSecondsThenTheNoticeHides()
        {
            using (Peer server = new Peer())
            {
                server.Send(6105u, Notice(1u, "first"));
                server.Send(6105u, Notice(1u, "second"));
                Pump(() => Label(SystemMsgPanel.Instance.transform, "msgLabel") == "first");
                Assert.True(SystemMsgPanel.Instance.gameObject.activeSelf);
                float shown = Time.realtimeSinceStartup;

                // (Each boot in this process adds the 6105 listener again, so a notice may queue twice.)
                Assert.True(boot.Run(() => Label(SystemMsgPanel.Instance.transform, "msgLabel") == "second", 15f));
                Assert.True(Time.realtimeSinceStartup - shown >= 2.99f);
                Assert.True(boot.Run(() => !SystemMsgPanel.Instance.gameObject.activeSelf, 15f));
            }
        }

        [Fact]
        public void Mall_AfterTheBagTheFirstTabListsTheConfiguredGoodsAndTheOpenMallTakesItsBuysAnswers()
        {
            uint diamand = Global.ActorInfo.Diamand;
            using (Peer server = new Peer())
            {
                try
                {
                    Global.ActorInfo.Diamand = 60;
                    // MainMenu's shangchengBtn.
                    ModuleManager.Show(ModuleEnum.UI_STORE);
                    ByteArray sent;
                    Assert.Equal(6150u, server.Read(out sent));   // the bag first
                    ByteArray bag = new ByteArray();
                    bag.WriteUnsignedInt((uint)ItemEnum.BAG);
                    bag.WriteUnsignedInt(0u);
                    server.Send(6151u, bag);
                    Pump(() => server.Available > 0);
                    ReadProto<stReqItemStoreList_CS>(server);
                    stRetItemStoreList_SC list = new stRetItemStoreList_SC();   // the special 21002 sold out (10 of 10); a merchant for 600 s
                    list.siinfo.Add(new stSpecialItemInfo { id = 21002, num = 10 });
                    list.mysinfo = new stMysteryItemInfo { mysid = 21001, mystime = 600 };
                    server.SendProto(list);
                    AppModule store = ModuleManager.GetModuleByType(ModuleEnum.UI_STORE);
                    Pump(() => store.GetComponentInChildren<StoreItem>() != null);

                    // itemstore.xml's three normal goods under the first tab; the special one is not on sale.
                    Assert.True(store.transform.Find("btns/1/select").gameObject.activeSelf);
                    StoreItem[] goods = store.GetComponentsInChildren<StoreItem>();
                    Assert.Equal(new[] { 1001, 21001, 602500 }, Array.ConvertAll(goods, g => g.Info.ID));
                    Assert.Equal("50", Label(goods[1].transform, "oldPriceTf/labelPrice"));

                    UICamera.Tap(goods[1].transform.Find("iconBg").GetComponentInChildren<ItemGrid>().gameObject);
                    Pump(() => ModuleManager.GetModuleByType(ModuleEnum.UI_Store_Buy) != null);   // a bundle: it loads
                    UICamera.Tap(ModuleManager.GetModuleByType(ModuleEnum.UI_Store_Buy).transform.Find("btnBuy").gameObject);
                    stReqBuyStoreItem_CS req = ReadProto<stReqBuyStoreItem_CS>(server);
                    Assert.Equal(21001u, req.id);
                    Assert.Equal(1u, req.num);
                    // The buy screen opens over the mall, which takes the answer: here the server's refusal.
                    stRetBuyStoreItem_SC ret = new stRetBuyStoreItem_SC { id = 21001, num = 1, ret = (int)STORE_BUY_ERR.B_ERR_LACK_YB };
                    server.SendProto(ret);
                    Alert alert = null;
                    Pump(() => (alert = UnityEngine.Object.FindObjectOfType<Alert>()) != null);
                    Assert.Equal(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), Label(alert.transform, "label"));
                    UICamera.Tap(alert.transform.Find("cancelBtn").gameObject);

                    // The merchant's buy: its success takes the merchant's badge away, the mall still open.
                    GameObject badge = store.transform.Find("mystery/mystery").gameObject;
                    Pump(() => badge.activeSelf);
                    UICamera.Tap(badge);
                    Pump(() => ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Store_Mystery));
                    UICamera.Tap(ModuleManager.GetModuleByType(ModuleEnum.UI_Store_Mystery).transform.Find("btnBuy").gameObject);
                    Assert.Equal(STORE_ITEM_TYPE.S_ITEM_MYSTERY, ReadProto<stReqBuyStoreItem_CS>(server).type);
                    ret.ret = (int)STORE_BUY_ERR.B_ERR_SUC;
                    ret.type = STORE_ITEM_TYPE.S_ITEM_MYSTERY;
                    server.SendProto(ret);
                    Pump(() => !badge.activeSelf);
                    Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_STORE));
                    ModuleManager.Hide(ModuleEnum.UI_Store_Buy);

                    // The sold-out special is left off the special tab.
                    UICamera.Tap(store.transform.Find("btns/2").gameObject);
                    Assert.Empty(store.GetComponentsInChildren<StoreItem>());
                    ModuleManager.Hide(ModuleEnum.UI_STORE);
                }
                finally
                {
                    Global.ActorInfo.Diamand = diamand;
                }
            }
        }

        [Fact]
        public void Sound_TheLoginMusicPlaysAndLosingFocusMutesItAndTellsTheServer()
        {
            AudioSource music = null;
            foreach (SoundPlayer player in UnityEngine.Object.FindObjectsOfType<SoundPlayer>())
                if (player.GetComponent<AudioSource>().clip != null && player.GetComponent<AudioSource>().clip.name == "101002")
                    music = player.GetComponent<AudioSource>();
            Assert.NotNull(music);   // LoginPanel_First's music
            Assert.True(music.isPlaying);
            Assert.True(music.loop);

            SettingManager.Instance.MusicIsOpen = 1;
            SettingManager.Instance.SoundIsOpen = 0;
            SettingManager.Instance.VoiceValue = 0.5f;
            using (Peer server = new Peer())
            {
                ByteArray sent;
                Main.Instance.gameObject.SendMessage("OnApplicationFocus", false);
                boot.Run(() => false, 0.5f);
                Assert.Equal(0f, music.volume);
                sent = boot.Expect(server, 1282u);   // past any request the connection set off
                Assert.Equal(0u, sent.ReadUnsignedShort());

                Main.Instance.gameObject.SendMessage("OnApplicationFocus", true);
                boot.Run(() => false, 0.5f);
                Assert.Equal(0.3f, music.volume, 3);
                Assert.Equal(0f, SoundManager.Instance.UISoundVolume);
                sent = boot.Expect(server, 1282u);
                Assert.Equal(1u, sent.ReadUnsignedShort());
            }
        }

        [Fact]
        public void Tasks_TheAchievementAndBountyTabsListTheServersTasksAndAClaimAsksForThatTask()
        {
            uint level = Global.ActorInfo.Level;
            using (Peer server = new Peer())
            {
                try
                {
                    Global.ActorInfo.Level = 12;
                    // The task screen (TaskManager.OpenTaskPage), then its achievement tab: all tasks are asked for.
                    ModuleManager.Show(ModuleEnum.UI_TASK);
                    AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_TASK);
                    UICamera.Tap(panel.transform.Find("btnList/ToggleSub").gameObject);
                    boot.Expect(server, CmdConfig.CL_CS_ALL_TASK_MSG);
                    ByteArray all = new ByteArray();
                    all.WriteUnsignedShort(2u);
                    foreach (uint[] t in new[] { new uint[] { 1001, 1, 1, 0, 0 }, new uint[] { 2001, 2, 1, 12, 12 } })
                        foreach (uint v in t)   // id, type (1 main, 2 sub), state (1 claimable), para1, para2
                            all.WriteUnsignedInt(v);
                    server.Send(CmdConfig.LC_SC_ALL_TASK_MSG, all);
                    Pump(() => panel.GetComponentInChildren<TaskTemplate>() != null);

                    TaskTemplate row = panel.GetComponentInChildren<TaskTemplate>();
                    Assert.Single(panel.GetComponentsInChildren<TaskTemplate>());   // the main task is not listed
                    Assert.Equal("小有所成", Label(row.transform, "taskName"));
                    Assert.Equal(LanguageXml.GetLanguage("领 取"), Label(row.transform, "0/Label"));   // the button, named after its row
                    Assert.Equal(" (12/10)", Label(row.transform, "num/Label"));

                    UICamera.Tap(row.transform.Find("0").gameObject);
                    Assert.Equal(2001u, boot.Expect(server, CmdConfig.CL_CS_TASK_REWARD).ReadUnsignedInt());

                    // The bounty tab lists the server's bounties (Conf/task type 4), each with its grade's reward (a "#" group
                    // per taskGrade letter); a reached one's claim asks for it.
                    UICamera.Tap(panel.transform.Find("btnList/ToggleAward").gameObject);
                    boot.Expect(server, 6312u);
                    ByteArray bounty = new ByteArray();
                    foreach (uint v in new uint[] { 3600, 5, 20, 1, 2, 3, 0 })   // time to refresh, finishes left, refresh price, …
                        bounty.WriteUnsignedInt(v);
                    bounty.WriteUnsignedByte(2u);
                    foreach (uint[] t in new[] { new uint[] { 97001, 3, 2, 1 }, new uint[] { 97002, 5, 0, 0 } })   // id, grade B/D, state, progress
                    {
                        bounty.WriteUnsignedInt(t[0]);
                        bounty.WriteUnsignedInt(t[1]);
                        bounty.WriteUnsignedByte(t[2]);
                        bounty.WriteUnsignedInt(t[3]);
                    }
                    server.Send(6313u, bounty);
                    Pump(() => UIScreen.Describe().Contains("(Clone)[1]/grid/TaskpopRewardItem(Clone)/num \"X 2\""));
                    TaskTemplate[] rows = panel.GetComponentsInChildren<TaskTemplate>();
                    Assert.Equal("缉拿江洋大盗", Label(rows[0].transform, "taskName"));
                    Assert.Equal("X 6", Label(rows[0].transform, "grid/TaskpopRewardItem(Clone)/num"));
                    UICamera.Tap(rows[0].transform.Find("0").gameObject);
                    Assert.Equal(97001u, boot.Expect(server, CmdConfig.CL_CS_TASK_REWARD).ReadUnsignedInt());
                    ModuleManager.Hide(ModuleEnum.UI_TASK);
                }
                finally
                {
                    Global.ActorInfo.Level = level;
                }
            }
        }

        [Fact]
        public void ActivityCalendar_ListsTheServersActivitiesWithTheActivenessBarAndClaimsAllAtOnce()
        {
            using (Peer server = new Peer())
            {
                // MainMenu's wanfaBtn.
                ModuleManager.Show(ModuleEnum.UI_ACTIVE);
                boot.ExpectProto<stReqAllActivityInfo_CS>(server);
                stAckActivityInfo_SC info = new stAckActivityInfo_SC();
                info.liveness_index = 1;
                info.liveness_degree = 30;
                info.liveness_state.AddRange(new uint[] { 2, 1, 0, 0 });   // claimed, claimable, not yet
                ActivityBaseInfo act = new ActivityBaseInfo();
                act.act_id = 101;
                act.isOpen = true;
                act.liveness = 10;
                act.total_cnt = 5;
                act.finish_cnt = 3;
                info.baseInfo.Add(act);
                server.SendProto(info);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTIVE);
                Pump(() => panel.GetComponentInChildren<ActiveItem>() != null);

                ActiveItem item = panel.GetComponentInChildren<ActiveItem>();
                Assert.Equal("江湖历练", Label(item.transform, "nameLabel"));   // ActiveTotal 101
                Assert.Equal("10/10", Label(item.transform, "activenessNum"));
                Assert.Equal("3/5", Label(item.transform, "leftCount"));
                Assert.True(item.transform.Find("ParticipateBtn").gameObject.activeSelf);
                Assert.Equal("30", Label(panel.transform, "bottom/currentActiveNum"));
                Assert.Equal(0.3f, panel.transform.Find("bottom/activeSlider").GetComponent<UISlider>().value, 3);   // of 100
                Assert.Equal("40", Label(panel.transform, "bottom/active_2"));   // Activeness 1's second milestone

                UICamera.Tap(panel.transform.Find("bottom/activeBtn").gameObject);
                Assert.Equal(0u, boot.ExpectProto<stReqGetLiveNessRwd_CS>(server).phase);
                // The prefab links the list to its scroll bar; OnHide resets it.
                ModuleManager.Hide(ModuleEnum.UI_ACTIVE);
            }
        }

        [Fact]
        public void ShakeForCoins_ShowsTodaysShakesAndCostAndAShakeThatLeavesTooFewIngotsGreysTheButton()
        {
            uint diamand = Global.ActorInfo.Diamand;
            uint vip = Global.ActorInfo.VipLevel;
            using (Peer server = new Peer())
            {
                try
                {
                    Global.ActorInfo.Diamand = 5;
                    Global.ActorInfo.VipLevel = 1;
                    // "Not enough coins" prompts and activity 112 open the shake screen.
                    ModuleManager.Show(ModuleEnum.UI_YAOYIYAO);
                    boot.Expect(server, 6690u);
                    ByteArray state = new ByteArray();
                    state.WriteUnsignedInt(0u);   // used today
                    state.WriteUnsignedByte(1u);   // one record: 10 ingots gave 5000 coins at x2
                    foreach (uint v in new uint[] { 10, 5000, 2 })
                        state.WriteUnsignedInt(v);
                    server.Send(6691u, state);
                    AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_YAOYIYAO);
                    Pump(() => Label(panel.transform, "times") == "0/4");   // ybToGold: VIP 1 shakes 4 a day

                    Assert.Equal("0", Label(panel.transform, "goldNum"));   // the first shake is free
                    Assert.Single(panel.GetComponentsInChildren<ExchangeGoldGrid>());
                    GameObject shake = panel.transform.Find("shakeBtn").gameObject;
                    UICamera.Tap(shake);
                    boot.Expect(server, 6692u);

                    ByteArray shaken = new ByteArray();
                    foreach (uint v in new uint[] { 1, 1, 2000 })   // used, multiple, coins
                        shaken.WriteUnsignedInt(v);
                    server.Send(6693u, shaken);
                    Pump(() => Label(panel.transform, "times") == "1/4");
                    Assert.Contains("10", Label(panel.transform, "goldNum"));   // the next costs 10, more than the 5 held
                    Assert.False(shake.GetComponent<BoxCollider>().enabled);
                    Assert.Equal(2, panel.GetComponentsInChildren<ExchangeGoldGrid>().Length);
                    ModuleManager.Hide(ModuleEnum.UI_YAOYIYAO);
                }
                finally
                {
                    Global.ActorInfo.Diamand = diamand;
                    Global.ActorInfo.VipLevel = vip;
                }
            }
        }

        [Fact]
        public void Welfare_TheLevelAndPowerGiftTabsShowEachConfiguredGiftAndClaimAReachedOneAndTheMonthCardClaimsToday()
        {
            uint level = Global.ActorInfo.Level;
            using (Peer server = new Peer())
            {
                try
                {
                    Global.ActorInfo.Level = 12;
                    // MainMenu's fuliBtn, then the level gift tab.
                    ModuleManager.Show(ModuleEnum.UI_WELFARE);
                    AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_WELFARE);
                    Assert.Equal(LanguageXml.GetLanguage("等级礼包"), Label(panel.transform, "tag/tagButton_3/UILabel_1"));
                    boot.Run(() => false, 0.2f);   // the sign-in page loads first
                    UICamera.Tap(panel.transform.Find("tag/tagButton_3").gameObject);
                    boot.Expect(server, 6866u);
                    stRetLevelGift_SC gifts = new stRetLevelGift_SC();
                    stLevelGift claimed = new stLevelGift();
                    claimed.level = 5;
                    claimed.flag = 1;
                    gifts.gift.Add(claimed);
                    server.SendProto(gifts);
                    Pump(() => panel.GetComponentsInChildren<WelfareDengjiGrid>().Length == 2);

                    WelfareDengjiGrid[] rows = panel.GetComponentsInChildren<WelfareDengjiGrid>();
                    Assert.Equal("5", Label(rows[0].transform, "numLabel"));   // welf.xml's levels 5 and 10
                    Assert.Equal(LanguageXml.GetLanguage("已领取"), Label(rows[0].transform, "btn/Label"));
                    Assert.Equal("10", Label(rows[1].transform, "numLabel"));
                    Assert.Equal(LanguageXml.GetLanguage("领取"), Label(rows[1].transform, "btn/Label"));
                    Assert.Equal(5, rows[1].transform.Find("totalGrid").GetComponentInChildren<ItemGrid>().Info.Count);

                    UICamera.Tap(rows[1].transform.Find("btn").gameObject);
                    Assert.Equal(10u, boot.Expect(server, 6868u).ReadUnsignedInt());

                    // The power gifts (tab 4) and the month card (tab 2), pages of their own bundles, show the server's lists.
                    stRetFtGift_SC power = new stRetFtGift_SC();
                    power.gift.Add(new stFtGift { ft = 5000, flag = 0 });   // reached, not claimed
                    server.SendProto(power);
                    UICamera.Tap(panel.transform.Find("tag/tagButton_4").gameObject);
                    Pump(() => panel.GetComponentInChildren<WelfareZhandouliGrid>() != null);
                    Transform gift = panel.GetComponentInChildren<WelfareZhandouliGrid>().transform;
                    Assert.Equal("5000", Label(gift, "numLabel"));   // welf.xml's power gift
                    UICamera.Tap(gift.Find("btn").gameObject);
                    Assert.Equal(5000u, boot.Expect(server, 6872u).ReadUnsignedInt());
                    server.SendProto(new stAckTaoCanCardInfo_SC { leftDay = 23, type = 201, status = 0, diamond = 100 });
                    UICamera.Tap(panel.transform.Find("tag/tagButton_2").gameObject);
                    Pump(() => UIScreen.Describe().Contains("WELFARE_MONTH_VIP(Clone)/timeTxt \"23天\""));   // loaded
                    Transform card = panel.transform.Find("WELFARE_MONTH_VIP(Clone)");
                    Assert.Equal("100", Label(card, "ybTxt"));
                    UICamera.Tap(card.Find("getBtn").gameObject);
                    Assert.Equal(201u, boot.Expect(server, 6818u).ReadUnsignedByte());   // today's claim of the month card
                    ModuleManager.Hide(ModuleEnum.UI_WELFARE);
                }
                finally
                {
                    Global.ActorInfo.Level = level;
                }
            }
        }

        // Resource recovery: an entry's recover button shows what it gives (half, for coin) and
        // costs; OK sends the entry (6832) and the server's new info (6831) shows it recovered. A one-key
        // recovery the ingots do not cover is refused in the alert.
        [Fact]
        public void Welfare_RecoveryAlertShowsTheGainAndCostAndTheServersAnswerMarksTheEntryRecovered()
        {
            uint gold = Global.ActorInfo.Gold;
            using (Peer server = new Peer())
            {
                try
                {
                    Global.ActorInfo.Gold = 5000;
                    ModuleManager.Show(ModuleEnum.UI_WELFARE);
                    AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_WELFARE);
                    boot.Expect(server, 6830u);
                    server.Send(6831u, RecoveryInfo(0));
                    boot.Run(() => false, 0.2f);   // the sign-in page loads first
                    UICamera.Tap(panel.transform.Find("tag/tagButton_5").gameObject);
                    Pump(() => panel.GetComponentInChildren<ResRecoveryGrid>() != null);
                    Transform row = panel.GetComponentInChildren<ResRecoveryGrid>().transform;
                    Assert.Equal("日常任务", Label(row, "resTypeTxt"));   // resrecover.xml's entry 0

                    UICamera.Tap(row.Find("reconveryBtn").gameObject);
                    Transform alert = ModuleManager.GetModuleByType(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL).transform;
                    Assert.Equal("铜币找回50%", Label(alert, "titleTxt"));
                    Assert.Equal(new[] { 400, 10 }, Array.ConvertAll(alert.Find("itemGrid").GetComponentsInChildren<ItemGrid>(), g => g.Info.Count));
                    Assert.True(alert.Find("coinIcon").gameObject.activeSelf);
                    Assert.Equal("3000", Label(alert, "moneyTxt"));
                    UICamera.Tap(alert.Find("okBtn").gameObject);
                    ByteArray sent = boot.Expect(server, 6832u);
                    Assert.Equal(new[] { 1u, 0u }, new[] { sent.ReadUnsignedInt(), sent.ReadUnsignedInt() });
                    server.Send(6831u, RecoveryInfo(1));
                    Pump(() => row.Find("noTxt").gameObject.activeSelf);
                    Assert.False(row.Find("reconveryBtn").gameObject.activeSelf);

                    UICamera.Tap(panel.transform.Find("WELFARE_RES_RECONVERY(Clone)/ReconveryBtnList/oneKeyBtn2").gameObject);
                    alert = ModuleManager.GetModuleByType(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL).transform;
                    Assert.Equal("50", Label(alert, "moneyTxt"));
                    UICamera.Tap(alert.Find("okBtn").gameObject);
                    Assert.NotNull(ModuleManager.GetModuleByType(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL));   // no ingots: it stays

                    // A later info with one more entry (resrecover.xml's entry 1) adds its row.
                    server.Send(6831u, RecoveryInfo(0, 2));
                    Pump(() => panel.GetComponentsInChildren<ResRecoveryGrid>().Length == 2);
                    Assert.Equal("门派试炼", Label(panel.GetComponentsInChildren<ResRecoveryGrid>()[1].transform, "resTypeTxt"));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_WELFARE);
                    Global.ActorInfo.Gold = gold;
                }
            }
        }

        /// <summary>6831: four one-key blocks (index, the eight amounts, the price: coin 3000, then 50 ingots, coin, ingots) and
        /// entries 1 to count, each 800 experience and 20 merit for 3000 coin, recovered when flag is 1.</summary>
        private static ByteArray RecoveryInfo(uint flag, uint count = 1)
        {
            ByteArray info = new ByteArray();
            for (uint i = 1; i <= 4; i++)
                foreach (uint v in new uint[] { i, 800, 0, 0, 0, 0, 0, 0, 20, i == 1 ? 3000u : 50u })
                    info.WriteUnsignedInt(v);
            info.WriteUnsignedInt(count);
            for (uint e = 1; e <= count; e++)
                foreach (uint v in new uint[] { e, 1, 800, 20, 0, 3000, flag })
                    info.WriteUnsignedInt(v);
            return info;
        }

        [Fact]
        public void EventHub_TabsAreTheOpenActivityFeaturesInConfigOrderTheRebatePageListsItsRowsAndEachTabOpensItsPage()
        {
            List<int> open = new List<int>(AppOpenManager.appList);
            using (Peer server = new Peer())
            {
                try
                {
                    AppOpenManager.appList.Clear();
                    AppOpenManager.appList.AddRange(new[] { 65, 88, 16, 80, 83 });   // 88 the hub itself (kept while a child is open), 16 not an activity
                    // MainMenu's activityBtn.
                    ModuleManager.Show(ModuleEnum.UI_ACTIVITIES_PANEL);
                    AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTIVITIES_PANEL);
                    Transform grid = panel.transform.Find("list/listPanel/listGrid");
                    Pump(() => grid.childCount == 3);

                    Assert.Equal("消费返利", Label(grid.Find("1"), "nameTxt"));   // sortIndex 1
                    Assert.Equal("消费排行", Label(grid.Find("2"), "nameTxt"));
                    Assert.Equal(80u, boot.ExpectProto<stReqRebateActInfo_CS>(server).funid);   // the first tab's page
                    stRetRebateActInfo_SC rebate = new stRetRebateActInfo_SC();
                    rebate.funid = 80;
                    foreach (uint state in new uint[] { 1, 0 })   // the first reached, the second not
                    {
                        stActEntry entry = new stActEntry();
                        entry.entryid = (uint)rebate.entries.Count + 1;
                        entry.state = state;
                        entry.extparam = 120;   // ingots spent
                        rebate.entries.Add(entry);
                    }
                    server.SendProto(rebate);
                    Pump(() => panel.GetComponentsInChildren<RebateActivityGrid>().Length == 2);
                    RebateActivityGrid[] rows = panel.GetComponentsInChildren<RebateActivityGrid>();
                    Assert.Contains("累计消费100元宝[-][FFFFFF](120/100)", Label(rows[0].transform, "nameTxt"));   // fanli.xml, funid 80
                    Assert.Equal(LanguageXml.GetLanguage("领取"), Label(rows[0].transform, "stateTxt"));
                    Assert.Contains("(120/500)", Label(rows[1].transform, "nameTxt"));

                    UICamera.Tap(grid.Find("2").gameObject);
                    boot.ExpectProto<stOpenConsume_CS>(server);   // the consumption ranking page
                    Assert.Equal("元宝返利", Label(grid.Find("3"), "nameTxt"));
                    UICamera.Tap(grid.Find("3").gameObject);
                    boot.ExpectProto<stReqOSRechargeRebateMsg_CS>(server);   // 83, the ingot rebate: RechargeRebatePage
                    ModuleManager.Hide(ModuleEnum.UI_ACTIVITIES_PANEL);
                }
                finally
                {
                    AppOpenManager.appList.Clear();
                    AppOpenManager.appList.AddRange(open);
                }
            }
        }

        // The pages that read their shipped rows by the server's states: the fund's rows by position from 0,
        // thanksgiving's tab k as sub_type k-1 (huikui.xml's act_type k-1), the holiday's seven online days, and the merge
        // sale's buy screen (a bundle) that buys the sale's item.
        [Fact]
        public void EventHub_TheFundThanksgivingHolidayAndMergeSalePagesShowTheServersStatesOnTheirRows()
        {
            List<int> open = new List<int>(AppOpenManager.appList);
            uint diamand = Global.ActorInfo.Diamand;
            using (Peer server = new Peer())
            {
                try
                {
                    Global.ActorInfo.Diamand = 500;
                    AppOpenManager.appList.Clear();
                    AppOpenManager.appList.AddRange(new[] { 88, 90, 73, 104, 108 });
                    ModuleManager.Show(ModuleEnum.UI_ACTIVITIES_PANEL);
                    AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTIVITIES_PANEL);
                    Transform grid = panel.transform.Find("list/listPanel/listGrid");
                    Pump(() => grid.childCount == 4);
                    boot.ExpectProto<stReqInvestInfo_CS>(server);   // the fund, first
                    stAckInvestInfo_SC fund = new stAckInvestInfo_SC { have_buyed = true };
                    fund.invest_reward_state.AddRange(new uint[] { 1, 0 });   // the first reached
                    server.SendProto(fund);
                    Pump(() => panel.GetComponentsInChildren<OpenServerFundGrid>().Length == 2);
                    Transform row = panel.GetComponentsInChildren<OpenServerFundGrid>()[0].transform;
                    Assert.Equal("等级达到10级", Label(row, "nameTxt"));
                    UICamera.Tap(row.Find("getBtn").gameObject);
                    Assert.Equal(0u, boot.ExpectProto<stReqGetInvestReward_CS>(server).index);

                    UICamera.Tap(grid.Find("2").gameObject);
                    boot.Expect(server, 6260u);
                    stHkContentList hk = new stHkContentList { type_class = 1 };
                    hk.st.Add(new stHkContent { sub_type = 0, act_type = 1, act_index = 0, status = 1, value = 150 });
                    hk.st.Add(new stHkContent { sub_type = 1, act_type = 2, act_index = 0, status = 0, value = 20 });
                    server.SendProto(hk);
                    Pump(() => panel.GetComponentInChildren<ThanksgivingActivityGrid>() != null);
                    Assert.Contains("累计充值100元宝", Label(panel.GetComponentInChildren<ThanksgivingActivityGrid>().transform, "nameTxt"));
                    Assert.Contains("btns/2/normal/Label \"累计消费\"", UIScreen.Describe());

                    UICamera.Tap(grid.Find("3").gameObject);
                    boot.ExpectProto<stReqHolidayAct_CS>(server);
                    stRetHolidayAct_SC days = new stRetHolidayAct_SC { day = 2 };
                    days.state_list.AddRange(new uint[] { 2, 1, 0, 0, 0, 0, 0 });
                    server.SendProto(days);
                    Pump(() => panel.GetComponentsInChildren<DailyOnlineGiftGrid>().Length == 7);

                    UICamera.Tap(grid.Find("4").gameObject);
                    boot.ExpectProto<stReqMergeServerItemUI_CS>(server);
                    server.SendProto(new stRetMergeServerItemUI_SC { left_count = 4 });
                    Pump(() => UIScreen.Describe().Contains("剩余数量：4"));
                    UICamera.Tap(panel.transform.Find("SERVICE_COMBINE_ACTIVITY_PAGE3(Clone)/TRoot/Rule2/BtnBuy").gameObject);
                    SpecialBuyPanel buy = null;
                    Pump(() => (buy = UnityEngine.Object.FindObjectOfType<SpecialBuyPanel>()) != null);
                    UICamera.Tap(buy.transform.Find("btnBuy").gameObject);
                    Assert.Equal(21002u, boot.ExpectProto<stReqBuyMergeServerItem_CS>(server).item);   // merge_server_act.xml's item
                    ModuleManager.Hide(ModuleEnum.UI_ACTIVITIES_PANEL);
                }
                finally
                {
                    Global.ActorInfo.Diamand = diamand;
                    AppOpenManager.appList.Clear();
                    AppOpenManager.appList.AddRange(open);
                }
            }
        }

        [Fact]
        public void CdKey_AnIllegalCodeIsRefusedAndALongOneIsCutTo32BeforeItIsSent()
        {
            using (Peer server = new Peer())
            {
                // No screen opens it: shown as ModuleManager shows it.
                ModuleManager.Show(ModuleEnum.UI_CDKEY_EXCHANGE_PANEL);
                AppModule panel = ModuleManager.GetModuleByType(ModuleEnum.UI_CDKEY_EXCHANGE_PANEL);
                UIInput input = panel.transform.Find("inputSprite").GetComponent<UIInput>();
                GameObject exchange = panel.transform.Find("exchangeBtn").gameObject;
                input.value = "GIFT 2024";   // a space is not allowed
                UICamera.Tap(exchange);
                input.value = "";
                UICamera.Tap(exchange);
                boot.Run(() => false, 0.2f);
                Assert.Equal(0, server.Available);

                input.value = "ABCD-1234-EFGH-5678-IJKL-9012-MNOP-3456";
                Assert.Equal(32, input.value.Length);
                UICamera.Tap(exchange);
                Assert.Equal("ABCD-1234-EFGH-5678-IJKL-9012-MN", ReadProto<stUsePcard_CS>(server).cardno);
                ModuleManager.Hide(ModuleEnum.UI_CDKEY_EXCHANGE_PANEL);
            }
        }

        private static ByteArray Notice(uint type, string text)
        {
            ByteArray body = new ByteArray();
            body.WriteUnsignedInt(type);
            body.WriteUTFBytes(text, 512);
            return body;
        }

        private void PressAltPeriod()
        {
            LoginToCityTests.Do("key Alt+Period");
        }

        // ---- helpers ----

        /// <summary>Runs the program's frames (Main.Update dispatches what the socket got) until done holds.</summary>
        private void Pump(Func<bool> done)
        {
            Assert.True(boot.Run(done, 5f), "timed out");
        }

        /// <summary>The next protobuf message the client sent (ProtoExtend's 5150 frame), skipping other packets.</summary>
        private static T ReadProto<T>(Peer server) where T : ProtoBuf.IExtensible
        {
            while (true)
            {
                ByteArray body;
                if (server.Read(out body) != 5150u || body.ReadUTFBytes(45) != typeof(T).FullName)
                    continue;
                body.ReadUnsignedInt();
                ByteArray rest = new ByteArray();
                body.ReadBytes(rest, 0);
                return ProtoBuf.Serializer.Deserialize<T>(new System.IO.MemoryStream(rest.ToArray()));
            }
        }

        private static string Label(Transform t, string path)
        {
            return t.Find(path).GetComponent<UILabel>().text;
        }
    }

    /// <summary>
    /// The activity and notice jobs that need the city (a hero on the map, the HUD, the toolbar's
    /// tips): the program booted and logged in to the city once (LoginToCityTests.ToCity), the server
    /// stand-in answering from rules added per test and pushing what the listeners take.
    /// </summary>
    public class CityShopJobsTests : IClassFixture<CityShopJobsTests.InTheCity>
    {
        public sealed class InTheCity : IDisposable
        {
            internal readonly Boot Boot = new Boot(true);
            internal readonly List<string> Sent = new List<string>();

            public InTheCity()
            {
                LoginManager.Account = string.Empty;
                GuideConfig.funcGuideIdList.Clear();
                LoginToCityTests.ToCity(Boot, "joy35", "joy35");
                Boot.Server.Logged += line => { lock (Sent) Sent.Add(line); };
            }

            public void Dispose()
            {
                LoginToCityTests.KickToLogin(Boot);
                Boot.Dispose();
            }
        }

        private readonly InTheCity city;

        public CityShopJobsTests(InTheCity city)
        {
            this.city = city;
        }

        [Fact]
        public void EndlessJoy_JoinedFromTheCalendarShowsTheEnvoysTriesAndRewardsAndASweepBelowV4AsksForVipAtV4ForTheServer()
        {
            city.Boot.Server.AddReply("stReqAllActivityInfo_CS -> stAckActivityInfo_SC liveness_index=1 liveness_state=0,0,0,0 "
                + "baseInfo[0].act_id=113 baseInfo[0].isOpen=true baseInfo[0].total_cnt=3 baseInfo[0].finish_cnt=2 "
                + "baseInfo[1].act_id=102 baseInfo[1].isOpen=true baseInfo[1].total_cnt=5 baseInfo[1].finish_cnt=1");   // and the villa
            string envoys = "stReqHappyForestInfo_CS -> stAckHappyForestInfo_SC circle=1";
            for (int i = 0; i < 4; i++)   // the first envoy with 2 tries left; its rewards claimed and claimable
                envoys += string.Format(" info[{0}].type={1} info[{0}].leftCnt={2} info[{0}].totalHurt=3200 info[{0}].extraReward=2,1", i, i + 1, i == 0 ? 2 : 0);
            city.Boot.Server.AddReply(envoys);
            LoginToCityTests.Do("click UI_MainMenu(Clone)/bottomParent/bottomList/wanfaBtn");
            ActiveItem item = null;
            Func<ActiveItem> joy = () => Array.Find(UnityEngine.Object.FindObjectsOfType<ActiveItem>(), a => Label(a, "nameLabel") == "无尽之乐");
            Assert.True(city.Boot.Run(() => (item = joy()) != null, 5f), "no calendar");
            Assert.Equal("无尽之乐", Label(item, "nameLabel"));   // ActiveTotal 113

            UICamera.Tap(item.transform.Find("ParticipateBtn").gameObject);
            HappyForestPanel panel = null;
            Assert.True(city.Boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<HappyForestPanel>()) != null && Label(panel, "levelUI/num") == "2/3", 5f),
                "no envoys");   // of VIP 0's three tries
            Assert.False(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_ACTIVE));
            Assert.Equal("酒使", Label(panel, "levelUI/desTitle"));   // happy_forest.xml type 1
            Assert.Equal("气使", Label(panel, "levelUI/sishi_4/name"));

            UICamera.Tap(panel.transform.Find("levelUI/top/btnReward").gameObject);
            HappyForestRewardGrid[] rewards = panel.GetComponentsInChildren<HappyForestRewardGrid>();
            Assert.Equal(new[] { "1000", "5000" }, Array.ConvertAll(rewards, r => Label(r, "hurtLabel")));
            Assert.Equal("500", Label(rewards[1], "coinNumLabel"));
            UICamera.Tap(panel.transform.Find("rewardUI/btn").gameObject);
            Assert.True(SpinUntil(() => Has("stReqHapGetAllReward_CS (2 bytes) type=1")));

            UICamera.Tap(panel.transform.Find("levelUI/saoDangBtn").gameObject);
            Assert.Contains("V4", Label(UnityEngine.Object.FindObjectOfType<Alert>(), "label"));
            ModuleManager.HideAll();

            // A VIP-4 role (Conf/vip's row: the villa's tries) has the calendar too, and its sweep asks the server.
            uint vip = Global.ActorInfo.VipLevel;
            try
            {
                Global.ActorInfo.VipLevel = 4;
                ModuleManager.Show(ModuleEnum.UI_ACTIVE);   // wanfaBtn
                Assert.True(city.Boot.Run(() => (item = joy()) != null, 5f), "no calendar at V4");
                UICamera.Tap(item.transform.Find("ParticipateBtn").gameObject);
                Assert.True(city.Boot.Run(() => (panel = UnityEngine.Object.FindObjectOfType<HappyForestPanel>()) != null && Label(panel, "levelUI/num") == "2/3", 5f),
                    "no envoys at V4");
                UICamera.Tap(panel.transform.Find("levelUI/saoDangBtn").gameObject);
                Assert.True(SpinUntil(() => Has("<<< 6674 (22 bytes)")));
            }
            finally
            {
                Global.ActorInfo.VipLevel = vip;
                ModuleManager.HideAll();
            }
        }

        // The task screen's daily task of stepType 34 (Conf/task 97006) goes to the calendar's PvP tab.
        [Fact]
        public void ActivityCalendar_TheTaskScreensDailyTaskOfStepType34OpensThePvpTab()
        {
            city.Boot.Server.AddReply("6310 -> 6311 ubyte:1 uint:97006 uint:0 ubyte:0");   // not done yet
            city.Boot.Server.AddReply("stReqAllActivityInfo_CS -> stAckActivityInfo_SC liveness_index=1 liveness_state=0,0,0,0 "
                + "baseInfo[0].act_id=105 baseInfo[0].isOpen=true baseInfo[0].total_cnt=5 baseInfo[0].finish_cnt=2");
            ModuleManager.Show(ModuleEnum.UI_TASK);
            UICamera.Tap(ModuleManager.GetModuleByType(ModuleEnum.UI_TASK).transform.Find("btnList/ToggleDialy").gameObject);
            TaskTemplate row = null;
            Assert.True(city.Boot.Run(() => (row = UnityEngine.Object.FindObjectOfType<TaskTemplate>()) != null && Label(row, "taskName") == "竞技切磋", 5f), "no daily task");
            UICamera.Tap(row.transform.Find("0").gameObject);
            ActivePanel calendar = null;
            Assert.True(city.Boot.Run(() => (calendar = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTIVE) as ActivePanel) != null
                && calendar.CurrentPage == ActivePanel.ActiveType.JingJi, 5f), "not on the PvP tab");   // set once the list comes
            ModuleManager.HideAll();
        }

        // The tracker's treasure-map row (the server names the map item, Type 6010) walks the hero to the building
        // the item's last digit names (1400001, on the city), which asks the server for the map's reward.
        [Fact]
        public void Tasks_TheTreasureMapRowWalksToItsBuildingWhichAsksForTheReward()
        {
            city.Boot.Server.Push("stFunOpenList funcid=89");
            city.Boot.Server.Push("6331 uint:2 uint:970001");
            TaskUIItem row = null;
            Assert.True(city.Boot.Run(() => UIScreen.Describe().Contains("desc \"拥有藏宝图数量：2\"") && (row = Array.Find(UnityEngine.Object.FindObjectsOfType<TaskUIItem>(),
                t => t.gameObject.activeInHierarchy && t.Info != null && t.Info.TaskUIType == TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao)) != null, 5f), "no treasure map row");
            TaskUIItem.lastFrameTime = 0f;   // the rows' tap cooldown is static: an earlier boot's clock may have set it ahead of this one's
            UICamera.Tap(row.gameObject);
            Assert.True(city.Boot.Run(() => Has("<<< 6697 (4 bytes)"), 20f) || SpinUntil(() => Has("<<< 6697 (4 bytes)")), "no reward asked");
        }

        // A team leader's team-wanted row (Conf/task 97005) walks to the task's monster on the city (NPC 390001,
        // NpcFuncType.teamWantedMonster), whose tap asks for the fight (6329) on the stage of the team's level bracket: for
        // a level-30 team the stage of NPC 392001 (Cmd_6327), 91103.
        [Fact]
        public void Tasks_TheTeamWantedRowWalksTheLeaderToTheMonsterWhichAsksForTheStageOfTheTeamsBracket()
        {
            city.Boot.Server.Push("stFunOpenList funcid=89");
            city.Boot.Server.Push("stTeamInfo member_list[0].userid=" + Global.ActorInfo.UserID + " member_list[0].level=30");
            city.Boot.Server.Push("6327 uint:97005 uint:1 uint:10");
            TaskUIItem row = null;
            Assert.True(city.Boot.Run(() => PlayerManager.Instance.HeroModel.IsTeamLeader && (row = Array.Find(UnityEngine.Object.FindObjectsOfType<TaskUIItem>(), t => t.gameObject.activeInHierarchy
                && t.Info != null && t.Info.TaskUIType == TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED && t.Info.taskConf != null)) != null, 5f), "no team-wanted row");
            List<string> log = new List<string>();
            Application.LogCallback onLog = (text, trace, type) => log.Add(text);
            Application.logMessageReceived += onLog;
            try
            {
                TaskUIItem.lastFrameTime = 0f;
                UICamera.Tap(row.gameObject);
                Assert.True(city.Boot.Run(() => Has("<<< 6329 (4 bytes)"), 20f) || SpinUntil(() => Has("<<< 6329 (4 bytes)")), "no fight asked");
                Assert.Contains("进入战斗91103", log);   // ReqEnterTeamWantedFuben logs the stage it sends
            }
            finally
            {
                Application.logMessageReceived -= onLog;
                city.Boot.Server.Push("stTeamInfo");   // out of the team again, for the other tests
                city.Boot.Run(() => !PlayerManager.Instance.HeroModel.IsInTeam, 5f);
            }
        }

        [Fact]
        public void HelperTips_EachNamesItsFeatureATipOfAClosedFeatureIsLeftOutATapOpensTheTipsScreenAndAnEquipmentsQuickUseEquipsIt()
        {
            uint level = Global.ActorInfo.Level;
            try
            {
                Global.ActorInfo.Level = 12;   // the server's tips (5120) are shown from level 10
                city.Boot.Server.AddReply("stReqSingleActInfo_CS -> ActivityBaseInfo act_id=111 status=1");
                city.Boot.Server.Push("stFunOpenList funcid=33");
                // the inn's stamina (no feature needed), hero practice (feature 33), gem inlay (feature 23, not open)
                city.Boot.Server.Push("5120 ubyte:3 uint:14 uint:0 uint:4 uint:0 uint:7 uint:0");
                HelpItem[] tips = null;
                Assert.True(city.Boot.Run(() => (tips = UnityEngine.Object.FindObjectsOfType<HelpItem>()).Length == 2, 5f), "no tips");
                Assert.Equal(new[] { "领取体力", "侠客修炼" }, Array.ConvertAll(tips, t => Label(t, "nameLabel")));   // helpTipsIcon.xml

                UICamera.Tap(tips[0].transform.Find("bg").gameObject);
                GetPowerPanel power = null;
                Assert.True(city.Boot.Run(() => (power = UnityEngine.Object.FindObjectOfType<GetPowerPanel>()) != null && Label(power, "getTipTxt") == "领取", 5f),
                    "no stamina screen");
                Assert.True(Has("stReqSingleActInfo_CS (2 bytes) act_id=111"));
                Assert.Single(UnityEngine.Object.FindObjectsOfType<HelpItem>());
                ModuleManager.HideAll();

                // The server's quick-use pop (6196) of a shipped equipment: its 一键装备 sends the one-key equip (6183).
                city.Boot.Server.Push("6196 uint:210003");
                ShortCutItem pop = null;
                Assert.True(city.Boot.Run(() => (pop = UnityEngine.Object.FindObjectOfType<ShortCutItem>()) != null, 5f), "no pop");
                Assert.Equal("青铜长剑", Label(pop, "name"));
                UICamera.Tap(pop.transform.Find("btn33").gameObject);
                Assert.True(SpinUntil(() => Has("<<< 6183 ")));
            }
            finally
            {
                Global.ActorInfo.Level = level;
            }
        }

        private bool Has(string part)
        {
            lock (city.Sent)
                return city.Sent.Exists(l => l.Contains(part));
        }

        /// <summary>Waits (real time, no frames) up to 2 s for what the server's thread logs.</summary>
        private static bool SpinUntil(Func<bool> done)
        {
            return System.Threading.SpinWait.SpinUntil(done, 2000);
        }

        private static string Label(Component c, string path)
        {
            return c.transform.Find(path).GetComponent<UILabel>().text;
        }
    }

    public class MaintenanceNoticeTests
    {
        [Fact]
        public void LoggingInToAClosedServerShowsTheMaintenanceNoticeRowInsteadOfVerifying()
        {
            string replies = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(replies, "1384 -> 1640 uint:1 ushort:1 uint:0 ubyte:1\n");   // the one server, status 1
            List<string> sent = new List<string>();
            try
            {
                using (Boot boot = new Boot(true, replies))
                {
                    boot.ToLogin();
                    boot.Server.Logged += line => { lock (sent) sent.Add(line); };
                    LoginToCityTests.Do("click UI_LOGIN_FIRST(Clone)/loginBtn");
                    SysTextNotifyPanel notice = null;
                    Assert.True(boot.Run(() => (notice = UnityEngine.Object.FindObjectOfType<SysTextNotifyPanel>()) != null, 5f), "no notice");
                    // ActiveNews type 1: each little title with its own content section's lines
                    Assert.Equal("停服维护公告", notice.transform.Find("Parent/scrollview/title").GetComponent<UILabel>().text);
                    Assert.Equal("维护时间\n\r\n今日10:00至12:00停服维护\n请耐心等待\n\r\n维护内容\n\r\n修复已知问题\n\r\n",
                        notice.transform.Find("Parent/scrollview/content").GetComponent<UILabel>().text);
                    lock (sent)
                        Assert.DoesNotContain(sent, l => l.Contains("<<< 360 "));
                }
            }
            finally
            {
                System.IO.File.Delete(replies);
            }
        }
    }
}
