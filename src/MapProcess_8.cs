/*
 * World boss map: Start puts the toolbar in world boss mode, turns on move syncing for the
 * player's hero and opens the world boss main UI, and OnDisable hides that UI. Update and
 * onAddHeroComplete only run the base versions.
 */
using UnityEngine;

public class MapProcess_8 : BaseMapProcess {

    public MapProcess_8() : base()
    {

    }

    public override void Start()
    {
		base.Start();
		Toolbar.Instance.CurrentMode = Toolbar.ToolBarMode.WORLD_BOSS;
        PlayerManager.Instance.HeroPlayer.IsNeedSyncMove = true;
        ModuleManager.Show(ModuleEnum.UI_WORLD_BOSS_MAIN);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void onAddHeroComplete()
    { 
        base.onAddHeroComplete();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        ModuleManager.Hide(ModuleEnum.UI_WORLD_BOSS_MAIN);
    }

}
