// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): the raw Lua calls the
// project's bindings make on the stack they are given.
using System;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return LuaState.Api(L).GetTop();
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)(int)LuaState.Api(L).Type(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return LuaState.Api(L).ToNumber(index);
        }

        public static IntPtr lua_topointer(IntPtr L, int index)
        {
            return LuaState.Api(L).ToPointer(index);
        }

        /// <summary>
        /// Raises a Lua error with the message and does not return. The C# function that calls it
        /// is left by an exception, which the binding's dispatcher turns into the Lua error, so no
        /// native jump crosses managed frames.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            throw new LuaScriptException(message);
        }
    }
}
