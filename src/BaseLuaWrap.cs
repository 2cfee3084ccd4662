/*
 * Lets Lua scripts call into the BaseLua component. Register pairs each Lua-visible name with a
 * static callback, adds read-only fields, and hands both tables to LuaScriptMgr.RegisterLib under
 * the Lua name BaseLua, with AppModule passed in the base-type position. Each callback works the
 * same way: it reads arguments from fixed Lua stack slots and converts them to C# types. It then
 * calls the matching BaseLua member, pushes any result, and returns how many values it pushed. For
 * instance methods, slot 1 is always the BaseLua instance, so a Lua call like obj:Method(a, b)
 * puts a in slot 2 and b in slot 3. Argument counts and types are checked before any conversion,
 * and a mismatch raises a Lua error through luaL_error.
 */
using System;
using LuaInterface;
using UnityEngine;

public class BaseLuaWrap
{
	/// <summary>
	/// Cached Type of the wrapped class, computed once when the wrapper class is first used;
	/// GetClassType hands it back to Lua.
	/// </summary>
	private static Type classType = typeof(BaseLua);

	public static void Register(IntPtr L)
	{
		// Each entry maps a Lua-visible name to its callback; the names need not match the C#
		// method name, as with New mapped to _CreateBaseLua and __eq mapped to Lua_Eq, which
		// becomes the equality metamethod for BaseLua values.
		LuaMethod[] array = new LuaMethod[]
		{
			new LuaMethod("GetGameObject", GetGameObject),
			new LuaMethod("AddClick", AddClick),
			new LuaMethod("AddItemTips", AddItemTips),
			new LuaMethod("AddSkillTips", AddSkillTips),
			new LuaMethod("ShowSimplePop", ShowSimplePop),
			new LuaMethod("ShowPopItem", ShowPopItem),
			new LuaMethod("ShowMutiItemsPop", ShowMutiItemsPop),
			new LuaMethod("ClearLuaFunction", ClearLuaFunction),
			new LuaMethod("AddCloseButton", AddCloseButton),
			new LuaMethod("AddItemList", AddItemList),
			new LuaMethod("AddSkillList", AddSkillList),
			new LuaMethod("AddItem", AddItem),
			new LuaMethod("AddEquip", AddEquip),
			new LuaMethod("AddJewel", AddJewel),
			new LuaMethod("AddSkillGrid", AddSkillGrid),
			new LuaMethod("AddHeroGrid", AddHeroGrid),
			new LuaMethod("AddNpcGrid", AddNpcGrid),
			new LuaMethod("ShowModule", ShowModule),
			new LuaMethod("ShowLuaModule", ShowLuaModule),
			new LuaMethod("AddParticle", AddParticle),
			new LuaMethod("SetUISpriteByCommonAtlas", SetUISpriteByCommonAtlas),
			new LuaMethod("AddMask", AddMask),
			new LuaMethod("Load", Load),
			new LuaMethod("AddAvatar", AddAvatar),
			new LuaMethod("ResizeWidth", ResizeWidth),
			new LuaMethod("ResizeHeight", ResizeHeight),
			new LuaMethod("AlignToLeft", AlignToLeft),
			new LuaMethod("AlignToTop", AlignToTop),
			new LuaMethod("AlignToLeftByGap", AlignToLeftByGap),
			new LuaMethod("AlignToRight", AlignToRight),
			new LuaMethod("AlignToBottom", AlignToBottom),
			new LuaMethod("AlignToRightByGap", AlignToRightByGap),
			new LuaMethod("AlignToCenter", AlignToCenter),
			new LuaMethod("AlignToCenterBotton", AlignToCenterBotton),
			new LuaMethod("ScreenToLocal", ScreenToLocal),
			new LuaMethod("GetColorText", GetColorText),
			new LuaMethod("GetColorString", GetColorString),
			new LuaMethod("GetWorldBound", GetWorldBound),
			new LuaMethod("SetAlpha", SetAlpha),
			new LuaMethod("BringToTop", BringToTop),
			new LuaMethod("BringToBottom", BringToBottom),
			new LuaMethod("RemoveGridChild", RemoveGridChild),
			new LuaMethod("RemoveGridAllChildren", RemoveGridAllChildren),
			new LuaMethod("SetGrey", SetGrey),
			new LuaMethod("SetGreyAndBoxCollider", SetGreyAndBoxCollider),
			new LuaMethod("FormatButton", FormatButton),
			new LuaMethod("OptimizeLabelDepth", OptimizeLabelDepth),
			new LuaMethod("WorldToScreenPosition", WorldToScreenPosition),
			new LuaMethod("ScreenToWorldPosition", ScreenToWorldPosition),
			new LuaMethod("CreateNewLabel", CreateNewLabel),
			new LuaMethod("AddRedPoint", AddRedPoint),
			new LuaMethod("New", _CreateBaseLua),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};
		// Each field gets a getter and a null setter, so Lua can read TimeZone, Time and Date from
		// an instance but no setter is registered for them.
		LuaField[] array2 = new LuaField[]
		{
			new LuaField("TimeZone", get_TimeZone, null),
			new LuaField("Time", get_Time, null),
			new LuaField("Date", get_Date, null)
		};
		// Registration must happen before any Lua script touches BaseLua; until then none of the
		// names above resolve on the Lua side.
		LuaScriptMgr.RegisterLib(L, "BaseLua", typeof(BaseLua), array, array2, typeof(AppModule));
	}

	/// <summary>
	/// Bound to New; instances are never constructed from Lua, so scripts must receive a BaseLua
	/// that already exists on the C# side.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateBaseLua(IntPtr L)
	{
		// Raises a Lua error with this message for every call to BaseLua.New, whatever arguments
		// are given.
		LuaDLL.luaL_error(L, "BaseLua class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type as one result, so the callback returns 1.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TimeZone(IntPtr L)
	{
		// Slot 1 is read with no type check and then cast, so a nil or unconverted value yields a
		// null baseLua and reaches the branch below.
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		BaseLua baseLua = (BaseLua)luaObject;
		if (baseLua == null)
		{
			// The message depends on what slot 1 held: a table means the member name was not
			// found, anything else is reported as indexing nil.
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name TimeZone");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index TimeZone on a nil value");
			}
		}
		// Pushes the property value as the single return value of the field read.
		LuaScriptMgr.Push(L, baseLua.TimeZone);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Time(IntPtr L)
	{
		// Same lookup as get_TimeZone: slot 1 is the instance the field is read from.
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		BaseLua baseLua = (BaseLua)luaObject;
		if (baseLua == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Time");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Time on a nil value");
			}
		}
		// One value is pushed, matching the return count of 1.
		LuaScriptMgr.Push(L, baseLua.Time);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Date(IntPtr L)
	{
		// Same lookup pattern as the other field getters, for the Date member.
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		BaseLua baseLua = (BaseLua)luaObject;
		if (baseLua == null)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Date");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Date on a nil value");
			}
		}
		// Date goes through PushValue rather than the Push overloads used by TimeZone and Time, so
		// its Lua form follows that overload.
		LuaScriptMgr.PushValue(L, baseLua.Date);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetGameObject(IntPtr L)
	{
		// Requires exactly two slots, the instance and the name; any other count raises a Lua
		// error before anything is read.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObjectSelf checks that slot 1 holds a BaseLua and uses the given type name in
		// its error message when it does not.
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// The looked-up GameObject is pushed as is, so a failed lookup reaches Lua as whatever
		// GetGameObject returned.
		GameObject gameObject = baseLua.GetGameObject(luaString);
		LuaScriptMgr.Push(L, gameObject);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddClick(IntPtr L)
	{
		// The overload is chosen from the stack size plus a type check of all three slots starting
		// at slot 1. For example, obj:AddClick("btn", fn) fails the GameObject check and matches
		// the string branch, while obj:AddClick(go, fn) matches the first branch.
		int num = LuaDLL.lua_gettop(L);
		BaseLua baseLua;
		GameObject gameObject;
		LuaFunction luaFunction;
		// The GameObject form is tested first, so a value that passes both checks is always
		// dispatched to the GameObject overload.
		if (num == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(BaseLua), typeof(GameObject), typeof(LuaFunction)))
		{
			baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
			// A plain GetLuaObject plus cast is enough here because CheckTypes has already
			// confirmed slot 2 is a GameObject.
			gameObject = (GameObject)LuaScriptMgr.GetLuaObject(L, 2);
			luaFunction = LuaScriptMgr.ToLuaFunction(L, 3);
			baseLua.AddClick(gameObject, luaFunction);
			return 0;
		}
		if (num == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(BaseLua), typeof(string), typeof(LuaFunction)))
		{
			baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
			string @string = LuaScriptMgr.GetString(L, 2);
			luaFunction = LuaScriptMgr.ToLuaFunction(L, 3);
			baseLua.AddClick(@string, luaFunction);
			return 0;
		}
		// Reached for any count other than 3, or when slot 2 is neither a GameObject nor a string
		// or slot 3 is not a function.
		LuaDLL.luaL_error(L, "invalid arguments to method: BaseLua.AddClick");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddItemTips(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject obj = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Lua numbers arrive as doubles and the cast truncates toward zero, so 3.9 becomes 3 and
		// -2.7 becomes -2.
		int number = (int)LuaScriptMgr.GetNumber(L, 3);
		baseLua.AddItemTips(obj, number);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddSkillTips(IntPtr L)
	{
		// Two slots: the instance and the GameObject that receives the tips.
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject obj = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.AddSkillTips(obj);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowSimplePop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// Narrowed from double to float before being passed on, so very precise Lua values lose
		// digits.
		float luaNumber = (float)LuaScriptMgr.GetNumber(L, 3);
		// Slot 4 must be convertible to a bool by GetBoolean.
		bool boolean = LuaScriptMgr.GetBoolean(L, 4);
		baseLua.ShowSimplePop(luaString, luaNumber, boolean);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowPopItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// The single string argument is passed straight through.
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		baseLua.ShowPopItem(luaString);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowMutiItemsPop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Slot 2 is read as an array of untyped objects, so its elements are not constrained to
		// any type at this layer.
		object[] arrayObject = LuaScriptMgr.GetArrayObject<object>(L, 2);
		baseLua.ShowMutiItemsPop(arrayObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearLuaFunction(IntPtr L)
	{
		// Only the instance is expected; any extra argument fails the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		baseLua.ClearLuaFunction();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCloseButton(IntPtr L)
	{
		// Chooses the overload by argument count alone, with no type check on slot 2.
		// obj:AddCloseButton() gives a top of 1 and the no-argument form; obj:AddCloseButton(fn)
		// gives 2 and the callback form.
		int num = LuaDLL.lua_gettop(L);
		if (num == 1)
		{
			BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
			baseLua.AddCloseButton();
			return 0;
		}
		if (num == 2)
		{
			BaseLua baseLua2 = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
			// GetLuaFunction does the conversion of slot 2, since no CheckTypes call guards this
			// branch.
			LuaFunction luaFunction = LuaScriptMgr.GetLuaFunction(L, 2);
			baseLua2.AddCloseButton(luaFunction);
			return 0;
		}
		// Any count other than 1 or 2 ends up here.
		LuaDLL.luaL_error(L, "invalid arguments to method: BaseLua.AddCloseButton");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddItemList(IntPtr L)
	{
		// Five slots: instance, an ItemInfo array, the parent Transform, then two Vector3 values
		// passed on in the same order they were read.
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		ItemInfo[] arrayObject = LuaScriptMgr.GetArrayObject<ItemInfo>(L, 2);
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		baseLua.AddItemList(arrayObject, transform, vector, vector2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddSkillList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 6);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Slots 2 and 3 are both truncated to int, and their order is kept when passed to
		// AddSkillList.
		int number = (int)LuaScriptMgr.GetNumber(L, 2);
		int number2 = (int)LuaScriptMgr.GetNumber(L, 3);
		// Slot 4 is the parent Transform; the two Vector3 values follow in slots 5 and 6.
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 4, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 5);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 6);
		baseLua.AddSkillList(number, number2, transform, vector, vector2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// GetNetObject is used for plain C# classes such as ItemInfo, while GetUnityObject is used
		// for Unity objects such as Transform.
		ItemInfo itemInfo = (ItemInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(ItemInfo));
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		// The created grid is returned to Lua, which is why this callback returns 1.
		ItemGrid itemGrid = baseLua.AddItem(itemInfo, transform, vector, vector2);
		LuaScriptMgr.Push(L, itemGrid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddEquip(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Same slot layout as AddItem, with an EquipItemInfo in slot 2.
		EquipItemInfo equipItemInfo = (EquipItemInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(EquipItemInfo));
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		EquipGrid equipGrid = baseLua.AddEquip(equipItemInfo, transform, vector, vector2);
		LuaScriptMgr.Push(L, equipGrid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddJewel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Same slot layout as AddItem, with a JewelItemInfo in slot 2.
		JewelItemInfo jewelItemInfo = (JewelItemInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(JewelItemInfo));
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		JewelGrid jewelGrid = baseLua.AddJewel(jewelItemInfo, transform, vector, vector2);
		LuaScriptMgr.Push(L, jewelGrid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddSkillGrid(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Unlike the other grid builders, slot 2 here is a number truncated to int rather than an
		// info object.
		int number = (int)LuaScriptMgr.GetNumber(L, 2);
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		SkillGrid skillGrid = baseLua.AddSkillGrid(number, transform, vector, vector2);
		LuaScriptMgr.Push(L, skillGrid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddHeroGrid(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Same slot layout as AddItem, with a HeroInfo in slot 2.
		HeroInfo heroInfo = (HeroInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(HeroInfo));
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		HeroGrid heroGrid = baseLua.AddHeroGrid(heroInfo, transform, vector, vector2);
		LuaScriptMgr.Push(L, heroGrid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddNpcGrid(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Also takes a HeroInfo, like AddHeroGrid, but hands it to AddNpcGrid and returns an
		// NPCGrid.
		HeroInfo heroInfo = (HeroInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(HeroInfo));
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Vector3 vector = LuaScriptMgr.GetVector3(L, 4);
		Vector3 vector2 = LuaScriptMgr.GetVector3(L, 5);
		NPCGrid nPCGrid = baseLua.AddNpcGrid(heroInfo, transform, vector, vector2);
		LuaScriptMgr.Push(L, nPCGrid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowModule(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// GetVarObject accepts any Lua value for slot 3, so the argument passed to ShowModule is
		// untyped.
		object varObject = LuaScriptMgr.GetVarObject(L, 3);
		bool boolean = LuaScriptMgr.GetBoolean(L, 4);
		baseLua.ShowModule(luaString, varObject, boolean);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowLuaModule(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// Same argument layout as ShowModule: name, untyped argument, flag.
		object varObject = LuaScriptMgr.GetVarObject(L, 3);
		bool boolean = LuaScriptMgr.GetBoolean(L, 4);
		baseLua.ShowLuaModule(luaString, varObject, boolean);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddParticle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Slot 2 is truncated to int; slots 3 to 5 are three separate Lua functions passed in that
		// order.
		int number = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFunction luaFunction = LuaScriptMgr.GetLuaFunction(L, 3);
		LuaFunction luaFunction2 = LuaScriptMgr.GetLuaFunction(L, 4);
		LuaFunction luaFunction3 = LuaScriptMgr.GetLuaFunction(L, 5);
		baseLua.AddParticle(number, luaFunction, luaFunction2, luaFunction3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetUISpriteByCommonAtlas(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject obj = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Slot 3 is the string handed to SetUISpriteByCommonAtlas along with the GameObject.
		string luaString = LuaScriptMgr.GetLuaString(L, 3);
		baseLua.SetUISpriteByCommonAtlas(obj, luaString);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddMask(IntPtr L)
	{
		// Takes only the instance and returns nothing to Lua.
		LuaScriptMgr.CheckArgsCount(L, 1);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		baseLua.AddMask();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Load(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// The string in slot 2 and the function in slot 3 are passed to BaseLua.Load in that
		// order.
		LuaFunction luaFunction = LuaScriptMgr.GetLuaFunction(L, 3);
		baseLua.Load(luaString, luaFunction);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddAvatar(IntPtr L)
	{
		// Exactly twelve slots: the instance plus eleven arguments, read by position and passed in
		// the same order. Slot 2 is an int, slots 3, 4 and 6 are Transforms, slot 5 is a function,
		// slots 7 and 10 are floats, slots 8, 9 and 12 are bools, and slot 11 is an int.
		LuaScriptMgr.CheckArgsCount(L, 12);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		int number = (int)LuaScriptMgr.GetNumber(L, 2);
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		Transform transform2 = (Transform)LuaScriptMgr.GetUnityObject(L, 4, typeof(Transform));
		LuaFunction luaFunction = LuaScriptMgr.GetLuaFunction(L, 5);
		Transform transform3 = (Transform)LuaScriptMgr.GetUnityObject(L, 6, typeof(Transform));
		float number2 = (float)LuaScriptMgr.GetNumber(L, 7);
		bool boolean = LuaScriptMgr.GetBoolean(L, 8);
		bool boolean2 = LuaScriptMgr.GetBoolean(L, 9);
		float number3 = (float)LuaScriptMgr.GetNumber(L, 10);
		int number4 = (int)LuaScriptMgr.GetNumber(L, 11);
		bool boolean3 = LuaScriptMgr.GetBoolean(L, 12);
		baseLua.AddAvatar(number, transform, transform2, luaFunction, transform3, number2, boolean, boolean2, number3, number4, boolean3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResizeWidth(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Each of the layout helpers below takes the instance and one GameObject in slot 2.
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.ResizeWidth(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResizeHeight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.ResizeHeight(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToLeft(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.AlignToLeft(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToTop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.AlignToTop(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToLeftByGap(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Slots 3 and 4 are truncated to int before being passed as the two gap values.
		int number = (int)LuaScriptMgr.GetNumber(L, 3);
		int number2 = (int)LuaScriptMgr.GetNumber(L, 4);
		baseLua.AlignToLeftByGap(gameObject, number, number2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToRight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.AlignToRight(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToBottom(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.AlignToBottom(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToRightByGap(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Same layout as AlignToLeftByGap: a GameObject, then two ints.
		int number = (int)LuaScriptMgr.GetNumber(L, 3);
		int number2 = (int)LuaScriptMgr.GetNumber(L, 4);
		baseLua.AlignToRightByGap(gameObject, number, number2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToCenter(IntPtr L)
	{
		// This static member has no instance slot, so Lua must call it as
		// BaseLua.AlignToCenter(go). A colon call, obj:AlignToCenter(go), puts two values on the
		// stack and fails this count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Slot 1 is the GameObject itself, not a BaseLua.
		GameObject obj = (GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(GameObject));
		BaseLua.AlignToCenter(obj);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AlignToCenterBotton(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.AlignToCenterBotton(gameObject);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ScreenToLocal(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Slot 2 is a screen-space Vector3 and slot 3 is the GameObject; the Vector3 returned by
		// ScreenToLocal is pushed back.
		Vector3 vector = LuaScriptMgr.GetVector3(L, 2);
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
		Vector3 v = baseLua.ScreenToLocal(vector, gameObject);
		LuaScriptMgr.Push(L, v);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetColorText(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		// The int in slot 3 is truncated from the Lua number before being passed to GetColorText.
		int number = (int)LuaScriptMgr.GetNumber(L, 3);
		string colorText = baseLua.GetColorText(luaString, number);
		LuaScriptMgr.Push(L, colorText);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetColorString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		string luaString2 = LuaScriptMgr.GetLuaString(L, 3);
		// Both string slots are passed in order and the resulting string is returned.
		string colorString = baseLua.GetColorString(luaString, luaString2);
		LuaScriptMgr.Push(L, colorString);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetWorldBound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		bool boolean = LuaScriptMgr.GetBoolean(L, 3);
		// The Vector3 array is pushed as a single Lua value, so the callback reports one result.
		Vector3[] worldBound = baseLua.GetWorldBound(gameObject, boolean);
		LuaScriptMgr.PushArray(L, worldBound);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAlpha(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Narrowed to float before being passed to SetAlpha.
		float number = (float)LuaScriptMgr.GetNumber(L, 3);
		baseLua.SetAlpha(gameObject, number);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BringToTop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Slot 3 is read as a second GameObject and passed as the canvas argument.
		GameObject canvas = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
		baseLua.BringToTop(gameObject, canvas);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BringToBottom(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Same layout as BringToTop: the target GameObject, then the canvas GameObject.
		GameObject canvas = (GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(GameObject));
		baseLua.BringToBottom(gameObject, canvas);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveGridChild(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Slot 2 must be a UIGrid and slot 3 the Transform passed with it to RemoveGridChild.
		UIGrid uigrid = (UIGrid)LuaScriptMgr.GetUnityObject(L, 2, typeof(UIGrid));
		Transform transform = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		baseLua.RemoveGridChild(uigrid, transform);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveGridAllChildren(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Only the UIGrid is passed; RemoveGridAllChildren receives no child argument.
		UIGrid uigrid = (UIGrid)LuaScriptMgr.GetUnityObject(L, 2, typeof(UIGrid));
		baseLua.RemoveGridAllChildren(uigrid);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetGrey(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject gameObject = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// The bool in slot 3 is passed to SetGrey together with the GameObject.
		bool boolean = LuaScriptMgr.GetBoolean(L, 3);
		baseLua.SetGrey(gameObject, boolean);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetGreyAndBoxCollider(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject ui = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Same layout as SetGrey, forwarded to SetGreyAndBoxCollider.
		bool boolean = LuaScriptMgr.GetBoolean(L, 3);
		baseLua.SetGreyAndBoxCollider(ui, boolean);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FormatButton(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// The single GameObject in slot 2 is passed to FormatButton.
		GameObject bgUI = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.FormatButton(bgUI);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OptimizeLabelDepth(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// The single GameObject in slot 2 is passed to OptimizeLabelDepth.
		GameObject obj = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		baseLua.OptimizeLabelDepth(obj);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WorldToScreenPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Slot 2 is the position; slots 3 and 4 are narrowed to float and passed in order, and the
		// converted Vector3 is returned.
		Vector3 position = LuaScriptMgr.GetVector3(L, 2);
		float luaNumber = (float)LuaScriptMgr.GetNumber(L, 3);
		float luaNumber2 = (float)LuaScriptMgr.GetNumber(L, 4);
		Vector3 v = baseLua.WorldToScreenPosition(position, luaNumber, luaNumber2);
		LuaScriptMgr.Push(L, v);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ScreenToWorldPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Same layout as WorldToScreenPosition, forwarded to ScreenToWorldPosition.
		Vector3 position = LuaScriptMgr.GetVector3(L, 2);
		float luaNumber = (float)LuaScriptMgr.GetNumber(L, 3);
		float luaNumber2 = (float)LuaScriptMgr.GetNumber(L, 4);
		Vector3 v = baseLua.ScreenToWorldPosition(position, luaNumber, luaNumber2);
		LuaScriptMgr.Push(L, v);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateNewLabel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		// Takes no arguments beyond the instance and returns the new UILabel to Lua.
		UILabel uilabel = baseLua.CreateNewLabel();
		LuaScriptMgr.Push(L, uilabel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddRedPoint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		BaseLua baseLua = (BaseLua)LuaScriptMgr.GetUnityObjectSelf(L, 1, "BaseLua");
		GameObject ui = (GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(GameObject));
		// Two Vector3 values follow the GameObject, passed as pos and local in that order.
		Vector3 pos = LuaScriptMgr.GetVector3(L, 3);
		Vector3 local = LuaScriptMgr.GetVector3(L, 4);
		baseLua.AddRedPoint(ui, pos, local);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are converted with "as", so any value that is not a UnityEngine.Object
		// becomes null instead of raising an error.
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.Object x = luaObject as UnityEngine.Object;
		object luaObject2 = LuaScriptMgr.GetLuaObject(L, 2);
		UnityEngine.Object y = luaObject2 as UnityEngine.Object;
		// Uses UnityEngine.Object's overloaded ==, under which a destroyed object compares equal
		// to null. Two non-Unity operands therefore both become null and compare true.
		bool v = x == y;
		LuaScriptMgr.Push(L, v);
		return 1;
	}
}
