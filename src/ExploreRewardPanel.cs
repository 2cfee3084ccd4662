/*
 * Lists every reward of the exploration mode. Start sends request 6623. Reply 6624 is parsed into
 * allInfo, and flush rebuilds the grid: it clears old children, adds one ItemGrid per entry named
 * by its item ID, and shows the two currency totals. Clicking an icon parses its name back into
 * the ID for ItemTips.
 */
using UnityEngine;

/// <summary>
/// @brief 查看探索山庄全奖励
/// </summary>
public class ExploreRewardPanel : AppModule
{
	UIScrollView ScrollView;
	Transform grid;
	Transform gridName;

	Cmd_6624 allInfo;
	float Rate = 1;

	#region 生命周期

	protected override void OnAwake ()
	{
		CloseButton.AddCloseButton (transform, Hide, null);
		ScrollView = transform.Find ("Node/scroll").GetComponent<UIScrollView> ();
		grid = ScrollView.transform.Find ("grid");
		gridName = transform.Find ("Node/gridName");
		transform.Find ("Node/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("点击空白处关闭");
	}

	void Start ()
	{
		allReward ();
	}

	void allReward ()
	{
		SocketManager.AddCmdListener (6624, OnCmd_6624);
		SocketManager.Send (6623);
	}

	void OnCmd_6624 (BaseEvent e)
	{
		ByteArray Data = (e as SocketEvent).Data;
		allInfo = new Cmd_6624 (Data);
		flush ();
		SocketManager.RemoveCmdListener (6624, OnCmd_6624);
	}

	void flush ()
	{
		// Skips the rebuild when the reply arrives after the panel has been hidden.
		if (IsHide) {
			return;
		}
		while (grid.childCount > 0) {
			// The immediate destroy makes childCount drop on each pass; a deferred Destroy would
			// leave the child in place and this loop would never end.
			DestroyImmediate (grid.GetChild (0).gameObject);
		}
		for (int i = 0; i < allInfo.size; ++i) {
			YsTemp0 ysTmep = allInfo.list [i];
			ItemGrid itemConf = ItemGrid.GetItemGrid ();
			itemConf.transform.parent = grid;
			itemConf.ItemID = ysTmep.key;
			itemConf.Label = ysTmep.value.ToString ();
			itemConf.Select = false;
			itemConf.transform.localScale = Vector3.one * Rate;
			// ClickItem reads this name back with int.Parse.
			itemConf.gameObject.name = ysTmep.key.ToString ();
			UIEventListener.Get (itemConf.gameObject).onClick = ClickItem;
		}
		grid.gameObject.GetComponent<UIGrid> ().Reposition ();
		transform.Find ("Node/bg/1/Label").gameObject.GetComponent<UILabel> ().text = allInfo.tongbi.ToString ();
		transform.Find ("Node/bg/2/Label").gameObject.GetComponent<UILabel> ().text = allInfo.youlingbi.ToString ();
	}

	void ClickItem (GameObject obj)
	{
		ItemTips.Show (int.Parse (obj.name), null);
	}

	#endregion
}
