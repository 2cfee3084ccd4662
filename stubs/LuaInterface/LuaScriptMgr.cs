// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): the script manager that owns
// a LuaState, and the static helpers the *Wrap classes call to register classes and to move
// values between C# and the Lua stack of the L they are given.
using System;
using System.IO;
using KeraLua;
using LuaInterface;
using LuaFunction = LuaInterface.LuaFunction;
using UnityEngine;

public class LuaScriptMgr
{
    /// <summary>
    /// Reads a script by the name DoFile is given (e.g. "logic/BagPanel"); null when there is none.
    /// The game sets it to its own script folders; by default the name is a file path.
    /// </summary>
    public static Func<string, byte[]> FileLoader = ReadFile;

    public LuaState lua;

    public LuaScriptMgr()
    {
        lua = new LuaState();
    }

    /// <summary>Readies the state for scripts. The state is complete when made, so nothing is left to do.</summary>
    public void Start()
    {
    }

    public object[] DoFile(string fileName)
    {
        byte[] bytes = FileLoader(fileName);
        if (bytes == null)
        {
            throw new LuaScriptException("cannot open Lua file " + fileName);
        }
        return lua.DoBuffer(bytes, "@" + fileName);
    }

    /// <summary>
    /// Calls the function at a dotted global path, e.g. "BagPanel.Show", and returns its results;
    /// null when there is no such function.
    /// </summary>
    public object[] CallLuaFunction(string name, params object[] args)
    {
        LuaFunction func = lua.GetFunction(name);
        if (func == null)
        {
            return null;
        }
        try
        {
            return func.Call(args);
        }
        finally
        {
            func.Dispose();
        }
    }

    static byte[] ReadFile(string name)
    {
        string path = name.EndsWith(".lua") ? name : name + ".lua";
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    static ObjectTranslator Translator(IntPtr L)
    {
        return LuaState.Get(L).translator;
    }

    #region Registration

    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        Translator(L).RegisterLib(L, libName, t, regs, fields, baseType);
    }

    /// <summary>A library of functions only; for an enum, its names read as the enum's values.</summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs)
    {
        Translator(L).RegisterLib(L, libName, t, regs, null, null);
    }

    #endregion

    #region Arguments

    /// <summary>Raises a Lua error when the call did not get exactly count arguments.</summary>
    public static void CheckArgsCount(IntPtr L, int count)
    {
        int top = LuaDLL.lua_gettop(L);
        if (top != count)
        {
            LuaDLL.luaL_error(L, string.Format("no overload for method '{0}' takes '{1}' arguments", Translator(L).currentName, top));
        }
    }

    public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
    {
        ObjectTranslator translator = Translator(L);
        for (int i = 0; i < types.Length; i++)
        {
            if (!translator.CheckType(L, begin + i, types[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The C# object of a userdata, a number as double, a string, a bool; null for nil and for a
    /// plain table (so a field read on a class table is told apart from one on an object).
    /// </summary>
    public static object GetLuaObject(IntPtr L, int stackPos)
    {
        if (LuaState.Api(L).Type(stackPos) == LuaType.Table)
        {
            return null;
        }
        return Translator(L).ToObject(L, stackPos);
    }

    public static object GetVarObject(IntPtr L, int stackPos)
    {
        return Translator(L).ToObject(L, stackPos);
    }

    public static object GetNetObject(IntPtr L, int stackPos, Type type)
    {
        return Translator(L).ToType(L, stackPos, type);
    }

    public static object GetUnityObject(IntPtr L, int stackPos, Type type)
    {
        return Translator(L).ToType(L, stackPos, type);
    }

    /// <summary>The object a method is called on; a Lua error when it is missing.</summary>
    public static object GetNetObjectSelf(IntPtr L, int stackPos, string type)
    {
        object o = Translator(L).GetObject(L, stackPos);
        if (o == null)
        {
            LuaDLL.luaL_error(L, string.Format("object is nil, cannot call a method of {0}", type));
        }
        return o;
    }

    /// <summary>The engine object a method is called on; a Lua error when it is missing or destroyed.</summary>
    public static object GetUnityObjectSelf(IntPtr L, int stackPos, string type)
    {
        object o = Translator(L).GetObject(L, stackPos);
        if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null))
        {
            LuaDLL.luaL_error(L, string.Format("object is nil or destroyed, cannot call a method of {0}", type));
        }
        return o;
    }

    public static double GetNumber(IntPtr L, int stackPos)
    {
        Lua lua = LuaState.Api(L);
        if (!lua.IsNumber(stackPos))
        {
            LuaDLL.luaL_error(L, string.Format("argument {0}: number expected, got {1}", stackPos, Translator(L).Describe(L, stackPos)));
        }
        return lua.ToNumber(stackPos);
    }

    public static bool GetBoolean(IntPtr L, int stackPos)
    {
        return LuaState.Api(L).ToBoolean(stackPos);
    }

    /// <summary>A string or number as text, an object's ToString, null for nil.</summary>
    public static string GetString(IntPtr L, int stackPos)
    {
        Lua lua = LuaState.Api(L);
        switch (lua.Type(stackPos))
        {
            case LuaType.None:
            case LuaType.Nil:
                return null;
            case LuaType.String:
                return (string)Translator(L).ToObject(L, stackPos);
            case LuaType.Number:
                return lua.IsInteger(stackPos) ? lua.ToInteger(stackPos).ToString() : lua.ToNumber(stackPos).ToString(System.Globalization.CultureInfo.InvariantCulture);
            case LuaType.Boolean:
                return lua.ToBoolean(stackPos) ? "true" : "false";
            default:
                object o = Translator(L).GetObject(L, stackPos);
                return o == null ? null : o.ToString();
        }
    }

    public static string GetLuaString(IntPtr L, int stackPos)
    {
        LuaType type = LuaState.Api(L).Type(stackPos);
        if (type == LuaType.Table || type == LuaType.Function || type == LuaType.Thread)
        {
            LuaDLL.luaL_error(L, string.Format("argument {0}: string expected, got {1}", stackPos, Translator(L).Describe(L, stackPos)));
        }
        return GetString(L, stackPos);
    }

    /// <summary>The Lua function at the position, null for nil; a Lua error for any other value.</summary>
    public static LuaFunction GetLuaFunction(IntPtr L, int stackPos)
    {
        LuaType type = LuaState.Api(L).Type(stackPos);
        if (type == LuaType.Nil || type == LuaType.None)
        {
            return null;
        }
        if (type != LuaType.Function)
        {
            LuaDLL.luaL_error(L, string.Format("argument {0}: function expected, got {1}", stackPos, Translator(L).Describe(L, stackPos)));
        }
        return (LuaFunction)Translator(L).ToObject(L, stackPos);
    }

    public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
    {
        return GetLuaFunction(L, stackPos);
    }

    /// <summary>A Lua table of numbers (or a byte string, or a pushed array) as an array.</summary>
    public static T[] GetArrayNumber<T>(IntPtr L, int stackPos)
    {
        return (T[])Translator(L).ToArray(L, stackPos, typeof(T));
    }

    public static T[] GetArrayObject<T>(IntPtr L, int stackPos)
    {
        return (T[])Translator(L).ToArray(L, stackPos, typeof(T));
    }

    /// <summary>A table with x, y, z (as Push makes it) or a pushed Vector3.</summary>
    public static Vector3 GetVector3(IntPtr L, int stackPos)
    {
        Lua lua = LuaState.Api(L);
        if (lua.Type(stackPos) == LuaType.Table)
        {
            return new Vector3(Field(lua, stackPos, "x"), Field(lua, stackPos, "y"), Field(lua, stackPos, "z"));
        }
        object o = Translator(L).GetObject(L, stackPos);
        if (!(o is Vector3))
        {
            LuaDLL.luaL_error(L, string.Format("argument {0}: Vector3 expected, got {1}", stackPos, Translator(L).Describe(L, stackPos)));
        }
        return (Vector3)o;
    }

    public static Vector2 GetVector2(IntPtr L, int stackPos)
    {
        Lua lua = LuaState.Api(L);
        if (lua.Type(stackPos) == LuaType.Table)
        {
            return new Vector2(Field(lua, stackPos, "x"), Field(lua, stackPos, "y"));
        }
        object o = Translator(L).GetObject(L, stackPos);
        if (!(o is Vector2))
        {
            LuaDLL.luaL_error(L, string.Format("argument {0}: Vector2 expected, got {1}", stackPos, Translator(L).Describe(L, stackPos)));
        }
        return (Vector2)o;
    }

    static float Field(Lua lua, int table, string name)
    {
        lua.PushString(name);
        lua.RawGet(table < 0 ? table - 1 : table);
        float value = (float)lua.ToNumber(-1);
        lua.Pop(1);
        return value;
    }

    #endregion

    #region Results

    /// <summary>
    /// Pushes a value as Lua sees it: nil, booleans, numbers and strings as themselves, Vector2/3
    /// as tables with x, y (z), a LuaFunction as its function, anything else as an object.
    /// </summary>
    public static void Push(IntPtr L, object o)
    {
        Translator(L).Push(L, o);
    }

    public static void PushVarObject(IntPtr L, object o)
    {
        Translator(L).Push(L, o);
    }

    /// <summary>Pushes the object as a userdata whatever its type.</summary>
    public static void PushObject(IntPtr L, object o)
    {
        Translator(L).PushObject(L, o);
    }

    /// <summary>Pushes a value type (e.g. a DateTime) as a userdata.</summary>
    public static void PushValue(IntPtr L, object o)
    {
        Translator(L).PushObject(L, o);
    }

    /// <summary>Pushes an array as a new Lua table holding its elements at 1..n (nil for null).</summary>
    public static void PushArray(IntPtr L, Array array)
    {
        Lua lua = LuaState.Api(L);
        if (array == null)
        {
            lua.PushNil();
            return;
        }
        ObjectTranslator translator = Translator(L);
        lua.CreateTable(array.Length, 0);
        for (int i = 0; i < array.Length; i++)
        {
            translator.Push(L, array.GetValue(i));
            lua.RawSetInteger(-2, i + 1);
        }
    }

    #endregion
}
