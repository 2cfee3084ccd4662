/*
 * Exposes ItemInfo to Lua as a plain object type, with object as its registered base. Unlike the
 * component wrappers, New is a real constructor: it builds an ItemInfo from one ByteArray argument
 * and pushes it. Five properties are registered as both readable and writable. Each accessor
 * resolves the ItemInfo in slot 1 and raises a Lua error when none is found; it then pushes the
 * field, or writes slot 3 into it with a numeric cast where needed. No __eq entry is registered
 * here.
 */
using System;
using LuaInterface;

public class ItemInfoWrap
{
	static Type classType = typeof(ItemInfo);

	public static void Register(IntPtr L)
	{
		// Only construction and GetClassType are methods; all data access goes through the field
		// table below.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateItemInfo),
			new LuaMethod("GetClassType", GetClassType),
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ServerID", get_ServerID, set_ServerID),
			new LuaField("ID", get_ID, set_ID),
			new LuaField("Count", get_Count, set_Count),
			new LuaField("ExpiredTime", get_ExpiredTime, set_ExpiredTime),
			new LuaField("Conf", get_Conf, set_Conf),
		};

		LuaScriptMgr.RegisterLib(L, "ItemInfo", typeof(ItemInfo), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateItemInfo(IntPtr L)
	{
		// lua_gettop gives the number of arguments on the stack. So New(bytes) passes with a count
		// of 1, while New() or New(a, b) falls to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// Slot 1 is fetched through GetNetObject with ByteArray as the expected type. The
			// ItemInfo constructor receives it, and the new object is pushed as the single result.
			ByteArray arg0 = (ByteArray)LuaScriptMgr.GetNetObject(L, 1, typeof(ByteArray));
			ItemInfo obj = new ItemInfo(arg0);
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ItemInfo.New");
		}

		// Reached only if luaL_error returned; no value is pushed, so zero results are reported.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ServerID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A non-null value of another type makes this cast throw InvalidCastException before the
		// null check.
		ItemInfo obj = (ItemInfo)o;

		// A table in slot 1 reports an unknown member, and any other type reports a nil index.
		// luaL_error does not return in the Lua C API, so the push runs only with an object.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ServerID");
			else
				LuaDLL.luaL_error(L, "attempt to index ServerID on a nil value");
		}

		LuaScriptMgr.Push(L, obj.ServerID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ID");
			else
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
		}

		LuaScriptMgr.Push(L, obj.ID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Count");
			else
				LuaDLL.luaL_error(L, "attempt to index Count on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Count);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ExpiredTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ExpiredTime");
			else
				LuaDLL.luaL_error(L, "attempt to index ExpiredTime on a nil value");
		}

		LuaScriptMgr.Push(L, obj.ExpiredTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Conf(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Conf");
			else
				LuaDLL.luaL_error(L, "attempt to index Conf on a nil value");
		}

		// Conf is pushed with PushObject, the same path ItemGrid's ItemConf getter uses, rather
		// than a typed Push overload.
		LuaScriptMgr.PushObject(L, obj.Conf);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ServerID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ServerID");
			else
				LuaDLL.luaL_error(L, "attempt to index ServerID on a nil value");
		}

		// Setters read the new value from slot 3, convert the Lua double and push nothing. The int
		// cast truncates toward zero, so 12.8 stores 12.
		obj.ServerID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ID");
			else
				LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
		}

		obj.ID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Count(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Count");
			else
				LuaDLL.luaL_error(L, "attempt to index Count on a nil value");
		}

		obj.Count = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ExpiredTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ExpiredTime");
			else
				LuaDLL.luaL_error(L, "attempt to index ExpiredTime on a nil value");
		}

		// The uint cast drops the fraction, so 1500.7 becomes 1500.
		obj.ExpiredTime = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Conf(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemInfo obj = (ItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Conf");
			else
				LuaDLL.luaL_error(L, "attempt to index Conf on a nil value");
		}

		// Slot 3 is fetched through GetNetObject expecting an ItemConf, then cast to it.
		obj.Conf = (ItemConf)LuaScriptMgr.GetNetObject(L, 3, typeof(ItemConf));
		return 0;
	}
}
