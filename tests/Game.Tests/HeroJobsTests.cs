using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs of the hero's own screens: the program is booted once to
    /// the login screen (Main, config, resident UI, global listeners), then each job's screen is
    /// opened as its entry point opens it and fed by the server over the client's SocketManager.
    /// </summary>
    public class HeroJobsTests : IClassFixture<HeroJobsTests.LoginScreen>
    {
        public sealed class LoginScreen : IDisposable
        {
            internal readonly Boot Boot = new Boot(true);

            public LoginScreen()
            {
                Boot.ToLogin(30f);
            }

            public void Dispose()
            {
                Boot.Dispose();
            }
        }

        private readonly Boot boot;

        public HeroJobsTests(LoginScreen fixture)
        {
            boot = fixture.Boot;
            Engine.GivenActor("hero", 77);
        }

        // Unlocks arrive one by one and wait to be announced in the city; the full list
        // replaces what is open and drops the activity entry (88) that has no opened child.
        [Fact]
        public void FeatureUnlocksQueueOnceUntilAnnouncedAndTheOpenListReplacesTheOld()
        {
            AppOpenManager.Clear();
            using (Peer peer = new Peer())
            {
                stFunOpenList list = new stFunOpenList();
                list.funcid.AddRange(new uint[] { 16, 88 });
                peer.SendProto(list);
                foreach (uint id in new uint[] { 24, 24 })
                {
                    stRetFunOpen open = new stRetFunOpen();
                    open.id = id;
                    peer.SendProto(open);
                }
                stRetFunClose close = new stRetFunClose();
                close.id = 16;
                peer.SendProto(close);
                Assert.True(boot.Run(() => !AppOpenManager.Contains(16) && AppOpenManager.NewAppList.Count > 0, 2f));
            }
            Assert.Empty(AppOpenManager.appList);
            Assert.Equal(new List<int> { 24 }, AppOpenManager.NewAppList);
            Assert.True(AppOpenManager.CheckFuncIsOpen(24));
            Assert.True(AppOpenManager.CurrentOpen(24));
            AppOpenManager.Clear();
        }

        // The title screen asks for the owned titles (6420); owned ones come first and the
        // first row of the tab is selected; wearing it sends its id (6422). The second row (its
        // path's index) selects a title not owned, whose wear button takes no tap.
        [Fact]
        public void TitleScreenListsOwnedTitlesFirstAndWearsTheSelectedOne()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_TITLE_PANEL);
                try
                {
                    ByteArray sent;
                    Assert.Equal(6420u, peer.Read(out sent));
                    ByteArray owned = new ByteArray();
                    owned.WriteUnsignedInt(1);
                    owned.WriteUnsignedInt(2);
                    peer.Send(6421, owned);
                    Transform panel = ((TitlePanel)ModuleManager.GetModuleByType(ModuleEnum.UI_TITLE_PANEL)).transform;
                    Transform grid = panel.Find("titleCont/titleList/hasGrid");
                    Assert.True(boot.Run(() => grid.childCount > 0, 2f));

                    // Tab 1 (creatType 1) holds titles 2 (owned) and 1; title 3 is on tab 2.
                    Assert.Equal(new[] { "武林新秀", "天下第一" }, Labels(grid, "label"));
                    Assert.Equal("武林新秀", Label(panel, "nameLabel"));
                    Assert.Equal("等级达到10", Label(panel, "conditionLabel"));
                    Assert.True(panel.Find("upStarBtn").GetComponent<BoxCollider>().enabled);
                    Assert.False(panel.Find("cancelBtn").GetComponent<BoxCollider>().enabled);

                    Click("UI_TITLE_PANEL(Clone)/upStarBtn");
                    Assert.Equal(6422u, peer.Read(out sent));
                    Assert.Equal(2, sent.ReadInt());

                    Click("UI_TITLE_PANEL(Clone)/titleCont/titleList/hasGrid/TitleItemGrid(Clone)[1]");
                    Assert.Equal("天下第一", Label(panel, "nameLabel"));
                    Click("UI_TITLE_PANEL(Clone)/upStarBtn");
                    Assert.False(boot.Run(() => peer.Available > 0, 0.5f), "a tap on the disabled wear button went out");
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_TITLE_PANEL);
                }
            }
        }

        // The recruit screen (as RecruitScene opens it) asks for the draw info (5060); a
        // coin draw on cooldown shows its count-down, a diamond draw past it shows the free button;
        // ten diamond draws cost what Xml/choujiang says, which the player must have.
        [Fact]
        public void RecruitScreenCountsDownTheCoinDrawOffersTheFreeDiamondDrawAndChecksTheTenDrawsPrice()
        {
            LotteryManager lottery = SingletonInstance<LotteryManager>.Instance;
            using (Peer peer = new Peer())
            {
                lottery.AddCmdListener();
                ModuleManager.Show(ModuleEnum.UI_RECRUIT_PANEL);
                try
                {
                    ByteArray sent;
                    uint cmd;
                    do
                    {
                        cmd = peer.Read(out sent);
                    } while (cmd != 5060u);
                    ByteArray info = new ByteArray();
                    info.WriteByte(0);
                    info.WriteByte(0);
                    info.WriteUnsignedInt(TimeManager.Time + 3665);
                    info.WriteUnsignedInt(0);
                    peer.Send(5061, info);
                    Assert.True(boot.Run(() => lottery.PanelModel != null, 2f));

                    Transform panel = ((RecruitPanel)ModuleManager.GetModuleByType(ModuleEnum.UI_RECRUIT_PANEL)).transform;
                    // 3665 s left, counted down once on show (a second more if the server clock ticked).
                    Assert.Contains(Label(panel, "bottomContainer/silverTimeTxt"), new[] { "01:01:04", "01:01:03" });
                    Assert.True(panel.Find("bottomContainer/freeTipTxt1").gameObject.activeSelf);
                    Assert.False(panel.Find("bottomContainer/coinFreeBtn").gameObject.activeSelf);
                    Assert.False(panel.Find("bottomContainer/freeTipTxt2").gameObject.activeSelf);
                    Assert.True(panel.Find("bottomContainer/diamondFreeBtn").gameObject.activeSelf);

                    // The diamond draw's screen (as RecruitScene shows it) prices ten draws from
                    // Xml/choujiang; with no diamonds, ten draws ask to recharge instead.
                    Global.ActorInfo.Level = 20;
                    lottery.selectType = LotteryTypeConst.DAIMOND;
                    ModuleManager.Show(ModuleEnum.UI_SINGLE_RECRUIT_PANEL);
                    boot.Expect(peer, 5060u);
                    peer.Send(5061, info);
                    Transform single = ModuleManager.GetModuleByType(ModuleEnum.UI_SINGLE_RECRUIT_PANEL).transform;
                    Assert.True(boot.Run(() => Label(single, "bottomContainer/tenCostTxt") == "2520", 2f));
                    Click("UI_SINGLE_RECRUIT_PANEL(Clone)/bottomContainer/10");
                    Alert alert = UnityEngine.Object.FindObjectOfType<Alert>();
                    Assert.Equal("元宝不足，是否前往充值？", Label(alert.transform, "label"));
                    UICamera.Tap(alert.transform.Find("cancelBtn").gameObject);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_SINGLE_RECRUIT_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_RECRUIT_PANEL);
                    lottery.RemoveCmdListener();
                }
            }
        }

        // The profile shows the role and the feature-gated sect line; the settings tab
        // switches pages, and the music switch flips the saved setting and its two buttons.
        [Fact]
        public void ProfileShowsTheRoleAndTheSettingsTabTogglesMusic()
        {
            using (Peer peer = new Peer())
            {
                stRetUserInfo_SC user = new stRetUserInfo_SC();
                user.quick_fight = true;
                peer.SendProto(user);
                Assert.True(boot.Run(() => MassiveBufferManager.UserInfo != null && MassiveBufferManager.UserInfo.quick_fight, 2f));
                ModuleManager.Show(ModuleEnum.UI_ACTOR_INFO);
                try
                {
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTOR_INFO).transform;
                    Assert.Equal("hero", Label(panel, "ziliao/Name"));
                    Assert.Equal("(门派将在1级后开启)", Label(panel, "ziliao/MenPai"));
                    Assert.True(panel.Find("shezhi/kuaisuzhandou/quickFightOpen").gameObject.activeSelf);

                    Click("UI_ACTOR_INFO(Clone)/NavigateGroup/1");
                    Assert.True(panel.Find("shezhi").gameObject.activeSelf);
                    Assert.False(panel.Find("ziliao").gameObject.activeSelf);
                    int music = SettingManager.Instance.MusicIsOpen;
                    Click("UI_ACTOR_INFO(Clone)/shezhi/shengyin/musiceSprite");
                    Assert.Equal(1 - music, SettingManager.Instance.MusicIsOpen);
                    Assert.Equal(music == 0, panel.Find("shezhi/shengyin/musiceSprite/openBtn").gameObject.activeSelf);
                    Assert.Equal(music == 1, panel.Find("shezhi/shengyin/musiceSprite/closeBtn").gameObject.activeSelf);
                    Click("UI_ACTOR_INFO(Clone)/shezhi/shengyin/musiceSprite");
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_ACTOR_INFO);
                }
            }
        }

        // Tapping a player asks for his profile once the intro has played; the popup
        // shows the sum of his heroes' power, and "add friend" sends his id (40004).
        [Fact]
        public void PlayerPopupAsksForTheProfileShowsTotalPowerAndAddsTheFriend()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_PLAYER_HANDLE_PANEL, 555UL);
                try
                {
                    Assert.Equal(555UL, boot.ExpectProto<stReqViewUserProfile_CS>(peer).vcharid);
                    stRetViewUserProfile_SC profile = new stRetViewUserProfile_SC();
                    foreach (uint power in new uint[] { 100, 250 })
                    {
                        stViewHeroInfo hero = new stViewHeroInfo();
                        hero.baseid = 1005;
                        hero.fpoint = power;
                        profile.heros.Add(hero);
                    }
                    peer.SendProto(profile);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_PLAYER_HANDLE_PANEL).transform;
                    Assert.True(boot.Run(() => Label(panel, "bg/fightingTxt") == "350", 2f));

                    Click("UI_PLAYER_HANDLE_PANEL(Clone)/btn/addFriendBtn");
                    Assert.Equal(555UL, boot.Expect(peer, 40004u).ReadUnsignedLong());
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_PLAYER_HANDLE_PANEL);
                }
            }
        }

        // The world map names the configured maps (the rest "未开放"); in a city, the
        // unopened entry only says so and leaves the map open.
        [Fact]
        public void WorldMapNamesConfiguredMapsAndKeepsOpenOnTheUnopenedEntry()
        {
            SceneManager.Instance.MapConf = ConfigManager.Instance.mapConfMap[100];
            ModuleManager.Show(ModuleEnum.UI_WORLD_MAP_PANEL);
            try
            {
                Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_WORLD_MAP_PANEL).transform;
                Assert.Equal("主城", Label(panel, "Panel/100/nameTxt"));
                Assert.Equal("武林盟", Label(panel, "Panel/136/nameTxt"));
                Assert.Equal("苍龙岭", Label(panel, "Panel/138/nameTxt"));
                Assert.Equal("未开放", Label(panel, "Panel/120/nameTxt"));
                Click("UI_WORLD_MAP_PANEL(Clone)/Panel/120");
                Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_WORLD_MAP_PANEL));
            }
            finally
            {
                ModuleManager.Hide(ModuleEnum.UI_WORLD_MAP_PANEL);
                SceneManager.Instance.MapConf = null;
            }
        }

        // The handbook loads the heroes (5001) then the shards (6150 type 1), lists every
        // open hero of the config (the other sex's actor left out), counts the owned ones and shows
        // each hero's shards, which the server sends under ids of its own; the star panel shows the
        // bonus of the star tapped; 易容 of the disguise's hero shows it again.
        [Fact]
        public void HandbookCountsOwnedHeroesShowsTheirShardsAndTheStarBonus()
        {
            Global.ActorInfo.Sex = 1;
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_HERO_HANDBOOK_PANEL);
                try
                {
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1)));
                    Assert.Equal(1u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    ByteArray shards = new ByteArray();
                    foreach (uint v in new uint[] { 1, 1, 201, 51003, 40, 0 })   // type, count; server id, item, count, expiry
                        shards.WriteUnsignedInt(v);
                    peer.Send(6151u, shards);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_HERO_HANDBOOK_PANEL).transform;
                    Assert.True(boot.Run(() => Label(panel, "collectNumTxt") == "1/5", 2f));
                    List<HeroHandbookInfo> shown = HeroHandbookManager.Instance.CurPageInfoList;
                    Assert.Equal(new[] { 2000, 3001, 3002, 3003, 3004 }, shown.ConvertAll(h => h.HeroInfoes.HeroID).OrderBy(id => id));
                    Assert.True(shown.Find(h => h.HeroInfoes.HeroID == 2000).IsGetted);
                    Assert.Equal(40, shown.Find(h => h.HeroInfoes.HeroID == 3003).HeroPartCount);
                    Assert.Equal(0, shown.Find(h => h.HeroInfoes.HeroID == 3001).HeroPartCount);

                    ModuleManager.Show(ModuleEnum.UI_HERO_ALL_STAR_INFO_PANEL, shown.Find(h => h.HeroInfoes.HeroID == 3003));
                    Transform stars = ModuleManager.GetModuleByType(ModuleEnum.UI_HERO_ALL_STAR_INFO_PANEL).transform;
                    Assert.Equal("全属性提高0%", Label(stars, "addProTxt"));
                    UICamera.Tap(stars.Find("3").gameObject);
                    Assert.Equal("全属性提高20%", Label(stars, "addProTxt"));

                    // The hero the actor is disguised as: 易容 shows the hidden disguise again (6286 kind 3, as ChangeFace sends it).
                    Global.ActorInfo.HeroChangeFaceId = 3003;
                    Global.ActorInfo.IsShowFace = true;
                    Global.ActorHeroInfo = HeroManager.GetInfo(2000);
                    ModuleManager.Show(ModuleEnum.UI_HERO_INFO_PANEL, shown.Find(h => h.HeroInfoes.HeroID == 3003), false);
                    Click("UI_HERO_INFO_PANEL(Clone)/rightSprite/changeFaceBtn");
                    ByteArray face = boot.Expect(peer, 6286u);
                    Assert.Equal(new[] { 3003, 3 }, new[] { face.ReadInt(), face.ReadInt() });
                }
                finally
                {
                    Global.ActorInfo.HeroChangeFaceId = 0;
                    Global.ActorHeroInfo = null;
                    ModuleManager.Hide(ModuleEnum.UI_HERO_INFO_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_HERO_ALL_STAR_INFO_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_HERO_HANDBOOK_PANEL);
                }
            }
        }

        // The hero screen, opened after the line-up was closed, lists the heroes once their shards arrive (6150 type 1); the
        // advance page shows what the next quality asks for, a locked tab names its level, and the
        // level-up page offers a missing experience pill for sale.
        [Fact]
        public void HeroScreenListsHeroesShowsTheAdvanceCostAndNamesTheLockedTabsLevel()
        {
            AppOpenManager.Clear();
            Global.ActorHeroInfo = new HeroInfo(new ByteArray(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1).ToArray()));
            List<string> log = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += onLog;
            using (Peer peer = new Peer())
            {
                stFunOpenList open = new stFunOpenList();
                open.funcid.Add(19);
                peer.SendProto(open);
                Assert.True(boot.Run(() => AppOpenManager.Contains(19), 2f));
                ByteArray heroes = new ByteArray();
                heroes.WriteUnsignedInt(0);
                heroes.WriteUnsignedInt(2);
                Engine.Hero(heroes, 1, 2000, 10, 1, 1);
                Engine.Hero(heroes, 2, 3001, 8, 2, 0);
                // From the city after the line-up: its close empties the hero list, and the screen opens on that.
                ModuleManager.Show(ModuleEnum.UI_FORMATION);
                boot.Expect(peer, 5016u);
                peer.Send(5017u, Formation(1, 0, 5));
                boot.Expect(peer, 5001u);
                peer.Send(5002u, heroes);
                Assert.True(boot.Run(() => HeroManager.GetList().Count == 2 && HeroManager.GetInfo(3001) != null, 2f), "no heroes");   // these, not an earlier test's two
                ModuleManager.Hide(ModuleEnum.UI_FORMATION);
                Assert.Empty(HeroManager.GetList());
                ModuleManager.Show(ModuleEnum.UI_HERO);
                try
                {
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, heroes);
                    while (boot.Expect(peer, 6150u).ReadUnsignedInt() != 1)
                    {
                        // the level-up page's bag (type 0) may be asked for first
                    }
                    peer.Send(6151u, Items(1));
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_HERO).transform;
                    Assert.True(boot.Run(() => panel.gameObject.activeSelf, 2f));
                    HeroGrid[] grids = panel.Find("list/heroPanel").GetComponentsInChildren<HeroGrid>();
                    Assert.Equal(new[] { 2000, 3001 }, Array.ConvertAll(grids, g => g.Info.HeroID));

                    // The actor (quality 7, level 10) is shown: quality 8 needs level 30 and 7 stones.
                    Click("UI_HERO(Clone)/tagGroup/2");
                    Assert.True(boot.Run(() => panel.Find("UI_HERO_shengjie(Clone)") != null, 2f));
                    Transform page = panel.Find("UI_HERO_shengjie(Clone)");
                    Assert.Equal("（30级开启）", Label(page, "limitLabel"));
                    Assert.Equal("[ff0000]0[-]/7", Label(page, "itemGrid/ItemGrid(Clone)/count"));

                    Click("UI_HERO(Clone)/tagGroup/4");
                    Assert.Contains("ShowSimplePop 15级开启！", log);

                    // Another hero levels up on experience pills; one the bag lacks offers itself at Xml/itemstore's price.
                    UICamera.Tap(grids[1].gameObject);
                    Click("UI_HERO(Clone)/tagGroup/0");
                    UICamera.Tap(panel.Find("UI_HERO_shengji(Clone)/normalHero/foodGrid/food_2/ItemGrid(Clone)").gameObject);
                    Assert.True(boot.Run(() => ModuleManager.GetModuleByType(ModuleEnum.UI_Store_Buy) != null, 2f));   // a bundle: it loads
                    Assert.Equal("20", Label(ModuleManager.GetModuleByType(ModuleEnum.UI_Store_Buy).transform, "goldNum"));
                }
                finally
                {
                    Application.logMessageReceived -= onLog;
                    ModuleManager.Hide(ModuleEnum.UI_Store_Buy);
                    ModuleManager.Hide(ModuleEnum.UI_HERO);
                    Global.ActorHeroInfo = null;
                    AppOpenManager.Clear();
                }
            }
        }

        // The engraving screen (no opener in the code) asks for the heroes, then their
        // engravings (5051); a slot shows its level and the bonus that level gives the slot's
        // attribute, a slot above the hero's level its unlock level (Xml/sysMassive). Its engraving
        // page loads the bag and turns down a start with no material; a chosen material adds its
        // quality's experience and is sent (5053), and the server's new level (5054) is shown.
        [Fact]
        public void EngravingShowsEachSlotsLevelAndBonusAndWantsAMaterial()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_HERO_ENGRAVE);
                try
                {
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 3001, 10, 1, 1)));
                    boot.Expect(peer, 5051u);
                    ByteArray engraving = new ByteArray();
                    engraving.WriteUnsignedInt(1);
                    engraving.WriteUnsignedLong(1);
                    foreach (uint v in new uint[] { 2, 0, 0, 0, 1, 5, 0, 0 })   // level, exp of slots 1-4
                        engraving.WriteUnsignedInt(v);
                    peer.Send(5052u, engraving);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_HERO_ENGRAVE).transform;
                    Assert.True(boot.Run(() => Label(panel, "item_1/label_1") == "Lv.2", 2f));
                    Assert.Equal("追击：+10", Label(panel, "item_1/label_2"));
                    Assert.Equal("暴击：+0", Label(panel, "item_2/label_2"));
                    Assert.Equal("暴伤：+10", Label(panel, "item_3/label_2"));
                    Assert.Equal("20级解锁", Label(panel, "item_4/label_2"));

                    UICamera.Tap(panel.Find("item_1/icon").gameObject);
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(0, 301, 110001, 5));
                    Transform main = ModuleManager.GetModuleByType(ModuleEnum.UI_HERO_ENGRAVE_MAIN).transform;
                    Assert.True(boot.Run(() => Label(main, "shuxing/label_2") == "追击：+10", 2f));
                    Click("UI_HERO_ENGRAVE_MAIN(Clone)/wupin/startButton");
                    Alarm alarm = UnityEngine.Object.FindObjectOfType<Alarm>();
                    Assert.Equal("未选择铭刻材料！", Label(alarm.transform, "label"));
                    UICamera.Tap(alarm.transform.Find("okBtn").gameObject);

                    Click("UI_HERO_ENGRAVE_MAIN(Clone)/wupin/wupinPanel/wupinGrid/ItemGrid(Clone)");
                    Assert.Equal("10/60", Label(main, "shuxing/expSlider/expLabel"));
                    Click("UI_HERO_ENGRAVE_MAIN(Clone)/wupin/startButton");
                    ByteArray sent = boot.Expect(peer, 5053u);
                    Assert.Equal(1UL, sent.ReadUnsignedLong());
                    Assert.Equal(1u, (uint)sent.ReadUnsignedShort());
                    Assert.Equal(new uint[] { 1, 301, 1 }, new[] { sent.ReadUnsignedInt(), sent.ReadUnsignedInt(), sent.ReadUnsignedInt() });
                    ByteArray done = new ByteArray();
                    done.WriteUnsignedShort(0);
                    done.WriteUnsignedLong(1);
                    foreach (uint v in new uint[] { 1, 3 })   // slot, new level
                        done.WriteUnsignedShort(v);
                    done.WriteUnsignedInt(0);
                    peer.Send(5054u, done);
                    Assert.True(boot.Run(() => Label(main, "shuxing/label_1") == "Lv.3", 2f));
                    Assert.Equal("追击：+15", Label(main, "shuxing/label_2"));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_HERO_ENGRAVE_MAIN);
                    ModuleManager.Hide(ModuleEnum.UI_HERO_ENGRAVE);
                }
            }
        }

        // The star-energy screen (no opener in the code) asks for its state (6370) and shows
        // it, outer and inner defence each its own; the next star asks to go up (6372) only when
        // the dungeon stars cover what that star level needs (level 1: 3).
        [Fact]
        public void StarEnergyShowsItsStateAndGoesUpAStarOnlyWithEnoughStars()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_XING_NENG);
                try
                {
                    boot.Expect(peer, 6370u);
                    peer.Send(6371u, StarEnergy(2));
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_XING_NENG).transform;
                    Assert.True(boot.Run(() => Label(panel, "starNumTxt") == "2", 2f));
                    Assert.Equal("20", Label(panel, "DefenceTxt"));
                    Assert.Equal("10", Label(panel, "MagicDefTxt"));

                    UICamera.Tap(panel.Find("starCont/star_0").gameObject);
                    Alert alert = UnityEngine.Object.FindObjectOfType<Alert>();
                    Assert.Equal("副本星星不够", Label(alert.transform, "label"));
                    UICamera.Tap(alert.transform.Find("okBtn").gameObject);
                    peer.Send(6371u, StarEnergy(3));
                    Assert.True(boot.Run(() => Label(panel, "starNumTxt") == "3", 2f));
                    UICamera.Tap(panel.Find("starCont/star_0").gameObject);
                    boot.Expect(peer, 6372u);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_XING_NENG);
                }
            }
        }

        /// <summary>6371: star level 0 with the stars held; blood, outer/inner attack, outer/inner defence, critical, its defence.</summary>
        private static ByteArray StarEnergy(uint stars)
        {
            ByteArray info = new ByteArray();
            foreach (uint v in new uint[] { 0, 0, stars, 500, 40, 30, 20, 10, 5, 6 })
                info.WriteUnsignedInt(v);
            return info;
        }

        // The leader skills come from Xml/userskill; the worn one's slot alone is marked, and clicking an
        // unlocked one that is not worn shows it and asks to wear it (5021: row, skill id).
        [Fact]
        public void LeaderSkillsMarkTheWornOneAndAskToWearAnUnlockedOne()
        {
            Global.ActorInfo.Level = 20;
            Global.ActorHeroInfo = new HeroInfo(new ByteArray(Engine.Hero(new ByteArray(), 1, 2000, 20, 1, 1, skills: 600001).ToArray()));
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_ACTOR_SKILL, FormationType.FU_BEN);
                try
                {
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 20, 1, 1, skills: 600001)));
                    Transform list = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTOR_SKILL).transform.Find("list");
                    Transform row = list.Find("row_1/skillGrid");
                    Assert.True(boot.Run(() => row.Find("1_1/selectSprite").gameObject.activeSelf, 2f));
                    int marked = 0;
                    for (int i = 1; i <= 5; i++)
                        for (int j = 1; j <= 3; j++)
                            marked += list.Find("row_" + i + "/skillGrid/" + i + "_" + j + "/selectSprite").gameObject.activeSelf ? 1 : 0;
                    Assert.Equal(1, marked);

                    UICamera.Tap(row.Find("1_2").GetComponent<ActorSkillGrid>().Grid.gameObject);
                    ByteArray sent = boot.Expect(peer, 5021u);
                    Assert.Equal(1u, (uint)sent.ReadUnsignedShort());
                    Assert.Equal(600002u, sent.ReadUnsignedInt());
                    Assert.Equal("连环掌", Label(ModuleManager.GetModuleByType(ModuleEnum.UI_ACTOR_SKILL).transform, "info/nameLabel"));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_ACTOR_SKILL);
                    Global.ActorHeroInfo = null;
                }
            }
        }

        // The equipment screen greys the tabs of features not open (strengthen 14 open,
        // advance 15 not), loads heroes (5001), bag (6150 type 0) then the worn equipment (6177);
        // strengthening costs the table's gold (short of it nothing is sent), asks the server (6156)
        // and shows the level and attribute of the piece it answers (6181). 换装 lists the other hero;
        // picking it asks to wear its piece (6158 op 2) and the swap's answer (6181 1/2) shows it.
        [Fact]
        public void EquipmentScreenLoadsTheWornEquipmentAndStrengthensItForTheTablesGold()
        {
            AppOpenManager.Clear();
            Global.ActorInfo.Level = 20;
            using (Peer peer = new Peer())
            {
                stFunOpenList list = new stFunOpenList();
                list.funcid.Add(14);
                list.funcid.Add(49);
                peer.SendProto(list);
                Assert.True(boot.Run(() => AppOpenManager.Contains(14), 2f));
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP);
                try
                {
                    AppModule equip = null;
                    Assert.True(boot.Run(() => (equip = ModuleManager.GetModuleByType(ModuleEnum.UI_NEW_EQUIP)) != null, 2f));   // a bundle: shown once loaded
                    Transform panel = equip.transform;
                    Assert.True(panel.Find("tagGroup/1").GetComponent<UIButton>().enabled);
                    Assert.False(panel.Find("tagGroup/2").GetComponent<UIButton>().enabled);
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 20, 1, 1), Engine.Hero(new ByteArray(), 2, 2001, 10, 1, 2)));
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(0));
                    boot.Expect(peer, 6177u);
                    ByteArray equips = new ByteArray();
                    foreach (uint v in new uint[] { 0, 0, 0, 3 })   // free strengthens, help count and time, three pieces
                        equips.WriteUnsignedInt(v);
                    peer.Send(6178u, Equip(Equip(Equip(equips, 501, 210000, 0), 502, 210003, 0), 503, 220000, 0, 2));
                    Assert.True(boot.Run(() => panel.Find("rightCon/chuanDai").gameObject.activeSelf, 2f));
                    Transform page = panel.Find("rightCon/qiangHua");
                    Click("UI_NEW_EQUIP(Clone)/tagGroup/1");
                    Assert.True(boot.Run(() => page.gameObject.activeSelf, 2f));
                    Assert.Equal("青铜护甲", Label(page, "target/name"));
                    Assert.Equal("100", Label(page, "detail/consumeCoin/onceNum"));

                    Global.ActorInfo.Gold = 50;
                    Assert.Equal(new[] { "铜币不足！" }, EquipJobsTests.Pops(() => Click("UI_NEW_EQUIP(Clone)/rightCon/qiangHua/buttons/normalBtn")));
                    Global.ActorInfo.Gold = 1000;
                    Click("UI_NEW_EQUIP(Clone)/rightCon/qiangHua/buttons/normalBtn");
                    ByteArray sent = boot.Expect(peer, 6156u);
                    Assert.Equal(501u, sent.ReadUnsignedInt());
                    Assert.Equal(0u, sent.ReadUnsignedByte());
                    Assert.Equal(1UL, sent.ReadUnsignedLong());
                    ByteArray done = new ByteArray();
                    done.WriteUnsignedByte(2);   // strengthened
                    done.WriteUnsignedInt(0);
                    peer.Send(6181u, Equip(done, 501, 210000, 1));
                    Assert.True(boot.Run(() => Label(page, "detail/level/currentLevel") == "1", 2f));
                    Assert.Equal("54", Label(page, "detail/des0/currentNum"));

                    Click("UI_NEW_EQUIP(Clone)/leftCon/btnChange");
                    Assert.True(boot.Run(() => ModuleManager.GetModuleByType(ModuleEnum.UI_SelectEquip) != null, 2f));
                    Click("UI_SelectEquip(Clone)/heroGrid/HeroGrid(Clone)");
                    sent = boot.Expect(peer, 6158u);
                    Assert.Equal(2u, sent.ReadUnsignedByte());
                    Assert.Equal(503u, sent.ReadUnsignedInt());
                    Assert.Equal(1UL, sent.ReadUnsignedLong());
                    ByteArray swap = new ByteArray();
                    swap.WriteUnsignedByte(1);   // worn, swapped
                    swap.WriteUnsignedInt(2);
                    peer.Send(6181u, Equip(Equip(swap, 503, 220000, 0), 501, 210000, 1, 2));
                    Assert.True(boot.Run(() => Label(panel, "rightCon/chuanDai/equipInfoPage/upPart/name") == "白银护甲", 2f));

                    // 锻造 (49): a forge the server refuses for want of yuanbao leaves the next one free to go out
                    Click("UI_NEW_EQUIP(Clone)/tagGroup/3");
                    boot.ExpectProto<stReqJLInfo_CS>(peer);
                    peer.SendProto(new stRetJLInfo_SC { lev = 1, max_exp = 10 });
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(0, 9001, 1001, 1));
                    Assert.True(boot.Run(() => Label(panel, "rightCon/refining/costItemCountTxt").EndsWith("/1"), 2f));
                    Click("UI_NEW_EQUIP(Clone)/rightCon/refining/singleRefiningBtn");
                    boot.ExpectProto<stReqJLopt_CS>(peer);
                    peer.SendProto(new stEquipAttrError_SC { err = EQUIP_ATTR_OP_ERR.EQUIP_ATTR_OP_ERR_LACK_MONEY });
                    Alert refused = null;
                    Assert.True(boot.Run(() => (refused = UnityEngine.Object.FindObjectsOfType<Alert>().FirstOrDefault(a => Label(a.transform, "label") == "元宝不足，是否前往充值？")) != null, 2f));
                    refused.Hide();
                    Click("UI_NEW_EQUIP(Clone)/rightCon/refining/singleRefiningBtn");
                    boot.ExpectProto<stReqJLopt_CS>(peer);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_NEW_EQUIP);
                    AppOpenManager.Clear();
                }
            }
        }

        // The gem screen loads in a chain - heroes (5001), bag (6150 type 0), equipment
        // (6177), then the gems (6179); merging the gem set in slot 0 (6167) sends only the gems put
        // on the merge page since it was last opened, its back button returns the others to the bag;
        // the seal page asks for the bag, then the seal level (6173),
        // and shows it with the materials of its Conf/seal row; a successful seal (6171 -> 6174 0)
        // raises it, and with too few materials for the next level the seal is refused on the spot.
        [Fact]
        public void GemScreenLoadsTheGemsAndTheSealPageShowsTheServersLevelAndRaisesIt()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_BaoShi);
                try
                {
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1)));
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(0));
                    boot.Expect(peer, 6177u);
                    ByteArray equips = new ByteArray();
                    foreach (uint v in new uint[] { 0, 0, 0, 1 })
                        equips.WriteUnsignedInt(v);
                    peer.Send(6178u, Equip(equips, 501, 210000, 0));
                    ByteArray gems = new ByteArray();   // 6180: three 1-level gems in the bag
                    foreach (uint v in new uint[] { 1, 7001, 301001, 3, 0, 3, 0 })
                        gems.WriteUnsignedInt(v);
                    boot.Expect(peer, 6179u);
                    peer.Send(6180u, gems);
                    Assert.Equal(501u, boot.Expect(peer, 6160u).ReadUnsignedInt());
                    ByteArray inset = new ByteArray();   // 6161: one gem set in slot 0
                    foreach (uint v in new uint[] { 1, 7002, 301001, 1, 0, 0, 0 })
                        inset.WriteUnsignedInt(v);
                    inset.WriteUnsignedByte(0);
                    inset.WriteUnsignedInt(0);
                    peer.Send(6161u, inset);
                    boot.Expect(peer, 6179u);
                    peer.Send(6180u, gems);
                    Transform page = ModuleManager.GetModuleByType(ModuleEnum.UI_BaoShi).transform.Find("jewelPage");
                    Transform bag = page.Find("jewelBag/scrollView/Grid");
                    Assert.True(boot.Run(() => bag.childCount > 0 && Label(bag.GetChild(0), "count") == "3", 2f));
                    Click("UI_BaoShi(Clone)/jewelPage/jewelInset/jewel0/comBtn");
                    Click("UI_BaoShi(Clone)/jewelPage/jewelBag/scrollView/Grid/ItemGrid(Clone)");
                    Click("UI_BaoShi(Clone)/jewelPage/jewelBag/scrollView/Grid/ItemGrid(Clone)");
                    Click("UI_BaoShi(Clone)/jewelPage/jewelCom/buttonComBack");
                    Assert.Equal("3", Label(bag.GetChild(0), "count"));
                    boot.Expect(peer, 6160u);
                    peer.Send(6161u, inset);
                    Assert.True(boot.Run(() => page.Find("jewelInset/jewel0/JewelGrid(Clone)").gameObject.activeSelf, 2f));
                    Click("UI_BaoShi(Clone)/jewelPage/jewelInset/jewel0/comBtn");
                    Click("UI_BaoShi(Clone)/jewelPage/jewelBag/scrollView/Grid/ItemGrid(Clone)");
                    Click("UI_BaoShi(Clone)/jewelPage/jewelCom/buttonCom");
                    ByteArray merge = boot.Expect(peer, 6167u);
                    Assert.Equal(new uint[] { 501, 0, 1, 7001, 1 }, new[] { merge.ReadUnsignedInt(), merge.ReadUnsignedInt(), merge.ReadUnsignedInt(), merge.ReadUnsignedInt(), merge.ReadUnsignedInt() });

                    Transform seal = OpenSealTab(peer, Items(0, 9001, 1001, 3), 2);
                    Assert.True(boot.Run(() => Label(seal, "title/sealSpiritLv") == "2", 2f));
                    Assert.Equal("3", Label(seal, "canSeal/icon0/Label"));

                    Click("UI_BaoShi(Clone)/fenglingPage/sealSpiritRight/canSeal/buttonSeal");
                    boot.Expect(peer, 6171u);
                    ByteArray ok = new ByteArray();
                    ok.WriteUnsignedByte(0);
                    peer.Send(6174u, ok);
                    Assert.True(boot.Run(() => Label(seal, "title/sealSpiritLv") == "3", 2f));
                    Assert.Equal("4", Label(seal, "canSeal/icon0/Label"));
                    Assert.Equal(new[] { "你的封灵材料不足，无法封灵！！" },
                        EquipJobsTests.Pops(() => Click("UI_BaoShi(Clone)/fenglingPage/sealSpiritRight/canSeal/buttonSeal")));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_BaoShi);
                }
            }
        }

        // A seal level already at the cap (50) when the seal page opens shows the full-level view
        // in place of the seal button and its materials.
        [Fact]
        public void SealPageOpenedAtTheCapShowsTheFullLevelView()
        {
            using (Peer peer = new Peer())
            {
                boot.Run(() => UnityEngine.Object.FindObjectOfType<JewelPanel>() == null, 1f);   // a gem screen closed just before is gone
                ModuleManager.Show(ModuleEnum.UI_BaoShi);
                try
                {
                    boot.Expect(peer, 5001u);
                    Transform seal = OpenSealTab(peer, Items(0), 50);
                    Assert.True(boot.Run(() => Label(seal, "title/sealSpiritLv") == "50", 2f));
                    Assert.True(seal.Find("fullSeal").gameObject.activeSelf);
                    Assert.False(seal.Find("canSeal").gameObject.activeSelf);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_BaoShi);
                }
            }
        }

        // The refining screen shows its empty refine page once the shards arrive (6150 type
        // 1); the add button lists the pieces that have a Conf/pieceSplit row, one a slot; a piece
        // and its count, once confirmed at the table's rate, are sent to be split (stReqPieceSplit_CS).
        // The rebirth tab lists the trained heroes (5001) in its slots; the picked one is reborn
        // (stReqHeroRelifeRew_CS) and the alert shows what it returns, items and ingots.
        [Fact]
        public void RefiningSplitsTheChosenCountAtTheTablesRateAndRebirthShowsWhatItReturns()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_LIANHUA);
                try
                {
                    Assert.Equal(1u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    Transform page = ModuleManager.GetModuleByType(ModuleEnum.UI_LIANHUA).transform.Find("lianhuaPage");
                    peer.Send(6151u, Items(1));
                    Assert.True(boot.Run(() => !page.parent.Find("switchTag/lianhuaTag/normal").gameObject.activeSelf, 2f));
                    Assert.True(page.Find("btnadd").gameObject.activeSelf);
                    Assert.Equal("请加入需要炼化的侠客碎片", Label(page, "lianhuaTips"));
                    Assert.False(page.Find("lianhuaGrid").gameObject.activeSelf);

                    Click("UI_LIANHUA(Clone)/lianhuaPage/btnadd");
                    Assert.Equal(1u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(1, 8001, 409001, 7, 8002, 409002, 3));
                    Transform slots = page.parent.Find("lianhuaSelectPage/lianhuaGrid");
                    Assert.True(boot.Run(() => Label(slots, "slot1/icon/Label") == "3", 2f));
                    Assert.False(slots.Find("slot2").gameObject.activeSelf);

                    Click("UI_LIANHUA(Clone)/lianhuaSelectPage/lianhuaGrid/slot0");
                    Click("UI_LIANHUA_SELECT(Clone)/btnAdd");
                    Click("UI_LIANHUA_SELECT(Clone)/btnBuy");
                    Click("UI_LIANHUA(Clone)/lianhuaPage/lianhuaBtn");
                    Assert.Equal("确认将[fff799]少侠碎片2个[-]炼化成[fff799]碎片精华10个[-]？", Label(UnityEngine.Object.FindObjectOfType<Alert>().transform, "label"));
                    Click("UI_ALERT(Clone)/okBtn");
                    stReqPieceSplit_CS split = boot.ExpectProto<stReqPieceSplit_CS>(peer);
                    Assert.Equal(409001u, split.piece_id);
                    Assert.Equal(2u, split.piece_count);

                    Click("UI_LIANHUA(Clone)/switchTag/chongshengTag");
                    Click("UI_LIANHUA(Clone)/chongshengPage/btnadd");
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 201, 3001, 5, 1, 0)));
                    Assert.True(boot.Run(() => Label(page.parent, "chongshengSelectPage/chongshengGrid/slot0/level") == "5", 2f));
                    Click("UI_LIANHUA(Clone)/chongshengSelectPage/chongshengGrid/slot0");
                    Click("UI_LIANHUA(Clone)/chongshengPage/chongshengBtn");
                    Assert.Equal(201ul, boot.ExpectProto<stReqHeroRelifeRew_CS>(peer).heroid);
                    stRetHeroRelifeRew_SC reborn = new stRetHeroRelifeRew_SC();
                    reborn.diamond = 20;
                    reborn.item_list.Add(new stItemBaseInfo { type_id = 1001, num = 3 });
                    peer.SendProto(reborn);
                    Assert.True(boot.Run(() => ModuleManager.GetModuleByType(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL) != null, 2f));
                    Transform alert = ModuleManager.GetModuleByType(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL).transform;
                    Assert.Equal("萧远重生成功，返还以下资源", Label(alert, "desTxt"));
                    Assert.Contains("金疮药", Label(alert, "itemGrid/ItemGrid(Clone)/name"));
                    Assert.Equal("x3", Label(alert, "itemGrid/ItemGrid(Clone)/count"));
                    Assert.True(alert.Find("ybIcon").gameObject.activeSelf);
                    Assert.Equal("20", Label(alert, "moneyTxt"));
                    Click("UI_RES_RECOVERY_ALERT_PANEL(Clone)/okBtn");
                    Assert.True(boot.Run(() => ModuleManager.GetModuleByType(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL) == null, 1f));
                    Assert.True(page.parent.Find("chongshengPage/btnadd").gameObject.activeSelf);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_LIANHUA);
                }
            }
        }

        // The line-up screen asks for the formation of its type (5016), then the heroes
        // (5001); the slot the server names shows its hero, the others their empty background. Its
        // tutorial shows the table's first basic line-up.
        [Fact]
        public void LineUpPlacesTheHeroInItsSlotGatesLeaderSkillsAndOpensItsTutorial()
        {
            Global.ActorHeroInfo = new HeroInfo(new ByteArray(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1).ToArray()));
            List<string> log = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += onLog;
            using (Peer peer = new Peer())
            {
                FormationPanelData open = new FormationPanelData();
                open.type = FormationType.PI_PEI_SAI;
                ModuleManager.Show(ModuleEnum.UI_FORMATION, open);
                try
                {
                    Assert.Equal(5u, (uint)boot.Expect(peer, 5016u).ReadUnsignedShort());
                    peer.Send(5017u, Formation(5, 0, 5));
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1)));
                    Transform zhenxing = ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION).transform.Find("xiake/zhenxing");
                    Assert.True(boot.Run(() => zhenxing.Find("grid_5/heroSprite").gameObject.activeSelf, 2f));
                    Assert.False(zhenxing.Find("grid_5/bgSprite").gameObject.activeSelf);
                    Assert.True(zhenxing.Find("grid_1/bgSprite").gameObject.activeSelf);
                    Assert.False(zhenxing.Find("grid_1/heroSprite").gameObject.activeSelf);

                    // Leader skills not open yet, their button names the level they open at.
                    AppOpenManager.Clear();
                    Click("UI_FORMATION(Clone)/xiake/skillBtn");
                    Assert.Contains("ShowSimplePop 等级达到15级后开启", log);
                    Click("UI_FORMATION(Clone)/formationTutorialBtn");
                    Transform tutorial = ModuleManager.GetModuleByType(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL).transform;
                    Assert.Equal("攻守兼备", Label(tutorial, "titleTxt"));
                }
                finally
                {
                    Application.logMessageReceived -= onLog;
                    ModuleManager.Hide(ModuleEnum.UI_FORMATION_TUTORIAL_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_FORMATION);
                    Global.ActorHeroInfo = null;
                }
            }
        }

        // The combo-skill screen loads skills, heroes, bag, then the line-up of its type
        // (5016); a skill not owned whose heroes are all owned offers "activate", which asks for it.
        [Fact]
        public void ComboSkillScreenLoadsItsLineUpAndActivatesASkillWhoseHeroesAreOwned()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_REINFORCEMENT, (int)FormationType.ZI_JIN);
                try
                {
                    boot.ExpectProto<stReqCompSkillList_CS>(peer);
                    peer.SendProto(new stRetCompSkillList_SC());
                    boot.Expect(peer, 5001u);
                    ByteArray heroes = new ByteArray();
                    heroes.WriteUnsignedInt(0);
                    heroes.WriteUnsignedInt(2);
                    Engine.Hero(heroes, 1, 2000, 10, 1, 1);
                    Engine.Hero(heroes, 2, 2001, 10, 1, 2);
                    peer.Send(5002u, heroes);
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(0));
                    Assert.Equal(2u, (uint)boot.Expect(peer, 5016u).ReadUnsignedShort());
                    peer.Send(5017u, Formation(2, 0, 1));
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_REINFORCEMENT).transform;
                    Assert.True(boot.Run(() => panel.gameObject.activeSelf, 2f));

                    Assert.Equal("合体技", Label(panel, "skill/nameLabel"));
                    Assert.Equal("+4", Label(panel, "skill/attribute/attribute_8/valueLabel"));
                    Assert.Equal("+0", Label(panel, "total/attribute/attribute_8/valueLabel"));
                    Assert.True(panel.Find("jihuoButton").gameObject.activeSelf);
                    Assert.False(panel.Find("shangzhenButton").gameObject.activeSelf);
                    Click("UI_REINFORCEMENT(Clone)/jihuoButton");
                    Assert.Equal(1u, boot.ExpectProto<stReqActCompSkill_CS>(peer).skillid);
                    // Once active, the skill can be equipped and upgraded (its upgrade cost from Xml/heroMassive).
                    stRefCompSkill_SC active = new stRefCompSkill_SC();
                    active.optype = CompSkillOpType.OP_COMPSKILL_ACT;
                    active.skill = new stCompSkillMsg();
                    active.skill.skillid = 1;
                    active.skill.qualv = 1;
                    peer.SendProto(active);
                    Assert.True(boot.Run(() => panel.Find("shangzhenButton").gameObject.activeSelf, 2f));
                    Assert.True(panel.Find("shengjieButton").gameObject.activeSelf);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_REINFORCEMENT);
                }
            }
        }

        // The secret-book screen asks for the stored books (type 2), then the installed
        // ones (type 1); its tabs follow the features open (understand 85 open, breakthrough 86 not).
        // A stored book opens its detail, which offers it for its item row's price and installs it; the
        // installed book's breakthrough previews its attributes with a stored book as material.
        [Fact]
        public void SecretBooksAskForStoredThenInstalledBooksGateTheirTabsAndInstallOne()
        {
            AppOpenManager.Clear();
            using (Peer peer = new Peer())
            {
                stFunOpenList list = new stFunOpenList();
                list.funcid.Add(85);
                peer.SendProto(list);
                Assert.True(boot.Run(() => AppOpenManager.Contains(85), 2f));
                ModuleManager.Show(ModuleEnum.UI_SecretBook);
                try
                {
                    Assert.Equal(2u, boot.ExpectProto<stReqBookList_CS>(peer).type);
                    Assert.Equal(1u, boot.ExpectProto<stReqBookList_CS>(peer).type);
                    peer.SendProto(new stAckInstalledBook_SC());
                    List<NavigateItem> tabs = ModuleManager.GetModuleByType(ModuleEnum.UI_SecretBook).transform.Find("navigateGroup").GetComponent<NavigateGroup>().ItemList;
                    Assert.True(tabs[(int)SecretBookShowPage.UNDERSTAND].GetComponent<UIButton>().enabled);
                    Assert.False(tabs[(int)SecretBookShowPage.BREAKTHROUGH].GetComponent<UIButton>().enabled);

                    // A stored book's detail shows its meridian and its quality's breakthrough cap; "add" installs it.
                    stAckStoreBook_SC store = new stAckStoreBook_SC();
                    bookInfo book = new bookInfo();
                    book.bookid = 12;
                    book.baseid = 7002;
                    book.quality = 3;
                    book.level = 1;
                    store.bookinfo.Add(book);
                    peer.SendProto(store);
                    Transform grid = ModuleManager.GetModuleByType(ModuleEnum.UI_SecretBook).transform.Find("bagPage/scrollView/bigGrid");
                    Assert.True(boot.Run(() => grid.childCount > 0 && grid.GetChild(0).gameObject.activeSelf, 2f));
                    UICamera.Tap(grid.GetChild(0).gameObject);
                    Transform detail = ModuleManager.GetModuleByType(ModuleEnum.UI_SecretBookDetialInfo).transform;
                    Assert.Equal("经脉：督脉", Label(detail, "leftPage/secretBookLevel"));
                    Assert.Equal("1/10", Label(detail, "leftPage/breakthroughLevel"));
                    Click("UI_SecretBookDetialInfo(Clone)/leftPage/rightBtn");
                    Alert sell = UnityEngine.Object.FindObjectOfType<Alert>();
                    Assert.Equal("是否出售洗髓经换取800铜币", Label(sell.transform, "label"));
                    UICamera.Tap(sell.transform.Find("cancelBtn").gameObject);
                    Click("UI_SecretBookDetialInfo(Clone)/leftPage/leftBtn");
                    Assert.Equal(12UL, boot.ExpectProto<stReqInstallBook_CS>(peer).bookid);

                    // Once installed, with breakthrough open, a stored book added as material previews each base
                    // attribute (洗髓经: life, internal attack) at the next level, by its quality's gain a level.
                    foreach (uint[] a in new[] { new uint[] { 5, 200 }, new uint[] { 2, 20 } })
                    {
                        bookAttr attr = new bookAttr();
                        attr.att_type = a[0];
                        attr.att_value = a[1];
                        book.baseAttr.Add(attr);
                    }
                    stAckUpdateSlotBook_SC installed = new stAckUpdateSlotBook_SC();
                    installed.type = 1;
                    installed.bookinfo = book;
                    peer.SendProto(installed);
                    bookInfo material = new bookInfo();
                    material.bookid = 11;
                    material.baseid = 7001;
                    material.quality = 2;
                    material.level = 1;
                    material.exp = 60;
                    store.bookinfo[0] = material;
                    peer.SendProto(store);
                    list.funcid.Add(86);
                    peer.SendProto(list);
                    Assert.True(boot.Run(() => AppOpenManager.Contains(86), 2f));
                    Click("UI_SecretBook(Clone)/navigateGroup/1");
                    SecretBookBreakthrough breakthrough = null;
                    Assert.True(boot.Run(() => (breakthrough = grid.root.GetComponentInChildren<SecretBookBreakthrough>()) != null, 2f));
                    Transform page = breakthrough.transform;
                    UICamera.Tap(page.Find("btnAutoAdd").gameObject);
                    Assert.Equal("Lv2", Label(page, "breakthroughLevel/nextLevel"));
                    Assert.Equal(new[] { "生命", "500", "内攻", "50" }, new[] { Label(page, "attri_0"), Label(page, "attri_0/nextNum"), Label(page, "attri_1"), Label(page, "attri_1/nextNum") });

                    // A material worth more than the cap needs previews the cap (level 10), not a level past it.
                    material.exp = 400;
                    peer.SendProto(store);
                    Assert.True(boot.Run(() => (grid.GetChild(0).GetComponent<SecretBookGrid>().Info as bookInfo)?.exp == 400, 2f));
                    UICamera.Tap(page.Find("btnAutoAdd").gameObject);
                    Assert.Equal(new[] { "2900", "290" }, new[] { Label(page, "attri_0/nextNum"), Label(page, "attri_1/nextNum") });
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_SecretBookDetialInfo);
                    ModuleManager.Hide(ModuleEnum.UI_SecretBook);
                    AppOpenManager.Clear();
                }
            }
        }

        // "Get stronger" draws the leader once the heroes arrive, then asks for the counts;
        // each tab's red dot sums its rows' counts and the first tab lists its own rows only; a row's
        // jump opens its screen (103: the gem screen, which loads the heroes).
        [Fact]
        public void GetStrongerCountsPerTabAndARowsJumpOpensItsScreen()
        {
            Global.ActorInfo.Level = 20;
            Global.ActorInfo.Sex = 1;
            Global.ActorHeroInfo = new HeroInfo(new ByteArray(Engine.Hero(new ByteArray(), 1, 2000, 20, 1, 1).ToArray()));
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_StrongerPanel);
                try
                {
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 20, 1, 1)));
                    boot.ExpectProto<stReqStrongerInfo_CS>(peer);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_StrongerPanel).transform;
                    Assert.Equal("Lv:20", Label(panel, "playerInfoTran/levelLabel"));

                    stAckStrongerInfo_SC ack = new stAckStrongerInfo_SC();
                    foreach (uint group in new uint[] { 103, 202 })
                    {
                        stStrongerInfo info = new stStrongerInfo();
                        info.groupid = group;
                        info.showcnt = group / 100;
                        ack.infos.Add(info);
                    }
                    peer.SendProto(ack);
                    Transform row = panel.Find("scrollView/grid/strongerItem_0");
                    Assert.True(boot.Run(() => row.gameObject.activeSelf, 2f));
                    Assert.Equal("1", Label(panel, "redPointGroup/redPoint_0/Label"));
                    Assert.Equal("2", Label(panel, "redPointGroup/redPoint_1/Label"));
                    Assert.False(panel.Find("redPointGroup/redPoint_2").gameObject.activeSelf);
                    Assert.Equal("镶嵌宝石", Label(row, "nameLabel"));
                    Assert.Equal("[fff799]可镶嵌[-]1[fff799]颗[-]", Label(row, "intrLabel"));
                    Assert.False(panel.Find("scrollView/grid/strongerItem_1").gameObject.activeSelf);

                    Click("UI_StrongerPanel(Clone)/scrollView/grid/strongerItem_0/goBtn");
                    Assert.False(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_StrongerPanel));
                    Assert.True(ModuleManager.GetModuleByType(ModuleEnum.UI_BaoShi).gameObject.activeSelf);
                    boot.Expect(peer, 5001u);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_StrongerPanel);
                    ModuleManager.Hide(ModuleEnum.UI_BaoShi);
                    Global.ActorHeroInfo = null;
                }
            }
        }

        /// <summary>5002: the equipped combo skill (none), then the heroes' records.</summary>
        internal static ByteArray HeroList(params ByteArray[] heroes)
        {
            ByteArray list = new ByteArray();
            list.WriteUnsignedInt(0);
            list.WriteUnsignedInt((uint)heroes.Length);
            foreach (ByteArray hero in heroes)
                list.WriteBytes(hero.ToArray());
            return list;
        }

        /// <summary>5017: a formation of the type, its combo skill, hero 1 in the slot (1-9), nothing else.</summary>
        private static ByteArray Formation(uint type, uint reinforcement, int slot)
        {
            ByteArray f = new ByteArray();
            f.WriteUnsignedShort(type);
            f.WriteUnsignedInt(reinforcement);
            for (int i = 1; i <= 13; i++)
                f.WriteUnsignedLong(i == slot ? 1UL : 0UL);
            f.WriteUnsignedInt(0);
            return f;
        }

        /// <summary>
        /// Opens the gem screen's seal tab, which asks for the bag (6150 type 0), answered with items, and
        /// then for the seal level (6173), answered with level; returns the seal page's right side.
        /// </summary>
        private Transform OpenSealTab(Peer peer, ByteArray items, uint level)
        {
            Click("UI_BaoShi(Clone)/tagGroup/fenglingPage");
            Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
            peer.Send(6151u, items);
            boot.Expect(peer, 6173u);
            ByteArray reply = new ByteArray();
            reply.WriteUnsignedInt(level);
            peer.Send(6172u, reply);
            return ModuleManager.GetModuleByType(ModuleEnum.UI_BaoShi).transform.Find("fenglingPage/sealSpiritRight");
        }

        /// <summary>6151: the item list of the type, stacks given as server id, item id, count.</summary>
        internal static ByteArray Items(uint type, params int[] stacks)
        {
            ByteArray items = new ByteArray();
            items.WriteUnsignedInt(type);
            items.WriteUnsignedInt((uint)stacks.Length / 3);
            for (int i = 0; i < stacks.Length; i++)
            {
                items.WriteUnsignedInt((uint)stacks[i]);
                if (i % 3 == 2)
                    items.WriteUnsignedInt(0);   // no expiry
            }
            return items;
        }

        /// <summary>Appends an equipment record (EquipItemInfo) worn by the hero (1 unless given): no gems, every action allowed.</summary>
        internal static ByteArray Equip(ByteArray b, int serverID, int id, int strengthen, ulong hero = 1)
        {
            foreach (int v in new[] { serverID, id, 1, 0, strengthen, 1, 0, 0, 0, 0, 0 })
                b.WriteUnsignedInt((uint)v);
            b.WriteUnsignedLong(hero);
            b.WriteBytes(new byte[3]);
            return b;
        }

        private static void Click(string path)
        {
            StringWriter log = new StringWriter();
            PlayerHost.BootScene.Execute("click " + path, log);
            Assert.DoesNotContain("no active object", log.ToString());
        }

        private static string Label(Transform parent, string path)
        {
            return parent.Find(path).GetComponent<UILabel>().text;
        }

        private static string[] Labels(Transform grid, string path)
        {
            List<string> texts = new List<string>();
            for (int i = 0; i < grid.childCount; i++)
            {
                texts.Add(Label(grid.GetChild(i), path));
            }
            return texts.ToArray();
        }
    }
}
