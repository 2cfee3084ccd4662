/*
 * Exposes ButtonGroup to Lua scripts through LuaInterface. Register builds one table of callable
 * methods and one table of property accessors, then hands both to LuaScriptMgr.RegisterLib under
 * the Lua name "ButtonGroup". Every callback reads its inputs from the Lua stack, with the
 * instance at slot 1, and forwards them to the matching ButtonGroup member. Each callback returns
 * how many values it pushed back to Lua. The property accessors share one guard: a missing
 * instance raises a Lua error whose text depends on what actually sat in slot 1.
 */
using UnityEngine;
using LuaInterface;
using System;
using System.Collections.Generic;
public class ButtonGroupWrap
{
	/// <summary>
	/// Cached once so that GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(ButtonGroup);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("UpdateTitle", UpdateTitle),
			new LuaMethod("AddBtn", AddBtn),
			new LuaMethod("AddBtnByList", AddBtnByList),
			new LuaMethod("AddBtnByGroup", AddBtnByGroup),
			new LuaMethod("SelectButton", SelectButton),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateButtonGroup),
			new LuaMethod("GetClassType", GetClassType)
		};
		
		// A null getter makes a member write-only from Lua, as with OnSelect. A null setter makes
		// it read-only, as with the three list members.
		LuaField[] fields = new LuaField[] 
		{		
			new LuaField("IsOpenList", get_IsOpenList, set_IsOpenList),
			new LuaField("IsRepeatSelect", get_IsRepeatSelect, set_IsRepeatSelect),
			new LuaField("OnSelect", null, set_OnSelect),
			new LuaField("NormalList", get_NormalList, null),
			new LuaField("SelectList", get_SelectList, null),
			new LuaField("GroupList", get_GroupList, null),
		};

		LuaScriptMgr.RegisterLib(L, "ButtonGroup", typeof(ButtonGroup), regs, fields, typeof(System.Object));
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateButtonGroup(IntPtr L)
	{
		// New accepts exactly zero arguments: ButtonGroup.New() has a stack top of 0 and builds an
		// object, while ButtonGroup.New(5) has a top of 1 and takes the error branch.
		int count = LuaDLL.lua_gettop(L);
		
		if (count == 0)
		{
			ButtonGroup obj = new ButtonGroup();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: ButtonGroup.New");
		}
		
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsOpenList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		// Raises a Lua error rather than dereferencing null. A table in slot 1 means the name was
		// looked up on a non-instance table; anything else is reported as indexing a nil value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsOpenList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsOpenList on a nil value");
			}
		}
		// IsOpenList goes out through PushObject because its setter shows it is a List<bool>,
		// whereas the bool IsRepeatSelect uses Push.
		LuaScriptMgr.PushObject(L, obj.IsOpenList);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsRepeatSelect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsRepeatSelect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsRepeatSelect on a nil value");
			}
		}
		LuaScriptMgr.Push(L, obj.IsRepeatSelect);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NormalList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name NormalList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index NormalList on a nil value");
			}
		}
		// The list is pushed as an object reference, so changes a Lua script makes through it act
		// on the group's own list.
		LuaScriptMgr.PushObject(L, obj.NormalList);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SelectList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name SelectList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index SelectList on a nil value");
			}
		}
		LuaScriptMgr.PushObject(L, obj.SelectList);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GroupList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name GroupList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index GroupList on a nil value");
			}
		}
		LuaScriptMgr.PushObject(L, obj.GroupList);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsOpenList(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsOpenList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsOpenList on a nil value");
			}
		}
		// A property assignment reaches this setter as (object, key, value), so slot 2 holds the
		// member name and the new value is read from slot 3.
		obj.IsOpenList = (System.Collections.Generic.List<System.Boolean>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<System.Boolean>));
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsRepeatSelect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name IsRepeatSelect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index IsRepeatSelect on a nil value");
			}
		}
		// The new flag is read from slot 3, following the same (object, key, value) layout as the
		// other setters.
		obj.IsRepeatSelect = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_OnSelect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ButtonGroup obj = (ButtonGroup)o;
		
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);
			
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnSelect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnSelect on a nil value");
			}
		}
		// Two kinds of value are accepted: a ready-made Action<int> object, or a plain Lua
		// function that gets wrapped in a C# delegate below.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.OnSelect = (System.Action<System.Int32>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action<System.Int32>));
		}
		else
		{
			 LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);

			 // The delegate keeps the Lua state and function captured at assignment time. Each
			 // time ButtonGroup invokes OnSelect, the int argument is forwarded to Lua.
			 obj.OnSelect = (param0) => 
			 {
				// BeginPCall records the stack top, and PCall(top, 1) passes the single pushed
				// argument. EndPCall(top) restores the stack, so repeated selections do not leave
				// values piling up on it.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			 };
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateTitle(IntPtr L)
	{
		// Two stack values are required: the instance followed by the title list.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The type name is passed so that a wrong or missing self argument can be reported by
		// name.
		ButtonGroup obj = (ButtonGroup)LuaScriptMgr.GetNetObjectSelf(L, 1, "ButtonGroup");
		System.Collections.Generic.List<System.String> arg0 = (System.Collections.Generic.List<System.String>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<System.String>));
		obj.UpdateTitle(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddBtn(IntPtr L)
	{
		// Expects the instance and one GameObject to add.
		LuaScriptMgr.CheckArgsCount(L, 2);
		ButtonGroup obj = (ButtonGroup)LuaScriptMgr.GetNetObjectSelf(L, 1, "ButtonGroup");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.AddBtn(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddBtnByList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		ButtonGroup obj = (ButtonGroup)LuaScriptMgr.GetNetObjectSelf(L, 1, "ButtonGroup");
		// The Lua argument must already be a .NET List<GameObject>, since GetNetObject converts it
		// to exactly that type.
		System.Collections.Generic.List<UnityEngine.GameObject> arg0 = (System.Collections.Generic.List<UnityEngine.GameObject>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
		obj.AddBtnByList(arg0);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddBtnByGroup(IntPtr L)
	{
		// Expects three values: the instance, a GameObject and a number.
		LuaScriptMgr.CheckArgsCount(L, 3);
		ButtonGroup obj = (ButtonGroup)LuaScriptMgr.GetNetObjectSelf(L, 1, "ButtonGroup");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		// Lua numbers arrive as doubles, and the cast truncates toward zero, so 2.7 becomes 2.
		System.Int32 arg1 = (System.Int32)LuaScriptMgr.GetNumber(L, 3);
		obj.AddBtnByGroup(arg0,arg1);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SelectButton(IntPtr L)
	{
		// Expects three values: the instance, a numeric button index and a bool flag.
		LuaScriptMgr.CheckArgsCount(L, 3);
		ButtonGroup obj = (ButtonGroup)LuaScriptMgr.GetNetObjectSelf(L, 1, "ButtonGroup");
		// Like the number in AddBtnByGroup, the index is truncated to an int, so 1.9 selects 1.
		System.Int32 arg0 = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.SelectButton(arg0,arg1);
		return 0;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Only the instance itself is accepted; any extra argument fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		ButtonGroup obj = (ButtonGroup)LuaScriptMgr.GetNetObjectSelf(L, 1, "ButtonGroup");
		obj.Dispose();
		return 0;
	}
}
