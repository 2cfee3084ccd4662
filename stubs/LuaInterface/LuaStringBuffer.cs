// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): raw bytes that reach Lua as
// one Lua string.
namespace LuaInterface
{
    public class LuaStringBuffer
    {
        public byte[] buffer;

        public LuaStringBuffer(byte[] buffer)
        {
            this.buffer = buffer;
        }
    }
}
