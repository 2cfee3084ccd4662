/*
 * Exposes the SkillGrid component to Lua. Register builds tables of callbacks for methods and
 * fields and passes them to LuaScriptMgr.RegisterLib, with MonoBehaviour as the base type. Each
 * callback reads its arguments from the Lua stack, calls into SkillGrid, pushes any result and
 * returns the number of values it pushed. The field setters take the instance from stack slot 1
 * and the new value from slot 3. Select and IsShowName have no getter, so Lua can only write them.
 */
using System;
using LuaInterface;

public class SkillGridWrap
{
	public SkillGridWrap() {
	}

	/// <summary>
	/// Cached once and pushed by GetClassType.
	/// </summary>
	private static Type classType = typeof(SkillGrid);

	// <summary>
	// Registers the table in the Lua State.
	// </summary>
	// <param name="L">The Lua State pointer.</param>
	public static void Register(IntPtr L) 
	{
		// "__eq" is a metamethod, so the == operator in Lua runs Lua_Eq for these objects.
		LuaMethod[] lua_methods = new LuaMethod[]
		{
			new LuaMethod("GetSkillGrid", GetSkillGrid),
			new LuaMethod("Awake", Awake),
			new LuaMethod("New", _CreateSkillGrid),
			new LuaMethod("GetClassType", GetClassType),

			new LuaMethod("__eq", Lua_Eq),
		};
		// A null getter makes the field write-only from Lua.
		LuaField[] lua_fields = new LuaField[]
		{
			new LuaField("SkillID", get_SkillID, set_SkillID),
			new LuaField("Select", null, set_Select),
			new LuaField("IsShowName", null, set_IsShowName),
		};

		LuaScriptMgr.RegisterLib(L, "SkillGrid", typeof(SkillGrid), lua_methods, lua_fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSkillGrid(IntPtr L)
	{
		// Raises a Lua error, so calling New from script can never create a SkillGrid.
		LuaDLL.luaL_error(L, "SkillGrid class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		// Returns 1 because exactly one value was pushed.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SkillID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SkillGrid obj_SkillGrid = (SkillGrid)obj;

		// A table in slot 1 gets the "unknown member" message; any other value gets the nil-index
		// message.
		if (obj_SkillGrid == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name SkillID");
			else
				LuaDLL.luaL_error(L, "attempt to index SkillID on a nil value");
		}

		LuaScriptMgr.Push(L, obj_SkillGrid.SkillID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SkillID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SkillGrid obj_SkillGrid = (SkillGrid)obj;

		if (obj_SkillGrid == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name SkillID");
			else
				LuaDLL.luaL_error(L, "attempt to index SkillID on a nil value");
		}

		// The Lua number is cast to an integer, so for example 3.7 becomes 3.
		obj_SkillGrid.SkillID = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Select(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SkillGrid obj_SkillGrid = (SkillGrid)obj;

		if (obj_SkillGrid == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name Select");
			else
				LuaDLL.luaL_error(L, "attempt to index Select on a nil value");
		}

		obj_SkillGrid.Select = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsShowName(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		SkillGrid obj_SkillGrid = (SkillGrid)obj;

		if (obj_SkillGrid == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name IsShowName");
			else
				LuaDLL.luaL_error(L, "attempt to index IsShowName on a nil value");
		}

		obj_SkillGrid.IsShowName = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSkillGrid(IntPtr L)
	{
		// Takes no arguments because SkillGrid.GetSkillGrid is called statically.
		LuaScriptMgr.CheckArgsCount(L, 0);
		var obj = SkillGrid.GetSkillGrid();
		LuaScriptMgr.Push(L, obj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Awake(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The instance in slot 1 is type-checked against the name "SkillGrid" before Awake runs.
		SkillGrid obj = (SkillGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SkillGrid");
		obj.Awake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Values that are not UnityEngine.Object become null through "as", so two such values
		// compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == is used here, so a destroyed object compares equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
