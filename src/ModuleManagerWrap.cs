/*
 * Exposes the static ModuleManager API to Lua. Register gives LuaScriptMgr.RegisterLib a table of
 * method callbacks and field getters under the name "ModuleManager". Each callback reads its
 * arguments from the Lua stack L by position and checks their count, or their types where counts
 * are the same. It then forwards the call to the matching ModuleManager member and returns how
 * many values it pushed back. AddEventListener and RemoveEventListener share luaListeners, so a
 * Lua function passed to both resolves to one delegate.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
public class ModuleManagerWrap
{
	/// <summary>
	/// Cached type object that GetClassType pushes, so each call reuses one Type value.
	/// </summary>
	static Type classType = typeof(ModuleManager);
	// The delegate AddEventListener wrapped a Lua function in, per event type and function, so that
	// RemoveEventListener can take back the same one.
	static Dictionary<string, System.Action<BaseEvent>> luaListeners = new Dictionary<string, System.Action<BaseEvent>>();
	/// <summary>
	/// Must run on a Lua state before scripts there can use the ModuleManager table. The strings in
	/// regs are the exact keys Lua calls, such as "DispathcEvent", "showDelayPanel" and "New" for
	/// _CreateModuleManager.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("CheckCacheModuleDestroy", CheckCacheModuleDestroy),
			new LuaMethod("AddDelayPanel", AddDelayPanel),
			new LuaMethod("AddDelayReward", AddDelayReward),
			new LuaMethod("AddModule2Dict", AddModule2Dict),
			new LuaMethod("GetModuleByType", GetModuleByType),
			new LuaMethod("Show", Show),
			new LuaMethod("SetAppModuleRenderQueue", SetAppModuleRenderQueue),
			new LuaMethod("GetGuideMask", GetGuideMask),
			new LuaMethod("Hide", Hide),
			new LuaMethod("HideAll", HideAll),
			new LuaMethod("Remove", Remove),
			new LuaMethod("showDelayPanel", showDelayPanel),
			new LuaMethod("HasEventListener", HasEventListener),
			new LuaMethod("AddEventListener", AddEventListener),
			new LuaMethod("RemoveEventListener", RemoveEventListener),
			new LuaMethod("DispathcEvent", DispathcEvent),
			new LuaMethod("New", _CreateModuleManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field is registered with a getter and null for its setter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("BOTTOM_RENDER_QUEUE", get_BOTTOM_RENDER_QUEUE, null),
			new LuaField("MIDDLE_RENDER_QUEUE", get_MIDDLE_RENDER_QUEUE, null),
			new LuaField("TOP_RENDER_QUEUE", get_TOP_RENDER_QUEUE, null),
			new LuaField("DelayPanel", get_DelayPanel, null),
			new LuaField("BottomDepth", get_BottomDepth, null),
			new LuaField("MiddleDepth", get_MiddleDepth, null),
			new LuaField("TopDepth", get_TopDepth, null),
			new LuaField("GuideDepth", get_GuideDepth, null),
			new LuaField("AlertDepth", get_AlertDepth, null),
			new LuaField("SuperDepth", get_SuperDepth, null),
			new LuaField("AnyModuleOpen", get_AnyModuleOpen, null),
			new LuaField("ModuleCount", get_ModuleCount, null),
			new LuaField("GetModuleDictionary", get_GetModuleDictionary, null),
		};

		LuaScriptMgr.RegisterLib(L, "ModuleManager", typeof(ModuleManager), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateModuleManager(IntPtr L)
	{
		// Only a call with no arguments builds a ModuleManager; any other count goes to
		// luaL_error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			ModuleManager obj = new ModuleManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ModuleManager.New");
		}

		// Reached only if luaL_error returns; it gives the method a return value on every path.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BOTTOM_RENDER_QUEUE(IntPtr L)
	{
		// Each getter pushes exactly one value and returns 1, the number of results Lua receives.
		LuaScriptMgr.Push(L, ModuleManager.BOTTOM_RENDER_QUEUE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MIDDLE_RENDER_QUEUE(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.MIDDLE_RENDER_QUEUE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TOP_RENDER_QUEUE(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.TOP_RENDER_QUEUE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DelayPanel(IntPtr L)
	{
		// DelayPanel and GetModuleDictionary go through PushObject, while the other getters use
		// Push.
		LuaScriptMgr.PushObject(L, ModuleManager.DelayPanel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BottomDepth(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.BottomDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MiddleDepth(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.MiddleDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TopDepth(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.TopDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GuideDepth(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.GuideDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AlertDepth(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.AlertDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SuperDepth(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.SuperDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnyModuleOpen(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.AnyModuleOpen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ModuleCount(IntPtr L)
	{
		LuaScriptMgr.Push(L, ModuleManager.ModuleCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GetModuleDictionary(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, ModuleManager.GetModuleDictionary);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckCacheModuleDestroy(IntPtr L)
	{
		// Lua must call this with no arguments.
		LuaScriptMgr.CheckArgsCount(L, 0);
		ModuleManager.CheckCacheModuleDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddDelayPanel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Lua arguments are read by position: the module enum at 1, the free-form payload at 2 and
		// the flag at 3.
		ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
		// GetVarObject accepts any Lua value here, so the payload's type is not checked.
		object arg1 = LuaScriptMgr.GetVarObject(L, 2);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		ModuleManager.AddDelayPanel(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddDelayReward(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The single argument must be a Lua string.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		ModuleManager.AddDelayReward(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddModule2Dict(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
		// The module is read as a Unity object of type AppModule.
		AppModule arg1 = (AppModule)LuaScriptMgr.GetUnityObject(L, 2, typeof(AppModule));
		ModuleManager.AddModule2Dict(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetModuleByType(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
		// The AppModule found for the enum is pushed as the single result.
		AppModule o = ModuleManager.GetModuleByType(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		// Overloads are chosen by argument count alone: 3 arguments pick the overload keyed by a
		// module name string, and 4 pick the ModuleEnum overload with a second flag.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3)
		{
			string arg0 = LuaScriptMgr.GetLuaString(L, 1);
			object arg1 = LuaScriptMgr.GetVarObject(L, 2);
			bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
			ModuleManager.Show(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 4)
		{
			ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
			object arg1 = LuaScriptMgr.GetVarObject(L, 2);
			bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
			bool arg3 = LuaScriptMgr.GetBoolean(L, 4);
			ModuleManager.Show(arg0, arg1, arg2, arg3);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ModuleManager.Show");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAppModuleRenderQueue(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// All three overloads take 2 arguments, so the type at position 1 decides. GameObject is
		// tested first, then AppModule, then ModuleEnum, and the first match wins.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(System.Int32)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			// lua_tonumber returns a double and the cast truncates toward zero, so a queue of 3.7
			// from Lua becomes 3.
			int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
			ModuleManager.SetAppModuleRenderQueue(arg0, arg1);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(AppModule), typeof(System.Int32)))
		{
			AppModule arg0 = (AppModule)LuaScriptMgr.GetLuaObject(L, 1);
			int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
			ModuleManager.SetAppModuleRenderQueue(arg0, arg1);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(ModuleEnum), typeof(System.Int32)))
		{
			ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetLuaObject(L, 1);
			int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
			ModuleManager.SetAppModuleRenderQueue(arg0, arg1);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ModuleManager.SetAppModuleRenderQueue");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGuideMask(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments and returns the guide mask module as one result.
		AppModule o = ModuleManager.GetGuideMask();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Hides the one module named by the enum at position 1.
		ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
		ModuleManager.Hide(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideAll(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments; the hiding itself is done in ModuleManager.HideAll.
		ModuleManager.HideAll();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Remove(IntPtr L)
	{
		// One argument removes by module enum only. Two arguments add a string at position 2 and
		// call the two-parameter overload.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
			ModuleManager.Remove(arg0);
			return 0;
		}
		else if (count == 2)
		{
			ModuleEnum arg0 = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 1, typeof(ModuleEnum));
			string arg1 = LuaScriptMgr.GetLuaString(L, 2);
			ModuleManager.Remove(arg0, arg1);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ModuleManager.Remove");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showDelayPanel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments and forwards to ModuleManager.showDelayPanel.
		ModuleManager.showDelayPanel();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasEventListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The bool answer for the event type string is pushed back as one result.
		bool o = ModuleManager.HasEventListener(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddEventListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Action<BaseEvent> arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);
		// The key joins the event type and the Lua function's pointer with "|". For event "open"
		// and a function at pointer p the key is "open|p", so one function registered under two
		// event types gets two entries.
		string key = arg0 + "|" + LuaDLL.lua_topointer(L, 2);

		// A non-function argument is read as an existing .NET delegate and is never stored in
		// luaListeners.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (System.Action<BaseEvent>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action<BaseEvent>));
		}
		else if (!luaListeners.TryGetValue(key, out arg1))
		{
			// A Lua function is wrapped once per event type in an Action<BaseEvent> that captures
			// this function and the state L it was registered on.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The wrapper pushes the event as the only argument to the Lua function, calls it with
			// that one argument and ends the call.
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
			// Stored only when first created, so adding the same function for the same type again
			// hands ModuleManager the same delegate instance.
			luaListeners[key] = arg1;
		}

		ModuleManager.AddEventListener(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveEventListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Action<BaseEvent> arg1 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);
		// The key is built exactly as in AddEventListener, so only a matching event type and the
		// same Lua function find the stored wrapper.
		string key = arg0 + "|" + LuaDLL.lua_topointer(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (System.Action<BaseEvent>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action<BaseEvent>));
		}
		else if (luaListeners.TryGetValue(key, out arg1))
		{
			// A Lua function takes back the delegate AddEventListener wrapped it in for this event
			// type.
			luaListeners.Remove(key);
		}

		// If the Lua function was never added under this type, TryGetValue leaves arg1 null and
		// null is passed on.
		ModuleManager.RemoveEventListener(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DispathcEvent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The one argument must be a BaseEvent object, which is handed to
		// ModuleManager.DispathcEvent.
		BaseEvent arg0 = (BaseEvent)LuaScriptMgr.GetNetObject(L, 1, typeof(BaseEvent));
		ModuleManager.DispathcEvent(arg0);
		return 0;
	}
}
