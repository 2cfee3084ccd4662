// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): a C# function that Lua calls.
// It reads its arguments from the stack of L and returns how many results it pushed.
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);
}
