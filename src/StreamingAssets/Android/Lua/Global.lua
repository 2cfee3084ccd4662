-- Entry script: the game manager runs it once when it starts the script side, after every bound
-- class (Global, ModuleManager, BaseLua, ItemInfo ...) has been registered.

-- BaseLua screens send network callbacks to functions of this table ("Network.<name>").
Network = Network or {}

print("Lua started on " .. tostring(Global.platformString))
