/*
 * Exposes the static configuration and session state held on Global to Lua scripts. It also
 * exposes three helper lookups and a parameterless constructor. Register builds two tables: one of
 * callable methods, and one of named fields, each paired with a getter and an optional setter. It
 * hands both to LuaScriptMgr.RegisterLib under the name "Global". Each callback reads its inputs
 * from the Lua stack through LuaScriptMgr, reads or writes a static member of Global, pushes any
 * result and returns how many values it pushed: getters and the three lookups return 1, setters
 * return 0.
 */
using System;
using LuaInterface;

public class GlobalWrap
{
    /// <summary>
    /// Cached Type of Global that GetClassType pushes, so every call hands Lua the same Type
    /// instance.
    /// </summary>
    private static Type classType = typeof(Global);

    /// <summary>
    /// The strings in both tables are the names Lua code uses, so renaming a string changes the
    /// script-visible API even though the C# callback it points to stays the same.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // New maps to the constructor wrapper and GetClassType to the cached Type. The other three
        // entries forward to same-named static methods on Global.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("GetHeroIdBySex", new LuaCSFunction(GetHeroIdBySex)),
            new LuaMethod("GetResIdBySex", new LuaCSFunction(GetResIdBySex)),
            new LuaMethod("IsPlayer", new LuaCSFunction(IsPlayer)),
            new LuaMethod("New", new LuaCSFunction(_CreateGlobal)),
            new LuaMethod("GetClassType", new LuaCSFunction(GetClassType)),
        };

        // The getter runs when Lua reads the name and the setter when Lua assigns it. The last
        // four entries pass null as their setter, so ActorHeroID, BoyResId, GirlResId and
        // TimeScale are readable but have no assignment callback, while every other field here is
        // writable.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("isForbidQuickFight", new LuaCSFunction(get_isForbidQuickFight), new LuaCSFunction(set_isForbidQuickFight)),
            new LuaField("LoginInfo", new LuaCSFunction(get_LoginInfo), new LuaCSFunction(set_LoginInfo)),
            new LuaField("ActorInfo", new LuaCSFunction(get_ActorInfo), new LuaCSFunction(set_ActorInfo)),
            new LuaField("ActorHeroInfo", new LuaCSFunction(get_ActorHeroInfo), new LuaCSFunction(set_ActorHeroInfo)),
            new LuaField("newTagAppOffset", new LuaCSFunction(get_newTagAppOffset), new LuaCSFunction(set_newTagAppOffset)),
            new LuaField("Boy", new LuaCSFunction(get_Boy), new LuaCSFunction(set_Boy)),
            new LuaField("Girl", new LuaCSFunction(get_Girl), new LuaCSFunction(set_Girl)),
            new LuaField("DefaultLeaderFubenID", new LuaCSFunction(get_DefaultLeaderFubenID), new LuaCSFunction(set_DefaultLeaderFubenID)),
            new LuaField("mainCity", new LuaCSFunction(get_mainCity), new LuaCSFunction(set_mainCity)),
            new LuaField("defaultHeroCopyNpcID4", new LuaCSFunction(get_defaultHeroCopyNpcID4), new LuaCSFunction(set_defaultHeroCopyNpcID4)),
            new LuaField("defaultGuideMap", new LuaCSFunction(get_defaultGuideMap), new LuaCSFunction(set_defaultGuideMap)),
            new LuaField("defaultGuideTaskID", new LuaCSFunction(get_defaultGuideTaskID), new LuaCSFunction(set_defaultGuideTaskID)),
            new LuaField("defaultGuideNpcID", new LuaCSFunction(get_defaultGuideNpcID), new LuaCSFunction(set_defaultGuideNpcID)),
            new LuaField("IsDebug", new LuaCSFunction(get_IsDebug), new LuaCSFunction(set_IsDebug)),
            new LuaField("IsTest", new LuaCSFunction(get_IsTest), new LuaCSFunction(set_IsTest)),
            new LuaField("cdnURL", new LuaCSFunction(get_cdnURL), new LuaCSFunction(set_cdnURL)),
            new LuaField("localHotUpdateURL", new LuaCSFunction(get_localHotUpdateURL), new LuaCSFunction(set_localHotUpdateURL)),
            new LuaField("hotUpdateURL", new LuaCSFunction(get_hotUpdateURL), new LuaCSFunction(set_hotUpdateURL)),
            new LuaField("homeURL", new LuaCSFunction(get_homeURL), new LuaCSFunction(set_homeURL)),
            new LuaField("isOpenHotUpdate", new LuaCSFunction(get_isOpenHotUpdate), new LuaCSFunction(set_isOpenHotUpdate)),
            new LuaField("isOpenScriptsHotUpdate", new LuaCSFunction(get_isOpenScriptsHotUpdate), new LuaCSFunction(set_isOpenScriptsHotUpdate)),
            new LuaField("IsTraceSocketLog", new LuaCSFunction(get_IsTraceSocketLog), new LuaCSFunction(set_IsTraceSocketLog)),
            new LuaField("defaultAntiAliasing", new LuaCSFunction(get_defaultAntiAliasing), new LuaCSFunction(set_defaultAntiAliasing)),
            new LuaField("defaultFps", new LuaCSFunction(get_defaultFps), new LuaCSFunction(set_defaultFps)),
            new LuaField("platformString", new LuaCSFunction(get_platformString), new LuaCSFunction(set_platformString)),
            new LuaField("defaultMapCameraPathTime", new LuaCSFunction(get_defaultMapCameraPathTime), new LuaCSFunction(set_defaultMapCameraPathTime)),
            new LuaField("hasHotUpdateFiles", new LuaCSFunction(get_hasHotUpdateFiles), new LuaCSFunction(set_hasHotUpdateFiles)),
            new LuaField("GUIRootOffset", new LuaCSFunction(get_GUIRootOffset), new LuaCSFunction(set_GUIRootOffset)),
            new LuaField("defaultTimeScale", new LuaCSFunction(get_defaultTimeScale), new LuaCSFunction(set_defaultTimeScale)),
            new LuaField("defaultCheatTimeScale", new LuaCSFunction(get_defaultCheatTimeScale), new LuaCSFunction(set_defaultCheatTimeScale)),
            new LuaField("LuaEncode", new LuaCSFunction(get_LuaEncode), new LuaCSFunction(set_LuaEncode)),
            new LuaField("IsTencent", new LuaCSFunction(get_IsTencent), new LuaCSFunction(set_IsTencent)),
            new LuaField("version", new LuaCSFunction(get_version), new LuaCSFunction(set_version)),
            new LuaField("isNeedLoadUIOfAssetBundle", new LuaCSFunction(get_isNeedLoadUIOfAssetBundle), new LuaCSFunction(set_isNeedLoadUIOfAssetBundle)),
            new LuaField("ActorHeroID", new LuaCSFunction(get_ActorHeroID), null),
            new LuaField("BoyResId", new LuaCSFunction(get_BoyResId), null),
            new LuaField("GirlResId", new LuaCSFunction(get_GirlResId), null),
            new LuaField("TimeScale", new LuaCSFunction(get_TimeScale), null),
        };

        // Methods and fields are handed over together in one call, along with typeof(object) given
        // as the base type of the registered library.
        LuaScriptMgr.RegisterLib(L, "Global", typeof(Global), methods, fields, typeof(object));
    }

    /// <summary>
    /// Backs Global.New from Lua and accepts only a call with no arguments. lua_gettop reports how
    /// many values are on the stack, so New() gives 0 and takes the construct path, while New(5)
    /// gives 1 and falls through to the error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateGlobal(IntPtr L)
    {
        int count = LuaDLL.lua_gettop(L);

        // Any nonzero count is rejected, including Global:New(), which passes Global as a hidden
        // first argument and so gives a count of 1.
        if (count == 0)
        {
            Global obj = new Global();
            // PushObject places the new reference on the Lua stack, and returning 1 tells Lua that
            // one result is waiting there.
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        // luaL_error raises a Lua error and does not return normally, so the return 0 below only
        // keeps the C# compiler satisfied.
        LuaDLL.luaL_error(L, "invalid arguments to method: Global.New");
        return 0;
    }

    /// <summary>
    /// Takes no arguments and ignores any that are passed. The Type pushed is always the one cached
    /// in classType.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// All getters share one shape: ignore stack inputs, push the current static value of the
    /// matching Global member and return 1. Numbers, strings and booleans go through the Push
    /// overloads, while object members such as LoginInfo use PushObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isForbidQuickFight(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isForbidQuickFight);
        return 1;
    }

    /// <summary>
    /// Pushed with PushObject because LoginInfo holds an object (its setter casts to Cmd_1128)
    /// rather than a number, string or bool.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LoginInfo(IntPtr L)
    {
        LuaScriptMgr.PushObject(L, Global.LoginInfo);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ActorInfo(IntPtr L)
    {
        // ActorInfo and ActorHeroInfo follow the same object path as LoginInfo; their setters cast
        // to Cmd_3005 and HeroInfo.
        LuaScriptMgr.PushObject(L, Global.ActorInfo);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ActorHeroInfo(IntPtr L)
    {
        LuaScriptMgr.PushObject(L, Global.ActorHeroInfo);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_newTagAppOffset(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.newTagAppOffset);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Boy(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.Boy);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Girl(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.Girl);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DefaultLeaderFubenID(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.DefaultLeaderFubenID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_mainCity(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.mainCity);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultHeroCopyNpcID4(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultHeroCopyNpcID4);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultGuideMap(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultGuideMap);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultGuideTaskID(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultGuideTaskID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultGuideNpcID(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultGuideNpcID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsDebug(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.IsDebug);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsTest(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.IsTest);
        return 1;
    }

    /// <summary>
    /// URL strings are pushed with the string overload of Push. Whatever string Global currently
    /// holds, null included, is passed to it unchanged.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_cdnURL(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.cdnURL);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_localHotUpdateURL(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.localHotUpdateURL);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_hotUpdateURL(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.hotUpdateURL);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_homeURL(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.homeURL);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isOpenHotUpdate(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isOpenHotUpdate);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isOpenScriptsHotUpdate(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isOpenScriptsHotUpdate);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsTraceSocketLog(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.IsTraceSocketLog);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultAntiAliasing(IntPtr L)
    {
        // Both defaultAntiAliasing and defaultFps are truncated to int by their setters before
        // being stored, so a value assigned as 30.7 is stored as 30.
        LuaScriptMgr.Push(L, Global.defaultAntiAliasing);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultFps(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultFps);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_platformString(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.platformString);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultMapCameraPathTime(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultMapCameraPathTime);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_hasHotUpdateFiles(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.hasHotUpdateFiles);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_GUIRootOffset(IntPtr L)
    {
        // Pushed through the Vector3 overload, the counterpart of the GetVector3 read in
        // set_GUIRootOffset.
        LuaScriptMgr.Push(L, Global.GUIRootOffset);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultTimeScale(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultTimeScale);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_defaultCheatTimeScale(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.defaultCheatTimeScale);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_LuaEncode(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.LuaEncode);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsTencent(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.IsTencent);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_version(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.version);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isNeedLoadUIOfAssetBundle(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.isNeedLoadUIOfAssetBundle);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ActorHeroID(IntPtr L)
    {
        // ActorHeroID, BoyResId, GirlResId and TimeScale have getters only, because Register
        // passes null for their setters.
        LuaScriptMgr.Push(L, Global.ActorHeroID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_BoyResId(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.BoyResId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_GirlResId(IntPtr L)
    {
        LuaScriptMgr.Push(L, Global.GirlResId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_TimeScale(IntPtr L)
    {
        // The only time-scale members writable through this binding are defaultTimeScale and
        // defaultCheatTimeScale. TimeScale itself can only be read.
        LuaScriptMgr.Push(L, Global.TimeScale);
        return 1;
    }

    /// <summary>
    /// Setters share one shape: read the new value from stack index 3, write it to the matching
    /// Global static, push nothing and return 0. Index 3 is used because a field assignment arrives
    /// in Lua's __newindex order: target, key, then the value being assigned.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isForbidQuickFight(IntPtr L)
    {
        Global.isForbidQuickFight = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_LoginInfo(IntPtr L)
    {
        // GetNetObject is asked for a Cmd_1128 and its result is cast explicitly. A returned
        // object of any other type would make the cast throw InvalidCastException, while null
        // casts through and leaves LoginInfo null.
        Global.LoginInfo = (Cmd_1128)LuaScriptMgr.GetNetObject(L, 3, typeof(Cmd_1128));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ActorInfo(IntPtr L)
    {
        Global.ActorInfo = (Cmd_3005)LuaScriptMgr.GetNetObject(L, 3, typeof(Cmd_3005));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ActorHeroInfo(IntPtr L)
    {
        // Same pattern as LoginInfo: the cast requires the value to be a HeroInfo or null.
        Global.ActorHeroInfo = (HeroInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(HeroInfo));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_newTagAppOffset(IntPtr L)
    {
        // Lua numbers arrive as double, and the int cast truncates toward zero: 3.9 becomes 3 and
        // -2.5 becomes -2. Outside int range the conversion result is unspecified in unchecked C#,
        // and no error reaches Lua.
        Global.newTagAppOffset = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Boy(IntPtr L)
    {
        // Boy and Girl get the same truncating cast, so assigning 1.0 and assigning 1.6 both store
        // 1.
        Global.Boy = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Girl(IntPtr L)
    {
        Global.Girl = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DefaultLeaderFubenID(IntPtr L)
    {
        // No check is made that the number refers to an existing entry; any value that survives
        // the int cast is stored as given. The same holds for mainCity and the guide ids below.
        Global.DefaultLeaderFubenID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_mainCity(IntPtr L)
    {
        Global.mainCity = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultHeroCopyNpcID4(IntPtr L)
    {
        Global.defaultHeroCopyNpcID4 = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultGuideMap(IntPtr L)
    {
        Global.defaultGuideMap = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultGuideTaskID(IntPtr L)
    {
        Global.defaultGuideTaskID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultGuideNpcID(IntPtr L)
    {
        Global.defaultGuideNpcID = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsDebug(IntPtr L)
    {
        // Each boolean setter stores the value from GetBoolean as soon as Lua assigns it, and this
        // wrapper takes no further action.
        Global.IsDebug = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsTest(IntPtr L)
    {
        Global.IsTest = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_cdnURL(IntPtr L)
    {
        // The string from GetString is stored as returned, with no trimming or format check on the
        // URL.
        Global.cdnURL = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_localHotUpdateURL(IntPtr L)
    {
        Global.localHotUpdateURL = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_hotUpdateURL(IntPtr L)
    {
        Global.hotUpdateURL = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_homeURL(IntPtr L)
    {
        Global.homeURL = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isOpenHotUpdate(IntPtr L)
    {
        Global.isOpenHotUpdate = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isOpenScriptsHotUpdate(IntPtr L)
    {
        Global.isOpenScriptsHotUpdate = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsTraceSocketLog(IntPtr L)
    {
        Global.IsTraceSocketLog = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultAntiAliasing(IntPtr L)
    {
        Global.defaultAntiAliasing = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultFps(IntPtr L)
    {
        Global.defaultFps = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_platformString(IntPtr L)
    {
        Global.platformString = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultMapCameraPathTime(IntPtr L)
    {
        // The double from Lua narrows to float, so digits beyond float precision are dropped: 0.1
        // is stored as the nearest float, about 0.100000001.
        Global.defaultMapCameraPathTime = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_hasHotUpdateFiles(IntPtr L)
    {
        Global.hasHotUpdateFiles = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_GUIRootOffset(IntPtr L)
    {
        // GetVector3 reads slot 3 as a Vector3, the same type the getter pushes back out.
        Global.GUIRootOffset = LuaScriptMgr.GetVector3(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultTimeScale(IntPtr L)
    {
        // defaultTimeScale and defaultCheatTimeScale narrow from double to float in the same way
        // as defaultMapCameraPathTime.
        Global.defaultTimeScale = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_defaultCheatTimeScale(IntPtr L)
    {
        Global.defaultCheatTimeScale = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_LuaEncode(IntPtr L)
    {
        Global.LuaEncode = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsTencent(IntPtr L)
    {
        Global.IsTencent = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_version(IntPtr L)
    {
        // The version string is replaced wholesale by whatever string Lua assigns.
        Global.version = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isNeedLoadUIOfAssetBundle(IntPtr L)
    {
        Global.isNeedLoadUIOfAssetBundle = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    /// <summary>
    /// Method wrappers read their argument from index 1, not 3, because a static call passes its
    /// argument first with no target object or key. CheckArgsCount enforces exactly one argument
    /// before anything is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetHeroIdBySex(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        // The number is cast to uint, so a fractional value truncates (1.8 becomes 1). A negative
        // or too-large double has no defined uint result in unchecked C#.
        uint sex = (uint)LuaScriptMgr.GetNumber(L, 1);
        // Global.GetHeroIdBySex decides the id; this wrapper only converts the argument and pushes
        // the int result.
        int heroId = Global.GetHeroIdBySex(sex);
        LuaScriptMgr.Push(L, heroId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetResIdBySex(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        // Same conversion as in GetHeroIdBySex, so passing 2.0 from Lua reaches
        // Global.GetResIdBySex as 2u.
        uint sex = (uint)LuaScriptMgr.GetNumber(L, 1);
        int resId = Global.GetResIdBySex(sex);
        LuaScriptMgr.Push(L, resId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int IsPlayer(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        // actorId uses an int cast rather than uint, so a negative Lua number passes through as a
        // negative id: -7.2 becomes -7.
        int actorId = (int)LuaScriptMgr.GetNumber(L, 1);
        bool isPlayer = Global.IsPlayer(actorId);
        // The result goes back as a Lua boolean, and returning 1 tells Lua that one value is on
        // the stack.
        LuaScriptMgr.Push(L, isPlayer);
        return 1;
    }
}
