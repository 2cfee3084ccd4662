/*
 * Starts a LuaScriptMgr, runs an inline script in its Lua state, then calls luaFunc with a C#
 * string array and its length and logs every value the call returns.
 */
using UnityEngine;
using LuaInterface;

public class LuaArray : MonoBehaviour
{
    string source = @"
        function luaFunc(objs, len)
            local table1 = {'111', '222', '333'}
            print(len)
            for i = 0, len - 1 do
                print(objs[i]);
                table1[i] = objs[i];
            end
            return unpack(table1)
        end
    ";
    string[] objs = new string[] { "aaa", "bbb", "ccc" };

    // Use this for initialization
    void Start()
    {
        LuaScriptMgr mgr = new LuaScriptMgr();
        mgr.Start();
        LuaState lua = mgr.lua;

        lua.DoString(source);

        LuaFunction luaFunc = lua.GetFunction("luaFunc");
        // The length is passed separately, here 3, and drives the Lua loop from 0 to 2.
        object[] objResult = luaFunc.Call(new object[] { objs, objs.Length });
        luaFunc.Release();
        // Each result is logged through ToString, so a null entry would throw.
        for (int i = 0; i < objResult.Length; i++)
        {
            Debug.Log(objResult[i].ToString());
        }
    }
}
