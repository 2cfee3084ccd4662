// Stand-in for uLua's LuaInterface (replacement on KeraLua's Lua 5.4): one named field or property
// of a class registered with LuaScriptMgr.RegisterLib. The getter gets (object, key), the setter
// (object, key, value); a null setter makes the field read-only.
using LuaInterface;

public class LuaField
{
    public string name;
    public LuaCSFunction getter;
    public LuaCSFunction setter;

    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
    {
        this.name = name;
        this.getter = getter;
        this.setter = setter;
    }
}
