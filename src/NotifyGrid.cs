/*
 * Maps notification kinds to prefab names and turns a clicked notification icon into opening the
 * matching UI module. NotifyType holds four kind codes. GetNotifyGrid returns the prefab name for
 * a code, or an empty string for an unknown code. NotifyGrid is attached to a loaded icon, stores
 * its kind, and registers a click handler in Awake that opens the panel for that kind.
 */
using UnityEngine;

class NotifyType
{
	public const uint PI_PEI = 0;
	public const uint APPLY_TEAM = 1;
	public const uint INVITE_TEAM = 2;
	public const uint PK_APPLY = 3;
}

public class NotifyGrid : MonoBehaviour {
	private uint type;
	
	public static string GetNotifyGrid(uint type)
	{
		string str = string.Empty;
		if(type == NotifyType.PI_PEI)
		{
			str = "PipeiNotifyGrid";	
		}
		else if(type == NotifyType.APPLY_TEAM)
		{
			str = "ApplyNotifyGrid";
		}
		else if(type == NotifyType.INVITE_TEAM)
		{
			str = "InviteNotifyGrid";
		}
		else if(type == NotifyType.PK_APPLY)
		{
			str = "PkApplyNotifyGrid";
		}
		return str;
	}

	void Awake () {
		UIEventListener.Get(transform.gameObject).onClick = ShowNotify;
	}
		
	public uint GridType
	{
		get{ return type; }
		set{ type = value; }
	}
	
	private void ShowNotify(GameObject go)
	{
		if(type == NotifyType.PI_PEI)
		{
			ModuleManager.Show(ModuleEnum.UI_PIPEI_ACCEPT, null);
		}
		else if(type == NotifyType.INVITE_TEAM)
		{
			ModuleManager.Show(ModuleEnum.UI_TEAM_INVITE_PANEL, TeamManager.Instance.InviteDataList);
		}
		else if(type == NotifyType.APPLY_TEAM)
		{
			ModuleManager.Show(ModuleEnum.UI_TEAM_PANEL, null);
			// After opening the team panel, clicking an apply icon raises the event on which
			// NotifyManager clears the team apply list and destroys this icon.
			NotifyManager.Instance.DispatchEvent(new NotifyEvent("REMOVE_APPLY_ENTER_TEAM_NOTIFY", null));
		}
		else if(type == NotifyType.PK_APPLY)
		{
			ModuleManager.Show(ModuleEnum.UI_PK_APPLY_PANEL, null);
		}
	}
	
	public uint Type
	{
		get{ return type; }
		set{ type = value; }
	}
}
