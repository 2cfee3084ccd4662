/*
 * Runs an inline Lua script when the component starts, looks up its global luaFunc, calls it with
 * one message and prints the first value it returns.
 */
using UnityEngine;
using LuaInterface;

public class CallLuaFunction_01 : MonoBehaviour {

    string script =
    @"
            function luaFunc(message)
                print(message)
                return 42
            end
        ";
    // Use this for initialization
    void Start()
    {
        LuaState lua = new LuaState();
        lua.DoString(script);
        LuaFunction func = lua.GetFunction("luaFunc");
        // Arguments go in as an object array and results come back as one, so result[0] holds 42.
        object[] result = func.Call(new object[] { "I called a lua function!" });
        print(result[0]);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
