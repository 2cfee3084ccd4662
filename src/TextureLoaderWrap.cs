/*
 * Exposes the static TextureLoader API to Lua as a library named TextureLoader. Register pairs
 * each Lua-callable name with a wrapper. Each wrapper reads its arguments off the Lua stack, calls
 * the matching TextureLoader method and returns how many values it pushed back. Most wrappers
 * demand a fixed argument count, while the SetUISprite family picks an overload by the runtime
 * types of its arguments. Load and CancelLoad share luaLoadCallbacks, so a Lua function given to
 * Load maps to one C# delegate that CancelLoad can later hand back to TextureLoader.CancelLoad.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class TextureLoaderWrap
{
	/// <summary>
	/// Held in a static field so GetClassType pushes the same Type object on every call.
	/// </summary>
	static Type classType = typeof(TextureLoader);
	// The delegate Load wrapped a Lua function in, per URL and function, until it runs or is cancelled.
	static Dictionary<string, Action<UnityEngine.Texture2D>> luaLoadCallbacks = new Dictionary<string, Action<UnityEngine.Texture2D>>();

	/// <summary>
	/// The names only become reachable from Lua after this runs. "New" maps to
	/// _CreateTextureLoader, and the library exposes no fields, so the field array is empty.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Setup", Setup),
			new LuaMethod("AddUIAtlas", AddUIAtlas),
			new LuaMethod("RemoveUIAtlas", RemoveUIAtlas),
			new LuaMethod("SetUISpriteAndLabel", SetUISpriteAndLabel),
			new LuaMethod("SetUILabel", SetUILabel),
			new LuaMethod("SetUISprite", SetUISprite),
			new LuaMethod("SetUISpriteByCommonAtlas", SetUISpriteByCommonAtlas),
			new LuaMethod("SetUISpriteByMainUIAtlas", SetUISpriteByMainUIAtlas),
			new LuaMethod("Load", Load),
			new LuaMethod("GetCacheTexture", GetCacheTexture),
			new LuaMethod("ClearCacheTexture", ClearCacheTexture),
			new LuaMethod("CheckCacheTextureDestroy", CheckCacheTextureDestroy),
			new LuaMethod("CacheTexture2D", CacheTexture2D),
			new LuaMethod("CancelLoad", CancelLoad),
			new LuaMethod("New", _CreateTextureLoader),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[0];

		LuaScriptMgr.RegisterLib(L, "TextureLoader", typeof(TextureLoader), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTextureLoader(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the no-argument constructor is exposed, and any argument makes the call end in a
		// Lua error.
		if (count == 0)
		{
			TextureLoader obj = new TextureLoader();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: TextureLoader.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Setup(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		TextureLoader.Setup();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddUIAtlas(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIAtlas arg0 = (UIAtlas)LuaScriptMgr.GetUnityObject(L, 1, typeof(UIAtlas));
		TextureLoader.AddUIAtlas(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveUIAtlas(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIAtlas arg0 = (UIAtlas)LuaScriptMgr.GetUnityObject(L, 1, typeof(UIAtlas));
		TextureLoader.RemoveUIAtlas(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUISpriteAndLabel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		TextureLoader.SetUISpriteAndLabel(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUILabel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		TextureLoader.SetUILabel(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUISprite(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Overloads are tried in order, a GameObject first and then a UISprite. Any other argument
		// count or first-argument type falls through to the Lua error below.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string), typeof(TextureLoader.FixedCacheAtlas)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			TextureLoader.FixedCacheAtlas arg2 = (TextureLoader.FixedCacheAtlas)LuaScriptMgr.GetLuaObject(L, 3);
			TextureLoader.SetUISprite(arg0, arg1, arg2);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(UISprite), typeof(string), typeof(TextureLoader.FixedCacheAtlas)))
		{
			UISprite arg0 = (UISprite)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			TextureLoader.FixedCacheAtlas arg2 = (TextureLoader.FixedCacheAtlas)LuaScriptMgr.GetLuaObject(L, 3);
			TextureLoader.SetUISprite(arg0, arg1, arg2);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: TextureLoader.SetUISprite");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUISpriteByCommonAtlas(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The same two-overload dispatch as SetUISprite, without the atlas argument, so exactly
		// two arguments are required.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			TextureLoader.SetUISpriteByCommonAtlas(arg0, arg1);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UISprite), typeof(string)))
		{
			UISprite arg0 = (UISprite)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			TextureLoader.SetUISpriteByCommonAtlas(arg0, arg1);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: TextureLoader.SetUISpriteByCommonAtlas");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUISpriteByMainUIAtlas(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(string)))
		{
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			TextureLoader.SetUISpriteByMainUIAtlas(arg0, arg1);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(UISprite), typeof(string)))
		{
			UISprite arg0 = (UISprite)LuaScriptMgr.GetLuaObject(L, 1);
			string arg1 = LuaScriptMgr.GetString(L, 2);
			TextureLoader.SetUISpriteByMainUIAtlas(arg0, arg1);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: TextureLoader.SetUISpriteByMainUIAtlas");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Action<UnityEngine.Texture2D> arg1 = null;
		LuaTypes funcType1 = LuaDLL.lua_type(L, 2);
		// The key joins the URL and the Lua value's address. For example, URL "a.png" with a
		// function at address 4096 gives "a.png|4096", so passing the same function again for the
		// same URL finds the earlier delegate. The key is only used when argument 2 is a Lua
		// function.
		string key = arg0 + "|" + LuaDLL.lua_topointer(L, 2);

		if (funcType1 != LuaTypes.LUA_TFUNCTION)
		{
			// Any non-function value, such as a delegate pushed from C#, is converted as a .NET
			// object and never stored in luaLoadCallbacks.
			arg1 = (Action<UnityEngine.Texture2D>)LuaScriptMgr.GetNetObject(L, 2, typeof(Action<UnityEngine.Texture2D>));
		}
		else if (!luaLoadCallbacks.TryGetValue(key, out arg1))
		{
			// Only reached when no delegate is stored for this key. Otherwise TryGetValue has
			// already set arg1, so a repeated Load hands TextureLoader the same delegate instance.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// A Lua function is wrapped once per URL in a C# delegate, and it runs the function with
			// the loaded texture as its only argument and discards any result.
			arg1 = (param0) =>
			{
				// The entry is dropped before the Lua call. A Load for the same URL and function
				// made from inside the callback therefore stores a fresh wrapper, and a later
				// CancelLoad no longer finds this one.
				luaLoadCallbacks.Remove(key);
				// BeginPCall marks the stack top, and the texture is pushed as the single argument
				// that PCall(top, 1) counts. EndPCall then restores the stack.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
			// Stored under the key so CancelLoad can find this exact instance while the load is
			// pending.
			luaLoadCallbacks[key] = arg1;
		}

		TextureLoader.Load(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCacheTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Texture2D obj = TextureLoader.GetCacheTexture(arg0);
		// The texture returned for the URL is pushed as the single Lua return value, matching the
		// 1 returned.
		LuaScriptMgr.Push(L, obj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearCacheTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		TextureLoader.ClearCacheTexture();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckCacheTextureDestroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		TextureLoader.CheckCacheTextureDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CacheTexture2D(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Texture2D arg1 = (UnityEngine.Texture2D)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Texture2D));
		// Lua numbers are read as double and narrowed to float for CacheTexture2D.
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		TextureLoader.CacheTexture2D(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelLoad(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Action<UnityEngine.Texture2D> arg1 = null;
		LuaTypes funcType1 = LuaDLL.lua_type(L, 2);
		string key = arg0 + "|" + LuaDLL.lua_topointer(L, 2);

		// The callback is converted the same way as in Load: a .NET delegate is used as is, and a
		// Lua function takes back the delegate Load wrapped it in for this URL.
		if (funcType1 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (Action<UnityEngine.Texture2D>)LuaScriptMgr.GetNetObject(L, 2, typeof(Action<UnityEngine.Texture2D>));
		}
		else if (luaLoadCallbacks.TryGetValue(key, out arg1))
		{
			// Removing the entry means a second cancel with the same URL and function finds
			// nothing.
			luaLoadCallbacks.Remove(key);
		}

		// If the Lua function was never passed to Load for this URL, or its delegate has already
		// run, TryGetValue leaves arg1 null, and that null is what gets passed here.
		TextureLoader.CancelLoad(arg0, arg1);
		return 0;
	}
}
