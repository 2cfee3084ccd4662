/*
 * Exposes the AvatarAction component to Lua scripts. Register builds a table of callbacks and
 * hands it to LuaScriptMgr.RegisterLib under the Lua name "AvatarAction", with MonoBehaviour as
 * the base type. Each instance callback checks the argument count and resolves the component from
 * stack slot 1. It then forwards to the matching C# method and returns the number of values it
 * left on the Lua stack.
 */
using LuaInterface;
using UnityEngine;
using System;

public class AvatarActionWrap
{
	/// <summary>
	/// GetClassType pushes this so Lua code can obtain the System.Type of the wrapped component.
	/// </summary>
	private static Type classType = typeof(AvatarAction);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Update", new LuaCSFunction(Update)),
			new LuaMethod("Awake", new LuaCSFunction(Awake)),
			new LuaMethod("DestroyEffect", new LuaCSFunction(DestroyEffect)),
			new LuaMethod("PlayAction", new LuaCSFunction(PlayAction)),
			new LuaMethod("New", _CreateAvatarAction),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Left empty: AvatarAction exposes no fields or properties to Lua.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "AvatarAction", typeof(AvatarAction), regs, fields, typeof(MonoBehaviour));
	}
	/// <summary>
	/// Calling AvatarAction.New from Lua raises a Lua error instead of building an instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAvatarAction(IntPtr L)
	{
		LuaDLL.luaL_error(L, "AvatarAction class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAction obj = (AvatarAction)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AvatarAction");
		obj.Update();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Awake(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAction obj = (AvatarAction)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AvatarAction");
		obj.Awake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAction obj = (AvatarAction)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AvatarAction");
		obj.DestroyEffect();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayAction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		AvatarAction obj = (AvatarAction)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AvatarAction");
		obj.PlayAction();
		return 0;
	}

	/// <summary>
	/// Bound to the __eq metamethod. Both operands go through "as UnityEngine.Object", so Unity's
	/// overloaded == applies. A destroyed component compares equal to null, and two values that are
	/// not Unity objects both become null and compare true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
