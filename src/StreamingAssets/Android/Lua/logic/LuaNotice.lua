-- A small Lua screen. ModuleManager.Show("UI_Lua_Notice", data, hideOther) loads its prefab, names
-- it "LuaNotice", runs this file and adds a BaseLua, which calls the functions below by that name.
-- BaseLua sets LuaNotice.transform and LuaNotice.gameObject before Start runs.
LuaNotice = LuaNotice or {}

function LuaNotice.Show(data)
    LuaNotice.showCount = (LuaNotice.showCount or 0) + 1
    LuaNotice.data = data
    print("LuaNotice.Show", data)
end

function LuaNotice.Start()
    LuaNotice.started = true
    print("LuaNotice.Start", LuaNotice.gameObject)
end

function LuaNotice.OnDestroy()
    LuaNotice.started = false
end
