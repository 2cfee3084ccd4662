/*
 * Exposes the EquipGrid component to Lua. Register builds tables of native callbacks and passes
 * them to LuaScriptMgr.RegisterLib under the name "EquipGrid", with MonoBehaviour as the base
 * type. Each callback reads its arguments from the Lua stack, calls the matching EquipGrid member,
 * pushes any result, and returns how many values it pushed. Property callbacks take the object at
 * stack index 1, and setters take the new value at index 3. Method callbacks first enforce an
 * exact argument count.
 */
using LuaInterface;

 public class EquipGridWrap {
	 public EquipGridWrap() { }
	/// <summary>
	/// Cached once so that GetClassType can push the same Type object on every call.
	/// </summary>
	static System.Type classType = typeof(EquipGrid);

	public static void Register(System.IntPtr L) {
		// Each string is the name Lua code calls. "New" is bound to a callback that always raises
		// an error, and "__eq" is the equality metamethod.
		LuaMethod[] regs = new LuaMethod[]{
			new LuaMethod("GetEquipGrid", GetEquipGrid),
			new LuaMethod("Awake", Awake),
			new LuaMethod("isShowRedPoint", isShowRedPoint),
			new LuaMethod("OnDestroy", OnDestroy),
			new LuaMethod("Clear", Clear),
			new LuaMethod("New", _CreateEquipGrid),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// SetBgSelectScale has no getter, so Lua code can assign it but cannot read it.
		LuaField[] fields = new LuaField[]{
			new LuaField("Level", get_Level, set_Level),
			new LuaField("Select", get_Select, set_Select),
			new LuaField("SetBgSelectScale", null, set_SetBgSelectScale),
			new LuaField("ItemID", get_ItemID, set_ItemID),
			new LuaField("Info", get_Info, set_Info),
		};

		LuaScriptMgr.RegisterLib(L, "EquipGrid", typeof(EquipGrid), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateEquipGrid(System.IntPtr L) {
		// luaL_error raises a Lua error and does not return normally, so the return below is not
		// reached in standard Lua.
		LuaDLL.luaL_error(L, "EquipGrid class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Level(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		// A table at index 1 is reported as an unknown member name. Any other value is reported as
		// indexing nil. Because luaL_error does not return, the dereference after this block only
		// runs when obj is non-null.
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Level");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Level on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Level);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Select(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Select");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Select on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Select);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ItemID(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name ItemID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index ItemID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ItemID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Info(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Info");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Info on a nil value");
			}
		}
		// Info goes through PushObject rather than the typed Push overloads used for the other
		// getters.
		LuaScriptMgr.PushObject(L, obj.Info);

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Level(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Level");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Level on a nil value");
			}
		}
		// The stack holds object, key, value, so the value is at index 3. Level is read from Lua
		// as a string.
		obj.Level = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Select(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Select");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Select on a nil value");
			}
		}
		obj.Select = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SetBgSelectScale(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name SetBgSelectScale");
			} else {
				LuaDLL.luaL_error(L, "attempt to index SetBgSelectScale on a nil value");
			}
		}
		// The Lua number is a double and is narrowed to float here.
		obj.SetBgSelectScale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ItemID(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;

		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name ItemID");
			} else {
				LuaDLL.luaL_error(L, "attempt to index ItemID on a nil value");
			}
		}

		// The cast truncates toward zero, so 3.9 becomes 3 and -2.5 becomes -2.
		obj.ItemID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Info(System.IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		EquipGrid obj = (EquipGrid)o;
		
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name Info");
			} else {
				LuaDLL.luaL_error(L, "attempt to index Info on a nil value");
			}
		}
		// GetNetObject is given typeof(EquipItemInfo) to describe the expected type of the value
		// at index 3.
		obj.Info = (EquipItemInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(EquipItemInfo));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEquipGrid(System.IntPtr L) {
		// This is a static call and takes no Lua arguments.
		LuaScriptMgr.CheckArgsCount(L, 0);
		EquipGrid o = EquipGrid.GetEquipGrid();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Awake(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The receiver at index 1 is fetched as a Unity object of type EquipGrid.
		EquipGrid obj = (EquipGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "EquipGrid");
		obj.Awake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isShowRedPoint(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		EquipGrid obj = (EquipGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "EquipGrid");
		// The second argument is read as a Lua boolean.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.isShowRedPoint(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDestroy(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		EquipGrid obj = (EquipGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "EquipGrid");
		obj.OnDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		EquipGrid obj = (EquipGrid)LuaScriptMgr.GetUnityObjectSelf(L, 1, "EquipGrid");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The `as` cast turns any value that is not a UnityEngine.Object into null. The == on the
		// next line is Unity's overloaded operator, so a destroyed object compares equal to null.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
