// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): moves values between C#
// and one Lua state. A C# object reaches Lua as a userdata holding a handle into the object table
// below; the same object always gives the same userdata while Lua holds it, so identity is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    internal class ObjectTranslator
    {
        const int Magic = 0x4C554F42;

        static readonly KeraLua.LuaFunction dispatcher = Dispatch;

        readonly LuaState state;
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeIds = new Stack<int>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        readonly List<string> functionNames = new List<string>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> pendingBases = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> metaForType = new Dictionary<Type, int>();
        int genericMetaRef;

        /// <summary>Name of the C# function running now, for argument count errors.</summary>
        internal string currentName = string.Empty;

        internal ObjectTranslator(LuaState state)
        {
            this.state = state;
        }

        /// <summary>Builds the metatable of objects whose type has no registered class.</summary>
        internal void Setup()
        {
            Lua lua = state.lua;
            int top = lua.GetTop();
            lua.NewTable();
            AddDefaults(state.L, lua.GetTop());
            lua.PushCopy(-1);
            genericMetaRef = lua.Ref(LuaRegistry.Index);
            lua.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
            lua.RawGetInteger(LuaRegistry.Index, state.genericRef);
            lua.PushCopy(top + 1);
            PushFunction(state.L, ArrayGet, "get");
            PushFunction(state.L, ArraySet, "set");
            PushFunction(state.L, ArrayLength, "__len");
            state.CallOnStack(top + 1, 4);
            lua.SetTop(top);
        }

        /// <summary>Pushes a C# function as a Lua function (wrapped so that its errors become Lua errors).</summary>
        internal void PushFunction(IntPtr L, LuaCSFunction func, string name)
        {
            Lua lua = LuaState.Api(L);
            int id = functions.Count;
            functions.Add(func);
            functionNames.Add(name);
            lua.RawGetInteger(LuaRegistry.Index, state.wrapRef);
            lua.PushInteger(id);
            lua.PushCClosure(dispatcher, 1);
            lua.Call(1, 1);
        }

        static int Dispatch(IntPtr L)
        {
            Lua lua = LuaState.Api(L);
            ObjectTranslator self = LuaState.Get(L).translator;
            int id = (int)lua.ToInteger(Lua.UpValueIndex(1));
            string outerName = self.currentName;
            self.currentName = self.functionNames[id];
            try
            {
                int count = self.functions[id](L);
                lua.PushBoolean(true);
                lua.Rotate(-(count + 1), 1);
                return count + 1;
            }
            catch (Exception e)
            {
                while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                string message = e is LuaScriptException ? e.Message : e.ToString();
                lua.SetTop(0);
                lua.PushBoolean(false);
                LuaState.PushString(lua, message);
                return 2;
            }
            finally
            {
                self.currentName = outerName;
            }
        }

        #region Pushing

        internal void Push(IntPtr L, object o)
        {
            Lua lua = LuaState.Api(L);
            switch (o)
            {
                case null:
                    lua.PushNil();
                    return;
                case string s:
                    LuaState.PushString(lua, s);
                    return;
                case bool b:
                    lua.PushBoolean(b);
                    return;
                case int i: lua.PushInteger(i); return;
                case uint ui: lua.PushInteger(ui); return;
                case long l: lua.PushInteger(l); return;
                case ulong ul: lua.PushInteger((long)ul); return;
                case short sh: lua.PushInteger(sh); return;
                case ushort us: lua.PushInteger(us); return;
                case byte by: lua.PushInteger(by); return;
                case sbyte sb: lua.PushInteger(sb); return;
                case char c: lua.PushInteger(c); return;
                case float f: lua.PushNumber(f); return;
                case double d: lua.PushNumber(d); return;
                case decimal m: lua.PushNumber((double)m); return;
                case Vector3 v3:
                    PushVector(lua, v3.x, v3.y, v3.z, 3);
                    return;
                case Vector2 v2:
                    PushVector(lua, v2.x, v2.y, 0, 2);
                    return;
                case LuaFunction func:
                    lua.RawGetInteger(LuaRegistry.Index, func.reference);
                    return;
                case LuaTableRef table:
                    lua.RawGetInteger(LuaRegistry.Index, table.reference);
                    return;
                case LuaStringBuffer sbuf:
                    lua.PushBuffer(sbuf.buffer ?? new byte[0]);
                    return;
                case UnityEngine.Object uo when uo == null:
                    // A destroyed engine object reads as nil, as the engine's own == null says.
                    lua.PushNil();
                    return;
            }
            PushObject(L, o);
        }

        static void PushVector(Lua lua, float x, float y, float z, int size)
        {
            lua.CreateTable(0, size);
            lua.PushNumber(x);
            lua.SetField(-2, "x");
            lua.PushNumber(y);
            lua.SetField(-2, "y");
            if (size > 2)
            {
                lua.PushNumber(z);
                lua.SetField(-2, "z");
            }
        }

        /// <summary>Pushes o as a userdata (nil for null), the same userdata for the same object.</summary>
        internal void PushObject(IntPtr L, object o)
        {
            Lua lua = LuaState.Api(L);
            if (o == null)
            {
                lua.PushNil();
                return;
            }
            bool keepIdentity = !o.GetType().IsValueType;
            int id;
            if (keepIdentity && ids.TryGetValue(o, out id))
            {
                lua.RawGetInteger(LuaRegistry.Index, state.cacheRef);
                lua.RawGetInteger(-1, id);
                if (lua.Type(-1) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(2);
            }
            else
            {
                id = Allocate(o);
                if (keepIdentity) { ids[o] = id; }
            }
            IntPtr block = lua.NewUserData(8);
            Marshal.WriteInt32(block, Magic);
            Marshal.WriteInt32(block, 4, id);
            lua.RawGetInteger(LuaRegistry.Index, MetaRef(o.GetType()));
            lua.SetMetaTable(-2);
            if (keepIdentity)
            {
                lua.RawGetInteger(LuaRegistry.Index, state.cacheRef);
                lua.PushCopy(-2);
                lua.RawSetInteger(-2, id);
                lua.Pop(1);
            }
        }

        int Allocate(object o)
        {
            if (freeIds.Count > 0)
            {
                int id = freeIds.Pop();
                objects[id] = o;
                return id;
            }
            objects.Add(o);
            return objects.Count - 1;
        }

        /// <summary>The metatable of the nearest registered class of the type, else the generic one.</summary>
        int MetaRef(Type type)
        {
            int reference;
            if (metaForType.TryGetValue(type, out reference)) { return reference; }
            reference = genericMetaRef;
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (classRefs.TryGetValue(t, out reference)) { break; }
                reference = genericMetaRef;
            }
            metaForType[type] = reference;
            return reference;
        }

        #endregion

        #region Reading

        /// <summary>The C# object a userdata of this binding holds, or null for any other value.</summary>
        internal object GetObject(IntPtr L, int index)
        {
            Lua lua = LuaState.Api(L);
            if (lua.Type(index) != LuaType.UserData || lua.RawLen(index) != 8) { return null; }
            IntPtr block = lua.ToUserData(index);
            if (Marshal.ReadInt32(block) != Magic) { return null; }
            int id = Marshal.ReadInt32(block, 4);
            return id >= 0 && id < objects.Count ? objects[id] : null;
        }

        /// <summary>Any Lua value as C#: numbers as double, functions as LuaFunction.</summary>
        internal object ToObject(IntPtr L, int index)
        {
            Lua lua = LuaState.Api(L);
            switch (lua.Type(index))
            {
                case LuaType.Boolean:
                    return lua.ToBoolean(index);
                case LuaType.Number:
                    return lua.ToNumber(index);
                case LuaType.String:
                    return Encoding.UTF8.GetString(lua.ToBuffer(index, false));
                case LuaType.Function:
                    lua.PushCopy(index);
                    return new LuaFunction(state, lua.Ref(LuaRegistry.Index));
                case LuaType.Table:
                    lua.PushCopy(index);
                    return new LuaTableRef(lua.Ref(LuaRegistry.Index));
                case LuaType.UserData:
                    return GetObject(L, index);
                default:
                    return null;
            }
        }

        /// <summary>A Lua value converted to the given C# type; throws when it does not fit.</summary>
        internal object ToType(IntPtr L, int index, Type type)
        {
            Lua lua = LuaState.Api(L);
            LuaType luaType = lua.Type(index);
            if (luaType == LuaType.Nil || luaType == LuaType.None) { return null; }
            if (luaType == LuaType.Number && type.IsEnum)
            {
                return Enum.ToObject(type, (long)lua.ToNumber(index));
            }
            if (luaType == LuaType.Number && type.IsPrimitive && type != typeof(bool))
            {
                return Convert.ChangeType(lua.ToNumber(index), type);
            }
            if (luaType == LuaType.Table && type == typeof(Vector3))
            {
                return LuaScriptMgr.GetVector3(L, index);
            }
            if (luaType == LuaType.Table && type == typeof(Vector2))
            {
                return LuaScriptMgr.GetVector2(L, index);
            }
            if (luaType == LuaType.Table && type.IsArray)
            {
                return ToArray(L, index, type.GetElementType());
            }
            object value = ToObject(L, index);
            if (value == null || type.IsInstanceOfType(value)) { return value; }
            throw new LuaScriptException(string.Format("expected {0}, got {1}", type.Name, Describe(L, index)));
        }

        /// <summary>A Lua table (1..n) or a pushed C# array as an array of elementType.</summary>
        internal Array ToArray(IntPtr L, int index, Type elementType)
        {
            Lua lua = LuaState.Api(L);
            LuaType luaType = lua.Type(index);
            if (luaType == LuaType.Nil || luaType == LuaType.None) { return null; }
            if (luaType == LuaType.String && elementType == typeof(byte))
            {
                return lua.ToBuffer(index, false);
            }
            if (luaType == LuaType.UserData)
            {
                IList list = GetObject(L, index) as IList;
                if (list == null) { throw new LuaScriptException("expected array, got " + Describe(L, index)); }
                Array copy = Array.CreateInstance(elementType, list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    copy.SetValue(list[i] == null || elementType.IsInstanceOfType(list[i]) ? list[i] : Convert.ChangeType(list[i], elementType), i);
                }
                return copy;
            }
            if (luaType != LuaType.Table) { throw new LuaScriptException("expected array, got " + Describe(L, index)); }
            int table = lua.AbsIndex(index);
            int count = (int)lua.RawLen(table);
            Array array = Array.CreateInstance(elementType, count);
            for (int i = 0; i < count; i++)
            {
                lua.RawGetInteger(table, i + 1);
                array.SetValue(ToType(L, -1, elementType), i);
                lua.Pop(1);
            }
            return array;
        }

        /// <summary>True when the Lua value at index can be passed as the C# type.</summary>
        internal bool CheckType(IntPtr L, int index, Type type)
        {
            Lua lua = LuaState.Api(L);
            switch (lua.Type(index))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
                case LuaType.Number:
                    return (type.IsPrimitive && type != typeof(bool)) || type == typeof(object);
                case LuaType.String:
                    return type == typeof(string) || type == typeof(object);
                case LuaType.Boolean:
                    return type == typeof(bool) || type == typeof(object);
                case LuaType.Function:
                    return type == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(type) || type == typeof(object);
                case LuaType.Table:
                    return type.IsArray || type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(object);
                case LuaType.UserData:
                    object o = GetObject(L, index);
                    return o != null && type.IsInstanceOfType(o);
                default:
                    return false;
            }
        }

        internal string Describe(IntPtr L, int index)
        {
            Lua lua = LuaState.Api(L);
            object o = lua.Type(index) == LuaType.UserData ? GetObject(L, index) : null;
            return o != null ? o.GetType().Name : lua.TypeName(lua.Type(index));
        }

        #endregion

        #region Classes

        /// <summary>
        /// Makes the class table at the dotted global path libName: methods are its entries, fields
        /// are read and written through their getters and setters, for the class itself and for its
        /// objects, and lookups go on to the base class when that is registered too.
        /// </summary>
        internal void RegisterLib(IntPtr L, string libName, Type type, LuaMethod[] methods, LuaField[] fields, Type baseType)
        {
            Lua lua = LuaState.Api(L);
            int top = lua.GetTop();
            lua.NewTable();
            int table = top + 1;
            lua.NewTable();
            int getters = top + 2;
            lua.NewTable();
            int setters = top + 3;

            foreach (LuaMethod method in methods ?? new LuaMethod[0])
            {
                // In an enum's table the enum's own names are values, read like fields.
                bool isValue = fields == null && type.IsEnum && Enum.IsDefined(type, method.name);
                LuaState.PushString(lua, method.name);
                PushFunction(L, method.func, libName + "." + method.name);
                lua.RawSet(isValue ? getters : table);
            }
            foreach (LuaField field in fields ?? new LuaField[0])
            {
                if (field.getter != null)
                {
                    LuaState.PushString(lua, field.name);
                    PushFunction(L, field.getter, libName + "." + field.name);
                    lua.RawSet(getters);
                }
                if (field.setter != null)
                {
                    LuaState.PushString(lua, field.name);
                    PushFunction(L, field.setter, libName + "." + field.name);
                    lua.RawSet(setters);
                }
            }

            lua.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
            lua.RawGetInteger(LuaRegistry.Index, state.classRef);
            lua.PushCopy(table);
            lua.PushCopy(getters);
            lua.PushCopy(setters);
            state.CallOnStack(top + 3, 3);
            lua.SetTop(setters);
            AddDefaults(L, table);

            lua.PushCopy(table);
            classRefs[type] = lua.Ref(LuaRegistry.Index);
            metaForType.Clear();

            if (baseType != null && baseType != typeof(object))
            {
                pendingBases[type] = baseType;
            }
            foreach (KeyValuePair<Type, Type> pair in new List<KeyValuePair<Type, Type>>(pendingBases))
            {
                int derivedRef, baseRef;
                if (classRefs.TryGetValue(pair.Key, out derivedRef) && classRefs.TryGetValue(pair.Value, out baseRef))
                {
                    int mark = lua.GetTop();
                    lua.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
                    lua.RawGetInteger(LuaRegistry.Index, state.setBaseRef);
                    lua.RawGetInteger(LuaRegistry.Index, derivedRef);
                    lua.RawGetInteger(LuaRegistry.Index, baseRef);
                    state.CallOnStack(mark, 2);
                    lua.SetTop(mark);
                    pendingBases.Remove(pair.Key);
                }
            }

            lua.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
            lua.RawGetInteger(LuaRegistry.Index, state.setPathRef);
            LuaState.PushString(lua, libName);
            lua.PushCopy(table);
            state.CallOnStack(setters, 2);
            lua.SetTop(top);
        }

        /// <summary>__gc, __eq and __tostring for a metatable that does not have its own.</summary>
        void AddDefaults(IntPtr L, int table)
        {
            Lua lua = LuaState.Api(L);
            AddDefault(L, lua, table, "__gc", Collect);
            AddDefault(L, lua, table, "__eq", Equal);
            AddDefault(L, lua, table, "__tostring", ToText);
        }

        void AddDefault(IntPtr L, Lua lua, int table, string name, LuaCSFunction func)
        {
            LuaState.PushString(lua, name);
            lua.RawGet(table);
            bool present = lua.Type(-1) != LuaType.Nil;
            lua.Pop(1);
            if (present) { return; }
            LuaState.PushString(lua, name);
            PushFunction(L, func, name);
            lua.RawSet(table);
        }

        /// <summary>Frees the handle of a collected userdata unless a newer userdata took it over.</summary>
        int Collect(IntPtr L)
        {
            Lua lua = LuaState.Api(L);
            if (lua.RawLen(1) != 8) { return 0; }
            IntPtr block = lua.ToUserData(1);
            if (Marshal.ReadInt32(block) != Magic) { return 0; }
            int id = Marshal.ReadInt32(block, 4);
            object o = objects[id];
            if (o == null) { return 0; }
            if (!o.GetType().IsValueType)
            {
                lua.RawGetInteger(LuaRegistry.Index, state.cacheRef);
                lua.RawGetInteger(-1, id);
                bool reused = lua.Type(-1) != LuaType.Nil;
                lua.Pop(2);
                if (reused) { return 0; }
                ids.Remove(o);
            }
            objects[id] = null;
            freeIds.Push(id);
            return 0;
        }

        int Equal(IntPtr L)
        {
            object a = GetObject(L, 1);
            object b = GetObject(L, 2);
            LuaState.Api(L).PushBoolean(a == null ? b == null : a.Equals(b));
            return 1;
        }

        int ToText(IntPtr L)
        {
            object o = GetObject(L, 1);
            LuaState.PushString(LuaState.Api(L), o == null ? "null" : o.ToString());
            return 1;
        }

        // Arrays and lists pushed as objects are indexed from 0 in Lua, as in C#.
        int ArrayGet(IntPtr L)
        {
            IList list = GetObject(L, 1) as IList;
            int i = (int)LuaState.Api(L).ToNumber(2);
            Push(L, list != null && i >= 0 && i < list.Count ? list[i] : null);
            return 1;
        }

        int ArraySet(IntPtr L)
        {
            IList list = GetObject(L, 1) as IList;
            if (list == null) { throw new LuaScriptException("attempt to index a " + Describe(L, 1)); }
            int i = (int)LuaState.Api(L).ToNumber(2);
            Type elementType = list.GetType().IsArray ? list.GetType().GetElementType() : typeof(object);
            list[i] = ToType(L, 3, elementType);
            return 0;
        }

        int ArrayLength(IntPtr L)
        {
            IList list = GetObject(L, 1) as IList;
            LuaState.Api(L).PushInteger(list == null ? 0 : list.Count);
            return 1;
        }

        #endregion
    }
}
