/*
 * Exposes ItemTips to Lua under the name ItemTips, with AppModule as its base type. It offers a
 * static Show and an instance ShowTips, and both take an int and a completion callback. New always
 * raises a Lua error, so no instance is built from script.
 */
using System;
using LuaInterface;

public class ItemTipsWrap
{
	static Type classType = typeof(ItemTips);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Show", Show),
			new LuaMethod("ShowTips", ShowTips),
			new LuaMethod("New", _CreateItemTips),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "ItemTips", typeof(ItemTips), regs, fields, typeof(AppModule));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateItemTips(IntPtr L)
	{
		LuaDLL.luaL_error(L, "ItemTips class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		System.Action arg1 = null;
		// The callback may be a Lua function, which is wrapped in a System.Action closure that
		// calls it. Anything else is fetched as an existing System.Action through GetNetObject.
		// The closure holds the LuaFunction for as long as the Action is kept.
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg1 = () =>
			{
				func.Call();
			};

		}

		ItemTips.Show(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowTips(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Same argument handling as Show, shifted one slot to the right because self occupies slot
		// 1.
		ItemTips obj = (ItemTips)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ItemTips");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.Action arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = () =>
			{
				func.Call();
			};

		}

		obj.ShowTips(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Arguments that are not UnityEngine.Object become null through as, so two of them compare
		// equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
