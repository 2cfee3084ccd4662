using System;
using System.Collections.Generic;
using System.IO;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs of the hero's own screens (JOBS.md section 2, rows 10-30): the program is booted once to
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

        // Job 10: unlocks arrive one by one and wait to be announced in the city; the full list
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

        // Job 12: the title screen asks for the owned titles (6420); owned ones come first and the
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

        // Job 20: the recruit screen (as RecruitScene opens it) asks for the draw info (5060); a
        // coin draw on cooldown shows its count-down, a diamond draw past it shows the free button.
        [Fact]
        public void RecruitScreenCountsDownTheCoinDrawAndOffersTheFreeDiamondDraw()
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
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_RECRUIT_PANEL);
                    lottery.RemoveCmdListener();
                }
            }
        }

        // Job 11: the profile shows the role and the feature-gated sect line; the settings tab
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

        // Job 13: tapping a player asks for his profile once the intro has played; the popup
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

        // Job 15: the world map names the configured maps (the rest "未开放"); in a city, the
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
                Assert.Equal("未开放", Label(panel, "Panel/136/nameTxt"));
                Click("UI_WORLD_MAP_PANEL(Clone)/Panel/120");
                Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_WORLD_MAP_PANEL));
            }
            finally
            {
                ModuleManager.Hide(ModuleEnum.UI_WORLD_MAP_PANEL);
                SceneManager.Instance.MapConf = null;
            }
        }

        // Job 18: the handbook loads the heroes (5001) then the shards (6150 type 1), lists every
        // open hero of the config and counts the owned ones.
        [Fact]
        public void HandbookCountsOwnedHeroesAgainstAllOpenOnes()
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
                    peer.Send(6151u, Items(1));
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_HERO_HANDBOOK_PANEL).transform;
                    // Boy and girl (2000, 2001) are one role: counted once, and the other sex's left out.
                    Assert.True(boot.Run(() => Label(panel, "collectNumTxt") == "1/1", 2f));
                    HeroHandbookInfo shown = Assert.Single(HeroHandbookManager.Instance.CurPageInfoList);
                    Assert.Equal(2000, shown.HeroInfoes.HeroID);
                    Assert.True(shown.IsGetted);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_HERO_HANDBOOK_PANEL);
                }
            }
        }

        // Job 23: the leader skills come from Xml/userskill; the worn one is marked, and clicking an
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
                    Transform row = ModuleManager.GetModuleByType(ModuleEnum.UI_ACTOR_SKILL).transform.Find("list/row_1/skillGrid");
                    Assert.True(boot.Run(() => row.Find("1_1/selectSprite").gameObject.activeSelf, 2f));
                    Assert.False(row.Find("1_2/selectSprite").gameObject.activeSelf);

                    UICamera.Tap(row.Find("1_2").GetComponent<ActorSkillGrid>().Grid.gameObject);
                    ByteArray sent = boot.Expect(peer, 5021u);
                    Assert.Equal(1u, (uint)sent.ReadUnsignedShort());
                    Assert.Equal(610013u, sent.ReadUnsignedInt());
                    Assert.Equal("合体技", Label(ModuleManager.GetModuleByType(ModuleEnum.UI_ACTOR_SKILL).transform, "info/nameLabel"));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_ACTOR_SKILL);
                    Global.ActorHeroInfo = null;
                }
            }
        }

        // Job 26: the equipment screen greys the tabs of features not open (strengthen 14 open,
        // advance 15 not) and loads heroes (5001), bag (6150 type 0) then the equipment (6177).
        [Fact]
        public void EquipmentScreenGatesItsTabsByFeatureAndLoadsHeroesBagThenEquipment()
        {
            AppOpenManager.Clear();
            using (Peer peer = new Peer())
            {
                stFunOpenList list = new stFunOpenList();
                list.funcid.Add(14);
                peer.SendProto(list);
                Assert.True(boot.Run(() => AppOpenManager.Contains(14), 2f));
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP);
                try
                {
                    Transform tabs = ModuleManager.GetModuleByType(ModuleEnum.UI_NEW_EQUIP).transform.Find("tagGroup");
                    Assert.True(tabs.Find("1").GetComponent<UIButton>().enabled);
                    Assert.False(tabs.Find("2").GetComponent<UIButton>().enabled);
                    boot.Expect(peer, 5001u);
                    peer.Send(5002u, HeroList(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1)));
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, Items(0));
                    boot.Expect(peer, 6177u);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_NEW_EQUIP);
                    AppOpenManager.Clear();
                }
            }
        }

        // Job 27: the gem screen loads in a chain - heroes (5001), bag (6150 type 0), equipment
        // (6177) - and only then asks for the gems (6179).
        [Fact]
        public void GemScreenAsksForTheGemsAfterHeroesBagAndEquipment()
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
                    foreach (uint v in new uint[] { 0, 0, 0, 0 })
                        equips.WriteUnsignedInt(v);
                    peer.Send(6178u, equips);
                    boot.Expect(peer, 6179u);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_BaoShi);
                }
            }
        }

        // Job 29: the refining screen shows its refine page once the shards arrive (6150 type 1),
        // empty: the add button and the hint, no item.
        [Fact]
        public void RefiningScreenShowsTheEmptyRefinePageOnceTheShardsArrive()
        {
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_LIANHUA);
                try
                {
                    Assert.Equal(1u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    Transform page = ModuleManager.GetModuleByType(ModuleEnum.UI_LIANHUA).transform.Find("lianhuaPage");
                    peer.Send(6151u, Items(1));
                    Assert.True(boot.Run(() => page.gameObject.activeSelf && page.Find("btnadd").gameObject.activeSelf, 2f));
                    Assert.Equal("请加入需要炼化的侠客碎片", Label(page, "lianhuaTips"));
                    Assert.False(page.Find("lianhuaGrid").gameObject.activeSelf);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_LIANHUA);
                }
            }
        }

        // Job 21: the line-up screen asks for the formation of its type (5016), then the heroes
        // (5001); the slot the server names shows its hero, the others their empty background.
        [Fact]
        public void LineUpAsksForItsTypesFormationAndPlacesTheHeroInItsSlot()
        {
            Global.ActorHeroInfo = new HeroInfo(new ByteArray(Engine.Hero(new ByteArray(), 1, 2000, 10, 1, 1).ToArray()));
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
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_FORMATION);
                    Global.ActorHeroInfo = null;
                }
            }
        }

        // Job 22: the combo-skill screen loads skills, heroes, bag, then the line-up of its type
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
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_REINFORCEMENT);
                }
            }
        }

        // Job 24: the secret-book screen asks for the stored books (type 2), then the installed
        // ones (type 1); its tabs follow the features open (understand 85 open, breakthrough 86 not).
        [Fact]
        public void SecretBooksAskForStoredThenInstalledBooksAndGateTheirTabs()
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
                    List<NavigateItem> tabs = ModuleManager.GetModuleByType(ModuleEnum.UI_SecretBook).transform.Find("navigateGroup").GetComponent<NavigateGroup>().ItemList;
                    Assert.True(tabs[(int)SecretBookShowPage.UNDERSTAND].GetComponent<UIButton>().enabled);
                    Assert.False(tabs[(int)SecretBookShowPage.BREAKTHROUGH].GetComponent<UIButton>().enabled);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_SecretBook);
                    AppOpenManager.Clear();
                }
            }
        }

        // Job 30: "get stronger" draws the leader once the heroes arrive, then asks for the counts;
        // each tab's red dot sums its rows' counts and the first tab lists its own rows only.
        [Fact]
        public void GetStrongerShowsTheLeaderThenCountsPerTabAndListsTheFirstTab()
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
                    foreach (uint group in new uint[] { 1, 2 })
                    {
                        stStrongerInfo info = new stStrongerInfo();
                        info.groupid = group;
                        info.showcnt = 3 - group;
                        ack.infos.Add(info);
                    }
                    peer.SendProto(ack);
                    Transform row = panel.Find("scrollView/grid/strongerItem_0");
                    Assert.True(boot.Run(() => row.gameObject.activeSelf, 2f));
                    Assert.Equal("2", Label(panel, "redPointGroup/redPoint_0/Label"));
                    Assert.Equal("1", Label(panel, "redPointGroup/redPoint_1/Label"));
                    Assert.False(panel.Find("redPointGroup/redPoint_2").gameObject.activeSelf);
                    Assert.Equal("强化装备", Label(row, "nameLabel"));
                    Assert.Equal("[fff799]可强化[-]2[fff799]次[-]", Label(row, "intrLabel"));
                    Assert.False(panel.Find("scrollView/grid/strongerItem_1").gameObject.activeSelf);
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_StrongerPanel);
                    Global.ActorHeroInfo = null;
                }
            }
        }

        /// <summary>5002: the equipped combo skill (none), then the heroes (one record).</summary>
        private static ByteArray HeroList(ByteArray hero)
        {
            ByteArray list = new ByteArray();
            list.WriteUnsignedInt(0);
            list.WriteUnsignedInt(1);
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

        /// <summary>6151: an empty item list of the type.</summary>
        private static ByteArray Items(uint type)
        {
            ByteArray items = new ByteArray();
            items.WriteUnsignedInt(type);
            items.WriteUnsignedInt(0);
            return items;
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
