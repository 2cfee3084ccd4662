/*
 * Builds one tab of the gang activity list and refreshes it from the server. The constructor
 * creates a GangActiveGrid for each configured activity whose showtype matches the tab's type. It
 * adds each row to the UIGrid, keyed by activity id, and makes it drag the shared scroll view.
 * OnShow registers for reply 6518 before sending request 6517. OnRetGangActiveInfo writes the
 * reply's counts into each row's condition and redraws it, and OnHide removes the listener.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// 帮派活动界面划分
/// </summary>
public class GangActivePage
{
	private const uint SKILL_LEVEL = 5;

	Transform transform;
	Dictionary<uint, GangActiveGrid> gridList;
	public GangActivePage(Transform tran, int type)
	{
		transform = tran;
		UIGrid grid = transform.Find("listPanel/listGrid").gameObject.GetComponent<UIGrid>();
		UIScrollView scroll = transform.Find("listPanel").gameObject.GetComponent<UIScrollView>();
		gridList = new Dictionary<uint, GangActiveGrid>();
		GangActiveGrid ga;
		UIDragScrollView dragScrollview;
		foreach (KeyValuePair<uint, GangActiveCondition> item in GuildXml.Instance.GangActiveList)
		{
			if(item.Value.showtype == type)
			{
				ga = GangActiveGrid.GetGangActiveGrid();
				ga.transform.parent = transform;
				ga.OnShow(item.Value);
				grid.AddChild(ga.transform);
				// Rows are keyed by the GangActiveList key, which the reply handler compares with
				// GangActiveType values, so those keys must equal the activity types.
				gridList.Add(item.Key, ga);

				dragScrollview = ga.gameObject.AddComponent<UIDragScrollView>();
				dragScrollview.scrollView = scroll;
			}
		}
		// Dragging is disabled when there are fewer than four rows.
		scroll.disableDragIfFits = gridList.Count < 4;
	}

	public void OnShow()
	{
		transform.gameObject.SetActive(true);
		// The listener is added before the request is sent, so the reply cannot arrive unhandled.
		SocketManager.AddCmdListener(6518u, OnRetGangActiveInfo);
		SocketManager.Send(6517u);	// 帮派活动升级界面
	}

	public void OnHide()
	{
		transform.gameObject.SetActive(false);
		
		SocketManager.RemoveCmdListener(6518u, OnRetGangActiveInfo);

	}

	void OnRetGangActiveInfo(BaseEvent be)
	{
		SocketEvent se = be as SocketEvent;
		Cmd_6518 cmd = new Cmd_6518(se.Data);
		foreach (KeyValuePair<uint, GangActiveGrid> item in gridList)
		{
			if(item.Key == GangActiveType.STORE)
			{
				item.Value.ActiveCondition.count = cmd.GangGold;
			}
			else if(item.Key == GangActiveType.TURN_TABLE)
			{
				item.Value.ActiveCondition.count = cmd.CurTurnCount;
				item.Value.ActiveCondition.maxCount = cmd.MaxTurnCount;
			}
			else if(item.Key == GangActiveType.SKILL)
			{
				// Skill count is stored as level times 5. For example, skill level 3 becomes 15,
				// which the row shows with a level suffix.
				item.Value.ActiveCondition.count = cmd.GangSkillLevel * SKILL_LEVEL;
			}
			else if(item.Key == GangActiveType.TRIAL)
			{
				item.Value.ActiveCondition.count = cmd.MaxFloorToday;
			}
			else if(item.Key == GangActiveType.CONVOY)
			{
				item.Value.ActiveCondition.convoyIsOpen = cmd.ConvoyIsOpen;
				item.Value.ActiveCondition.count = cmd.ConvoyCount;
			}
			else if(item.Key == GangActiveType.WREST)
			{
				item.Value.ActiveCondition.convoyIsOpen = cmd.ConvoyIsOpen;
				item.Value.ActiveCondition.count = cmd.WestCount;
			}
			// Conditions are changed in place and passed back to OnShow, which redraws the labels
			// and the red point. WAR rows are only redrawn.
			item.Value.OnShow(item.Value.ActiveCondition);
		}
	}
	
}
