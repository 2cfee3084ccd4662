/*
 * Exposes JewelItemInfo to Lua scripts through LuaInterface, registering it under the name
 * JewelItemInfo with ItemInfo as its base type. Register pairs a constructor entry, GetClassType
 * and four integer fields with their callbacks. Each callback reads its arguments from the Lua
 * stack by position and returns how many results it pushed. Unlike JewelGrid, this type can be
 * created from Lua, from a single ByteArray argument.
 */
using System; 
using UnityEngine; 
using LuaInterface; 
public class JewelItemInfoWrap
{
	public JewelItemInfoWrap()
	{
	}
	
	
	private static System.Type classType = typeof(JewelItemInfo);

	public static void Register(IntPtr L)

	{

		// New maps to _CreateJewelItemInfo, so scripts can construct instances; all four fields
		// have both a getter and a setter.
		LuaMethod[] methods = new LuaMethod[]

		{

			new LuaMethod("New", _CreateJewelItemInfo),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]

		{

			new LuaField("jewel_inBag", get_jewel_inBag, set_jewel_inBag),
			new LuaField("exp", get_exp, set_exp),
			new LuaField("jewel_inEquip", get_jewel_inEquip, set_jewel_inEquip),
			new LuaField("temp_jewelInBag", get_temp_jewelInBag, set_temp_jewelInBag),
		};

		LuaScriptMgr.RegisterLib(L, "JewelItemInfo", typeof(JewelItemInfo), methods, fields, typeof(ItemInfo));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int _CreateJewelItemInfo(IntPtr L)

	{

		// lua_gettop gives the number of arguments on the stack. Only exactly one is accepted and
		// read as a ByteArray, so New() and New(a, b) both end in the error below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			ByteArray arg0 = (ByteArray)LuaScriptMgr.GetNetObject(L, 1, typeof(ByteArray));
			JewelItemInfo obj = new JewelItemInfo(arg0);
			// PushObject hands the new object to Lua as the single result, hence the return of 1.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: JewelItemInfo.New");
		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int GetClassType(IntPtr L)

	{

		// Returns 1 because the Type is the only value pushed.
		LuaScriptMgr.Push(L, classType);

		return 1;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_jewel_inBag(IntPtr L)
	{

		// The object comes from slot 1; a non-null value of another type makes the cast throw
		// InvalidCastException. A null one gets the unknown-member message when slot 1 is a table
		// and the nil-index message otherwise, the same split used by every accessor in this
		// class.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name jewel_inBag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index jewel_inBag on a nil value");
			}
		}

		LuaScriptMgr.Push(L,obj.jewel_inBag);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_exp(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name exp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index exp on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.exp);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_jewel_inEquip(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name jewel_inEquip");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index jewel_inEquip on a nil value");
			}
		}

		LuaScriptMgr.Push(L,obj.jewel_inEquip);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_temp_jewelInBag(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name temp_jewelInBag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index temp_jewelInBag on a nil value");
			}
		}

		LuaScriptMgr.Push(L,obj.temp_jewelInBag);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_jewel_inBag(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name jewel_inBag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index jewel_inBag on a nil value");
			}
		}

		// The value in slot 3 arrives as a double and the int cast truncates toward zero, so 10.8
		// is stored as 10 and -10.8 as -10; the other three setters follow the same rule.
		obj.jewel_inBag = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_exp(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name exp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index exp on a nil value");
			}
		}

		obj.exp = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_jewel_inEquip(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name jewel_inEquip");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index jewel_inEquip on a nil value");
			}
		}

		obj.jewel_inEquip = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_temp_jewelInBag(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelItemInfo obj = (JewelItemInfo)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name temp_jewelInBag");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index temp_jewelInBag on a nil value");
			}
		}

		// Like every setter here, it pushes nothing and returns 0.
		obj.temp_jewelInBag = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
}
