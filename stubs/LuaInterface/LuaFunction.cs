// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): a Lua function held by C#
// through a registry reference, callable until it is disposed.
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        internal int reference;

        internal LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        /// <summary>Calls the function with the arguments and returns all its results.</summary>
        public object[] Call(params object[] args)
        {
            Lua lua = state.lua;
            int top = BeginPCall();
            if (args != null)
            {
                lua.CheckStack(args.Length + 1);
                foreach (object arg in args)
                {
                    state.translator.Push(state.L, arg);
                }
            }
            object[] results = state.CallOnStack(top, args == null ? 0 : args.Length);
            lua.SetTop(top);
            return results;
        }

        /// <summary>
        /// Pushes the error handler and the function and returns the stack top before them: push the
        /// arguments, then PCall(top, count) and EndPCall(top).
        /// </summary>
        public int BeginPCall()
        {
            Lua lua = state.lua;
            if (reference == 0) { throw new LuaScriptException("call of a released Lua function"); }
            int top = lua.GetTop();
            lua.CheckStack(3);
            lua.RawGetInteger(LuaRegistry.Index, state.tracebackRef);
            lua.RawGetInteger(LuaRegistry.Index, reference);
            return top;
        }

        public void PCall(int top, int args)
        {
            state.CallOnStack(top, args);
        }

        public void EndPCall(int top)
        {
            state.lua.SetTop(top);
        }

        public IntPtr GetLuaState()
        {
            return state.L;
        }

        public void Release()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (reference != 0)
            {
                state.lua.Unref(LuaRegistry.Index, reference);
                reference = 0;
            }
        }
    }
}
