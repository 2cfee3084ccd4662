/*
 * When clicked, opens the player-info module for the unit under this object. On that module's
 * first show event it stops listening and sets the module's render queue to 4500. OnDestroy
 * removes the listener in case that show event never arrived.
 */
using UnityEngine;


public class CampTuiSelectPlayInfo : MonoBehaviour
{
	private void OnClick()
	{
		ModuleManager.AddEventListener("show", onSetAppModuleRenderQueue);
		ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(gameObject.GetComponentInChildren<CampTuiRoleScript>().user.charid, 0));
	}

	private void onSetAppModuleRenderQueue(BaseEvent obj)
	{
		ModuleEvent e = obj as ModuleEvent;
		if (e.moduleType == ModuleEnum.UI_PLAYER_INFO)
		{
			ModuleManager.RemoveEventListener("show", onSetAppModuleRenderQueue);
			AppModule mod = ModuleManager.GetModuleByType(ModuleEnum.UI_PLAYER_INFO);
			ModuleManager.SetAppModuleRenderQueue(mod, 4500);
		}
	}

	public void OnDestroy()
	{
		ModuleManager.RemoveEventListener("show", onSetAppModuleRenderQueue);
	}
}
