using System;
using System.Collections.Generic;
using System.IO;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs of the equipment and the bag (the equipment, gem, refining and get-stronger
    /// screens' own tests are in HeroJobsTests): the program booted once to the login screen, each
    /// screen opened as its HUD button opens it and fed by the server over SocketManager.
    /// </summary>
    public class EquipJobsTests : IClassFixture<HeroJobsTests.LoginScreen>
    {
        private readonly Boot boot;

        public EquipJobsTests(HeroJobsTests.LoginScreen fixture)
        {
            boot = fixture.Boot;
            Engine.GivenActor("hero", 77);
        }

        // The bag asks for its items (6150 type 0) and lists them by type, the first one
        // selected; a use the item's feature gate refuses says so; the "use" tab lists the
        // consumables, whose use (6153) and sale of the chosen count (6152) come back as new counts (6154);
        // a choose-one gift's use lists its rewards (stReqChooseItemList_CS) and sends the one picked; a gift box's
        // use opens the use panel, which sends the count picked and takes the new count as its most.
        [Fact]
        public void BagListsTheItemsUsesOneAndSellsTheChosenCount()
        {
            AppOpenManager.Clear();
            using (Peer peer = new Peer())
            {
                ModuleManager.Show(ModuleEnum.UI_ITEM_BAG);
                try
                {
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, HeroJobsTests.Items(0, 9004, 1004, 3, 9003, 1003, 2, 9007, 1007, 1, 9501, 95001, 3));
                    Transform bag = ModuleManager.GetModuleByType(ModuleEnum.UI_ITEM_BAG).transform;
                    Transform grid = bag.Find("RightPanel/listPanel/Grid");
                    Assert.True(boot.Run(() => grid.childCount == 4 && grid.GetChild(3).gameObject.activeSelf, 2f));
                    Assert.Equal("x2", Label(grid.GetChild(0), "count"));
                    Assert.Equal("x3", Label(grid.GetChild(1), "count"));
                    Assert.Equal("宝石合成所需", Label(bag, "LeftPanel/DesLabel"));
                    Assert.Equal(new[] { "等级达到15级后开启" }, Pops(() => Click("UI_ITEM_BAG(Clone)/LeftPanel/UseBtn")));

                    Click("UI_ITEM_BAG(Clone)/itemUseBtn");
                    Assert.True(boot.Run(() => Label(bag, "LeftPanel/DesLabel") == "服用回复体力", 2f));
                    Assert.False(grid.GetChild(1).gameObject.activeSelf);
                    Click("UI_ITEM_BAG(Clone)/LeftPanel/UseBtn");
                    ByteArray used = boot.Expect(peer, 6153u);
                    Assert.Equal(new[] { 0, 9004, 1 }, new[] { used.ReadInt(), used.ReadInt(), used.ReadInt() });
                    peer.Send(6154u, HeroJobsTests.Items(0, 9004, 1004, 2));
                    Assert.True(boot.Run(() => Label(bag, "LeftPanel/NumLabel") == "拥有 2 件", 2f));

                    Click("UI_ITEM_BAG(Clone)/LeftPanel/SellBtn");
                    Transform sell = ModuleManager.GetModuleByType(ModuleEnum.UI_SELL_ITEM_PANEL).transform;
                    Assert.Equal("10", Label(sell, "totalPriceTxt"));
                    Click("UI_SELL_ITEM_PANEL(Clone)/numChangedBar/preBtn");
                    Assert.Equal("5", Label(sell, "totalPriceTxt"));
                    Click("UI_SELL_ITEM_PANEL(Clone)/sellBtn");
                    ByteArray sold = boot.Expect(peer, 6152u);
                    Assert.Equal(new[] { 0, 9004, 1 }, new[] { sold.ReadInt(), sold.ReadInt(), sold.ReadInt() });
                    peer.Send(6154u, HeroJobsTests.Items(0, 9004, 1004, 1));
                    Assert.True(boot.Run(() => Label(bag, "LeftPanel/NumLabel") == "拥有 1 件", 2f));
                    Assert.False(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_SELL_ITEM_PANEL));

                    Click("UI_ITEM_BAG(Clone)/AllBtn");
                    Assert.True(boot.Run(() => grid.GetChild(2).gameObject.activeSelf, 2f));
                    Click("UI_ITEM_BAG(Clone)/RightPanel/listPanel/Grid/ItemGrid(Clone)[2]");
                    Click("UI_ITEM_BAG(Clone)/LeftPanel/UseBtn");
                    Assert.Equal(1007u, boot.ExpectProto<stReqChooseItemList_CS>(peer).item);
                    stRetChooseItemList_SC choices = new stRetChooseItemList_SC();
                    foreach (uint id in new uint[] { 1004, 1001 })
                        choices.item_list.Add(new stItemBaseInfo { type_id = id, num = id - 1000 });
                    peer.SendProto(choices);
                    Transform choice = ModuleManager.GetModuleByType(ModuleEnum.UI_CHOICE_ITEM_PANEL).transform;
                    Assert.True(boot.Run(() => Label(choice.Find("itemGrid").GetChild(1), "count") == "x1", 2f));
                    Assert.Equal(new[] { "请选择一个奖励！" }, Pops(() => Click("UI_CHOICE_ITEM_PANEL(Clone)/confirmBtn")));
                    Click("UI_CHOICE_ITEM_PANEL(Clone)/choiceGrid/1");
                    Click("UI_CHOICE_ITEM_PANEL(Clone)/confirmBtn");
                    stReqUseChooseItem_CS use = boot.ExpectProto<stReqUseChooseItem_CS>(peer);
                    Assert.Equal(new[] { 1007u, 1001u }, new[] { use.use_item, use.choose_item });
                    peer.SendProto(new stRetUseChooseItem_SC());
                    Assert.True(boot.Run(() => !ModuleManager.CheckModuleIsShow(ModuleEnum.UI_CHOICE_ITEM_PANEL), 2f));

                    Click("UI_ITEM_BAG(Clone)/RightPanel/listPanel/Grid/ItemGrid(Clone)[3]");
                    Click("UI_ITEM_BAG(Clone)/LeftPanel/UseBtn");
                    Transform gift = ModuleManager.GetModuleByType(ModuleEnum.UI_USE_ITEM_PANEL).transform;
                    Assert.Equal("拥有 3 件", Label(gift, "itemNumTxt"));
                    Click("UI_USE_ITEM_PANEL(Clone)/numChangedBar/preBtn");
                    Click("UI_USE_ITEM_PANEL(Clone)/useBtn");
                    ByteArray opened = boot.Expect(peer, 6153u);
                    Assert.Equal(new[] { 0, 9501, 2 }, new[] { opened.ReadInt(), opened.ReadInt(), opened.ReadInt() });
                    peer.Send(6154u, HeroJobsTests.Items(0, 9501, 95001, 1));
                    Assert.True(boot.Run(() => Label(gift, "numChangedBar/numTxtInput/numTxt") == "1", 2f));

                    // The gift panel closed, the bag comes back; closed while it still lists its items, it takes its
                    // loading alarm away.
                    ModuleManager.Hide(ModuleEnum.UI_USE_ITEM_PANEL);
                    Assert.Equal(0u, boot.Expect(peer, 6150u).ReadUnsignedInt());
                    peer.Send(6151u, HeroJobsTests.Items(0, 9004, 1004, 1, 9003, 1003, 2));
                    grid = ModuleManager.GetModuleByType(ModuleEnum.UI_ITEM_BAG).transform.Find("RightPanel/listPanel/Grid");
                    Assert.True(boot.Run(() => grid.childCount > 0, 2f));
                    ModuleManager.Hide(ModuleEnum.UI_ITEM_BAG);
                    Assert.True(boot.Run(() => UnityEngine.Object.FindObjectOfType<LoadingAlert>() == null, 1f), "the loading alarm stays");
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_USE_ITEM_PANEL);
                    ModuleManager.Hide(ModuleEnum.UI_ITEM_BAG);
                }
            }
        }

        // The level goals: the head bar's goal icon shows the goal the server names; it opens the
        // goal list (stReqGogalGuidanceInfo_CS), whose goals above the player's level are locked with
        // their Conf/TargetLvel level, the current one showing its hero and reward; a claim is marked done;
        // another goal shows its own reward alone; the line-up goal equips its heroes.
        [Fact]
        public void LevelGoalsListTheGoalsLockTheHigherOnesAndClaimTheCurrentOne()
        {
            Global.ActorInfo.Level = 5;
            using (Peer peer = new Peer())
            {
                stRefreshCurGogal_SC current = new stRefreshCurGogal_SC();
                current.id = 1;
                peer.SendProto(current);
                Transform icon = TargetLevelController.targetLevelIcon.transform;
                Assert.True(boot.Run(() => Label(icon, "Sprite/Label") == "1级领取", 2f));
                GameObject task = icon.Find("Sprite_Task").gameObject;
                UIEventListener.Get(task).onClick(task);   // the head bar shows the icon in the city only
                try
                {
                    boot.ExpectProto<stReqGogalGuidanceInfo_CS>(peer);
                    stRetGogalGuidanceInfo_SC goals = new stRetGogalGuidanceInfo_SC();
                    foreach (int id in new[] { 1, 2, 3 })
                    {
                        stGogalEntry entry = new stGogalEntry();
                        entry.id = id;
                        entry.state = (uint)(id == 1 ? 1 : 0);
                        goals.entries.Add(entry);
                    }
                    peer.SendProto(goals);
                    Transform panel = ModuleManager.GetModuleByType(ModuleEnum.UI_TARGETLEVEL).transform;
                    Transform list = panel.Find("BG/UIScrollView/grid");
                    Assert.True(boot.Run(() => list.childCount == 3, 2f));
                    Assert.Equal("初出茅庐", Label(list, "targetLevel0/Sprite_kaiqi/Label"));
                    Assert.Equal("等级10开启", Label(list, "targetLevel1/Sprite_weikaiqi/Label_term2"));
                    Assert.True(boot.Run(() => Label(panel, "Page/page1/Sprite_ditu/Label") == "少侠", 2f));
                    Assert.Equal("x2", Label(panel, "Page/page1/Bouns/ItemGrid(Clone)/count"));

                    Click("UI_TARGETLEVEL(Clone)/Page/page1/lingqu");
                    Assert.Equal(1u, boot.ExpectProto<stGetGogalGuidanceRwd_CS>(peer).id);
                    stGetGogalGuidanceRwd_SC claimed = new stGetGogalGuidanceRwd_SC();
                    peer.SendProto(claimed);
                    Assert.True(boot.Run(() => Label(panel, "Page/page1/lingqu/Label") == "已领取", 2f));
                    // Another goal shows its own reward alone: the last goal's are taken off.
                    Transform bouns = panel.Find("Page/page1/Bouns");
                    Click("UI_TARGETLEVEL(Clone)/BG/UIScrollView/grid/targetLevel1");
                    Assert.True(boot.Run(() => bouns.childCount == 1 && Label(bouns, "ItemGrid(Clone)/count") == "x5", 2f));

                    // The line-up goal shows its heroes in their places; 装备阵容 sends them (the actor's hero for 2000)
                    // with the leader skills the player's level has opened.
                    Global.ActorInfo.Sex = 1;
                    peer.Send(5002u, HeroJobsTests.HeroList(Engine.Hero(new ByteArray(), 1, 2000, 5, 1, 1),
                        Engine.Hero(new ByteArray(), 2, 3001, 5, 1, 0), Engine.Hero(new ByteArray(), 3, 3002, 5, 1, 0)));
                    Assert.True(boot.Run(() => HeroManager.GetList().Count == 3 && HeroManager.GetInfo(3001) != null, 2f), "no heroes");   // these, not an earlier test's three
                    Click("UI_TARGETLEVEL(Clone)/BG/UIScrollView/grid/targetLevel2");
                    Assert.True(boot.Run(() => Label(panel, "Page/page2/Formation/pos6/Sprite/Label").Contains("林岳"), 2f));
                    Click("UI_TARGETLEVEL(Clone)/Page/page2/zhuangbei");
                    stReplaceFmtHeros_CS lineUp = boot.ExpectProto<stReplaceFmtHeros_CS>(peer);
                    Assert.Equal(new[] { "1:5", "2:4", "3:6" }, lineUp.fhs.ConvertAll(f => f.heroid + ":" + f.pos));
                    Assert.Equal(new uint[] { 600001 }, lineUp.usk.ConvertAll(k => k.skillid));
                    Click("UI_TARGETLEVEL(Clone)/BG/UIScrollView/grid/targetLevel0");
                    Assert.True(boot.Run(() => bouns.childCount == 1 && Label(bouns, "ItemGrid(Clone)/count") == "x2", 2f));
                    Click("UI_TARGETLEVEL(Clone)/BG/UIScrollView/grid/targetLevel2");
                    Transform lineUpBouns = panel.Find("Page/page2/Bouns");
                    Assert.True(boot.Run(() => lineUpBouns.childCount == 1 && Label(lineUpBouns, "ItemGrid(Clone)/count") == "x3", 2f));
                }
                finally
                {
                    ModuleManager.Hide(ModuleEnum.UI_TARGETLEVEL);
                }
            }
        }

        // The advance marks (EquipManager.checkUpGrade, on each equipment list) while the advance
        // feature (15) is open: a piece may advance when the bag holds its Conf/equipUpgrade materials,
        // not when short of them nor at the top (no materials); with the feature closed the server's stand.
        [Fact]
        public void AdvanceMarksFollowTheUpgradeMaterialsInTheBagWhileTheFeatureIsOpen()
        {
            AppOpenManager.Clear();
            using (Peer peer = new Peer())
            {
                stFunOpenList list = new stFunOpenList();
                list.funcid.Add(15);
                peer.SendProto(list);
                ItemManager.UpdateList(ItemEnum.BAG);
                boot.Expect(peer, 6150u);
                peer.Send(6151u, HeroJobsTests.Items(0, 9001, 1001, 2));
                Assert.True(boot.Run(() => AppOpenManager.Contains(15) && ItemManager.GetItemCnt(1001) == 2, 2f));
                foreach (bool open in new[] { true, false })
                {
                    List<EquipItemInfo> before = EquipManager.GetList();
                    EquipManager.UpdateEquip();
                    boot.Expect(peer, 6177u);
                    ByteArray equips = new ByteArray();
                    foreach (uint v in new uint[] { 0, 0, 0, 3 })
                        equips.WriteUnsignedInt(v);
                    HeroJobsTests.Equip(HeroJobsTests.Equip(HeroJobsTests.Equip(equips, 501, 210000, 0), 502, 210001, 0), 503, 220003, 0);
                    peer.Send(6178u, equips);
                    Assert.True(boot.Run(() => EquipManager.GetList() != before, 2f));
                    Assert.Equal(open ? new[] { true, false, false } : new[] { true, true, true },
                        EquipManager.GetList().ConvertAll(e => e.canUpGrade).ToArray());
                    AppOpenManager.Clear();
                }
            }
        }

        /// <summary>The texts of the simple pops (PopGetItem.ShowSimplePop logs each one) shown while act runs.</summary>
        internal static string[] Pops(Action act)
        {
            List<string> pops = new List<string>();
            Application.LogCallback log = (text, stack, type) =>
            {
                if (text.StartsWith("ShowSimplePop ") && !text.Contains("load fail"))
                    pops.Add(text.Substring("ShowSimplePop ".Length));
            };
            Application.logMessageReceived += log;
            try
            {
                act();
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            return pops.ToArray();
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
    }
}
