/*
 * Exposes NpcConf objects to Lua scripts so they can be created, read and changed from Lua.
 * Register lists every callable method and every field accessor, then registers them under the Lua
 * name "NpcConf" with object as the base type. Each field getter and setter first calls GetTarget
 * to turn stack slot 1 into an NpcConf, raising a Lua error when that slot holds none. Getters
 * push one value and report one result. Setters take the new value from stack slot 3 and report
 * none. Read and IsMonster check their argument count first and then forward the call to the
 * instance method.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class NpcConfWrap
{
    /// <summary>
    /// The Type is computed once when the class is loaded, and GetClassType hands it to Lua on
    /// every call.
    /// </summary>
    private static Type classType = typeof(NpcConf);

    public static void Register(IntPtr L)
    {
        // Each Lua-visible name is paired with the C# callback that runs when Lua calls it. "New"
        // is routed to _CreateNpcConf, so Lua scripts construct instances with NpcConf.New().
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("Read", Read),
            new LuaMethod("IsMonster", IsMonster),
            new LuaMethod("New", _CreateNpcConf),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Each entry pairs a Lua field name with its getter and setter. The string must match the
        // name Lua scripts use, and the member passed to GetTarget inside each accessor repeats it
        // for error messages. AIHeroInfo is the only entry with a null setter, so Lua can read it
        // but this table registers no way to assign it.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("ID", get_ID, set_ID),
            new LuaField("camp", get_camp, set_camp),
            new LuaField("name", get_name, set_name),
            new LuaField("actionId", get_actionId, set_actionId),
            new LuaField("skillInfoStr", get_skillInfoStr, set_skillInfoStr),
            new LuaField("level", get_level, set_level),
            new LuaField("normalAts", get_normalAts, set_normalAts),
            new LuaField("forceAts", get_forceAts, set_forceAts),
            new LuaField("banshengxiangAts", get_banshengxiangAts, set_banshengxiangAts),
            new LuaField("funcType", get_funcType, set_funcType),
            new LuaField("fubenId", get_fubenId, set_fubenId),
            new LuaField("battle_level", get_battle_level, set_battle_level),
            new LuaField("sex", get_sex, set_sex),
            new LuaField("voice", get_voice, set_voice),
            new LuaField("mapId", get_mapId, set_mapId),
            new LuaField("dialogIdList", get_dialogIdList, set_dialogIdList),
            new LuaField("warningRange", get_warningRange, set_warningRange),
            new LuaField("signList", get_signList, set_signList),
            new LuaField("godLike", get_godLike, set_godLike),
            new LuaField("Atk", get_Atk, set_Atk),
            new LuaField("MagicAtk", get_MagicAtk, set_MagicAtk),
            new LuaField("Def", get_Def, set_Def),
            new LuaField("MagicDef", get_MagicDef, set_MagicDef),
            new LuaField("Blood", get_Blood, set_Blood),
            new LuaField("Speed", get_Speed, set_Speed),
            new LuaField("RoundCure", get_RoundCure, set_RoundCure),
            new LuaField("Multipue", get_Multipue, set_Multipue),
            new LuaField("BuffProbalility", get_BuffProbalility, set_BuffProbalility),
            new LuaField("Critical", get_Critical, set_Critical),
            new LuaField("CritiacalAdd", get_CritiacalAdd, set_CritiacalAdd),
            new LuaField("BloodCurrent", get_BloodCurrent, set_BloodCurrent),
            new LuaField("AIHeroInfo", get_AIHeroInfo, null),
        };

        // The methods and fields arrays built above are attached to the "NpcConf" library, with
        // typeof(object) passed as its base type.
        LuaScriptMgr.RegisterLib(L, "NpcConf", typeof(NpcConf), methods, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateNpcConf(IntPtr L)
    {
        // lua_gettop gives the number of values on the stack, which equals the number of arguments
        // Lua passed to New.
        int count = LuaDLL.lua_gettop(L);

        // Only the zero-argument form builds an object. A call such as NpcConf.New(5) gives a
        // count of 1 and falls through to the error below.
        if (count == 0)
        {
            NpcConf obj = new NpcConf();
            // The new instance is pushed as a Lua object, and returning 1 tells Lua that exactly
            // one result, the object, is on the stack.
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }

        // luaL_error raises a Lua error carrying this message. The return 0 after it exists only
        // because the C# method must return a value.
        LuaDLL.luaL_error(L, "invalid arguments to method: NpcConf.New");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        // Pushes the cached Type from classType. The stack is not inspected, so any arguments
        // passed in are ignored.
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    //取得第一个参数对应的NpcConf，为空时报错
    private static NpcConf GetTarget(IntPtr L, string member)
    {
        // Slot 1 holds the object the field is being read from or written to, and the lookup is
        // the same for getters and setters.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        NpcConf conf = (NpcConf)o;

        if (conf == null)
        {
            // The type of slot 1 picks the wording of the error. A Lua table means a member name
            // was looked up that this binding does not supply. Any other value is reported as
            // indexing a nil value.
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name " + member);
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index " + member + " on a nil value");
            }
        }

        // Callers dereference this result at once, so they depend on the error path above having
        // stopped the call whenever conf is null.
        return conf;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ID(IntPtr L)
    {
        // This is the pattern every value getter follows: resolve the target, push the one field,
        // and return 1 so Lua receives exactly one result.
        LuaScriptMgr.Push(L, GetTarget(L, "ID").ID);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_camp(IntPtr L)
    {
        // Push chooses the Lua representation from the static type of the field passed to it, here
        // camp.
        LuaScriptMgr.Push(L, GetTarget(L, "camp").camp);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_name(IntPtr L)
    {
        // The name field goes through the same Push call as the numeric fields.
        LuaScriptMgr.Push(L, GetTarget(L, "name").name);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_actionId(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "actionId").actionId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_skillInfoStr(IntPtr L)
    {
        // skillInfoStr goes through the same single-result Push as the other value fields.
        LuaScriptMgr.Push(L, GetTarget(L, "skillInfoStr").skillInfoStr);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_level(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "level").level);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_normalAts(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "normalAts").normalAts);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_forceAts(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "forceAts").forceAts);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_banshengxiangAts(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "banshengxiangAts").banshengxiangAts);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_funcType(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "funcType").funcType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_fubenId(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "fubenId").fubenId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_battle_level(IntPtr L)
    {
        // The Lua field name battle_level keeps the underscore, matching both the registration
        // table and the NpcConf member.
        LuaScriptMgr.Push(L, GetTarget(L, "battle_level").battle_level);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_sex(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "sex").sex);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_voice(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "voice").voice);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_mapId(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "mapId").mapId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_dialogIdList(IntPtr L)
    {
        // dialogIdList is pushed with PushObject rather than Push, so Lua receives the list as an
        // object handle and not a copied table. Changes made through that handle reach the same
        // list.
        LuaScriptMgr.PushObject(L, GetTarget(L, "dialogIdList").dialogIdList);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_warningRange(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "warningRange").warningRange);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_signList(IntPtr L)
    {
        // signList is pushed the same way as dialogIdList, as an object and not a converted value.
        LuaScriptMgr.PushObject(L, GetTarget(L, "signList").signList);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_godLike(IntPtr L)
    {
        // godLike is pushed like the other fields, and its setter further down stores it as an
        // int.
        LuaScriptMgr.Push(L, GetTarget(L, "godLike").godLike);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Atk(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "Atk").Atk);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MagicAtk(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "MagicAtk").MagicAtk);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Def(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "Def").Def);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MagicDef(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "MagicDef").MagicDef);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Blood(IntPtr L)
    {
        // Blood and BloodCurrent are separate fields, each with its own getter and setter, and
        // neither accessor changes the other.
        LuaScriptMgr.Push(L, GetTarget(L, "Blood").Blood);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Speed(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "Speed").Speed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_RoundCure(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "RoundCure").RoundCure);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Multipue(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "Multipue").Multipue);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_BuffProbalility(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "BuffProbalility").BuffProbalility);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_Critical(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "Critical").Critical);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CritiacalAdd(IntPtr L)
    {
        // The Lua name CritiacalAdd is spelled the same as the member it reads, so scripts must
        // use this exact spelling.
        LuaScriptMgr.Push(L, GetTarget(L, "CritiacalAdd").CritiacalAdd);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_BloodCurrent(IntPtr L)
    {
        LuaScriptMgr.Push(L, GetTarget(L, "BloodCurrent").BloodCurrent);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_AIHeroInfo(IntPtr L)
    {
        // AIHeroInfo is pushed as an object and has no matching setter. Lua can still reach its
        // members through the returned handle.
        LuaScriptMgr.PushObject(L, GetTarget(L, "AIHeroInfo").AIHeroInfo);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ID(IntPtr L)
    {
        // Setter pattern: the target in slot 1 is resolved first, so a missing object raises a Lua
        // error before the new value is read.
        NpcConf conf = GetTarget(L, "ID");
        // The new value is taken from slot 3. The cast to int truncates toward zero, so a Lua
        // number 2.7 is stored as 2 and -2.7 as -2.
        conf.ID = (int)LuaScriptMgr.GetNumber(L, 3);
        // Returning 0 tells Lua that an assignment pushes no results.
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_camp(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "camp");
        conf.camp = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_name(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "name");
        // name is read as a string from slot 3 instead of going through the numeric conversion the
        // int fields use.
        conf.name = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_actionId(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "actionId");
        conf.actionId = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_skillInfoStr(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "skillInfoStr");
        // skillInfoStr, like name, is read as a string from slot 3.
        conf.skillInfoStr = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_level(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "level");
        conf.level = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_normalAts(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "normalAts");
        conf.normalAts = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_forceAts(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "forceAts");
        conf.forceAts = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_banshengxiangAts(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "banshengxiangAts");
        // banshengxiangAts follows the same int conversion as the other numeric setters.
        conf.banshengxiangAts = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_funcType(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "funcType");
        conf.funcType = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_fubenId(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "fubenId");
        conf.fubenId = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_battle_level(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "battle_level");
        // battle_level uses the same truncating int conversion as the other numeric setters.
        conf.battle_level = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_sex(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "sex");
        conf.sex = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_voice(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "voice");
        conf.voice = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_mapId(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "mapId");
        conf.mapId = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_dialogIdList(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "dialogIdList");
        // GetNetObject is asked for a List<int> from slot 3, and the result is cast before it is
        // stored. The stored value is the object Lua passed, so later changes through either side
        // are shared.
        conf.dialogIdList = (List<int>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<int>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_warningRange(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "warningRange");
        conf.warningRange = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_signList(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "signList");
        // signList is assigned the same way as dialogIdList, requesting a List<int> from slot 3.
        conf.signList = (List<int>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<int>));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_godLike(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "godLike");
        // godLike is converted with the same truncation as the other numeric setters.
        conf.godLike = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Atk(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "Atk");
        conf.Atk = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_MagicAtk(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "MagicAtk");
        conf.MagicAtk = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Def(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "Def");
        conf.Def = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_MagicDef(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "MagicDef");
        conf.MagicDef = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Blood(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "Blood");
        // Assigning Blood leaves BloodCurrent as it was, because each setter writes only its own
        // field.
        conf.Blood = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Speed(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "Speed");
        conf.Speed = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_RoundCure(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "RoundCure");
        conf.RoundCure = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Multipue(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "Multipue");
        conf.Multipue = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_BuffProbalility(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "BuffProbalility");
        conf.BuffProbalility = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_Critical(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "Critical");
        conf.Critical = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_CritiacalAdd(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "CritiacalAdd");
        // The setter name CritiacalAdd matches its getter and the registration entry, keeping all
        // three in line.
        conf.CritiacalAdd = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_BloodCurrent(IntPtr L)
    {
        NpcConf conf = GetTarget(L, "BloodCurrent");
        // BloodCurrent is written the same way as Blood, with the number truncated to an int.
        conf.BloodCurrent = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Read(IntPtr L)
    {
        // Read expects exactly three arguments: the instance, a byte array and a BinayUtil. In
        // Lua, method-call syntax supplies the instance as argument 1.
        LuaScriptMgr.CheckArgsCount(L, 3);
        // The instance is taken from slot 1 with the type name "NpcConf", which is the same name
        // Register used.
        NpcConf obj = (NpcConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "NpcConf");
        // The Lua array in slot 2 is converted into a byte[], which is then passed to NpcConf.Read
        // with the helper from slot 3.
        byte[] buff = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
        BinayUtil binayUtil = (BinayUtil)LuaScriptMgr.GetNetObject(L, 3, typeof(BinayUtil));
        // Any values that NpcConf.Read produces are not pushed back to Lua. The method returns 0,
        // so the call gives Lua no results.
        obj.Read(buff, binayUtil);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int IsMonster(IntPtr L)
    {
        // IsMonster takes only the instance, so any extra argument fails the count check.
        LuaScriptMgr.CheckArgsCount(L, 1);
        NpcConf obj = (NpcConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "NpcConf");
        bool result = obj.IsMonster();
        // The bool result is pushed and 1 is returned, so Lua receives a single boolean from the
        // call.
        LuaScriptMgr.Push(L, result);
        return 1;
    }
}
