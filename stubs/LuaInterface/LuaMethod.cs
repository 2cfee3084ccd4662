// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): one named C# function of a
// class registered with LuaScriptMgr.RegisterLib.
using LuaInterface;

public class LuaMethod
{
    public string name;
    public LuaCSFunction func;

    public LuaMethod(string name, LuaCSFunction func)
    {
        this.name = name;
        this.func = func;
    }
}
