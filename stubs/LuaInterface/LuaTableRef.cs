// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): a Lua table held by C#
// (e.g. a screen's data passed from Lua into C# and back); pushing it gives Lua the same table.
namespace LuaInterface
{
    internal sealed class LuaTableRef
    {
        internal readonly int reference;

        internal LuaTableRef(int reference)
        {
            this.reference = reference;
        }
    }
}
