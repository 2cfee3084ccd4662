/*
 * Registers TestOverride.Space as a Lua library whose two C functions each push one Space value
 * and return 1, the number of results.
 */
using System;
using UnityEngine;
using LuaInterface;
using UnityEngine.SceneManagement;

public class TestOverride_SpaceWrap
{
    static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("World", GetWorld),
		new LuaMethod("IntToEnum", IntToEnum),
	};

    public static void Register(IntPtr L)
    {
        LuaScriptMgr.RegisterLib(L, "TestOverride.Space", typeof(TestOverride.Space), enums);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetWorld(IntPtr L)
    {
        LuaScriptMgr.Push(L, TestOverride.Space.World);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // Reads stack slot 1 as a number and truncates it, so 2.7 becomes 2; the cast below
        // accepts any integer.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        TestOverride.Space o = (TestOverride.Space)arg0;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
