/*
 * Tests the Lua binding. Each small test builds its own script manager with every bound class
 * registered, runs a Lua snippet, and checks both the values it returns and the C# objects it
 * touched. The last test instead boots the program with script hot update turned on, so the entry
 * script loads from the cache and a feature button opens a Lua screen. SoundManager,
 * ModuleManager, MainMenu and AppOpenManager are shared between tests, so the state the tests
 * change is put back afterwards.
 */
using System.IO;
using System.Text.RegularExpressions;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The script side: Lua scripts calling the project's bound classes (*Wrap) through the
    /// LuaInterface binding, with every class registered by LuaBinder, as GameManager starts it.
    /// </summary>
    public class LuaTests
    {
        /// <summary>
        /// Gives each test a new manager. LuaBinder.Bind registers the classes on the handle of the
        /// manager that Start has just started.
        /// </summary>
        static LuaScriptMgr NewScriptMgr()
        {
            LuaScriptMgr mgr = new LuaScriptMgr();
            mgr.Start();
            LuaBinder.Bind(mgr.lua.L);
            return mgr;
        }

        [Fact]
        public void ScriptWritesFieldsAndCallsMethodsOfBoundObjects()
        {
            LuaScriptMgr mgr = NewScriptMgr();
            ItemInfo item = new ItemInfo();
            SoundManager sound = SoundManager.Instance;
            float before = sound.UISoundVolume;
            // The dotted key places the item under bag, so the script can reach it as bag.item.
            mgr.lua["bag.item"] = item;
            mgr.lua["sound"] = sound;
            try
            {
                object[] results = mgr.lua.DoString(@"
                    bag.item.Count = 7
                    sound:SetUISoundVolume(0.25)
                    return bag.item.Count, sound.UISoundVolume, bag.item == bag.item");

                Assert.Equal(7, item.Count);
                Assert.Equal(0.25f, sound.UISoundVolume);
                // Lua numbers come back to C# as double, so Count 7 is read as 7.0. The volume is
                // compared only to five decimal places.
                Assert.Equal(7.0, (double)results[0]);
                Assert.Equal(0.25, (double)results[1], 5);
                // True here means the same C# object, passed twice into Lua, compares equal to
                // itself.
                Assert.Equal(true, results[2]);
            }
            finally
            {
                // The sound manager is a singleton, so its volume is restored even when an
                // assertion above fails.
                sound.UISoundVolume = before;
            }
        }

        [Fact]
        public void WrongArgumentCountReportsTheWrapMessage()
        {
            LuaScriptMgr mgr = NewScriptMgr();

            // The same wrong call is made two ways. Under pcall the wrap's error comes back as
            // false plus a message. Called directly, it surfaces as a LuaScriptException. Both
            // must carry the same text.
            object[] results = mgr.lua.DoString("local ok, err = pcall(ItemInfo.New, 1, 2) return ok, err");
            LuaScriptException thrown = Assert.Throws<LuaScriptException>(() => mgr.lua.DoString("ItemInfo.New(1, 2)"));

            Assert.Equal(false, results[0]);
            Assert.Contains("invalid arguments to method: ItemInfo.New", (string)results[1]);
            Assert.Contains("invalid arguments to method: ItemInfo.New", thrown.Message);
        }

        [Fact]
        public void ScriptRemovesTheModuleListenerItAddedWithALuaFunction()
        {
            LuaScriptMgr mgr = NewScriptMgr();
            object[] results = mgr.lua.DoString(@"
                heard = 0
                local function onNotice(e) heard = heard + 1 end
                ModuleManager.AddEventListener('noticeRead', onNotice)
                ModuleManager.RemoveEventListener('noticeRead', onNotice)
                return ModuleManager.HasEventListener('noticeRead')");
            // The event is dispatched after the removal. Had the listener stayed registered, heard
            // would have become 1.
            ModuleManager.DispathcEvent(new BaseEvent("noticeRead"));

            Assert.Equal(false, results[0]);
            Assert.Equal(0.0, (double)mgr.lua["heard"]);
        }

        [Fact]
        public void WithScriptHotUpdateOnTheStartBootsTheScriptsAndTheHotUpdateFeaturesButtonShowsItsLuaScreen()
        {
            using (Boot boot = new Boot())
            {
                // Script hot update on, and the entry script in the cache as the hot update leaves it.
                string mainXml = Path.Combine(Application.streamingAssetsPath, "Main.xml");
                // Sets only the isOpenScriptsHotUpdate attribute to "true", whatever value it had
                // before.
                File.WriteAllText(mainXml, Regex.Replace(File.ReadAllText(mainXml), "isOpenScriptsHotUpdate=\"[^\"]*\"", "isOpenScriptsHotUpdate=\"true\""));
                // The cache under persistentDataPath copies the Android/Lua layout of the
                // streaming assets.
                string cache = Path.Combine(Application.persistentDataPath, "Android", "Lua");
                Directory.CreateDirectory(cache);
                File.Copy(Path.Combine(Application.streamingAssetsPath, "Android", "Lua", "Global.lua"), Path.Combine(cache, "Global.lua"));

                boot.ToLogin();
                Assert.NotNull(GameObject.Find("HotUpdateManager").GetComponent<HotUpdateManager>());
                LuaState lua = ioo.gameManager.uluaMgr.lua;
                Assert.NotNull(lua["Network"]);   // made by the entry script

                // The open list holds the hot-update feature (appOpen 901): MainMenu shows its button, which shows the
                // feature's Lua screen by its name.
                MainMenu.Instance.Show();   // as the city's toolbar does
                GameObject button = MainMenu.Instance.transform.Find("topParent/topList/luaNoticeBtn").gameObject;
                // The peer sends the open list the way the server would. The test then waits up to
                // two seconds for the button to appear.
                using (Peer peer = new Peer())
                {
                    ProtoMsg.stFunOpenList open = new ProtoMsg.stFunOpenList();
                    open.funcid.Add(901);
                    peer.SendProto(open);
                    Assert.True(boot.Run(() => button.activeSelf, 2f));
                }
                UICamera.Tap(button);
                // The screen's script writes started into the Lua globals once it runs.
                Assert.True(boot.Run(() => true.Equals(lua["LuaNotice.started"]), 2f));

                GameObject screen = GameObject.Find("LuaNotice");
                Assert.NotNull(screen.GetComponent<BaseLua>());
                Assert.Equal(1.0, (double)lua["LuaNotice.showCount"]);
                Assert.Same(screen, lua["LuaNotice.gameObject"]);
                // Hiding the toolbar and clearing the open list keep them from leaking into later
                // tests.
                MainMenu.Instance.Hide();
                AppOpenManager.Clear();
            }
        }
    }
}
