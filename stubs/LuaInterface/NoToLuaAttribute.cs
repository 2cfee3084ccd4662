// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): marks a member that the
// binding generator leaves out. A marker only.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute
    {
    }
}
