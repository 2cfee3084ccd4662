/*
 * Exposes ItemConf to Lua scripts as a library named "ItemConf": Register hands a method table and
 * a field table to LuaScriptMgr.RegisterLib, and Lua code then calls the static callbacks below.
 * The get_/set_ pairs back field access on an ItemConf object from Lua. Getters read the object
 * from stack slot 1 and push one value. Setters read the object from slot 1 and the new value from
 * slot 3. New builds an instance, GetClassType pushes the cached Type, and Read forwards a byte
 * array and a BinayUtil to ItemConf.Read.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own; all members are static except the empty constructor, and classType is
/// the only field.
/// </summary>
public class ItemConfWrap
{
    public ItemConfWrap()
    {
    }

    /// <summary>
    /// Cached once when the class initializes so that GetClassType can push the same Type object on
    /// every call.
    /// </summary>
    private static Type classType = typeof(ItemConf);

    /// <summary>
    /// Must run against a given Lua state before scripts can use ItemConf there. Each name in regs
    /// or fields becomes a member that Lua can call or index, so renaming a string here changes the
    /// script-facing API.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // Methods callable from Lua; "New" maps to _CreateItemConf, so scripts write
        // ItemConf.New() rather than a constructor call.
        LuaMethod[] regs = new LuaMethod[]{
            new LuaMethod("Read", Read),
            new LuaMethod("New", _CreateItemConf),
            new LuaMethod("GetClassType", GetClassType)
        };

        // Thirteen fields, each pairing a getter with a setter. Adding a field to ItemConf needs a
        // new entry here plus matching get_/set_ callbacks, or Lua cannot see it.
        LuaField[] fields = new LuaField[]{
            new LuaField("ID", get_ID, set_ID),
            new LuaField("Name", get_Name, set_Name),
            new LuaField("Type", get_Type, set_Type),
            new LuaField("MaxNum", get_MaxNum, set_MaxNum),
            new LuaField("IsForSell", get_IsForSell, set_IsForSell),
            new LuaField("Price", get_Price, set_Price),
            new LuaField("Quality", get_Quality, set_Quality),
            new LuaField("UseLevel", get_UseLevel, set_UseLevel),
            new LuaField("Icon", get_Icon, set_Icon),
            new LuaField("Desc", get_Desc, set_Desc),
            new LuaField("UseType", get_UseType, set_UseType),
            new LuaField("DropConfList", get_DropConfList, set_DropConfList),
            new LuaField("HeroId", get_HeroId, set_HeroId),
        };

        // Passes typeof(System.Object) as the base type for the registered library.
        LuaScriptMgr.RegisterLib(L, "ItemConf", typeof(ItemConf), regs, fields, typeof(System.Object));
    }

    /// <summary>
    /// Lua-side constructor. It accepts only a call with no arguments and returns one value, the
    /// new object.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateItemConf(IntPtr L)
    {        
        // lua_gettop gives the number of values on the stack, which for this callback is the
        // argument count: ItemConf.New() gives 0, and ItemConf.New(5) gives 1.
        int count = LuaDLL.lua_gettop(L);

        // Only the zero-argument form is supported, matching the parameterless ItemConf
        // constructor.
        if (count == 0)
        {
            ItemConf obj = new ItemConf();
            // The object is pushed with PushObject, and the return value 1 tells Lua that one
            // result sits on the stack.
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        // Any nonzero argument count ends here and raises a Lua error naming ItemConf.New; the
        // return 0 below follows the lua_CFunction convention of a result count.
        LuaDLL.luaL_error(L, "invalid arguments to method: ItemConf.New");
        return 0;
    }

    /// <summary>
    /// Needs no arguments and ignores the stack contents.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
		// Pushes the cached Type from classType, so repeated calls hand back the same Type object.
		LuaScriptMgr.Push(L, classType);
		return 1;
    }

    /// <summary>
    /// Getter for ID. Every get_ callback below follows the same three steps: fetch the object from
    /// slot 1, raise a Lua error if it is null, then push the field and return 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ID(IntPtr L)
    {
        // Slot 1 holds the value being indexed. A null result means no ItemConf was found there.
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        // The cast assumes slot 1 holds an ItemConf or nothing; a non-null object of another type
        // would make the cast throw an InvalidCastException.
        ItemConf o = (ItemConf)obj;

        // The null case picks its message from the Lua type of slot 1. A plain table gets "unknown
        // member name", and anything else, such as nil, gets "attempt to index ... on a nil
        // value".
        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name ID");
            else
                LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
        }
        // Pushes the int value; a return value of 1 is the number of results handed back to Lua.
        LuaScriptMgr.Push(L, o.ID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Name(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Name");
            else
                LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
        }
        // Name is pushed as a string; the set_Name counterpart reads it back with GetString.
        LuaScriptMgr.Push(L, o.Name);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Type(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Type");
            else
                LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
        }
        LuaScriptMgr.Push(L, o.Type);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MaxNum(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name MaxNum");
            else
                LuaDLL.luaL_error(L, "attempt to index MaxNum on a nil value");
        }
        LuaScriptMgr.Push(L, o.MaxNum);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsForSell(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name IsForSell");
            else
                LuaDLL.luaL_error(L, "attempt to index IsForSell on a nil value");
        }
        // IsForSell is pushed as a Lua boolean and written back by set_IsForSell through
        // GetBoolean.
        LuaScriptMgr.Push(L, o.IsForSell);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Price(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Price");
            else
                LuaDLL.luaL_error(L, "attempt to index Price on a nil value");
        }
        LuaScriptMgr.Push(L, o.Price);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Quality(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Quality");
            else
                LuaDLL.luaL_error(L, "attempt to index Quality on a nil value");
        }
        LuaScriptMgr.Push(L, o.Quality);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_UseLevel(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name UseLevel");
            else
                LuaDLL.luaL_error(L, "attempt to index UseLevel on a nil value");
        }
        LuaScriptMgr.Push(L, o.UseLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Icon(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Icon");
            else
                LuaDLL.luaL_error(L, "attempt to index Icon on a nil value");
        }
        LuaScriptMgr.Push(L, o.Icon);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Desc(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Desc");
            else
                LuaDLL.luaL_error(L, "attempt to index Desc on a nil value");
        }
        LuaScriptMgr.Push(L, o.Desc);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_UseType(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name UseType");
            else
                LuaDLL.luaL_error(L, "attempt to index UseType on a nil value");
        }
        LuaScriptMgr.Push(L, o.UseType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DropConfList(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name DropConfList");
            else
                LuaDLL.luaL_error(L, "attempt to index DropConfList on a nil value");
        }
        // DropConfList is pushed with PushObject, the same call New uses for a fresh ItemConf,
        // unlike the Push overloads used for the scalar fields. set_DropConfList expects a
        // List<ItemDropConf> when the value is assigned back.
        LuaScriptMgr.PushObject(L, o.DropConfList);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_HeroId(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name HeroId");
            else
                LuaDLL.luaL_error(L, "attempt to index HeroId on a nil value");
        }
        LuaScriptMgr.Push(L, o.HeroId);
        return 1;
    }

    /// <summary>
    /// Setter for ID. Every set_ callback repeats the getter's null check on slot 1, then takes the
    /// new value from slot 3 and returns 0 because it pushes nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ID(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name ID");
            else
                LuaDLL.luaL_error(L, "attempt to index ID on a nil value");
        }
        // Slot 3 carries the assigned value; this code leaves slot 2 unread. The number is cast to
        // int, which truncates toward zero, so 3.9 is stored as 3 and -2.5 as -2. ID, Type,
        // MaxNum, Price, Quality, UseLevel, Icon, UseType and HeroId are set the same way.
        o.ID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Name(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Name");
            else
                LuaDLL.luaL_error(L, "attempt to index Name on a nil value");
        }
        // Name is taken as a string from slot 3 with GetString rather than as a number.
        o.Name = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Type(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Type");
            else
                LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
        }
        o.Type = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_MaxNum(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name MaxNum");
            else
                LuaDLL.luaL_error(L, "attempt to index MaxNum on a nil value");
        }
        o.MaxNum = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsForSell(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name IsForSell");
            else
                LuaDLL.luaL_error(L, "attempt to index IsForSell on a nil value");
        }
        // IsForSell uses GetBoolean, the only setter that reads a boolean.
        o.IsForSell = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Price(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Price");
            else
                LuaDLL.luaL_error(L, "attempt to index Price on a nil value");
        }
        o.Price = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Quality(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Quality");
            else
                LuaDLL.luaL_error(L, "attempt to index Quality on a nil value");
        }
        o.Quality = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_UseLevel(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name UseLevel");
            else
                LuaDLL.luaL_error(L, "attempt to index UseLevel on a nil value");
        }
        o.UseLevel = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Icon(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Icon");
            else
                LuaDLL.luaL_error(L, "attempt to index Icon on a nil value");
        }
        // Icon is handled as an int, the same as the other numeric fields, so a fractional value
        // loses its fraction here as well.
        o.Icon = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Desc(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name Desc");
            else
                LuaDLL.luaL_error(L, "attempt to index Desc on a nil value");
        }
        // Desc is the second string field and is read the same way as Name.
        o.Desc = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_UseType(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name UseType");
            else
                LuaDLL.luaL_error(L, "attempt to index UseType on a nil value");
        }
        o.UseType = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DropConfList(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name DropConfList");
            else
                LuaDLL.luaL_error(L, "attempt to index DropConfList on a nil value");
        }
        // The value in slot 3 is fetched with GetNetObject, requesting List<ItemDropConf>, and
        // then cast to that list type before it is stored.
        o.DropConfList = (System.Collections.Generic.List<ItemDropConf>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<ItemDropConf>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_HeroId(IntPtr L)
    {
        object obj = LuaScriptMgr.GetLuaObject(L, 1);
        ItemConf o = (ItemConf)obj;

        if (o == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);
            if(types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name HeroId");
            else
                LuaDLL.luaL_error(L, "attempt to index HeroId on a nil value");
        }
        o.HeroId = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    /// <summary>
    /// Lua entry for ItemConf.Read, meant to be called in method form as obj:Read(bytes, util).
    /// Self fills slot 1, so the two arguments land in slots 2 and 3.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Read(IntPtr L)
    {
        // Requires exactly three stack values: the object, the byte array and the BinayUtil.
        LuaScriptMgr.CheckArgsCount(L, 3);
        // GetNetObjectSelf takes the receiver from slot 1; the "ItemConf" string is passed along
        // with it.
        ItemConf obj = (ItemConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "ItemConf");
        // Slot 2 is read as an array of bytes through GetArrayNumber, so Lua supplies the bytes in
        // a form that this call accepts.
        System.Byte[] arg0 = LuaScriptMgr.GetArrayNumber<System.Byte>(L, 2);
        // Slot 3 is fetched as a BinayUtil and cast to that type before use.
        BinayUtil arg1 = (BinayUtil)LuaScriptMgr.GetNetObject(L, 3, typeof(BinayUtil));
        // The work is delegated entirely to ItemConf.Read with the byte array and BinayUtil; this
        // callback adds no logic of its own.
        obj.Read(arg0,arg1);
        // Nothing is pushed back, so the Lua call yields no results.
        return 0;
    }
}
