/*
 * Exposes JewelGrid to Lua scripts through LuaInterface. Register builds tables of method and
 * field callbacks and passes them to LuaScriptMgr.RegisterLib under the name JewelGrid, with
 * MonoBehaviour as the base type. Each callback receives the Lua state and reads its arguments
 * from the Lua stack by position. It then calls or reads the matching JewelGrid member and returns
 * how many results it pushed. Field accessors take the object from slot 1 and, for setters, the
 * new value from slot 3, while instance methods check an exact argument count that includes the
 * object itself.
 */
using System; 
using UnityEngine; 
using LuaInterface; 
public class JewelGridWrap
{
	public JewelGridWrap()
	{
	}
	
	
	/// <summary>
	/// Pushed unchanged by GetClassType so scripts can obtain the bound System.Type.
	/// </summary>
	private static System.Type classType = typeof(JewelGrid);

	/// <summary>
	/// Each LuaMethod and LuaField pairs a script-visible name with a callback; getShowNum has a
	/// null setter, so it is read-only from Lua. New and __eq sit among the methods, giving the
	/// registered type a constructor entry and an equality metamethod.
	/// </summary>
	public static void Register(IntPtr L)

	{

		LuaMethod[] methods = new LuaMethod[]

		{

			new LuaMethod("GetJewelGrid", GetJewelGrid),
			new LuaMethod("Awake", Awake),
			new LuaMethod("SetGrey", SetGrey),
			new LuaMethod("setCurrentNum", setCurrentNum),
			new LuaMethod("OnDestroy", OnDestroy),
			new LuaMethod("isShowExp", isShowExp),
			new LuaMethod("Clear", Clear),
			new LuaMethod("New", _CreateJewelGrid),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]

		{

			new LuaField("getShowNum", get_getShowNum, null),
			new LuaField("ChangeUp", get_ChangeUp, set_ChangeUp),
			new LuaField("Name", get_Name, set_Name),
			new LuaField("Label", get_Label, set_Label),
			new LuaField("Solt", get_Solt, set_Solt),
			new LuaField("ItemID", get_ItemID, set_ItemID),
			new LuaField("Info", get_Info, set_Info),
		};

		LuaScriptMgr.RegisterLib(L, "JewelGrid", typeof(JewelGrid), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int _CreateJewelGrid(IntPtr L)

	{

		// No constructor is offered: calling JewelGrid.New from Lua always raises this error, so
		// scripts obtain instances through GetJewelGrid or from other bound values.
		LuaDLL.luaL_error(L, "JewelGrid class does not have a constructor function");

		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int GetClassType(IntPtr L)

	{

		LuaScriptMgr.Push(L, classType);

		// The return value is the count of results left on the Lua stack, here the one Type.
		return 1;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_getShowNum(IntPtr L)
	{

		// Slot 1 holds the object being indexed; a non-null value that is not a JewelGrid makes
		// this cast throw InvalidCastException before the null check is reached.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			// A null object gets one of two messages: a table in slot 1 is reported as a lookup of
			// an unknown member, and anything else, such as nil, as indexing a nil value. Every
			// getter and setter below repeats this check with its own member name.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name getShowNum");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index getShowNum on a nil value");
			}
		}

		LuaScriptMgr.Push(L,obj.getShowNum);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_ChangeUp(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ChangeUp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ChangeUp on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ChangeUp);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_Name(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Name");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Name);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_Label(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Label");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Label on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Label);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_Solt(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Solt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Solt on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Solt);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_ItemID(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ItemID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ItemID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ItemID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int get_Info(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Info on a nil value");
			}
		}

		// Info is pushed with PushObject, the call JewelItemInfoWrap also uses for new
		// JewelItemInfo values, rather than the Push overloads used for the other fields.
		LuaScriptMgr.PushObject(L,obj.Info);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_ChangeUp(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ChangeUp");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ChangeUp on a nil value");
			}
		}

		// Setters read the assigned value from slot 3 and push nothing, hence the return of 0.
		obj.ChangeUp = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_Name(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Name");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
			}
		}

		obj.Name = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_Label(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Label");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Label on a nil value");
			}
		}

		obj.Label = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_Solt(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Solt");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Solt on a nil value");
			}
		}

		// GetNumber yields a double, and the cast truncates toward zero: 3.9 becomes 3 and -3.9
		// becomes -3. ItemID below follows the same rule.
		obj.Solt = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_ItemID(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ItemID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ItemID on a nil value");
			}
		}

		obj.ItemID = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int set_Info(IntPtr L)
	{

		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JewelGrid obj = (JewelGrid)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Info");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Info on a nil value");
			}
		}

		// GetNetObject is given JewelItemInfo as the expected type for the value in slot 3 before
		// the cast.
		obj.Info = (JewelItemInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(JewelItemInfo));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int GetJewelGrid(IntPtr L)

	{
		// GetJewelGrid is a static call, so it takes no arguments, not even an object; the
		// JewelGrid it returns is pushed as the single result.
		LuaScriptMgr.CheckArgsCount(L, 0);

		JewelGrid o = JewelGrid.GetJewelGrid();
		LuaScriptMgr.Push(L, o);
		return 1;
	}


	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int Awake(IntPtr L)
	{

		// Instance methods count the object as an argument, so a colon call such as grid:Awake()
		// passes exactly 1. GetUnityObjectSelf fetches that object from slot 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		JewelGrid obj = (JewelGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JewelGrid");
		obj.Awake();
		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int SetGrey(IntPtr L)
	{

		LuaScriptMgr.CheckArgsCount(L, 2);
		JewelGrid obj = (JewelGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JewelGrid");
		// Slot 2 carries the method's own argument after the object in slot 1, which is why the
		// count checked is 2.
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetGrey(arg0);
		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int setCurrentNum(IntPtr L)
	{

		LuaScriptMgr.CheckArgsCount(L, 2);
		JewelGrid obj = (JewelGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JewelGrid");
		// A fractional count is truncated toward zero by the cast, so 2.5 is passed as 2.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		obj.setCurrentNum(arg0);
		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int OnDestroy(IntPtr L)
	{

		LuaScriptMgr.CheckArgsCount(L, 1);
		JewelGrid obj = (JewelGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JewelGrid");
		obj.OnDestroy();
		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int isShowExp(IntPtr L)
	{

		LuaScriptMgr.CheckArgsCount(L, 2);
		JewelGrid obj = (JewelGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JewelGrid");
		System.Boolean arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.isShowExp(arg0);
		return 0;

	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]

	private static int Clear(IntPtr L)
	{

		LuaScriptMgr.CheckArgsCount(L, 1);
		JewelGrid obj = (JewelGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JewelGrid");
		obj.Clear();
		return 0;

	}

	/// <summary>
	/// Compares by reference through UnityEngine.Object's == operator. Values that are not
	/// UnityEngine.Object become null after the as casts, so two such values compare as equal, and
	/// a destroyed Unity object also compares equal to null.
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
