using LuaInterface;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The script side: Lua scripts calling the project's bound classes (*Wrap) through the
    /// LuaInterface binding, with every class registered by LuaBinder, as GameManager starts it.
    /// </summary>
    public class LuaTests
    {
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
                Assert.Equal(7.0, (double)results[0]);
                Assert.Equal(0.25, (double)results[1], 5);
                Assert.Equal(true, results[2]);
            }
            finally
            {
                sound.UISoundVolume = before;
            }
        }

        [Fact]
        public void WrongArgumentCountReportsTheWrapMessage()
        {
            LuaScriptMgr mgr = NewScriptMgr();

            object[] results = mgr.lua.DoString("local ok, err = pcall(ItemInfo.New, 1, 2) return ok, err");
            LuaScriptException thrown = Assert.Throws<LuaScriptException>(() => mgr.lua.DoString("ItemInfo.New(1, 2)"));

            Assert.Equal(false, results[0]);
            Assert.Contains("invalid arguments to method: ItemInfo.New", (string)results[1]);
            Assert.Contains("invalid arguments to method: ItemInfo.New", thrown.Message);
        }
    }
}
