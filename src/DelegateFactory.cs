/*
 * Turns Lua functions into typed C# delegates. Register fills a table from delegate type to a
 * builder, and CreateDelegate looks the requested type up there. The only builder wraps the Lua
 * function in an Action<GameObject> that calls into Lua when invoked.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;

public static class DelegateFactory
{
    delegate Delegate DelegateValue(LuaFunction func);
    static Dictionary<Type, DelegateValue> dict = new Dictionary<Type, DelegateValue>();

    [NoToLuaAttribute]
	public static void Register(IntPtr L)
    {
        // Register must run before CreateDelegate, and only once, because Dictionary.Add throws on
        // a duplicate key.
        dict.Add(typeof(System.Action<GameObject>), new DelegateValue(Action_GameObject));
    }

    [NoToLuaAttribute]
    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        DelegateValue validate = null;

        // An unregistered type goes to Debugger.LogError, which has an empty body, and returns
        // null, so callers must check for null.
        if (!dict.TryGetValue(t, out validate))
        {
            Debugger.LogError("Delegate {0} not register", t.FullName);
            return null;
        }

        return validate(func);        
    }

	public static Delegate Action_GameObject(LuaFunction func)
    {
	    Action<GameObject > fn = delegate(GameObject param0)
        {
            // Each invocation brackets the call: push the one GameObject argument after
            // BeginPCall, and PCall is told there is 1 argument to match.
            int top = func.BeginPCall();
            IntPtr L = func.GetLuaState();
		    LuaScriptMgr.Push(L,param0);
			func.PCall(top, 1);
			func.EndPCall(top);
        };

        return fn;        
    }
}
