/*
 * Exposes SoundManager to Lua scripts through LuaInterface. Register builds a table of static
 * callbacks and two property accessors and installs them under the Lua name "SoundManager",
 * passing SingletonInstance<SoundManager> along with them. Each callback reads its arguments from
 * the Lua stack, with slot 1 holding the SoundManager instance, and converts them to C# types. It
 * then calls the matching SoundManager member and returns how many values it pushed back for Lua.
 * Overloads are picked by the number of stack slots, and a count matching no overload raises a Lua
 * error.
 */
using System;
using LuaInterface;
using UnityEngine;

public class SoundManagerWrap
{
	public SoundManagerWrap()
	{
	}

	public static void Register(IntPtr L)
	{
		// The strings are the names Lua code must use. "New" maps to _CreateSoundManager, and the
		// lowercase music names keep the casing of the C# methods they call.
		LuaMethod[] arr0 = new LuaMethod[]
		{
			new LuaMethod("Setup", new LuaCSFunction(Setup)),
			new LuaMethod("Clear", new LuaCSFunction(Clear)),
			new LuaMethod("Mute", new LuaCSFunction(Mute)),
			new LuaMethod("Unmute", new LuaCSFunction(Unmute)),
			new LuaMethod("pauseMusic", new LuaCSFunction(pauseMusic)),
			new LuaMethod("unpauseMusic", new LuaCSFunction(unpauseMusic)),
			new LuaMethod("fadeInMusic", new LuaCSFunction(fadeInMusic)),
			new LuaMethod("fadeOutMusic", new LuaCSFunction(fadeOutMusic)),
			new LuaMethod("SetSceneSoundVolume", new LuaCSFunction(SetSceneSoundVolume)),
			new LuaMethod("SetUISoundVolume", new LuaCSFunction(SetUISoundVolume)),
			new LuaMethod("PlaySceneSound", new LuaCSFunction(PlaySceneSound)),
			new LuaMethod("PlayFromLua", new LuaCSFunction(PlayFromLua)),
			new LuaMethod("Play", new LuaCSFunction(Play)),
			new LuaMethod("New", new LuaCSFunction(_CreateSoundManager)),
			new LuaMethod("GetClassType", new LuaCSFunction(GetClassType)),
		};

		// Each entry pairs a getter with a setter callback, so Lua reads and writes of these two
		// names go through the get_/set_ functions below rather than through the method table.
		LuaField[] arr1 = new LuaField[]
		{
			new LuaField("UISoundVolume", new LuaCSFunction(get_UISoundVolume), new LuaCSFunction(set_UISoundVolume)),
			new LuaField("sceneSoundVolume", new LuaCSFunction(get_sceneSoundVolume), new LuaCSFunction(set_sceneSoundVolume)),
		};

		LuaScriptMgr.RegisterLib(L, "SoundManager", typeof(SoundManager), arr0, arr1, typeof(SingletonInstance<SoundManager>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSoundManager(IntPtr L)
	{
		// lua_gettop returns the number of arguments on the stack. New accepts only zero, so
		// SoundManager.New() succeeds while SoundManager.New(1) falls through to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			SoundManager obj = new SoundManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// In the standard Lua C API, luaL_error raises the error and does not return, so the
		// return 0 after it only satisfies the compiler.
		LuaDLL.luaL_error(L, "invalid arguments to method: SoundManager.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Cached Type object that GetClassType pushes to Lua.
	/// </summary>
	static Type classType = typeof(SoundManager);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UISoundVolume(IntPtr L)
	{
		// Slot 1 is the value being indexed. A null result leads to an error message that depends
		// on the Lua type: a plain table is reported as lacking the member, and anything else as
		// nil.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name UISoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index UISoundVolume on a nil value");
			}
		}

		// The null case has already raised a Lua error above, so obj is non-null here.
		LuaScriptMgr.Push(L, obj.UISoundVolume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sceneSoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sceneSoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sceneSoundVolume on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.sceneSoundVolume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UISoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name UISoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index UISoundVolume on a nil value");
			}
		}

		// The new value is read from slot 3. In a t.k = v assignment Lua passes object, key and
		// value, so slot 2, which holds the field name, is left unread.
		obj.UISoundVolume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sceneSoundVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sceneSoundVolume");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sceneSoundVolume on a nil value");
			}
		}

		obj.sceneSoundVolume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Setup(IntPtr L)
	{
		// Methods are called with colon syntax, so a count of 1 means self only. GetNetObjectSelf
		// uses the "SoundManager" name when reporting a wrong self.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		obj.Setup();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Mute(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		obj.Mute();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Unmute(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		obj.Unmute();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pauseMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		obj.pauseMusic();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int unpauseMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		obj.unpauseMusic();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int fadeInMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		// Lua numbers arrive as double and are narrowed to float here. Two slots mean self plus
		// this single duration argument.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.fadeInMusic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int fadeOutMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.fadeOutMusic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSceneSoundVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetSceneSoundVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUISoundVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetUISoundVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlaySceneSound(IntPtr L)
	{
		// The overload is chosen by slot count. A count of 1 selects the no-argument
		// PlaySceneSound, and a count of 4 selects the (int, float, float) one; for example,
		// sm:PlaySceneSound(3, 1.0, 0.5) gives 4.
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
			obj.PlaySceneSound();
			return 0;
		}
		else if (count == 4)
		{
			SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
			// The (int) cast truncates toward zero, so passing 2.9 selects 2.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			obj.PlaySceneSound(arg0, arg1, arg2);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: SoundManager.PlaySceneSound");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayFromLua(IntPtr L)
	{
		// Exactly nine slots are needed: self plus eight arguments. Here slot 6 is handed over as
		// a raw LuaFunction, unlike the nine-slot branch of Play, which wraps it in a delegate.
		LuaScriptMgr.CheckArgsCount(L, 9);
		SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 6);
		bool arg5 = LuaScriptMgr.GetBoolean(L, 7);
		bool arg6 = LuaScriptMgr.GetBoolean(L, 8);
		int arg7 = (int)LuaScriptMgr.GetNumber(L, 9);
		obj.PlayFromLua(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		// A count of 7 selects the AudioClip overload, whose SoundPlayer result is pushed back
		// (return 1). A count of 9 selects the numeric overload with a completion callback, which
		// returns nothing to Lua.
		int count = LuaDLL.lua_gettop(L);

		if (count == 7)
		{
			SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
			AudioClip arg0 = (AudioClip)LuaScriptMgr.GetUnityObject(L, 2, typeof(AudioClip));
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			bool arg4 = LuaScriptMgr.GetBoolean(L, 6);
			int arg5 = (int)LuaScriptMgr.GetNumber(L, 7);
			SoundPlayer o = obj.Play(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 9)
		{
			SoundManager obj = (SoundManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "SoundManager");
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
			float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
			Action<SoundPlayer> arg4 = null;
			// Slot 6 may be a Lua function or a .NET Action<SoundPlayer> already wrapped as an
			// object. Any non-function value is fetched as that delegate type.
			LuaTypes funcType3 = LuaDLL.lua_type(L, 6);

			if (funcType3 != LuaTypes.LUA_TFUNCTION)
			{
				arg4 = (Action<SoundPlayer>)LuaScriptMgr.GetNetObject(L, 6, typeof(Action<SoundPlayer>));
			}
			else
			{
				LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 6);
				// The lambda captures func and the L of this call. Each invocation pushes the
				// SoundPlayer as the single argument and runs the Lua function in protected mode.
				// BeginPCall and EndPCall bracket the stack top so the stack is restored after the
				// call.
				arg4 = (param0) =>
				{
					int top = func.BeginPCall();
					LuaScriptMgr.Push(L, param0);
					func.PCall(top, 1);
					func.EndPCall(top);
				};
			}

			bool arg5 = LuaScriptMgr.GetBoolean(L, 7);
			bool arg6 = LuaScriptMgr.GetBoolean(L, 8);
			int arg7 = (int)LuaScriptMgr.GetNumber(L, 9);
			obj.Play(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}

		// Reached when the slot count is neither 7 nor 9.
		LuaDLL.luaL_error(L, "invalid arguments to method: SoundManager.Play");
		return 0;
	}
}
