using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start as example/Player runs it (see Boot): Main from the boot scene through the resource
    /// init, the config tables, the managers' setup and, on a first start, the scripted guide battle,
    /// to the login screen UI_LOGIN_FIRST with the server name of Main.xml.
    /// </summary>
    public class StartTests
    {
        private const string SERVER_NAME = "本地服";   // src/StreamingAssets/Main.xml, serverList id 1

        private static void AssertLoginScreen()
        {
            Assert.True(ModuleManager.CheckModuleIsShow(ModuleEnum.UI_LOGIN_FIRST));
            Assert.Equal(SERVER_NAME, Boot.ServerNameLabel().text);
            Assert.Equal(GameServer.Server.SERVER_ID, LoginManager.ServerID);
            Assert.Contains("UI_LOGIN_FIRST", UIScreen.Describe());
        }

        private static readonly FieldInfo bottomView = typeof(FightPanel).GetField("currentBottomView", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo hetiButton = typeof(BottomView).GetField("hetiBtnClick", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>The guide battle waits for the player to tap the combined skill the guide arrow points at (BottomView.TryShowTipsGuide),
        /// shown on the guide's mask.</summary>
        private static void TapTheCombinedSkillWhenTheGuideAsks()
        {
            FightPanel panel = FightManager.Instance.FightPanel;
            if (panel != null && panel.IsShowTipsGuide)
            {
                Assert.Contains("GUIRoot/UILayer/UI_GUIDE_MASK(Clone)/cont/UISprite_28_bg [click]", UIScreen.Describe());
                UICamera.Tap((GameObject)hetiButton.GetValue(bottomView.GetValue(panel)));
            }
        }

        [Fact]
        public void TheFirstStartPlaysTheGuideBattleToItsEndAndThenShowsTheLoginScreen()
        {
            using (Boot boot = new Boot(false))
            {
                bool battleLoaded = false;
                int over = 0;
                Action<BaseEvent> onOver = e => over++;
                FightManager.AddEventListener("over", onOver);
                try
                {
                    boot.ToLogin(180f, () =>
                    {
                        battleLoaded |= Application.loadedLevelName == Global.defaultGuideMap.ToString();
                        TapTheCombinedSkillWhenTheGuideAsks();
                    });
                }
                finally
                {
                    FightManager.RemoveEventListener("over", onOver);
                }

                Assert.True(battleLoaded, "the guide battle's level " + Global.defaultGuideMap + " was not loaded");
                Assert.Equal(1, over);
                Assert.True(SettingManager.Instance.IsPlayedFirstGuideFight);
                AssertLoginScreen();
            }
        }

        [Fact]
        public void AStartAfterTheGuideBattleWasPlayedSkipsItAndShowsTheLoginScreen()
        {
            using (Boot boot = new Boot(true))
            {
                bool battleLoaded = false;
                int over = 0;
                Action<BaseEvent> onOver = e => over++;
                FightManager.AddEventListener("over", onOver);
                try
                {
                    boot.ToLogin(30f, () => battleLoaded |= Application.loadedLevelName == Global.defaultGuideMap.ToString());
                }
                finally
                {
                    FightManager.RemoveEventListener("over", onOver);
                }

                Assert.False(battleLoaded, "the guide battle ran although it was marked played");
                Assert.Equal(0, over);
                AssertLoginScreen();
                // Every table came in through Main's loaders from src/StreamingAssets: a binary one and an XML one.
                Assert.True(ConfigManager.Instance.IsParseConfComplete);
                Assert.Equal(2001, ConfigManager.Instance.heroConfMap[Global.Boy].actionResId);
                Assert.True(ConfigManager.Instance.mapElementConfMap.ContainsKey(Global.mainCity));
            }
        }
    }
}
