using System;
using System.Collections.Generic;
using System.Linq;
using ProtoMsg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The guild's jobs from the city, with the bubble box's task and the guide: a
    /// new role logged in to the city (LoginToCityTests.ToCity) and in a guild, the guild home opened from the main
    /// menu with the server stand-in's answers; and guild managers fed by the server's protobuf messages.
    /// </summary>
    public class GuildTests
    {
        private static void Do(string command)
        {
            LoginToCityTests.Do(command);
        }

        /// <summary>
        /// The new-player guide: the first city load starts Xml/guide's guide; the arrow points at each step's
        /// button, which stays on screen and takes taps under the guide's mask, and its tap goes on to the next step (a
        /// tap elsewhere does not); after the last step the button is back in its place and the guide is over.
        /// </summary>
        [Fact]
        public void NewPlayerGuide_EachGuidedButtonIsTappedUnderTheArrowAndTheLastStepEndsTheGuide()
        {
            LoginManager.Account = string.Empty;
            using (Boot boot = new Boot(true, null, true))
            {
                LoginToCityTests.ToCity(boot, "guide67", "guide67");
                const string cont = "GUIRoot/UILayer/UI_GUIDE_MASK(Clone)/cont/";
                Assert.True(boot.Run(() => UIScreen.Describe().Contains(cont + "settingBtn [click]"), 5f), "no guided button");
                Assert.Contains("tipLabel \"点击设置，选择自动播放的语音频道\"", UIScreen.Describe());
                Do("click " + cont + "settingBtn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains(cont + "box_4 [click]"), 5f), "no second step");
                Assert.Contains("UI_CHAT_TOOLBAR(Clone)/settingBtn [click]", UIScreen.Describe());

                Do("click GUIRoot/UILayer/UI_CHAT_SETTING_PANEL(Clone)/Panel/VoiceGrid/box_2");
                Do("wait 0.5");
                Assert.Contains(cont + "box_4 [click]", UIScreen.Describe());
                Do("click " + cont + "box_4");
                Assert.True(boot.Run(() => GuideManager.Instance.isGuideOver, 5f), "the guide goes on");
                string screen = UIScreen.Describe();
                Assert.DoesNotContain("UI_GUIDE_MASK", screen);
                Assert.Contains("UI_CHAT_SETTING_PANEL(Clone)/Panel/VoiceGrid/box_4/bg_2", screen);
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The guild home lists the guild's activities with the server's counts (Xml/guild's rows, home and
        /// welfare pages), and the donation page donates the configured coins for the configured gain; an ingot
        /// donation without ingots asks to recharge and sends nothing.
        /// </summary>
        [Fact]
        public void GuildHome_ListsItsActivitiesWithTheServersCounts_DonatesCoinsAndRefusesIngotsNotHeld()
        {
            using (Boot boot = new Boot(true))
            {
                Transform panel = GuildHome(boot, "guild54", "40638 -> 40638 uint:50 uint:1888 ushort:1 ushort:5 ushort:0 ushort:3",
                    "6502 -> 6503 ubyte:0");
                Assert.Equal("今日剩余：2/4", Text(Row(panel, "home", "门派夺宝"), "titleTxt1"));
                Assert.Equal("今日挑战：1/1", Text(Row(panel, "home", "门派试炼"), "titleTxt1"));
                Assert.NotNull(Row(panel, "home", "门派战"));
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/btns/5");
                Assert.True(boot.Run(() => Text(Row(panel, "home(Clone)", "门派转盘"), "titleTxt1") == "今日剩余：4/5", 5f), "no welfare rows");
                Assert.Equal("学习上限：10级", Text(Row(panel, "home(Clone)", "门派技能"), "titleTxt1"));

                List<string> sent = CityJobsTests.Logged(boot);
                boot.Server.Push("6155 uint:50000 uint:0 uint:0 uint:0 uint:0 uint:0");   // 50000 coins, no ingots
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/btns/3");
                Assert.True(boot.Run(() => Text(panel, "donate/goldContribute/countTxt") == "4/5" && Global.ActorInfo.Gold == 50000, 5f), "no donation page");
                Assert.Equal("30000", Text(panel, "donate/goldContribute/goldMaxTxt"));
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/donate/goldContribute/goldSprite");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("donate/addContributeTxt \"+10\""), 5f), "no donation");
                Assert.Equal(1, Count(sent, "<<< 6502 (5 bytes)"));
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/donate/ybContribute/diamandSprite");
                Assert.Contains("UI_ALERT(Clone)/label \"元宝不足，是否前往充值？\"", UIScreen.Describe());
                Assert.Equal(1, Count(sent, "<<< 6502"));

                // A turntable upgrade the server grants shows the new level on the level-up page.
                Global.ActorInfo.GuildJob = 3;
                boot.Server.AddReply("40639 -> 40639 uint:2 uint:1 uint:1");
                boot.Server.AddReply("40622 -> 40623 ubyte:0");
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/btns/4");
                Assert.True(boot.Run(() => Text(panel, "levelup/turntable/levelLabel") == "门派转盘 Lv1", 5f), "no level-up page");
                boot.Server.AddReply("40639 -> 40639 uint:2 uint:2 uint:1");
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/levelup/turntable/levelupSprite");
                Assert.True(boot.Run(() => Text(panel, "levelup/turntable/levelLabel") == "门派转盘 Lv2", 5f), "the upgrade is not shown");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The welfare page's turntable and skills: the wheel shows the server's turns, contribution and
        /// prizes and a spin shows the prize the server picked; the skills show each configured skill at the server's
        /// level with the next level's cost and cap; clearing the learning cooldown without ingots asks to recharge.
        /// </summary>
        [Fact]
        public void GuildTurntableAndSkills_ShowTheServersWheelAndSkills_ASpinShowsItsPrize_NoIngotsKeepTheCooldown()
        {
            using (Boot boot = new Boot(true))
            {
                Transform panel = GuildHome(boot, "guild55",
                    "6504 -> 6505 uint:1 uint:4 uint:120 uint:50 uint:2 uint:1001 uint:1 uint:1001 uint:5",
                    "6506 -> 6512 uint:1",
                    "stReqGuildSkillInfo_CS -> stGuildSkillInfo_SC cd_left=600 cur_gx=1234 skillinfo[0].prop_index=1 skillinfo[0].prop_level=2");
                boot.Server.Push("stFunOpenList funcid=38,67");
                Assert.True(boot.Run(() => AppOpenManager.Contains(67), 5f), "no open list");
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/btns/5");
                UICamera.Tap(Row(panel, "home(Clone)", "门派转盘").Find("goBtn").gameObject);
                Transform wheel = null;
                Assert.True(boot.Run(() => (wheel = Module(ModuleEnum.UI_GANG_TURNTABLE_PANEL)) != null && Text(wheel, "turnCountTxt") == "3/4", 5f), "no wheel");
                Assert.Equal("120", Text(wheel, "curContributeTxt"));
                Do("click GUIRoot/UILayer/UI_GANG_TURNTABLE_PANEL(Clone)/startBg");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_ItemAlert(Clone)/MaskClip/GridContainer/ItemGrid(Clone)/count \"x5\""), 5f), "no prize");
                ModuleManager.Hide(ModuleEnum.UI_ItemAlert);
                ModuleManager.Hide(ModuleEnum.UI_GANG_TURNTABLE_PANEL);   // back to the guild home

                panel = HomeShown(boot);
                Do("click GUIRoot/UILayer/UI_GUILD_INFO(Clone)/btns/5");
                Assert.True(boot.Run(() => Text(Row(panel, "home(Clone)", "门派技能"), "titleTxt1") == "学习上限：10级", 5f), "no skill level cap (6518)");
                UICamera.Tap(Row(panel, "home(Clone)", "门派技能").Find("goBtn").gameObject);
                Transform skills = null;
                Assert.True(boot.Run(() => (skills = Module(ModuleEnum.UI_GANG_SKILL_PANEL)) != null && Text(skills, "curContributeTxt") == "1234", 5f), "no skills");
                Transform grid = skills.Find("list/listPanel/listGrid");
                Assert.Equal(new[] { "外攻增益", "外防增益" }, new[] { Text(grid.GetChild(0), "propTxt"), Text(grid.GetChild(1), "propTxt") });
                Assert.Equal("200", Text(grid.GetChild(0), "costContributeTxt"));   // level 2 of 3: the third's cost
                Assert.Equal("(外攻上限+300)", Text(grid.GetChild(0), "propMaxTxt"));
                Assert.Equal("10", Text(skills, "stduyMaxLvTxt"));
                List<string> sent = CityJobsTests.Logged(boot);
                Do("click GUIRoot/UILayer/UI_GANG_SKILL_PANEL(Clone)/clearCdBtn");
                Assert.Contains("UI_ALERT(Clone)/label \"元宝不足，是否前往充值？\"", UIScreen.Describe());
                Assert.Equal(0, Count(sent, "stReqClearGuildSkillCd_CS"));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The guild trial: closed, its row names the level it opens at (Conf/appOpen 38); open, the trial
        /// shows the server's score with the guild level's score rewards (Xml/guildTrail) and the stage's drops; a sweep
        /// below VIP 4 shows the privilege instead of sweeping, at VIP 4 the server's sweep shows each floor's items;
        /// the rule button shows the trial's rules (Xml/rule.xml); the score button's distribution screen ranks the members
        /// by last period's score, the highest first.
        /// </summary>
        [Fact]
        public void GuildTrial_ClosedNamesItsLevel_OpenShowsTheServersScoreAndTheLevelsRewards_ASweepNeedsVip4AndShowsItsFloors_TheRuleButtonShowsItsRules()
        {
            using (Boot boot = new Boot(true))
            {
                Transform panel = GuildHome(boot, "guild56", "6552 -> 6553 uint:150 uint:1 uint:1 ubyte:0 uint:0",
                    "6554 -> 6544 uint:3 uint:1001 uint:4 ushort:1 uint:1001 uint:2 ushort:2 uint:51001 uint:1 ushort:2",   // (item, count, floor) x3
                    "40657 -> slItemList userlist[0].name=low userlist[0].gx=5 userlist[1].name=top userlist[1].gx=9");   // last period's scores
                boot.Server.Push("stFunOpenList funcid=67");
                Assert.True(boot.Run(() => AppOpenManager.Contains(67) && !AppOpenManager.Contains(38), 5f), "no open list");
                UICamera.Tap(Row(panel, "home", "门派试炼").Find("goBtn").gameObject);
                Assert.True(Popped("30级开启！"));
                Assert.Null(Module(ModuleEnum.UI_GANG_TRIAL_PANEL));

                boot.Server.Push("stFunOpenList funcid=38,67");
                Assert.True(boot.Run(() => AppOpenManager.Contains(38), 5f), "no open list");
                UICamera.Tap(Row(panel, "home", "门派试炼").Find("goBtn").gameObject);
                Transform trial = null;
                Assert.True(boot.Run(() => (trial = Module(ModuleEnum.UI_GANG_TRIAL_PANEL)) != null && Text(trial, "activityTxt") == "150", 5f), "no trial");
                Assert.Equal("门派等级：1", Text(trial, "gangLvlTxt"));
                Transform scores = trial.Find("scoreGrid");
                Assert.Equal(new[] { "100", "200", "300" }, new[] { 0, 1, 2 }.Select(i => Text(scores.GetChild(i), "itemNumTxt")));
                Assert.Equal(3, trial.Find("itemGrid").childCount);
                List<string> sent = CityJobsTests.Logged(boot);
                Do("click GUIRoot/UILayer/UI_GANG_TRIAL_PANEL(Clone)/saoDangBtn");
                Assert.Contains("UI_ALERT(Clone)/label \"此功能需达到V4后开启！\"", UIScreen.Describe());
                Assert.Equal(0, Count(sent, "<<< 6554"));
                boot.Server.Push("6155 uint:50000 uint:0 uint:0 uint:0 uint:4 uint:0");   // VIP 4
                Assert.True(boot.Run(() => Global.ActorInfo.VipLevel == 4, 5f), "not VIP 4");
                Do("click GUIRoot/UILayer/UI_GANG_TRIAL_PANEL(Clone)/saoDangBtn");
                Transform floors = null;
                Assert.True(boot.Run(() => (floors = Module(ModuleEnum.UI_GANG_TRIAL_RAIDS_RESULT_PANEL)) != null
                    && floors.Find("list/listPanel/listGrid").childCount == 2, 5f), "no sweep result");
                Transform floor2 = floors.Find("list/listPanel/listGrid").GetChild(1);
                Assert.Equal("第1关扫荡", Text(floors.Find("list/listPanel/listGrid").GetChild(0), "titleTxt"));
                Assert.Equal("第2关扫荡", Text(floor2, "titleTxt"));
                Assert.Equal(new[] { 1001, 51001 }, floor2.GetComponentsInChildren<ItemGrid>().Select(g => g.ItemID));
                Do("click GUIRoot/UILayer/UI_GANG_TRIAL_RAIDS_RESULT_PANEL(Clone)/mask");
                boot.Server.Push("6544 uint:1 uint:1001 uint:4 ushort:1");   // a sweep of one floor shows that floor
                Assert.True(boot.Run(() => (floors = Module(ModuleEnum.UI_GANG_TRIAL_RAIDS_RESULT_PANEL)) != null
                    && floors.Find("list/listPanel/listGrid").childCount == 1, 5f), "no one-floor sweep result");
                Assert.Equal("第1关扫荡", Text(floors.Find("list/listPanel/listGrid").GetChild(0), "titleTxt"));
                Do("click GUIRoot/UILayer/UI_GANG_TRIAL_RAIDS_RESULT_PANEL(Clone)/mask");
                Do("click GUIRoot/UILayer/UI_GANG_TRIAL_PANEL(Clone)/ruleBtn");
                Transform rules = null;
                Assert.True(boot.Run(() => (rules = Module(ModuleEnum.UI_RULE_PANEL)) != null, 5f), "no rules");
                Assert.Equal("门派试炼规则", Text(rules, "UILabel_0"));
                Assert.StartsWith("1.每天可挑战一次门派试炼", Text(rules, "UILabel_1"));
                Do("click GUIRoot/UILayer/UI_GANG_TRIAL_PANEL(Clone)/scoreBtn");   // the distribution screen ranks the top score first
                Transform ranked = null;
                Assert.True(boot.Run(() => (ranked = Module(ModuleEnum.UI_TRIAL_DISTRIBUTION_PANEL)) != null, 5f), "no distribution");
                Transform members = ranked.Find("listPanel/listGrid");
                Assert.Equal(new[] { "1 top", "2 low" }, new[] { 0, 1 }.Select(i => Text(members.GetChild(i), "rankTxt") + " " + Text(members.GetChild(i), "nameTxt")));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The guild convoy: while the server says it is closed, its row says so and opens nothing; once
        /// open, the convoy screen shows today's escorts and robberies left from the server's counts.
        /// </summary>
        [Fact]
        public void GuildConvoy_ClosedSaysSo_OpenShowsTheEscortsAndRobberiesLeft()
        {
            using (Boot boot = new Boot(true))
            {
                Transform panel = GuildHome(boot, "guild57", "6527 -> 6528 uint:1 uint:3 uint:4 uint:4");
                boot.Server.Push("6518 " + Counts(false));
                Assert.True(boot.Run(() => !Row(panel, "home", "门派押囚").GetComponent<GangActiveGrid>().ActiveCondition.convoyIsOpen, 5f), "still open");
                UICamera.Tap(Row(panel, "home", "门派押囚").Find("goBtn").gameObject);
                Assert.True(Popped("未到活动开启时间！"));
                Assert.Null(Module(ModuleEnum.UI_CONVOY_WREST_PANEL));

                boot.Server.Push("6518 " + Counts(true));
                Assert.True(boot.Run(() => Row(panel, "home", "门派押囚").GetComponent<GangActiveGrid>().ActiveCondition.convoyIsOpen, 5f), "not open");
                UICamera.Tap(Row(panel, "home", "门派押囚").Find("goBtn").gameObject);
                Transform convoy = null;
                Assert.True(boot.Run(() => (convoy = Module(ModuleEnum.UI_CONVOY_WREST_PANEL)) != null && Text(convoy, "convoyTxt") == "2", 5f), "no convoy");
                Assert.Equal("0", Text(convoy, "wrestTxt"));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The guild battle: the server's sign-up stage opens its screen with the time left; a sign-up the
        /// server refuses shows its reason and leaves the button, an accepted one marks the guild signed up. A phase not
        /// reached has its tab grey, which says when it opens and asks nothing; once the week is over, each phase's tab
        /// shows its page from the server's answer: the prelims' rank, the rematch's and the final's brackets, the rules.
        /// </summary>
        [Fact]
        public void GuildBattle_TheServersSignUpStageOpensIt_ARefusedSignUpShowsTheReason_AnAcceptedOneIsMarked_EachPhaseTabShowsItsPage()
        {
            using (Boot boot = new Boot(true))
            {
                LoginManager.Account = string.Empty;
                LoginToCityTests.ToCity(boot, "guild58", "guild58");
                boot.Server.Push("stRetGuildBattle_SC battle_state=1 left_time=600 state=0 round=1 rhs_name=Rival");
                Transform battle = null;
                Assert.True(boot.Run(() => (battle = Module(ModuleEnum.UI_FACTION_BATTLE)) != null
                    && Text(battle, "SingUp/SignUp/Rule_SignUp/UILabel_Time").StartsWith("00:09:5"), 5f), "no guild battle");
                const string join = "GUIRoot/UILayer/UI_FACTION_BATTLE(Clone)/SingUp/SignUp/button/Faction_SignUpJoin";
                List<string> sent = CityJobsTests.Logged(boot);
                Do("click " + join);
                boot.Server.Push("stRetGBReg_SC ret=9");
                Assert.True(boot.Run(() => Popped("只有长老跟掌门才可以报名"), 5f), "no refusal");
                Assert.Equal("报 名", Text(battle, "SingUp/SignUp/button/Faction_SignUpJoin/UILabel_5"));
                Do("click " + join);
                boot.Server.Push("stRetGBReg_SC ret=0");
                Assert.True(boot.Run(() => Text(battle, "SingUp/SignUp/button/Faction_SignUpJoin/UILabel_5") == "已报名", 5f), "not signed up");
                Assert.True(CityJobsTests.SpinUntil(() => Count(sent, "stReqGBReg_CS") == 2), "not two sign-ups sent");

                const string tab = "GUIRoot/UILayer/UI_FACTION_BATTLE(Clone)/tag/tagButton_";
                Do("click " + tab + "1");
                Assert.True(Popped("预赛第一轮结束即可查看"));
                Assert.Equal(0, Count(sent, "stReqGBPreRank_CS"));
                boot.Server.AddReply("stReqGBPreRank_CS -> stRetGBPreRank_SC ret=0 rank_list[0].name=Mine rank_list[0].ft=9000 rank_list[1].name=Rival rank_list[1].ft=7000");
                boot.Server.AddReply("stReqGBRepeat_CS -> stRetGBRepeat_SC ret=0 tree_info[0].root=4 tree_info[0].left_group_list[0].group=1 " +
                    "tree_info[0].left_group_list[0].guild_list[0].name=Mine tree_info[0].left_group_list[0].guild_list[1].name=Emei");
                boot.Server.AddReply("stReqGBFinal_CS -> stRetGBFinal_SC ret=0 tree_info[0].root=3 tree_info[0].left_group_list[0].group=1 " +
                    "tree_info[0].left_group_list[0].guild_list[0].name=Mine tree_info[0].left_group_list[0].guild_list[1].name=Wudang");
                boot.Server.Push("stRetGuildBattle_SC battle_state=3 state=3 round=2 reg=1 rhs_name=Rival");
                Assert.True(boot.Run(() => Text(battle = FactionBattleManager.signUp.transform, "SingUp/Finals/Rule_Finals/UILabel_kaichang") == "本周门派战已全部结束", 5f),
                    "the week goes on");   // the screen shown anew (the one before, destroyed, takes the module's entry with it)
                Func<string, bool> shows = line => boot.Run(() => UIScreen.Describe().Contains("UI_FACTION_BATTLE(Clone)/" + line), 5f);
                Do("click " + tab + "1");
                Assert.True(shows("ScoreRank/UI_FACTION_SCORE(Clone)/scroll/grid/ScoreRank(Clone)[1]/nameLabel \"Rival\""), "no prelims' rank");
                Assert.True(shows("ScoreRank/UI_FACTION_SCORE(Clone)/scroll/grid/ScoreRank(Clone)/scoreLabel \"9000\""));
                Do("click " + tab + "2");
                Assert.True(shows("GangRematchWarPage(Clone)/left1/group1/vsInfoSprite1/nameTxt \"Emei\""), "no rematch");
                Assert.DoesNotContain("ScoreRank(Clone)", UIScreen.Describe());
                Do("click " + tab + "3");
                Assert.True(shows("GangFinalWarPage(Clone)/left2/group1/vsInfoSprite1/nameTxt \"Wudang\""), "no final");
                Assert.DoesNotContain("GangRematchWarPage", UIScreen.Describe());
                Do("click " + tab + "4");
                Assert.True(battle.Find("SignUpRule").gameObject.activeSelf);
                Assert.StartsWith("报名规则", Text(battle, "SignUpRule/scroll/grid/UILabel_0"));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The guild battle's prelims: joining shows the line-up's five groups with the server's members; the
        /// server's call into the war takes the role to the guild battle's map (501, flow 7), whose screen shows both
        /// guilds' scores, the role's own figures and the other guild's players there.
        /// </summary>
        [Fact]
        public void GuildBattle_JoiningThePrelimsShowsTheGroups_TheWarMapShowsBothGuildsAndTheFoes()
        {
            using (Boot boot = new Boot(true))
            {
                LoginManager.Account = string.Empty;
                LoginToCityTests.ToCity(boot, "guild58b", "guild58b");
                const string g = " ui_info.group_list";   // the five groups; Me and Ally in group 0, Bravo in group 1
                boot.Server.AddReply("stReqGBPreEnter_CS -> stRetGBPreEnter_SC ret=0 ui_info.round=1" + string.Concat(Enumerable.Range(0, 5).Select(i => g + "[" + i + "].group=" + i))
                    + g + "[0].user_list[0].charid=10001" + g + "[0].user_list[0].name=Me" + g + "[0].user_list[1].charid=10002" + g + "[0].user_list[1].name=Ally"
                    + g + "[1].user_list[0].charid=10003" + g + "[1].user_list[0].name=Bravo");
                boot.Server.AddReply("stReqGBPreEnter_CS -> stReqEnterGB_CSC");
                boot.Server.AddReply("stReqEnterGB_CSC -> stRetEnterGB_SC res=0 pos=2");
                boot.Server.AddReply("stReqGBInfo_CS -> stAckGBInfo_SC status=1 left_time=300 lhs_score=310 rhs_score=90 score=25 win_match=2 morale=75 " +
                    "lhs_name=Iron rhs_name=Mine lhs_guild=92 rhs_guild=90");
                boot.Server.AddReply("stReqSceneUserInfo_CS -> stRetSceneUserInfo_SC suinfo[0].charid=10006 suinfo[0].name=Foe suinfo[0].baseid=2000 " +
                    "suinfo[0].level=30 suinfo[0].guild_id=92 suinfo[0].online=1");
                Global.ActorInfo.GuildID = 90;
                boot.Server.Push("stRetGuildBattle_SC battle_state=0 left_time=300 state=1 round=1 reg=1 rhs_name=Iron");
                Assert.True(boot.Run(() => Module(ModuleEnum.UI_FACTION_BATTLE) != null, 5f), "no guild battle");
                Do("click GUIRoot/UILayer/UI_FACTION_BATTLE(Clone)/SingUp/Preliminaries/button_Join");
                Transform lineup = null;
                string slot = "BattleField/battleField{0}/player/player{1}/Player/Label_Name";
                Assert.True(boot.Run(() => (lineup = Module(ModuleEnum.UI_FACTION_PRELIMINARIES)) != null
                    && Text(lineup, string.Format(slot, 1, 2)) == "Ally", 5f), "no line-up");
                Assert.Equal("Me", Text(lineup, string.Format(slot, 1, 1)));
                Assert.Equal("Bravo", Text(lineup, string.Format(slot, 2, 1)));
                Assert.Equal("麒麟", Text(lineup, "BattleField/battleField5/Sprite_color/Label_Name"));
                boot.Server.Push("stRetGBPreInfo_SC state=2");   // the day's battles are over
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_FACTION_PRELIMINARIES(Clone)/bottom/UILabel_BattleOver \"今日所有门派战已结束，可离开当前页面\""), 5f),
                    "no end-of-day notice");

                Transform war = null;
                Assert.True(boot.Run(() => (war = Module(ModuleEnum.UI_GangWars)) != null
                    && UIScreen.Describe().Contains("UI_GangWars(Clone)/rightParent/extend/ScrollView/nameGrid/GangWarsPlayer(Clone)/name \"Foe\"")
                    && Text(war, "topParent/title/leftGangName") == "Iron", 15f), "no guild war map with its scores (stAckGBInfo_SC)");
                Assert.Equal(501, SceneManager.Instance.MapID);
                Assert.Equal(7, SceneManager.Instance.ProcessType);
                Assert.Equal(new[] { "Iron", "310", "Mine", "90", "25", "75" }, new[] { "leftGangName", "leftGangScore", "rightGangName",
                    "rightGangScore", "personalScore", "morale" }.Select(l => Text(war, "topParent/title/" + l)));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>
        /// The new guild battle: the guild home's war row asks for the battle and its area shows both guilds,
        /// the phase and time left, and each side's rooms by the server's room ids (Xml/newguildbattle); in the
        /// preparation phase the battle info says there is none yet; an own room shows each defender's cell, one with a
        /// role's own hero too; the rule button shows the rules (Conf/FactionCombatRule).
        /// </summary>
        [Fact]
        public void NewGuildBattle_TheWarRowOpensTheAreaWithEachSidesRooms_NoBattleInfoWhilePreparing_ARoomShowsItsDefenders_TheRules()
        {
            using (Boot boot = new Boot(true))
            {
                Transform panel = GuildHome(boot, "guild59", "stReqNewGBInfo_CS -> stRetNewGBInfo_SC state=1 left_time=600 lhs_name=Mine " +
                    "rhs_name=Rival lhs_list[0].room=1 lhs_list[1].room=2 rhs_list[0].room=1 rhs_list[1].room=3");
                UICamera.Tap(Row(panel, "home", "门派战").Find("goBtn").gameObject);
                Transform area = null;
                Assert.True(boot.Run(() => (area = Module(ModuleEnum.UI_FACTION_COMBATAREA)) != null, 5f), "no battle area");
                Assert.Equal("Rival", Text(area, "TopReady/Right/Name"));
                Assert.Equal("准备日", Text(area, "Timer/Date"));
                Assert.Equal("正殿", Text(area, "Field/FieldPrimary1/TRoot/FieldName/FieldName"));
                Assert.Equal("积分: 300", Text(area, "Field/FieldPrimary1/TRoot/Points/Value"));
                Assert.Equal("东偏殿", Text(area, "Field/FieldSecondary1/TRoot/FieldName/FieldName"));
                Do("click GUIRoot/UILayer/UI_FACTION_COMBATAREA(Clone)/Btn6");
                Assert.Equal("西偏殿", Text(area, "Field/FieldSecondary1/TRoot/FieldName/FieldName"));
                Do("click GUIRoot/UILayer/UI_FACTION_COMBATAREA(Clone)/Btn3");
                Assert.True(Popped("当前为准备日阶段，无任何对战信息"));
                Assert.Null(Module(ModuleEnum.UI_FACTION_COMBATINFO));

                // the own main hall's defenders: the first holds a role's own hero (Conf/hero 2000), the second a hero
                const string user = " user_list[{0}].charid={1} user_list[{0}].user_name={2} user_list[{0}].pos={3} user_list[{0}].hero_list[0].baseid={4} " +
                    "user_list[{0}].hero_list[0].pos=1 user_list[{0}].hero_list[0].name={2}Hero user_list[{0}].hero_list[0].attr.qua=3";
                boot.Server.AddReply("stReqNewGBRoom_CS -> stRetNewGBRoom_SC ret=0 room=1 flag=0" + string.Format(user, 0, 10002, "Ally", 1, 2000)
                    + string.Format(user, 1, 10003, "Bravo", 2, 3001) + " user_list[1].hero_list[1].baseid=3002 user_list[1].hero_list[1].pos=2 user_list[1].hero_list[1].attr.qua=0");   // grey
                Do("click GUIRoot/UILayer/UI_FACTION_COMBATAREA(Clone)/Btn6");
                Do("click GUIRoot/UILayer/UI_FACTION_COMBATAREA(Clone)/Field/FieldPrimary1");
                const string cell = "UI_FACTION_COMBATDEFENCE(Clone)/Cell{0}/NotEmpty/";
                Assert.True(boot.Run(() => UIScreen.Describe().Contains(string.Format(cell, 2) + "DefenceInfo/PlayerName \"Bravo\""), 5f), "the defenders stop");
                Assert.Contains(string.Format(cell, 1) + "Team/Character1/Icon/NameBg/CharacterName \"AllyHero\"", UIScreen.Describe());
                Assert.Contains(string.Format(cell, 1) + "Team/Character1/Icon/Type sprite=attack", UIScreen.Describe());
                Assert.Contains(string.Format(cell, 2) + "Team/Character2/Icon/Type sprite=defense", UIScreen.Describe());
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_FACTION_COMBATDEFENCE(Clone)/CloseButtonByAuto/button [click]"), 5f), "no close button");
                Do("click GUIRoot/UILayer/UI_FACTION_COMBATDEFENCE(Clone)/CloseButtonByAuto/button");
                Assert.True(boot.Run(() => Module(ModuleEnum.UI_FACTION_COMBATAREA) != null, 5f), "no battle area");
                Do("click GUIRoot/UILayer/UI_FACTION_COMBATAREA(Clone)/Btn1");
                Assert.True(boot.Run(() => Module(ModuleEnum.UI_FACTION_COMBATRULE) != null, 5f), "no rules");
                Assert.StartsWith("1.准备日", Text(Module(ModuleEnum.UI_FACTION_COMBATRULE), "BG/ScrollView/Label"));
                LoginToCityTests.KickToLogin(boot);
            }
        }

        /// <summary>The guild battle's end notice opens the result screen, each guild's flag by its own name.</summary>
        [Fact]
        public void NewGuildBattle_TheResultShowsEachGuildsFlagByItsName()
        {
            using (Boot boot = new Boot(true))
            {
                boot.ToLogin();
                using (Peer peer = new Peer())
                {
                    stNewGBEndMsgNotify_SC end = new stNewGBEndMsgNotify_SC();
                    end.is_win = 1;
                    end.lhs_name = "Mine";
                    end.lhs_logo = new string('1', GangLogo.MAX_GRIDS);   // a full flag of colour 1
                    end.rhs_name = "Rival";
                    end.rhs_logo = new string('9', GangLogo.MAX_GRIDS);
                    peer.SendProto(end);
                    Transform result = null;
                    Assert.True(boot.Run(() => (result = Module(ModuleEnum.UI_FACTION_COMBATWINORLOSE)) != null, 5f), "no result screen");
                    Assert.Equal("Mine", Text(result, "Top/Left/Name"));
                    Texture2D flag = (Texture2D)result.Find("Top/Left/Icon").GetComponent<UITexture>().mainTexture;
                    Assert.Equal(GangLogo.colorList[0], flag.GetPixel(0, 0));
                }
            }
        }

        /// <summary>
        /// A daily task's "go" (TaskPanel stepType 41) opens the bubble box, which asks for the box's bubbles
        /// and shows them.
        /// </summary>
        [Fact]
        public void BubbleBoxTask_ItsGoOpensTheBoxWithTheServersBubbles()
        {
            using (Boot boot = new Boot(true))
            {
                LoginManager.Account = string.Empty;
                LoginToCityTests.ToCity(boot, "task62", "task62");
                boot.Server.AddReply("6310 -> 6311 ubyte:1 uint:3001 uint:0 ubyte:0");
                boot.Server.AddReply("stReqBubbleBox_CS -> stRetBubbleBox_SC bubble_list[0].bid=301 bubble_list[0].main_type=2 " +
                    "bubble_list[0].bubble_type=3 bubble_list[0].charid=9 bubble_list[0].name=Giver bubble_list[0].miss_time=60");
                Global.ActorInfo.Level = 12;   // the task screen opens from level 10
                Do("click UI_MainTaskAndTeam(Clone)/extend/left");
                Do("click GUIRoot/UILayer/UI_TASK(Clone)/btnList/ToggleDialy");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("grid/40000003(Clone)/taskName \"泡泡传情\""), 5f), "no daily task");
                Do("click GUIRoot/UILayer/UI_TASK(Clone)/scrollSprite/scrollView/grid/40000003(Clone)/0");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("UI_PAOPAO_BOX(Clone)/UI_Paopao_gold(Clone)/Label \"Giver\""), 5f), "no bubble box");

                // Bubbles pushed to the main screen (conf paopao): a system one (13) pops its text; a revenge
                // one (2) sends the quick reply picked, its send button showing only once one is picked.
                Do("click GUIRoot/UILayer/UI_PAOPAO_BOX(Clone)/CloseButtonByAuto/button");
                boot.Server.AddReply("stReqOptBubble_CS -> stRetOptBubble_SC bid=601");
                List<string> sent = CityJobsTests.Logged(boot);
                boot.Server.Push("stNotifyBubble_SC bid=603 main_type=1 bubble_type=13 charid=0 name=System str_data= miss_time=90");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("庄园探险开始了"), 3f), "no system bubble's pop");
                boot.Server.Push("stNotifyBubble_SC bid=601 main_type=2 bubble_type=2 charid=41 name=Foe str_data= miss_time=90");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("PaopaoObj/UI_Paopao_friend(Clone)/bgContainer"), 5f), "no revenge bubble");
                string bubble = "PaopaoObj/UI_Paopao_friend(Clone)/";
                Do("click " + bubble + "bgContainer");
                Do("click " + bubble + "Content/user/txt_btn");
                Assert.DoesNotContain(bubble + "Content/user/send_btn", UIScreen.Describe());
                Do("click " + bubble + "TxtContent/scrollView/TxtGrid/1");
                Do("click " + bubble + "Content/user/send_btn");
                Assert.True(boot.Run(() => UIScreen.Describe().Contains("泡泡已发送，请耐心等待对方回应"), 3f), "not sent");
                Assert.True(CityJobsTests.Has(sent, "str_data=[TXT]冤家宜解不宜结"), "not the reply picked");
                LoginToCityTests.KickToLogin(boot);
            }
        }

        [Fact]
        public void GangSkillManager_SkillInfoFromServer_IsWhatTheSkillPanelReads()
        {
            GangSkillManager manager = GangSkillManager.Instance;
            int infoEvents = 0, clearEvents = 0;
            Action<BaseEvent> onInfo = e => infoEvents++;
            Action<BaseEvent> onClear = e => clearEvents++;
            manager.AddEventListener(GangSkillManager.RET_SKILL_INFO_SC, onInfo);
            manager.AddEventListener(GangSkillManager.RET_CLEAR_CD_RESULT, onClear);
            using (Peer peer = new Peer())
            {
                try
                {
                    manager.Setup();
                    ByteArray sent;
                    Assert.Equal(5150u, peer.Read(out sent));
                    Assert.Equal("ProtoMsg.stReqGuildSkillInfo_CS", sent.ReadUTFBytes(45));

                    stGuildSkillInfo_SC msg = new stGuildSkillInfo_SC();
                    msg.cd_left = 600;
                    msg.cur_gx = 1234;
                    stGuildSkillInfo skill = new stGuildSkillInfo();
                    skill.prop_index = 3;
                    skill.prop_level = 2;
                    msg.skillinfo.Add(skill);
                    peer.SendProto(msg);
                    // A failed cooldown clear is reported with its code; the panel resets only on 0.
                    stRetClearGuildSkillCd_SC clear = new stRetClearGuildSkillCd_SC();
                    clear.ret = 4;
                    peer.SendProto(clear);
                    Peer.Pump(() => clearEvents == 1);

                    Assert.Equal(1, infoEvents);
                    Assert.Equal(600u, manager.StGuildSkillInfoSC.cd_left);
                    Assert.Equal(1234u, manager.StGuildSkillInfoSC.cur_gx);
                    Assert.Equal(2u, manager.StGuildSkillInfoSC.skillinfo[0].prop_level);
                    Assert.Equal(4, manager.ClearCdResult);
                }
                finally
                {
                    manager.Dispose();
                }

                // Once the panel has closed, later replies are no longer taken in.
                bool seen = false;
                Action<BaseEvent> probe = e => seen = true;
                ProtoManager.AddMsgListener<stGuildSkillInfo_SC>(probe);
                peer.SendProto(new stGuildSkillInfo_SC());
                Peer.Pump(() => seen);
                ProtoManager.RemoveMsgListener<stGuildSkillInfo_SC>(probe);
                Assert.Null(manager.StGuildSkillInfoSC);
                Assert.Equal(1, infoEvents);
                manager.RemoveEventListener(GangSkillManager.RET_SKILL_INFO_SC, onInfo);
                manager.RemoveEventListener(GangSkillManager.RET_CLEAR_CD_RESULT, onClear);
            }
        }

        [Fact]
        public void FCDLeaderDefence_AcceptedPlacement_SwapsRoomsAndCallsTheCellBack()
        {
            FCDLeaderDefence defence = SingletonInstance<FCDLeaderDefence>.Instance;
            defence.Setup();
            stRoomUserInfo a = new stRoomUserInfo();
            a.charid = 11;
            a.room = 2;
            a.pos = 1;
            stRoomUserInfo b = new stRoomUserInfo();
            b.charid = 22;
            b.room = 5;
            b.pos = 3;
            defence.DefencePlayer = new List<stRoomUserInfo> { a, b };

            using (Peer peer = new Peer())
            {
                bool calledBack = false;
                defence.RequestFormat(11, 5, 3, () => calledBack = true);
                stRetNewGBLeaderFormat_SC ret = new stRetNewGBLeaderFormat_SC();
                ret.charid = 11;
                ret.room = 5;
                ret.pos = 3;
                peer.SendProto(ret);
                Peer.Pump(() => calledBack);
            }
            Assert.Equal(5, a.room);
            Assert.Equal(3u, a.pos);
            Assert.Equal(2, b.room);
            Assert.Equal(1u, b.pos);
        }

        // ---- helpers ----

        /// <summary>The guild's answers: no red points, no applicants, the guild (level 1, 1888 money, 12/30 members)
        /// and its activity counts (turntable 1 of 5 used, convoy 1 and robbery 2 used, convoy open, skill level 2).</summary>
        private static readonly string[] GuildReplies =
        {
            "6545 -> 6546 ubyte:0 ubyte:0 ubyte:0 ubyte:0 ubyte:0 ubyte:0",
            "40630 -> 40631 uint:0",
            "40635 -> 40636 utf151:Welcome uint:1 utf33:Captain uint:1888 uint:12 uint:30 uint:0 ubyte:0 uint:321 uint:45 ulong:1",
            "6517 -> 6518 " + Counts(true),
        };

        private static string Counts(bool convoyOpen)
        {
            return "uint:1 uint:5 uint:0 uint:1 uint:2 ubyte:" + (convoyOpen ? 1 : 0) + " uint:1 uint:777 uint:2";
        }

        /// <summary>A new role in the city, in guild 90 (as the server's 6501 would make it), with the guild's and the
        /// job's answers; the main menu's guild button opens the guild home: the panel once its rows show.</summary>
        private static Transform GuildHome(Boot boot, string account, params string[] replies)
        {
            LoginManager.Account = string.Empty;
            boot.Server.AddReply("stReqSceneUserInfo_CS -> stFunOpenList funcid=24");   // the guild button shows
            LoginToCityTests.ToCity(boot, account, account);
            Assert.True(boot.Run(() => MainMenu.Instance.transform.Find("topParent/leftList/menpaiBtn").gameObject.activeSelf, 5f), "no guild button");
            foreach (string reply in GuildReplies)
                boot.Server.AddReply(reply);
            foreach (string reply in replies)
                boot.Server.AddReply(reply);
            Global.ActorInfo.GuildID = 90;
            Do("click UI_MainMenu(Clone)/topParent/leftList/menpaiBtn");
            return HomeShown(boot);
        }

        /// <summary>The guild home once its page is shown (after the server's red points) with the server's counts.</summary>
        private static Transform HomeShown(Boot boot)
        {
            Transform panel = null;
            Assert.True(boot.Run(() => (panel = Module(ModuleEnum.UI_GUILD_INFO)) != null && panel.Find("home").gameObject.activeSelf
                && Text(Row(panel, "home", "门派押囚"), "titleTxt1") == "今日剩余：2/3", 5f), "no guild home with its activities");
            return panel;
        }

        private static Transform Module(ModuleEnum type)
        {
            AppModule module = ModuleManager.GetModuleByType(type);
            return module != null && module.gameObject.activeInHierarchy ? module.transform : null;
        }

        /// <summary>The activity row of a guild page ("home", or the welfare page "home(Clone)") by its name.</summary>
        private static Transform Row(Transform panel, string page, string name)
        {
            Transform grid = panel.Find(page + "/active/listPanel/listGrid");
            for (int i = 0; grid != null && i < grid.childCount; i++)
                if (Text(grid.GetChild(i), "nameTxt") == name)
                    return grid.GetChild(i);
            return null;
        }

        private static string Text(Transform t, string path)
        {
            Transform found = t.Find(path);
            return found == null ? null : found.GetComponent<UILabel>().plainText;
        }

        private static bool Popped(string text)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(UIScreen.Describe(), @"PopGetItems\(Clone\)(\[\d+\])?/txt " + System.Text.RegularExpressions.Regex.Escape("\"" + text + "\""));   // an earlier pop may still show
        }

        private static int Count(List<string> lines, string part)
        {
            System.Threading.Thread.Sleep(100);   // the server's thread logs what came
            lock (lines)
                return lines.FindAll(l => l.Contains(part)).Count;
        }
    }
}
