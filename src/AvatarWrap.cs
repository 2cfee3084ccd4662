/*
 * Exposes the Avatar component to Lua. Register pairs static callbacks with Lua names and passes
 * the methods and fields to LuaScriptMgr.RegisterLib as library "Avatar", with MonoBehaviour as
 * the base type. Field accessors read the target object from stack slot 1, and setters read the
 * new value from slot 3. Methods check an argument count, convert each stack slot to its C# type
 * and forward to Avatar. GetAvatar and Setup accept either a Lua function or a .NET delegate for
 * their Action<Avatar> callback. Each callback returns how many values it pushed.
 */
using LuaInterface;
using UnityEngine;
using System;

public class AvatarWrap
{
	/// <summary>
	/// GetClassType returns this to Lua.
	/// </summary>
	private static Type classType = typeof(Avatar);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetAvatar", new LuaCSFunction(GetAvatar)),
			new LuaMethod("OnDrag", new LuaCSFunction(OnDrag)),
			new LuaMethod("UpdateAvatarRotaion", new LuaCSFunction(UpdateAvatarRotaion)),
			new LuaMethod("Setup", new LuaCSFunction(Setup)),
			new LuaMethod("OnDisable", new LuaCSFunction(OnDisable)),
			new LuaMethod("New", _CreateAvatar),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter. Model has a null setter, so Lua can read it but
		// cannot assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("rotationSpeed", get_rotationSpeed, set_rotationSpeed),
			new LuaField("rotationTransform", get_rotationTransform, set_rotationTransform),
			new LuaField("isAutoDestroy", get_isAutoDestroy, set_isAutoDestroy),
			new LuaField("Data", get_Data, set_Data),
			new LuaField("Depth", get_Depth, set_Depth),
			new LuaField("ResID", get_ResID, set_ResID),
			new LuaField("Model", get_Model, null),
			new LuaField("HeroID", get_HeroID, set_HeroID),
		};

		LuaScriptMgr.RegisterLib(L, "Avatar", typeof(Avatar), regs, fields, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Calling Avatar.New from Lua raises a Lua error, so no instance is ever constructed from
	/// script.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAvatar(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Avatar class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationSpeed(IntPtr L)
	{
		// Every getter follows this pattern: slot 1 holds the object being indexed. When it
		// resolves to null, a Lua table in that slot gets the "unknown member name" message. Any
		// other value gets the "index on a nil value" message.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotationSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotationSpeed on a nil value");
			}
		}
		
		// Lua numbers are doubles, so the float is widened on the way out.
		LuaScriptMgr.Push(L, o.rotationSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationTransform(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotationTransform");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotationTransform on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, o.rotationTransform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isAutoDestroy(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isAutoDestroy");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isAutoDestroy on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, o.isAutoDestroy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Data(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Data");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Data on a nil value");
			}
		}
		
		// Data is pushed with PushVarObject instead of a typed Push overload, and set_Data reads
		// it back through GetVarObject.
		LuaScriptMgr.PushVarObject(L, o.Data);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Depth(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Depth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Depth on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, o.Depth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ResID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ResID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ResID on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, o.ResID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Model(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Model");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Model on a nil value");
			}
		}
		
		// Model has no matching setter, so this getter is its only Lua access.
		LuaScriptMgr.Push(L, o.Model);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HeroID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;
		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name HeroID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index HeroID on a nil value");
			}
		}
		
		LuaScriptMgr.Push(L, o.HeroID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationSpeed(IntPtr L)
	{
		// Setters repeat the getters' null checks on slot 1, then read the assigned value from
		// slot 3. Slot 2 is never read by any setter.
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotationSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotationSpeed on a nil value");
			}
		}
		
		// The Lua double is narrowed to float, so digits beyond float precision (about seven
		// significant digits) are dropped.
		o.rotationSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationTransform(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotationTransform");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotationTransform on a nil value");
			}
		}
		
		// Slot 3 is converted with GetUnityObject, using Transform as the expected type, before it
		// is assigned.
		o.rotationTransform = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isAutoDestroy(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name isAutoDestroy");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index isAutoDestroy on a nil value");
			}
		}
		
		o.isAutoDestroy = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Data(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Data");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Data on a nil value");
			}
		}
		
		// Whatever GetVarObject yields for slot 3 is stored without any type conversion.
		o.Data = LuaScriptMgr.GetVarObject(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Depth(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Depth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Depth on a nil value");
			}
		}
		
		// The (int) cast truncates toward zero: 3.7 becomes 3 and -2.5 becomes -2. set_ResID and
		// set_HeroID convert the same way.
		o.Depth = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ResID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ResID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ResID on a nil value");
			}
		}
		
		o.ResID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HeroID(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		Avatar o = (Avatar)obj;

		if (o == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name HeroID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index HeroID on a nil value");
			}
		}
		
		o.HeroID = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAvatar(IntPtr L)
	{
		// Avatar.GetAvatar is static, so slot 1 is ResID rather than a self object, and the count
		// of 11 covers only the parameters.
		LuaScriptMgr.CheckArgsCount(L, 11);
		int _ResID = (int)LuaScriptMgr.GetNumber(L, 1);
		UnityEngine.Transform _parent = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		UnityEngine.Transform _target_parent = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		Action<Avatar> _action = null;
		// Slot 4 decides how the callback is built. Any non-function value is fetched as an
		// Action<Avatar> .NET object. A Lua function is wrapped in a closure instead.
		LuaTypes funcType4 = LuaDLL.lua_type(L, 4);

        if (funcType4 != LuaTypes.LUA_TFUNCTION)
        {
			_action = (Action<Avatar>)LuaScriptMgr.GetNetObject(L, 4, typeof(Action<Avatar>));
        }else
        {
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			// The closure captures func and L. Each time it is invoked, BeginPCall records the
			// stack top and the Avatar is pushed. PCall then runs the Lua function with that
			// single argument, and EndPCall restores the stack to the recorded top.
			_action = (param0) => 
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
        }

		UnityEngine.Transform _rotationTransform = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 5, typeof(UnityEngine.Transform));
		float _rotationSpeed = (float)LuaScriptMgr.GetNumber(L, 6);
		bool _isRandomAction = LuaScriptMgr.GetBoolean(L, 7);
		bool _isRadomDir = LuaScriptMgr.GetBoolean(L, 8);
		// Like every numeric slot here, Lua doubles are narrowed: delay_time to float and depth to
		// int by truncation.
		float _delay_time = (float)LuaScriptMgr.GetNumber(L, 9);
		int _depth = (int)LuaScriptMgr.GetNumber(L, 10);
		bool _isAutoDestroy = LuaScriptMgr.GetBoolean(L, 11);
		// The created GameObject is pushed back to Lua, not the Avatar component itself.
		UnityEngine.GameObject o = Avatar.GetAvatar(_ResID, _parent, _target_parent, _action, _rotationTransform, _rotationSpeed, _isRandomAction, _isRadomDir, _delay_time, _depth, _isAutoDestroy);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf resolves the instance from slot 1 for method-style calls such as
		// avatar:OnDrag(delta). The count of 2 is self plus the Vector2.
		Avatar obj = (Avatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Avatar");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.OnDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateAvatarRotaion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Same shape as OnDrag: self in slot 1 and a Vector2 in slot 2, forwarded unchanged to
		// UpdateAvatarRotaion.
		Avatar obj = (Avatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Avatar");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.UpdateAvatarRotaion(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Setup(IntPtr L)
	{
		// The count of 10 is self in slot 1 plus nine parameters, so each argN comes from slot
		// N+2. For example, arg0 is slot 2, the callback arg7 is slot 9, and arg8 is slot 10.
		LuaScriptMgr.CheckArgsCount(L, 10);
		Avatar obj = (Avatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Avatar");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		UnityEngine.RenderTexture arg2 = (UnityEngine.RenderTexture)LuaScriptMgr.GetUnityObject(L, 4, typeof(UnityEngine.RenderTexture));
		bool arg3 = LuaScriptMgr.GetBoolean(L, 5);
		float arg4 = (float)LuaScriptMgr.GetNumber(L, 6);
		bool arg5 = LuaScriptMgr.GetBoolean(L, 7);
		float arg6 = (float)LuaScriptMgr.GetNumber(L, 8);
		Action<Avatar> arg7 = null;
		// Same delegate-or-Lua-function choice as in GetAvatar, applied to slot 9. The wrapped
		// closure pushes the Avatar as its one argument.
		LuaTypes funcType8 = LuaDLL.lua_type(L, 9);

        if (funcType8 != LuaTypes.LUA_TFUNCTION)
        {
			arg7 = (Action<Avatar>)LuaScriptMgr.GetNetObject(L, 9, typeof(Action<Avatar>));
        }else
        {
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 9);
			arg7 = (param0) => 
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
        }

		bool arg8 = LuaScriptMgr.GetBoolean(L, 10);
		obj.Setup(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDisable(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// OnDisable is invoked directly here as a plain method call, separate from any call Unity
		// itself makes.
		Avatar obj = (Avatar)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Avatar");
		obj.OnDisable();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
