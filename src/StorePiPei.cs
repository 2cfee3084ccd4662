/*
 * Runs a paged item shop panel driven by socket commands. OnShow hooks the arrow and refresh
 * buttons, listens for commands 6725, 6727 and 6729, and sends 6724 to request the shop state.
 * Each 6725 reply stores that state, rebuilds the list of item configs the player's level allows,
 * and redraws the current page of six items along with its arrow buttons and page dots. Purchase
 * (6727) and refresh (6729) replies edit the stored score and stock, then send 6724 again so the
 * page is rebuilt from a fresh 6725. OnHide unhooks everything and clears the stored transform and
 * state, so OnShow must run before the next use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class StorePiPei
{
	private Transform transform;
	private UITexture icon;
	private UIGrid Grid;
	private Transform BtnFresh;
	private UILabel time;
	private Transform leftBtn;
	private Transform rightBtn;
	/// <summary>
	/// Page count at six items per page, derived from the level-filtered list in OnCmd_6725.
	/// </summary>
	private int totalPage;
	/// <summary>
	/// Kept across 6725 replies, so a refresh or purchase redraws the page the player was already
	/// on.
	/// </summary>
	private int currentPage;
	private List<ChildStoreConf> itemsConf;

	/// <summary>
	/// Latest shop state from a 6725 reply; the 6727 and 6729 handlers change its score and stock
	/// in place before re-requesting.
	/// </summary>
	private Cmd_6725 info;

	private static Action arm;

	public StorePiPei (Transform tran)
	{
		this.transform = tran;
		Grid = transform.Find ("Grid").GetComponent<UIGrid> ();
		BtnFresh = transform.Find ("BtnFresh");
		time = transform.Find ("timeIntr/time").GetComponent<UILabel> ();
		leftBtn = transform.Find ("leftBtn");
		rightBtn = transform.Find ("rightBtn");
	}

	public void OnShow ()
	{
		transform.Find ("zhanGong").gameObject.SetActive (false);
		UIEventListener.Get (leftBtn.gameObject).onClick = onClickLeft;
		UIEventListener.Get (rightBtn.gameObject).onClick = onClickRight;
		UIEventListener.Get (BtnFresh.gameObject).onClick = onClickFresh;
		SocketManager.AddCmdListener (6725u, OnCmd_6725);
		SocketManager.AddCmdListener (6727u, OnCmd_6727);
		SocketManager.AddCmdListener (6729u, OnCmd_6729);
		SocketManager.Send (6724u);
	}

	public void OnHide ()
	{
		UIEventListener.Get (leftBtn.gameObject).onClick = null;
		UIEventListener.Get (rightBtn.gameObject).onClick = null;
		UIEventListener.Get (BtnFresh.gameObject).onClick = null;
		SocketManager.RemoveCmdListener (6725u, OnCmd_6725);
		SocketManager.RemoveCmdListener (6727u, OnCmd_6727);
		SocketManager.RemoveCmdListener (6729u, OnCmd_6729);

		info = null;
		this.transform = null;
	}

	private void OnCmd_6725 (BaseEvent e)
	{
		SocketEvent event_ = (SocketEvent)e;
		info = new Cmd_6725 (event_.Data);
		// The filter below removes entries from a copy of this list, so the shared config list
		// stays whole.
		itemsConf = new List<ChildStoreConf> (TotalStoreXML.getTotalStroeXMLInfo () [TotalStoreXML.STORE_TYPE.piPei]);
		//过滤物品等级
		for (int i = 0; i < itemsConf.Count; ++i) {
			if (itemsConf [i].openLevel > Global.ActorInfo.Level) {
				itemsConf.RemoveAt (i);
				// Stepping i back after RemoveAt makes the next pass check the entry that shifted
				// into the removed slot.
				--i;
			}
		}
		// Example: 13 allowed items give ceil(13 / 6.0) = 3 pages; an empty list gives 0 pages.
		totalPage = (int)Mathf.Ceil (itemsConf.Count * 1.0f / 6);
		showPage (currentPage);
	}

	private void showPage (int currentPage)
	{
		showTime ();
		if (itemsConf != null) {
			ClearGrid ();
			// Example: page 2 of a 14-item list gives first 12 and last min(17, 13) = 13, so the
			// final page shows two cells.
			int first = 0 + currentPage * 6;
			int last = Mathf.Min (5 + currentPage * 6, itemsConf.Count - 1);
			for (int i = first; i <= last; ++i) {
				ChildStoreConf conf = itemsConf [i];
				ItemConf itemConf = ConfigManager.Instance.getItemByID (conf.itemId);
				// An item counts as unavailable when its stock in the stored state is zero or
				// less, and its cell is built as not buyable.
				bool disable = info.itemDictionary [conf.itemId] <= 0 ? true : false;
				GameObject grid = QualifyingShopGridPanel.show (TotalStoreXML.STORE_TYPE.piPei, itemConf, itemConf.Name, conf.itemNum, conf.prize,
					!disable, info.score, conf.itemId, i, -1, conf.pipei_lv);
				Grid.AddChild (grid.transform);
				grid.transform.localScale = Vector3.one;
				UIEventListener.Get (grid).onClick = onClickBuy;
			}
			// With a single page, both arrows are greyed and their colliders disabled, so neither
			// can be clicked.
			if (this.totalPage == 1) {
				NguiUtil.SetGrey (leftBtn.gameObject, true);
				leftBtn.GetComponent<BoxCollider> ().enabled = false;
				NguiUtil.SetGrey (rightBtn.gameObject, true);
				rightBtn.GetComponent<BoxCollider> ().enabled = false;
			} else if (currentPage == 0) {
				showRight ();
			} else if (currentPage == this.totalPage - 1) {
				showLeft ();
			} else {
				NguiUtil.SetGrey (leftBtn.gameObject, false);
				leftBtn.GetComponent<BoxCollider> ().enabled = true;
				NguiUtil.SetGrey (rightBtn.gameObject, false);
				rightBtn.GetComponent<BoxCollider> ().enabled = true;
			}
			showPoint ();
		} 
	}

	private void showTime ()
	{
		// Picks a text key from the current hour: before 9, before 12, before 21, otherwise the
		// next-day key.
		if (TimeManager.Date.Hour < 9) {
			time.text = LanguageXml.GetLanguage ("9点");
		} else if (TimeManager.Date.Hour < 12) {
			time.text = LanguageXml.GetLanguage ("12点");
		} else if (TimeManager.Date.Hour < 21) {
			time.text = LanguageXml.GetLanguage ("21点");
		} else {
			time.text = LanguageXml.GetLanguage ("明日9点");
		}

	}

	private void ClearGrid ()
	{
		if (Grid.GetChildList ().Count > 0) {
			List<Transform> list = Grid.GetChildList ();
			for (int i = 0; i < list.Count; i++) {
				// Destroys each existing cell at once, before the new page's cells are added to
				// the same grid.
				UnityEngine.Object.DestroyImmediate (list [i].gameObject);
			}
		} 
	}

	private void showLeft ()
	{
		NguiUtil.SetGrey (leftBtn.gameObject, false);
		leftBtn.GetComponent<BoxCollider> ().enabled = true;
		NguiUtil.SetGrey (rightBtn.gameObject, true);
		rightBtn.GetComponent<BoxCollider> ().enabled = false;
	}

	private void showRight ()
	{
		NguiUtil.SetGrey (leftBtn.gameObject, true);
		leftBtn.GetComponent<BoxCollider> ().enabled = false;
		NguiUtil.SetGrey (rightBtn.gameObject, false);
		rightBtn.GetComponent<BoxCollider> ().enabled = true;
	}

	private void showPoint ()
	{
		UIGrid Grid = transform.Find ("Point").GetComponent<UIGrid> ();
		while (Grid.GetChildList ().Count < totalPage) {
			// Clones the first dot until there is one per page; this code only adds dots, so the
			// count never shrinks.
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate (Grid.GetChild (0).gameObject);
			Grid.AddChild (obj.transform);
			obj.transform.localScale = Vector3.one;
		}
		Grid.Reposition ();
		for (int i = 0; i < Grid.GetChildList ().Count; ++i) {
			if (currentPage != i) {
				Grid.GetChild (i).GetComponent<UISprite> ().enabled = false;
			} else {
				Grid.GetChild (i).GetComponent<UISprite> ().enabled = true;
			}
		}
		if (totalPage <= 1) {
			// Moving the dot grid to x 10000 puts it off screen when there is at most one page.
			Grid.transform.localPosition = new Vector3 (10000, -378, 0);
		} else {
			Grid.transform.localPosition = new Vector3 (-100, -378, 0);
		}
	}

	private void onClickLeft (GameObject obj)
	{
		if (currentPage > 0) {
			currentPage--;
			showPage (currentPage);
		}
	}

	private void onClickRight (GameObject obj)
	{
		if (currentPage < totalPage - 1) {
			currentPage++;
			showPage (currentPage);
		}
	}

	private void onClickFresh (GameObject obj)
	{
		// The refresh cost doubles with each refresh: 10 × 2^refreshTime, so refreshTime 0, 1 and
		// 3 cost 10, 20 and 80.
		int cost = 10 * (int)Math.Pow (2, info.refreshTime);
		if (info.score < cost) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("匹配币不足，无法购买"), 1.5f);
			return;
		}
		// Request 6728 is sent only after the player confirms the dialog; its reply arrives as
		// 6729.
		Alert.Show (LanguageXml.GetLanguage ("是否花费") + cost + LanguageXml.GetLanguage ("枚匹配币刷新？"), () => {
			SocketManager.Send (6728u);
		});
	}

	private void OnCmd_6729 (BaseEvent e)
	{
		SocketEvent event_ = (SocketEvent)e;
		Cmd_6729 reply = new Cmd_6729 (event_.Data);
		if (reply.result == 0) {
			info.score = reply.score;
			info.refreshTime = reply.refreshTime;
			List<int> temp = new List<int> ();
			// The keys are copied first, because changing a Dictionary while enumerating its Keys
			// can invalidate the enumerator.
			foreach (int itemID in info.itemDictionary.Keys) {
				temp.Add (itemID);
			}
			foreach (int item in temp) {
				// A successful refresh marks every listed item as in stock again, with 1.
				info.itemDictionary [item] = 1;
			}
			SocketManager.Send (6724u);
			// 通知服务器可以刷新匹配商店
			stReqMassiveShopRes_CS cmd = new stReqMassiveShopRes_CS ();
			ProtoManager.Send (cmd);

		} else {
			Alarm.Show (reply.GetError ());
		}
	}

	private void onClickBuy (GameObject obj)
	{
		// showPage gave each cell its position i in the filtered itemsConf, so this index selects
		// from that list, not from the page.
		int pos = obj.GetComponent<QualifyingShopGridPanel>().index;
		if (info.itemDictionary.ContainsKey (itemsConf [pos].itemId)) {
			if (info.itemDictionary [itemsConf [pos].itemId] > 0) {
				TotalStoreBuyItemInfo totalStore = new TotalStoreBuyItemInfo (itemsConf [pos], pos, TotalStoreXML.STORE_TYPE.piPei);
				ModuleManager.Show (ModuleEnum.UI_TotalStoreBuyPanel, totalStore, false, false, true);
			} else {
				PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("此物已经购买了"),1.5f);
			}
		}
	}

	private void OnCmd_6727 (BaseEvent e)
	{
		SocketEvent event_ = (SocketEvent)e;
		Cmd_6727 reply = new Cmd_6727 (event_.Data);
		if (reply.result == 0) {
			info.score = reply.score;
			if (info.itemDictionary.ContainsKey (reply.itemID)) {
				// A successful purchase sets that item's stock to 0, and the next redraw shows it
				// as unavailable.
				info.itemDictionary [reply.itemID] = 0;
			}
			// Re-requests the shop state; the resulting 6725 reply refilters the list and redraws
			// currentPage.
			SocketManager.Send (6724u);
			// 通知服务器可以刷新匹配商店
			stReqMassiveShopRes_CS cmd = new stReqMassiveShopRes_CS ();
			ProtoManager.Send (cmd);
		} else {
			Alarm.Show (reply.GetError ());
		}
	}
}
