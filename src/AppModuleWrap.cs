/// <summary>
/// Exposes AppModule, a MonoBehaviour subclass, to Lua through static callbacks that receive the
/// raw Lua state pointer and work on its stack. Register binds the script-visible method names and
/// the readable and writable properties to these callbacks and names MonoBehaviour as the base
/// type. The property getters and setters share one pattern: they map stack slot 1 back to the C#
/// instance, raise a Lua error when none is there, then push or assign one value. Awake, Show and
/// Hide check the argument count before forwarding to the instance. Each callback returns how many
/// values it left on the stack for Lua.
/// </summary>
public class AppModuleWrap
{
    public AppModuleWrap()
    {
    }

    /// <summary>
    /// Cached Type object handed to Lua by GetClassType, so each call pushes this same instance
    /// rather than evaluating typeof again.
    /// </summary>
    private static System.Type classType = typeof(AppModule);

    public static void Register(System.IntPtr L)
    {
        // "New" is routed to a callback that always errors, so scripts cannot construct an
        // AppModule. "__eq" supplies the equality metamethod, so == in Lua compares the wrapped
        // Unity objects instead of the Lua values.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("Awake", new LuaInterface.LuaCSFunction(Awake)),
            new LuaMethod("Show", new LuaInterface.LuaCSFunction(Show)),
            new LuaMethod("Hide", new LuaInterface.LuaCSFunction(Hide)),
            new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateAppModule)),
            new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
            new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))
        };

        // Each entry pairs a getter with a setter, so every property listed here is both readable
        // and writable from Lua.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("startCacheTime", new LuaInterface.LuaCSFunction(get_startCacheTime), new LuaInterface.LuaCSFunction(set_startCacheTime)),
            new LuaField("maxCacheTime", new LuaInterface.LuaCSFunction(get_maxCacheTime), new LuaInterface.LuaCSFunction(set_maxCacheTime)),
            new LuaField("modulePreloadGridConf", new LuaInterface.LuaCSFunction(get_modulePreloadGridConf), new LuaInterface.LuaCSFunction(set_modulePreloadGridConf)),
            new LuaField("Type", new LuaInterface.LuaCSFunction(get_Type), new LuaInterface.LuaCSFunction(set_Type)),
            new LuaField("TypeOfLuaModule", new LuaInterface.LuaCSFunction(get_TypeOfLuaModule), new LuaInterface.LuaCSFunction(set_TypeOfLuaModule)),
            new LuaField("IsNeedCache", new LuaInterface.LuaCSFunction(get_IsNeedCache), new LuaInterface.LuaCSFunction(set_IsNeedCache)),
            new LuaField("IsHide", new LuaInterface.LuaCSFunction(get_IsHide), new LuaInterface.LuaCSFunction(set_IsHide)),
            new LuaField("IsHideSelf", new LuaInterface.LuaCSFunction(get_IsHideSelf), new LuaInterface.LuaCSFunction(set_IsHideSelf)),
        };

        // The base type argument is MonoBehaviour, matching the class AppModule derives from.
        LuaScriptMgr.RegisterLib(L, "AppModule", typeof(AppModule), regs, fields, typeof(UnityEngine.MonoBehaviour));
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateAppModule(System.IntPtr L)
    {
        // Any call to AppModule.New ends here with a Lua error, so instances reach scripts only
        // when C# pushes them. luaL_error does not return, so the return below is never reached.
        LuaInterface.LuaDLL.luaL_error(L, "AppModule class does not have a constructor function");
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L)
    {
        // One value is pushed, the cached System.Type and not an instance, hence return 1.
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_startCacheTime(System.IntPtr L)
    {
        // Slot 1 holds the receiver of the property access. GetLuaObject maps it back to the C#
        // object, and a null result means nothing usable is behind it.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            // The error text depends on what slot 1 actually is. A table with no object behind it
            // gets "unknown member name startCacheTime". Anything else, such as nil, gets the
            // nil-index message.
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name startCacheTime");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index startCacheTime on a nil value");
            }
        }

        // Because luaL_error does not return, this line runs only with a non-null obj. The float
        // is pushed as one Lua number, hence return 1.
        LuaScriptMgr.Push(L, obj.startCacheTime);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_maxCacheTime(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name maxCacheTime");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index maxCacheTime on a nil value");
            }
        }

        // Same guard as get_startCacheTime. The float field goes back as a Lua number.
        LuaScriptMgr.Push(L, obj.maxCacheTime);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_modulePreloadGridConf(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name modulePreloadGridConf");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index modulePreloadGridConf on a nil value");
            }
        }

        // This member uses PushObject, while the number, string and bool members use the typed
        // Push overloads.
        LuaScriptMgr.PushObject(L, obj.modulePreloadGridConf);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_Type(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name Type");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
            }
        }

        // Casting to System.Enum selects the enum overload of Push, instead of the overloads used
        // for numbers or general objects.
        LuaScriptMgr.Push(L, (System.Enum)obj.Type);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_TypeOfLuaModule(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name TypeOfLuaModule");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index TypeOfLuaModule on a nil value");
            }
        }

        // The string field is pushed with the string overload of Push.
        LuaScriptMgr.Push(L, obj.TypeOfLuaModule);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_IsNeedCache(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name IsNeedCache");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index IsNeedCache on a nil value");
            }
        }

        // The bool fields IsNeedCache, IsHide and IsHideSelf are each pushed with the bool
        // overload of Push, using the same guard as the other getters.
        LuaScriptMgr.Push(L, obj.IsNeedCache);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_IsHide(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name IsHide");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index IsHide on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.IsHide);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_IsHideSelf(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name IsHideSelf");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index IsHideSelf on a nil value");
            }
        }

        LuaScriptMgr.Push(L, obj.IsHideSelf);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_startCacheTime(System.IntPtr L)
    {
        // Setters use the same receiver lookup and error messages as the getters, so a bad
        // receiver fails identically on read and write.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name startCacheTime");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index startCacheTime on a nil value");
            }
        }

        // Setters take the new value from slot 3 and leave slot 2 unread. GetNumber yields a
        // double that is narrowed to float, so 0.1 is stored as about 0.100000001. Nothing is
        // pushed, hence return 0.
        obj.startCacheTime = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_maxCacheTime(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name maxCacheTime");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index maxCacheTime on a nil value");
            }
        }

        // Same double-to-float narrowing as set_startCacheTime. A number beyond float range
        // becomes infinity after the cast.
        obj.maxCacheTime = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_modulePreloadGridConf(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name modulePreloadGridConf");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index modulePreloadGridConf on a nil value");
            }
        }

        // GetNetObject is asked for a ModulePreloadGridConf at slot 3, and the result is cast to
        // that type before assignment.
        obj.modulePreloadGridConf = (ModulePreloadGridConf)LuaScriptMgr.GetNetObject(L, 3, typeof(ModulePreloadGridConf));
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_Type(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name Type");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index Type on a nil value");
            }
        }

        // The cast unboxes what GetNetObject returns when asked for a ModuleEnum at slot 3.
        obj.Type = (ModuleEnum)LuaScriptMgr.GetNetObject(L, 3, typeof(ModuleEnum));
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_TypeOfLuaModule(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name TypeOfLuaModule");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index TypeOfLuaModule on a nil value");
            }
        }

        // GetString reads slot 3 as the new module string.
        obj.TypeOfLuaModule = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_IsNeedCache(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name IsNeedCache");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index IsNeedCache on a nil value");
            }
        }

        // GetBoolean reads slot 3. The same call is used for IsHide and IsHideSelf below.
        obj.IsNeedCache = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_IsHide(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name IsHide");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index IsHide on a nil value");
            }
        }

        obj.IsHide = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_IsHideSelf(System.IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        AppModule obj = (AppModule)o;

        if (obj == null)
        {
            LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

            if (types == LuaInterface.LuaTypes.LUA_TTABLE)
            {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name IsHideSelf");
            }
            else
            {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index IsHideSelf on a nil value");
            }
        }

        obj.IsHideSelf = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Awake(System.IntPtr L)
    {
        // The argument count is checked against 1, the receiver alone, as for a colon call
        // module:Awake().
        LuaScriptMgr.CheckArgsCount(L, 1);
        // Slot 1 is read as the receiver through GetUnityObjectSelf, with the class name
        // "AppModule" passed along for that lookup.
        AppModule obj = (AppModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AppModule");
        // Calls the instance's Awake directly from script. No value is pushed, so the callback
        // returns 0.
        obj.Awake();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Show(System.IntPtr L)
    {
        // Two arguments are expected: the receiver plus one payload.
        LuaScriptMgr.CheckArgsCount(L, 2);
        AppModule obj = (AppModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AppModule");
        // Slot 2 is converted by GetVarObject into a System.Object, so Show receives whatever
        // payload the script passed, in whatever form that conversion produces.
        System.Object arg0 = LuaScriptMgr.GetVarObject(L, 2);
        obj.Show(arg0);
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Hide(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        // Same receiver handling as Awake. Hide takes no payload, so only the receiver is counted.
        AppModule obj = (AppModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "AppModule");
        obj.Hide();
        return 0;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Lua_Eq(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The "as" cast turns any value that is not a UnityEngine.Object into null instead of
        // throwing.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // This uses Unity's overloaded == for UnityEngine.Object, not reference equality on the
        // Lua side. Two handles to the same component give true. Two values that are not Unity
        // objects both became null above, so they also compare true.
        bool o = obj1 == obj2;
        // The bool result is the single value the __eq metamethod hands back to Lua.
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
