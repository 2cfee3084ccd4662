// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): a Lua error seen from C#.
// Thrown when a chunk or function run from C# fails, and by LuaDLL.luaL_error inside a C# function
// called from Lua, where the binding turns it back into a Lua error.
using System;

namespace LuaInterface
{
    public class LuaScriptException : Exception
    {
        public LuaScriptException(string message) : base(message)
        {
        }
    }
}
