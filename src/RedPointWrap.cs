/*
 * Exposes the RedPoint MonoBehaviour to Lua scripts through LuaInterface. Register builds tables
 * of callable methods and property accessors and hands them to LuaScriptMgr.RegisterLib, with
 * MonoBehaviour as the base type. Each callback reads its arguments from the Lua stack at L and
 * returns how many values it pushed back.
 */
using System;
using LuaInterface;

public class RedPointWrap
{
	/// <summary>
	/// Cached type object, used both at registration and as the value GetClassType returns to Lua.
	/// </summary>
	private static Type classType = typeof(RedPoint);

	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[] {
		new LuaMethod("Awake", Awake),
		new LuaMethod("OnDestroy", OnDestroy),
		new LuaMethod("New", _CreateRedPoint),
		new LuaMethod("GetClassType", GetClassType),
		new LuaMethod("__eq", Lua_Eq),
		};

		// A null accessor leaves that direction unavailable, so Lua can only write LocalScale and
		// only read Effect.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("LocalScale", null, set_LocalScale),
			new LuaField("LocalPosition", get_LocalPosition, set_LocalPosition),
			new LuaField("Effect", get_Effect, null),
		};

		LuaScriptMgr.RegisterLib(L, "RedPoint", classType, methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRedPoint(IntPtr L)
	{
		// Lua scripts cannot construct a RedPoint, so "New" always raises a Lua error; luaL_error
		// does not return, and the return exists only to satisfy the compiler.
		LuaDLL.luaL_error(L, "RedPoint class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LocalPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		RedPoint obj = (RedPoint)o;

		// When slot 1 holds no RedPoint, the message depends on that value's Lua type: a table
		// means an unknown member lookup, anything else is reported as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LocalPosition");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LocalPosition on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.LocalPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Effect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		RedPoint obj = (RedPoint)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Effect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Effect on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Effect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LocalScale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		RedPoint obj = (RedPoint)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LocalScale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LocalScale on a nil value");
			}
		}

		// The new value is read from slot 3 because a Lua assignment passes the object, then the
		// field name, then the value.
		obj.LocalScale = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LocalPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		RedPoint obj = (RedPoint)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LocalPosition");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LocalPosition on a nil value");
			}
		}

		obj.LocalPosition = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Awake(IntPtr L)
	{
        // Only the self argument is allowed, and GetUnityObjectSelf fetches it, checked against
        // the RedPoint type name.
        LuaScriptMgr.CheckArgsCount(L, 1);
		RedPoint obj = (RedPoint)LuaScriptMgr.GetUnityObjectSelf(L, 1, "RedPoint");
		obj.Awake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDestroy(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
		RedPoint obj = (RedPoint)LuaScriptMgr.GetUnityObjectSelf(L, 1, "RedPoint");
		obj.OnDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
		// Using the as cast turns any value that is not a Unity object into null. Unity's
		// overloaded == then compares the two results.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
