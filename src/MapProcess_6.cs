/*
 * Normal map with guide handling and a speed switch. Start turns off move syncing, shows the map
 * name, and either shows the newbie tips (guide task or task 10001) or calls changeToOld when the
 * main task's fuben differs from the current boss fuben. onAddHeroComplete caches the hero's A*
 * and joystick controllers and resets their speed; if the not-alive buffer is set, it kills the
 * hero and shows the reborn panel after 0.8 s. Update switches the controller speeds whenever the
 * toolbar's QiLiBtnNotUseOver result changes.
 */
using UnityEngine;

public class MapProcess_6 : BaseMapProcess
{
    AStarController aStarController;
    JoystickController joystickController;
    private Hero hero;
	private bool isQiLiBtnNotUseOver = false;

    public MapProcess_6()
        : base()
    {

    }

    public override void Start()
    {
		base.Start();
		hero = PlayerManager.Instance.HeroPlayer;

        hero.IsNeedSyncMove = false;

		Toolbar.Instance.showCenterLabel(SceneManager.Instance.MapConf.mapName);

        if (TaskManager.Instance.MainTaskInfo.Id == Global.defaultGuideTaskID || TaskManager.Instance.MainTaskInfo.Id == 10001) {
            //在新手和跳过指引的情况下，显示新手引导界面,id=10001是跳过指引的情况
            Toolbar.Instance.showXinShowTips();
        }
        else
        {
            TaskConf task = SingletonInstance<ConfigManager>.Instance.getTaskByID(TaskManager.Instance.MainTaskInfo.Id);
            // Only changes the task when the main task's fuben differs from the current boss
            // fuben.
            if (task.fubenID != FubenManager.currentBossFubenID)
            {
                TaskManager.Instance.changeToOld(FubenManager.currentBossFubenID);
            }
        }
        PlayerManager.Instance.StopTracking();//为了出生的时候不进入追踪模式
    }

    public override void Update()
    {
		// The controllers are null until onAddHeroComplete, so the speed check waits for the hero.
		if(aStarController && joystickController)
		{
			// Acts only when the toolbar state changes, so SetSpeed or ResetSpeed runs once for
			// each change rather than every frame.
			if(isQiLiBtnNotUseOver != Toolbar.Instance.QiLiBtnNotUseOver())
			{
				isQiLiBtnNotUseOver = Toolbar.Instance.QiLiBtnNotUseOver();
				if(isQiLiBtnNotUseOver)
				{
					aStarController.SetSpeed();
					joystickController.SetSpeed();
				}
				else
				{
					aStarController.ResetSpeed();
					joystickController.ResetSpeed();
				}
			}
		}
    }


    public override void onAddHeroComplete()
    {
        aStarController = hero.GameObject.GetComponent<AStarController>();
        joystickController = hero.GameObject.GetComponent<JoystickController>();

        if (BufferManager.GetBuffer(BufferEnum.IS_PLAYER_NOT_ALIVE))
        {
            hero.Die();
            SetTimeout.Start(showRebornPanel, 0.8f, true);
        }
		// Both controllers start at their reset speed; Update changes them on the next change of
		// the toolbar state.
		aStarController.ResetSpeed();
		joystickController.ResetSpeed();
    }

    private void showRebornPanel()
    {
        SetTimeout.Clear(showRebornPanel);
        ModuleManager.Show(ModuleEnum.UI_BattleDieReborn);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Clearing the pending timer keeps the reborn panel from opening after the map is left
        // within the 0.8 s delay.
        SetTimeout.Clear(showRebornPanel);
        aStarController = null;
        joystickController = null;
    }
}
