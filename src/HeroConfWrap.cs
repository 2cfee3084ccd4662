/// <summary>
/// Exposes HeroConf to Lua scripts through the LuaScriptMgr bridge. Register builds a table of
/// callable methods (Read, the two skill-list queries, a New constructor and GetClassType) and a
/// table pairing each HeroConf field name with a getter and a setter callback, then passes both to
/// LuaScriptMgr.RegisterLib under the Lua name "HeroConf". Every callback is a static function that
/// receives the Lua state, reads its inputs from fixed stack slots and returns how many values it
/// pushed back. All field accessors follow one pattern: fetch the HeroConf from slot 1, raise a Lua
/// error if none is there, then either push the field or assign it from slot 3 after converting the
/// Lua value. Register has to run against a Lua state before scripts there can use HeroConf, and
/// the only state shared between callbacks is the cached Type object.
/// </summary>
public class HeroConfWrap
{
	public HeroConfWrap()
	{
	}

	/// <summary>
	/// typeof is evaluated once, when the class is initialised, and GetClassType pushes this same
	/// Type instance on every call.
	/// </summary>
	static System.Type classType = typeof(HeroConf);

	/// <summary>
	/// Builds the method and field tables and passes them to LuaScriptMgr.RegisterLib; until this
	/// runs for a given state, Lua code in that state cannot resolve the name HeroConf.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// The quoted strings are the names Lua code uses, and they need not match the C# callback:
		// "New" is served by _CreateHeroConf. Each delegate must have the LuaCSFunction shape,
		// taking the state pointer and returning the count of values pushed.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("Read", Read),
			new LuaMethod("GetSkillList", GetSkillList),
			new LuaMethod("GetSkillListOfArray", GetSkillListOfArray),
			new LuaMethod("New", _CreateHeroConf),
			new LuaMethod("GetClassType", GetClassType),
		};

		// There are 24 entries, and each ties a Lua-visible name to a getter and a setter. The
		// string must match the spelling Lua code uses, capital M in "MingkeDict" included.
		// Renaming a HeroConf field therefore means changing the string, both callbacks and the
		// two error messages inside each callback together.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("id", get_id, set_id),
			new LuaField("name", get_name, set_name),
			new LuaField("baseStar", get_baseStar, set_baseStar),
			new LuaField("baseQuality", get_baseQuality, set_baseQuality),
			new LuaField("growth", get_growth, set_growth),
			new LuaField("qualityAdd", get_qualityAdd, set_qualityAdd),
			new LuaField("bloodGrowth", get_bloodGrowth, set_bloodGrowth),
			new LuaField("atkGrowth", get_atkGrowth, set_atkGrowth),
			new LuaField("defGrowth", get_defGrowth, set_defGrowth),
			new LuaField("magicAtkGrowth", get_magicAtkGrowth, set_magicAtkGrowth),
			new LuaField("magicDefGrowth", get_magicDefGrowth, set_magicDefGrowth),
			new LuaField("MingkeDict", get_MingkeDict, set_MingkeDict),
			new LuaField("chipId", get_chipId, set_chipId),
			new LuaField("actionResId", get_actionResId, set_actionResId),
			new LuaField("intro", get_intro, set_intro),
			new LuaField("silver", get_silver, set_silver),
			new LuaField("gold", get_gold, set_gold),
			new LuaField("sex", get_sex, set_sex),
			new LuaField("isOpen", get_isOpen, set_isOpen),
			new LuaField("showQuality", get_showQuality, set_showQuality),
			new LuaField("introductionSound", get_introductionSound, set_introductionSound),
			new LuaField("type", get_type, set_type),
			new LuaField("signList", get_signList, set_signList),
			new LuaField("godLike", get_godLike, set_godLike),
		};

		// Registers the class under the Lua name "HeroConf", with its .NET type and both tables;
		// typeof(object) is passed as the base type argument.
		LuaScriptMgr.RegisterLib(L, "HeroConf", typeof(HeroConf), methods, fields, typeof(object));
	}

	/// <summary>
	/// Under ahead-of-time compilation (Mono or IL2CPP), this attribute is what allows native Lua
	/// code to call back into this static method; every callback in the class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateHeroConf(System.IntPtr L)
	{
		// lua_gettop returns the number of values on the stack, which for a freshly called C
		// function is the number of arguments it received.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		// Only a call with no arguments constructs an object. HeroConf.New() gives a count of 0
		// and succeeds. HeroConf:New() passes the class table as a hidden first argument, so the
		// count is 1 and the call ends in the error branch.
		if (count == 0)
		{
			HeroConf obj = new HeroConf();
			// The new instance is wrapped and pushed for Lua, and returning 1 tells Lua that one
			// result is on the stack.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally; the return 0 after it is
			// only there to satisfy the C# compiler.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: HeroConf.New");
			return 0;
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Lua receives a System.Type object rather than a string, so scripts can hand it to .NET
		// APIs that take a Type argument.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Every get_ callback follows this template. The receiver is in slot 1, and the key in slot 2
	/// is never read because each callback serves exactly one field. It returns 1 for the single
	/// value it pushes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_id(System.IntPtr L)
	{
		// GetLuaObject maps the value in slot 1 back to the .NET object it wraps, or yields null
		// when there is none.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A null passes this cast unchanged, but any other .NET type in slot 1 makes the cast
		// throw InvalidCastException before the null check is reached.
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			// The Lua type of slot 1 decides which message is raised. A Lua table, such as the
			// HeroConf class table itself, produces "unknown member name", and anything else, such
			// as nil, produces the nil-index message.
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// Because luaL_error does not return, this line is reached only when obj is non-null. The
		// Push overload is chosen at compile time from the field's declared type, so changing that
		// type changes which overload runs.
		LuaScriptMgr.Push(L, obj.id);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_name(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name name");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index name on a nil value");
			}
		}

		// The string field goes through the string overload of Push, so Lua receives an ordinary
		// Lua string value.
		LuaScriptMgr.Push(L, obj.name);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_baseStar(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name baseStar");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index baseStar on a nil value");
			}
		}

		// The integer field goes through the numeric overload, and Lua sees it as a plain number,
		// for example 5.
		LuaScriptMgr.Push(L, obj.baseStar);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_baseQuality(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name baseQuality");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index baseQuality on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.baseQuality);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_growth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name growth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index growth on a nil value");
			}
		}

		// The float is widened to a Lua number, so a stored 0.1f reads back in Lua as about
		// 0.10000000149 rather than exactly 0.1.
		LuaScriptMgr.Push(L, obj.growth);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_qualityAdd(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name qualityAdd");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index qualityAdd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.qualityAdd);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_bloodGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name bloodGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index bloodGrowth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.bloodGrowth);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_atkGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name atkGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index atkGrowth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.atkGrowth);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_defGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name defGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index defGrowth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.defGrowth);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_magicAtkGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name magicAtkGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index magicAtkGrowth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.magicAtkGrowth);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_magicDefGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name magicDefGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index magicDefGrowth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.magicDefGrowth);
		return 1;
	}

	/// <summary>
	/// Same template as the other getters, except that the value is a Dictionary&lt;int, int&gt;
	/// reference rather than a scalar.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MingkeDict(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name MingkeDict");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index MingkeDict on a nil value");
			}
		}

		// PushObject is used here, the same call New uses for a HeroConf instance, so Lua receives
		// the dictionary as a wrapped .NET object and works with it through its .NET members.
		LuaScriptMgr.PushObject(L, obj.MingkeDict);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_chipId(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name chipId");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index chipId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.chipId);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_actionResId(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name actionResId");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index actionResId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.actionResId);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_intro(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name intro");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index intro on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.intro);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_silver(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name silver");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index silver on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.silver);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_gold(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name gold");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index gold on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.gold);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_sex(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name sex");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index sex on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.sex);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isOpen(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isOpen");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isOpen on a nil value");
			}
		}

		// The bool field is pushed as a Lua boolean, so in Lua only true or false comes back,
		// never 0 or 1.
		LuaScriptMgr.Push(L, obj.isOpen);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_showQuality(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name showQuality");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index showQuality on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.showQuality);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_introductionSound(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name introductionSound");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index introductionSound on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.introductionSound);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_type(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name type");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index type on a nil value");
			}
		}

		// "type" is the name of a Lua global function, not a keyword, so Lua code can still write
		// conf.type to reach this field.
		LuaScriptMgr.Push(L, obj.type);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_signList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name signList");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index signList on a nil value");
			}
		}

		// Like MingkeDict, the List<int> goes through PushObject and arrives in Lua as a wrapped
		// .NET list.
		LuaScriptMgr.PushObject(L, obj.signList);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_godLike(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name godLike");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index godLike on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.godLike);
		return 1;
	}

	/// <summary>
	/// Every set_ callback follows this template. The receiver is in slot 1, the key in slot 2 is
	/// skipped, and the new value is read from slot 3. It returns 0 because nothing is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_id(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// The Lua number arrives as a double and the cast truncates it toward zero, so 3.9 becomes
		// 3 and -2.7 becomes -2. In C#'s default unchecked context, values outside the int range
		// give an unspecified result.
		obj.id = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_name(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name name");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index name on a nil value");
			}
		}

		// GetString reads slot 3 as a string; no numeric conversion is involved for this field.
		obj.name = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_baseStar(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name baseStar");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index baseStar on a nil value");
			}
		}

		// Assigning 4.5 from Lua stores 4, because the fraction is dropped by the int cast rather
		// than rounded.
		obj.baseStar = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_baseQuality(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name baseQuality");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index baseQuality on a nil value");
			}
		}

		obj.baseQuality = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_growth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name growth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index growth on a nil value");
			}
		}

		// The double from Lua is narrowed to float, so 1.23456789 is stored as 1.2345679, keeping
		// roughly seven significant digits.
		obj.growth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_qualityAdd(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name qualityAdd");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index qualityAdd on a nil value");
			}
		}

		obj.qualityAdd = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_bloodGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name bloodGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index bloodGrowth on a nil value");
			}
		}

		obj.bloodGrowth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_atkGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name atkGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index atkGrowth on a nil value");
			}
		}

		obj.atkGrowth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_defGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name defGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index defGrowth on a nil value");
			}
		}

		obj.defGrowth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_magicAtkGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name magicAtkGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index magicAtkGrowth on a nil value");
			}
		}

		obj.magicAtkGrowth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_magicDefGrowth(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name magicDefGrowth");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index magicDefGrowth on a nil value");
			}
		}

		obj.magicDefGrowth = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Same template as the scalar setters, but the new value must be an object convertible to
	/// Dictionary&lt;int, int&gt;.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_MingkeDict(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name MingkeDict");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index MingkeDict on a nil value");
			}
		}

		// GetNetObject is given the expected type and reads slot 3. The explicit cast throws if a
		// different .NET type comes back, while a null passes the cast and clears the field.
		obj.MingkeDict = (System.Collections.Generic.Dictionary<int, int>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<int, int>));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_chipId(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name chipId");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index chipId on a nil value");
			}
		}

		// Fields such as this one are stored as int, so a fractional value coming from Lua is
		// truncated here just like id.
		obj.chipId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_actionResId(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name actionResId");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index actionResId on a nil value");
			}
		}

		obj.actionResId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_intro(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name intro");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index intro on a nil value");
			}
		}

		// A second string field, read from slot 3 the same way as name.
		obj.intro = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_silver(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name silver");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index silver on a nil value");
			}
		}

		obj.silver = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_gold(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name gold");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index gold on a nil value");
			}
		}

		obj.gold = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_sex(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name sex");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index sex on a nil value");
			}
		}

		obj.sex = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isOpen(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isOpen");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isOpen on a nil value");
			}
		}

		// GetBoolean reads slot 3 for the only bool field; this is the single setter that does not
		// go through GetNumber or GetString.
		obj.isOpen = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_showQuality(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name showQuality");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index showQuality on a nil value");
			}
		}

		// Reading back after assigning 2.9 from Lua yields 2, because the getter pushes the
		// already truncated int.
		obj.showQuality = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_introductionSound(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name introductionSound");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index introductionSound on a nil value");
			}
		}

		obj.introductionSound = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_type(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name type");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index type on a nil value");
			}
		}

		// The value is truncated to int exactly as in the other int setters, even though the field
		// is reached in Lua under the name of a global function.
		obj.type = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_signList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name signList");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index signList on a nil value");
			}
		}

		// Mirrors set_MingkeDict: slot 3 is fetched with the expected List<int> type, and the cast
		// throws on any other .NET type.
		obj.signList = (System.Collections.Generic.List<int>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<int>));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_godLike(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HeroConf obj = (HeroConf)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name godLike");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index godLike on a nil value");
			}
		}

		// This is the last field setter, and it applies the same int truncation as id.
		obj.godLike = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Read passes a byte array and a BinayUtil from Lua to HeroConf.Read, and it pushes nothing
	/// back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Read(System.IntPtr L)
	{
		// Three values are expected: the receiver plus two arguments, which is exactly what colon
		// syntax conf:Read(bytes, util) supplies. A dot call without the receiver would give 2.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// GetNetObjectSelf fetches the receiver from slot 1, and the class name "HeroConf" is
		// passed alongside it.
		HeroConf obj = (HeroConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "HeroConf");
		// GetArrayNumber<byte> reads slot 2 into a byte array, taking numeric elements as bytes.
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		BinayUtil arg1 = (BinayUtil)LuaScriptMgr.GetNetObject(L, 3, typeof(BinayUtil));
		// Both arguments are read off the stack before the call is made; HeroConf.Read produces no
		// value, so the callback returns 0.
		obj.Read(arg0,arg1);
		return 0;
	}

	/// <summary>
	/// Takes two numbers from Lua and returns the skill list that HeroConf.GetSkillList builds from
	/// them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetSkillList(System.IntPtr L)
	{
		// The same count of three applies: the receiver in slot 1 and the two numeric arguments in
		// slots 2 and 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		HeroConf obj = (HeroConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "HeroConf");
		// Both numeric arguments are truncated to int, so passing 2.7 from Lua reaches
		// GetSkillList as 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		System.Collections.Generic.List<int> o = obj.GetSkillList(arg0,arg1);
		// The List<int> is pushed with PushObject, so Lua gets a wrapped .NET list and returning 1
		// reports that single value.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Takes the same arguments as GetSkillList, but HeroConf.GetSkillListOfArray returns an object
	/// array instead of a list.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetSkillListOfArray(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		HeroConf obj = (HeroConf)LuaScriptMgr.GetNetObjectSelf(L, 1, "HeroConf");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		// Arguments are converted the same way as in GetSkillList, and the array comes back from
		// HeroConf.GetSkillListOfArray.
		object[] objs = obj.GetSkillListOfArray(arg0,arg1);
		// PushArray is used instead of PushObject, so the result reaches Lua through the
		// array-specific push path, unlike the list returned by GetSkillList.
		LuaScriptMgr.PushArray(L, objs);
		return 1;
	}
}
