using System;

/// <summary>
/// Registers every bound class with a Lua state, each through its *Wrap class.
/// </summary>
public static class LuaBinder
{
    private static bool delegatesRegistered = false;

    public static void Bind(IntPtr L)
    {
        AppModuleWrap.Register(L);
        AvatarActionWrap.Register(L);
        AvatarWrap.Register(L);
        BaseLuaWrap.Register(L);
        ButtonGroupWrap.Register(L);
        EquipConfWrap.Register(L);
        EquipGridWrap.Register(L);
        EquipItemInfoWrap.Register(L);
        GlobalWrap.Register(L);
        HeroConfWrap.Register(L);
        ItemConfWrap.Register(L);
        ItemGridWrap.Register(L);
        ItemInfoWrap.Register(L);
        ItemTipsWrap.Register(L);
        JewelGridWrap.Register(L);
        JewelItemInfoWrap.Register(L);
        ModuleManagerWrap.Register(L);
        NpcConfWrap.Register(L);
        RedPointWrap.Register(L);
        SkillGridWrap.Register(L);
        SoundManagerWrap.Register(L);
        TestOverride_SpaceWrap.Register(L);
        TextureLoaderWrap.Register(L);

        // The delegate table is process-wide and its Register may run only once.
        if (!delegatesRegistered)
        {
            delegatesRegistered = true;
            DelegateFactory.Register(L);
        }
    }
}
