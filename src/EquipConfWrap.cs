/// <summary>
/// Exposes EquipConf to Lua scripts by registering a library named "EquipConf" whose method table
/// (Read, New, GetClassType) and field table map Lua names to the static callbacks below. Each
/// callback receives the Lua state pointer, reads its arguments from the Lua stack, and works on
/// the EquipConf instance found in stack slot 1 where one is needed. Each callback returns the
/// number of values it pushed back to Lua. The seven fields each get a getter that pushes the
/// member and a setter that reads the new value from slot 3. The setters convert numbers to int for
/// id, upgrade_level and id_next_level, and take strings for name, attribute, upgrade_material and
/// upgrade_change.
/// </summary>
public class EquipConfWrap
{
	/// <summary>
	/// The constructor does nothing, because every callback and the registration itself are static
	/// and never touch a wrapper instance.
	/// </summary>
	public EquipConfWrap()
	{
	}

	/// <summary>
	/// Cached once when the class is first used, so GetClassType pushes the same Type object on
	/// every call instead of evaluating typeof each time.
	/// </summary>
	private static System.Type classType = typeof(EquipConf);

	/// <summary>
	/// Binds the Lua-visible names to the callbacks in this class. The Lua name "New" maps to
	/// _CreateEquipConf, so scripts construct objects with EquipConf.New() rather than by the C#
	/// method name.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "EquipConf", typeof(EquipConf), new LuaMethod[] 
		{
			new LuaMethod("Read", new LuaInterface.LuaCSFunction(EquipConfWrap.Read)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(EquipConfWrap._CreateEquipConf)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(EquipConfWrap.GetClassType)),
		}, new LuaField[] 
		{
			new LuaField("id", new LuaInterface.LuaCSFunction(EquipConfWrap.get_id), new LuaInterface.LuaCSFunction(EquipConfWrap.set_id)),
			new LuaField("name", new LuaInterface.LuaCSFunction(EquipConfWrap.get_name), new LuaInterface.LuaCSFunction(EquipConfWrap.set_name)),
			new LuaField("upgrade_level", new LuaInterface.LuaCSFunction(EquipConfWrap.get_upgrade_level), new LuaInterface.LuaCSFunction(EquipConfWrap.set_upgrade_level)),
			new LuaField("attribute", new LuaInterface.LuaCSFunction(EquipConfWrap.get_attribute), new LuaInterface.LuaCSFunction(EquipConfWrap.set_attribute)),
			new LuaField("id_next_level", new LuaInterface.LuaCSFunction(EquipConfWrap.get_id_next_level), new LuaInterface.LuaCSFunction(EquipConfWrap.set_id_next_level)),
			new LuaField("upgrade_material", new LuaInterface.LuaCSFunction(EquipConfWrap.get_upgrade_material), new LuaInterface.LuaCSFunction(EquipConfWrap.set_upgrade_material)),
			new LuaField("upgrade_change", new LuaInterface.LuaCSFunction(EquipConfWrap.get_upgrade_change), new LuaInterface.LuaCSFunction(EquipConfWrap.set_upgrade_change)),
		}, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateEquipConf(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments on the stack, so a script call EquipConf.New()
		// arrives with a count of 0.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// Only the zero-argument form is accepted. For example, EquipConf.New(5) has a count of 1
		// and goes to the error branch.
		if (count == 0)
		{
			EquipConf obj = new EquipConf();
			// The new object is pushed onto the Lua stack, and the returned 1 tells Lua that one
			// result is waiting.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Any argument count other than zero is reported as a Lua error carrying this message.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: EquipConf.New");
		}

		// No value was pushed on this path, so the result count is 0.
		return 0;
	}

	/// <summary>
	/// Push the type to lua, push the static type EquipConf
	/// Avoid new object when frequent call typeof
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		// One value, the cached Type, was pushed.
		return 1;
	}


    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_id(System.IntPtr L)
    {
        // Slot 1 holds the object being indexed, for example obj in the script expression obj.id.
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        // A null result passes through the cast unchanged. A non-null object of another type
        // throws InvalidCastException here, before the null check runs.
        EquipConf o = (EquipConf)obj;

        // A null here means slot 1 did not yield an EquipConf, so the member cannot be read.
        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            // The message depends on what the script indexed. A plain Lua table gets "unknown
            // member name", while nil or any other non-table value gets the nil-index message.
            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name id");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index id on a nil value");
            }
        }

        // The int id is pushed as one Lua value, and the callback reports one result.
        LuaScriptMgr.Push(L, o.id);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_name(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name name");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index name on a nil value");
            }
        }

        // The name string is pushed as it is stored on the object.
        LuaScriptMgr.Push(L, o.name);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_upgrade_level(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name upgrade_level");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index upgrade_level on a nil value");
            }
        }

        // Pushes the stored int upgrade level.
        LuaScriptMgr.Push(L, o.upgrade_level);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_attribute(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name attribute");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index attribute on a nil value");
            }
        }

        // Pushes the attribute string.
        LuaScriptMgr.Push(L, o.attribute);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_id_next_level(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name id_next_level");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index id_next_level on a nil value");
            }
        }

        // Pushes the stored int id_next_level.
        LuaScriptMgr.Push(L, o.id_next_level);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_upgrade_material(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name upgrade_material");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index upgrade_material on a nil value");
            }
        }

        // Pushes the upgrade_material string.
        LuaScriptMgr.Push(L, o.upgrade_material);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_upgrade_change(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name upgrade_change");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index upgrade_change on a nil value");
            }
        }

        // Pushes the upgrade_change string, the last of the seven getters.
        LuaScriptMgr.Push(L, o.upgrade_change);
        
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_id(System.IntPtr L)
    {
        // Setters also take the target object from slot 1. Slot 2 holds the key and is not read,
        // because each setter already knows which member it writes.
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name id");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index id on a nil value");
            }
        }

        // The new value is read from slot 3 as a Lua number and cast to int, which truncates
        // toward zero. For example, 3.7 becomes 3 and -2.5 becomes -2.
        o.id = (int)LuaScriptMgr.GetNumber(L, 3);
        
        // An assignment produces no Lua results, so each setter returns 0.
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_name(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name name");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index name on a nil value");
            }
        }

        // The string in slot 3 replaces name.
        o.name = LuaScriptMgr.GetString(L, 3);
        
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_upgrade_level(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name upgrade_level");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index upgrade_level on a nil value");
            }
        }

        // Same conversion as set_id. For example, a script assigning 5 stores 5, while 5.9 stores
        // 5.
        o.upgrade_level = (int)LuaScriptMgr.GetNumber(L, 3);
        
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_attribute(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name attribute");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index attribute on a nil value");
            }
        }

        // The string in slot 3 replaces attribute.
        o.attribute = LuaScriptMgr.GetString(L, 3);
        
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_id_next_level(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name id_next_level");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index id_next_level on a nil value");
            }
        }

        // The number in slot 3 is truncated to int before it is stored.
        o.id_next_level = (int)LuaScriptMgr.GetNumber(L, 3);
        
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_upgrade_material(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name upgrade_material");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index upgrade_material on a nil value");
            }
        }

        // The string in slot 3 replaces upgrade_material.
        o.upgrade_material = LuaScriptMgr.GetString(L, 3);
        
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_upgrade_change(System.IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        
        EquipConf o = (EquipConf)obj;

        if (o == null)
        {
            LuaInterface.LuaTypes type = LuaInterface.LuaDLL.lua_type(L, 1);

            if (type == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name upgrade_change");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index upgrade_change on a nil value");
            }
        }

        // The string in slot 3 replaces upgrade_change.
        o.upgrade_change = LuaScriptMgr.GetString(L, 3);
        
        return 0;
    }

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Read(System.IntPtr L)
	{
        // Read expects exactly three stack values: the instance from a method-style call such as
        // conf:Read(bytes, util), followed by the two arguments.
        LuaScriptMgr.CheckArgsCount(L, 3);
		// Slot 1 must be an EquipConf instance. The type name is given so a wrong value can be
		// reported under that name.
		EquipConf obj = (EquipConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "EquipConf");
		// The Lua value in slot 2 is converted into a byte array, with each element read as a
		// number and cast to byte.
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		// Slot 3 must hold a BinayUtil object, which is passed through to EquipConf.Read together
		// with the byte array.
		BinayUtil arg1 = (BinayUtil)LuaScriptMgr.GetNetObject(L, 3, typeof(BinayUtil));
		// EquipConf.Read does the actual work, and nothing it produces is pushed back to Lua.
		obj.Read(arg0,arg1);
		// No values are returned to the script.
		return 0;
	}
}
