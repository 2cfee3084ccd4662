// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): marks a method that native
// code calls back. Only a marker here; the binding calls every function through one dispatcher.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
