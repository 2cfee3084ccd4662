/*
 * Exposes EquipItemInfo to Lua scripts as a library named EquipItemInfo. Register hands the Lua
 * runtime a constructor, a type query and eight fields, and each field is backed by a getter and a
 * setter defined below. Every getter and setter takes its target object from Lua stack slot 1.
 * When that slot holds no EquipItemInfo, it raises a Lua error whose message depends on whether
 * the slot is a table. Getters push one value and return 1, while setters read the new value from
 * slot 3, assign it and return 0.
 */
using System;
using LuaInterface;

public class EquipItemInfoWrap
{
    /// <summary>
    /// Scripts see the string names in these tables, not the C# method names, so renaming a handler
    /// method does not change what scripts call.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // New maps to the constructor wrapper and GetClassType to the type query; neither reads an
        // existing instance from the stack.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("New", _CreateEquipItemInfo),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Each entry pairs a Lua field name with its getter and setter, so scripts must use
        // exactly these spellings, including the mixed casing of refiningLevel, heroID and the can
        // flags.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("strengthen_level", get_strengthen_level, set_strengthen_level),
            new LuaField("upgrade_level", get_upgrade_level, set_upgrade_level),
            new LuaField("jewel_slots", get_jewel_slots, set_jewel_slots),
            new LuaField("refiningLevel", get_refiningLevel, set_refiningLevel),
            new LuaField("heroID", get_heroID, set_heroID),
            new LuaField("canStrengthen", get_canStrengthen, set_canStrengthen),
            new LuaField("canUpGrade", get_canUpGrade, set_canUpGrade),
            new LuaField("canInset", get_canInset, set_canInset),
        };

        // The final argument passes typeof(ItemInfo) alongside the EquipItemInfo type itself,
        // naming ItemInfo as the parent type for this library.
        LuaScriptMgr.RegisterLib(L, "EquipItemInfo", typeof(EquipItemInfo), regs, fields, typeof(ItemInfo));
    }

    /// <summary>
    /// The attribute marks the static method as a callback that native Lua code may invoke, which
    /// ahead-of-time compiled Unity builds require.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateEquipItemInfo(IntPtr L)
    {
        // lua_gettop returns how many arguments the script passed to New, and only a count of
        // exactly one is accepted.
        int count = LuaDLL.lua_gettop(L);

        if (count == 1)
        {
            // Slot 1 is fetched as a ByteArray, the EquipItemInfo constructor builds the instance
            // from it, and PushObject returns that instance to Lua as the single result.
            ByteArray arg0 = (ByteArray)LuaScriptMgr.GetNetObject(L, 1, typeof(ByteArray));
            EquipItemInfo obj = new EquipItemInfo(arg0);
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
            // Any other argument count, zero included, raises a Lua error naming
            // EquipItemInfo.New.
            LuaDLL.luaL_error(L, "invalid arguments to method: EquipItemInfo.New");
        }

        // Reports no results on the error path.
        return 0;
    }

    /// <summary>
    /// Computed once, so GetClassType pushes the same Type object on every call.
    /// </summary>
    static Type classType = typeof(EquipItemInfo);

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// All eight getters follow this pattern: GetLuaObject maps slot 1 to its C# object, and a null
    /// result leads to a Lua error instead of a field read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_strengthen_level(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            // A table in slot 1 that is not an EquipItemInfo gets the unknown-member message,
            // while nil or any other non-table value gets the nil-index message.
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name strengthen_level");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index strengthen_level on a nil value");
            }
        }

        // Returning 1 tells Lua that exactly one result, the level, is on the stack.
        LuaScriptMgr.Push(L, obj.strengthen_level);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_upgrade_level(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name upgrade_level");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index upgrade_level on a nil value");
            }
        }

        // Same receiver check as strengthen_level; only the member read and the field name in the
        // messages differ.
        LuaScriptMgr.Push(L, obj.upgrade_level);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_jewel_slots(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name jewel_slots");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index jewel_slots on a nil value");
            }
        }

        // Uses PushObject rather than Push, handing the List<Int32> to Lua as a C# object instead
        // of as a plain number or boolean.
        LuaScriptMgr.PushObject(L, obj.jewel_slots);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_refiningLevel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name refiningLevel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index refiningLevel on a nil value");
            }
        }

        // refiningLevel is a UInt32 member and reaches Lua as a number.
        LuaScriptMgr.Push(L, obj.refiningLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_heroID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name heroID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index heroID on a nil value");
            }
        }

        // heroID is a UInt64 member pushed through the same Push call as the smaller integer
        // fields.
        LuaScriptMgr.Push(L, obj.heroID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_canStrengthen(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canStrengthen");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canStrengthen on a nil value");
            }
        }

        // Boolean flags push as Lua booleans, so scripts can test them directly in conditions.
        LuaScriptMgr.Push(L, obj.canStrengthen);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_canUpGrade(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canUpGrade");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canUpGrade on a nil value");
            }
        }

        // Same pattern as canStrengthen, reading the canUpGrade flag.
        LuaScriptMgr.Push(L, obj.canUpGrade);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_canInset(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canInset");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canInset on a nil value");
            }
        }

        // Last of the getters; reads the canInset flag the same way.
        LuaScriptMgr.Push(L, obj.canInset);
        return 1;
    }

    /// <summary>
    /// All eight setters follow this pattern: the receiver check matches the getters, the new value
    /// is read from slot 3, and slot 2 is not read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_strengthen_level(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name strengthen_level");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index strengthen_level on a nil value");
            }
        }

        // The explicit Int32 cast truncates a fractional number toward zero, so 3.7 assigned from
        // Lua is stored as 3.
        obj.strengthen_level = (Int32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_upgrade_level(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name upgrade_level");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index upgrade_level on a nil value");
            }
        }

        // The same truncating cast applies here; for example, -2.5 becomes -2.
        obj.upgrade_level = (Int32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_jewel_slots(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name jewel_slots");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index jewel_slots on a nil value");
            }
        }

        // The member is replaced as a whole by the object fetched from slot 3 as a List<Int32>;
        // existing entries are not merged with the new ones.
        obj.jewel_slots = (System.Collections.Generic.List<Int32>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<Int32>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_refiningLevel(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name refiningLevel");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index refiningLevel on a nil value");
            }
        }

        // The UInt32 cast drops any fractional part, so 12.9 is stored as 12.
        obj.refiningLevel = (UInt32)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_heroID(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name heroID");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index heroID on a nil value");
            }
        }

        // If the Lua number arrives as a double, integers above 2^53 cannot all be represented, so
        // an id such as 2^53 + 1 is stored as 2^53.
        obj.heroID = (UInt64)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_canStrengthen(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canStrengthen");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canStrengthen on a nil value");
            }
        }

        // GetBoolean reads slot 3 as the new flag value, and the two setters below use the same
        // call.
        obj.canStrengthen = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_canUpGrade(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canUpGrade");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canUpGrade on a nil value");
            }
        }

        // Same as canStrengthen, writing the canUpGrade flag.
        obj.canUpGrade = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_canInset(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        EquipItemInfo obj = (EquipItemInfo)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name canInset");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index canInset on a nil value");
            }
        }

        // Last of the setters; writes the canInset flag from slot 3 and pushes no results.
        obj.canInset = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }
}
