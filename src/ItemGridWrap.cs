/*
 * Exposes ItemGrid to Lua. Register builds a table of method callbacks and a table of property
 * accessors, then hands both to LuaScriptMgr.RegisterLib under the name ItemGrid, with
 * MonoBehaviour given as the base type. Each callback reads its arguments from the Lua stack by
 * position, calls the matching ItemGrid member and returns how many values it pushed. Property
 * getters and setters share one pattern: they resolve the object in slot 1 and raise a Lua error
 * when none is found. A getter then pushes the value, and a setter assigns from slot 3. Instance
 * methods resolve self through GetUnityObjectSelf instead.
 */
using System;
using LuaInterface;

public class ItemGridWrap
{
	/// <summary>
	/// Shared by GetClassType; typeof is evaluated once, when the class is first used.
	/// </summary>
	static Type classType = typeof(ItemGrid);

	public static void Register(IntPtr L)
	{
		// Lua-visible names map to callbacks here. New and __eq are included so that construction
		// and == from Lua reach _CreateItemGrid and Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetItemGrid", GetItemGrid),
			new LuaMethod("Awake", Awake),
			new LuaMethod("SetCountLableActive", SetCountLableActive),
			new LuaMethod("doNotShowBG", doNotShowBG),
			new LuaMethod("OnDestroy", OnDestroy),
			new LuaMethod("Clear", Clear),
			new LuaMethod("New", _CreateItemGrid),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		// Each field pairs a getter with a setter, and a null slot means that direction has no
		// accessor. So Select and SetBgSelectScale can only be assigned, and ItemConf can only be
		// read.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("ItemConf", get_ItemConf, null),
			new LuaField("Label", get_Label, set_Label),
			new LuaField("Select", null, set_Select),
			new LuaField("SetBgSelectScale", null, set_SetBgSelectScale),
			new LuaField("ItemID", get_ItemID, set_ItemID),
			new LuaField("Info", get_Info, set_Info),
		};

		LuaScriptMgr.RegisterLib(L, "ItemGrid", typeof(ItemGrid), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateItemGrid(IntPtr L)
	{
		// New always raises a Lua error, so scripts cannot build an ItemGrid directly; GetItemGrid
		// is the static route to one.
		LuaDLL.luaL_error(L, "ItemGrid class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ItemConf(IntPtr L)
	{
		// A non-null value of another type in slot 1 makes this cast throw InvalidCastException;
		// only null takes the Lua error path below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		// With no ItemGrid in slot 1, a table there gets the unknown-member message and any other
		// type, nil included, gets the nil-index message. In the Lua C API luaL_error does not
		// return, so the push below runs only with an object.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ItemConf");
			else
				LuaDLL.luaL_error(L, "attempt to index ItemConf on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.ItemConf);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Label(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Label");
			else
				LuaDLL.luaL_error(L, "attempt to index Label on a nil value");
		}

		LuaScriptMgr.Push(L, obj.Label);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ItemID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ItemID");
			else
				LuaDLL.luaL_error(L, "attempt to index ItemID on a nil value");
		}

		LuaScriptMgr.Push(L, obj.ItemID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Info");
			else
				LuaDLL.luaL_error(L, "attempt to index Info on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.Info);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Label(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Label");
			else
				LuaDLL.luaL_error(L, "attempt to index Label on a nil value");
		}

		// Setters take the new value from slot 3, with the object in slot 1, and push nothing,
		// hence the return of 0.
		obj.Label = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Select(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Select");
			else
				LuaDLL.luaL_error(L, "attempt to index Select on a nil value");
		}

		obj.Select = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SetBgSelectScale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name SetBgSelectScale");
			else
				LuaDLL.luaL_error(L, "attempt to index SetBgSelectScale on a nil value");
		}

		// The Lua number arrives as a double and is narrowed to float, which can drop precision.
		obj.SetBgSelectScale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ItemID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name ItemID");
			else
				LuaDLL.luaL_error(L, "attempt to index ItemID on a nil value");
		}

		// The cast truncates toward zero, so 4.9 becomes 4 and -4.9 becomes -4.
		obj.ItemID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Info(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ItemGrid obj = (ItemGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Info");
			else
				LuaDLL.luaL_error(L, "attempt to index Info on a nil value");
		}

		// Slot 3 is fetched through GetNetObject with ItemInfo as the expected type, the object
		// kind that ItemInfoWrap's New pushes.
		obj.Info = (ItemInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(ItemInfo));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetItemGrid(IntPtr L)
	{
		// Static call with no self, so zero arguments are expected and the result is pushed as the
		// single return value.
		LuaScriptMgr.CheckArgsCount(L, 0);
		ItemGrid o = ItemGrid.GetItemGrid();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Awake(IntPtr L)
	{
		// Instance methods expect self in slot 1, so the count includes it: Awake takes one
		// argument and SetCountLableActive takes two.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ItemGrid obj = (ItemGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ItemGrid");
		obj.Awake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCountLableActive(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		ItemGrid obj = (ItemGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ItemGrid");
		bool b = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetCountLableActive(b);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doNotShowBG(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ItemGrid obj = (ItemGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ItemGrid");
		obj.doNotShowBG();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDestroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ItemGrid obj = (ItemGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ItemGrid");
		obj.OnDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		ItemGrid obj = (ItemGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ItemGrid");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any argument that is not a UnityEngine.Object into null.
		// UnityEngine.Object's == also treats a destroyed object as equal to null, so two
		// non-Unity arguments both become null and compare true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
