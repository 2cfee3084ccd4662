/*
 * Fills a reward tab with one row per level from a server reply. OnShow registers the reply
 * listener before sending its request. The reply sets the end-time and level labels, rebuilds the
 * rows and toggles a red point on the tab button. Rows with a server entry come first, sorted by
 * status and then level, and configured levels with no entry follow. OpenServerDengjiGrid shows
 * one row's level, description and items, and picks which of its three buttons is visible from the
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;
public class OpenServerDengjiPage
{
	private Transform transform;

	private UIGrid itemGrid;
	private UILabel timeLabel;
	private UILabel dengjiLabel;
	/// <summary>
	/// The latest reply; NeedRedPoint reads it, so it must be set before that call.
	/// </summary>
	private stRetOpenLevel_SC info;
	private UIScrollBar scrollBar;
	private UIScrollView scrollView;

	public OpenServerDengjiPage(Transform tran)
	{
		transform=tran;
		itemGrid = CommonUtil.GetComponent<UIGrid>(transform,"dengji/itemPanel/itemGrid");
		timeLabel = CommonUtil.GetComponent<UILabel>(transform,"dengji/timeLabel");
		dengjiLabel = CommonUtil.GetComponent<UILabel>(transform,"dengji/dengjiLabel");
		scrollBar=transform.Find("dengji/scrollBar").gameObject.GetComponent<UIScrollBar>();
		scrollView=transform.Find("dengji/itemPanel").gameObject.GetComponent<UIScrollView>();
	}

	public void OnShow()
	{
		// The listener is added before the send, so a reply that arrives afterwards reaches it.
		ProtoManager.AddMsgListener<stRetOpenLevel_SC>(OnstRetOpenLevel_SC);
		SocketManager.Send(uint.Parse("6880"));
	}

	public void OnHide()
	{
		ProtoManager.RemoveMsgListener<stRetOpenLevel_SC>(OnstRetOpenLevel_SC);
	}

	private void OnstRetOpenLevel_SC(BaseEvent e)
	{
		ProtoEvent newprotoevent = (ProtoEvent)e;
		info = newprotoevent.GetData<stRetOpenLevel_SC>();
		timeLabel.text = LanguageXml.GetLanguage("活动截止时间：")+TimeUtil.ParseToDateString(info.end_time);
		dengjiLabel.text = LanguageXml.GetLanguage("我达成的等级：")+info.level;

		NguiUtil.RemoveGridAllChildren(itemGrid);
		// Resets the scroll position for the rebuilt list.
		scrollBar.value=0;
		List<stOpenLevelGift> list = info.gift;
		// Starts as a copy of every configured level. The first loop removes each matched level,
		// so what is left afterwards are the levels the reply has no entry for.
		List<OpenServerDengjiConf> weiliqu=new List<OpenServerDengjiConf>();
		weiliqu.AddRange(OpenServerXML.GetDengjiList());

		// Ascending by status, then ascending by level (see SortList).
		list.Sort(SortList);

		int num=list.Count;
		int count=weiliqu.Count;
		for (int i = 0; i < num; i++) {
			stOpenLevelGift gift = list[i];
			OpenServerDengjiGrid grid = OpenServerDengjiGrid.GetGrid();
			foreach (OpenServerDengjiConf conf in weiliqu) {
				if (conf.level == gift.level) {
					// Conf is set before Info because the Info setter compares against conf.level.
					grid.Conf = conf;
					weiliqu.Remove(conf);
					break;
				}
			}

			grid.transform.localScale = Vector3.one;
			grid.Info = gift;
			itemGrid.AddChild(grid.transform);

			// Lets a drag on a row scroll the list.
			grid.gameObject.AddComponent<UIDragScrollView>();
			grid.gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;

			UIEventListener.Get(grid.transform.Find("buttonSprite_2").gameObject).onClick = OnGetClick;
		}
		// Levels without a server entry get a null Info, which shows button 1 only.
		foreach (OpenServerDengjiConf conf in weiliqu) {
			OpenServerDengjiGrid grid = OpenServerDengjiGrid.GetGrid();
			grid.transform.localScale = Vector3.one;
			grid.Conf = conf;
			grid.Info = null;
			itemGrid.AddChild(grid.transform);
			UIEventListener.Get(grid.transform.Find("buttonSprite_2").gameObject).onClick = OnGetClick;
		}

		Transform tag = transform.Find("tag/tagButton_1");
		// Adds the red point only when it is missing, so repeated replies do not stack components.
		if (NeedRedPoint()) {
			if (tag.gameObject.GetComponent<RedPoint>() == null) {
				tag.gameObject.AddComponent<RedPoint>();
			}
		} else {
			Object.Destroy(tag.gameObject.GetComponent<RedPoint>());
		}
	}

	/// <summary>
	/// Only rows with an entry react. The status becomes 1 locally, and reassigning Info reruns its
	/// setter to refresh the buttons; then the row's items are shown and message 6881 is sent with
	/// the row's level.
	/// </summary>
	private void OnGetClick(GameObject obj)
	{
		OpenServerDengjiGrid grid = CommonUtil.GetComponent<OpenServerDengjiGrid>(obj.transform.parent,"");
		if (grid.Info!=null) {
			grid.Info.status=1;
			grid.Info = grid.Info;
			ItemAlert.Show(grid.Conf.itemList);
			SocketManager.Send(uint.Parse("6881"),new object[]{grid.Conf.level});
		}
	}

	/// <summary>
	/// True when any configured level has an entry with status 0 that the reported level has
	/// reached. For example, level 25 with an unclaimed entry for level 20 gives true, while an
	/// unclaimed entry for level 30 alone gives false.
	/// </summary>
	private bool NeedRedPoint()
	{
		foreach(OpenServerDengjiConf conf in OpenServerXML.GetDengjiList()){
			stOpenLevelGift gift=null;
			foreach (stOpenLevelGift g in info.gift) {
				if (g.level == conf.level) {
					gift=g;
					break;
				}
			}
			if (gift!=null && gift.status == 0 && info.level >= conf.level) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Orders by status and then by level, both ascending, so (status 0, level 30) comes before
	/// (status 1, level 10).
	/// </summary>
	private int SortList(stOpenLevelGift gift1,stOpenLevelGift gift2)
	{
		if (gift1.status > gift2.status) {
			return 1;
		} else if (gift1.status < gift2.status) {
			return -1;
		}
		if (gift1.level > gift2.level) {
			return 1;
		} else if (gift1.level < gift2.level) {
			return -1;
		}
		return 0;
	}

}

public class OpenServerDengjiGrid : MonoBehaviour
{
	private UILabel dengjiLabel;
	private UILabel descLabel;

	private UISprite buttonSprite_1;
	private UISprite buttonSprite_2;
	private UISprite buttonSprite_3;

	private UIGrid totalGrid;

	private stOpenLevelGift info;
	private OpenServerDengjiConf conf;

	/// <summary>
	/// Loads the row object and attaches this component; Awake looks up the child widgets that the
	/// setters use.
	/// </summary>
	public static OpenServerDengjiGrid GetGrid()
	{
		var go = Main.Instance.StartLoadGrid("OpenServerDengjiGrid");
    return go.AddComponent<OpenServerDengjiGrid>();
	}

	public void Awake()
	{
		dengjiLabel=CommonUtil.GetComponent<UILabel>(transform,"dengjiLabel");
		descLabel=CommonUtil.GetComponent<UILabel>(transform,"descLabel");
		buttonSprite_1=CommonUtil.GetComponent<UISprite>(transform,"buttonSprite_1");
		buttonSprite_2=CommonUtil.GetComponent<UISprite>(transform,"buttonSprite_2");
		buttonSprite_3=CommonUtil.GetComponent<UISprite>(transform,"buttonSprite_3");
		totalGrid=CommonUtil.GetComponent<UIGrid>(transform,"totalGrid");
	}


	public stOpenLevelGift Info {
		get {
			return info;
		}
		// Hides all three buttons and then shows one: button 1 when there is no entry, button 2
		// for status 0, and for any other status button 1 if the entry's level is below
		// conf.level, otherwise button 3.
		set {
			info = value;
			buttonSprite_1.gameObject.SetActive(false);
			buttonSprite_2.gameObject.SetActive(false);
			buttonSprite_3.gameObject.SetActive(false);
			if (info == null) {
				buttonSprite_1.gameObject.SetActive(true);
			} else {
				if (info.status == 0) {
					buttonSprite_2.gameObject.SetActive(true);
				} else {
					if (info.level < conf.level) {
						buttonSprite_1.gameObject.SetActive(true);
					} else {
						buttonSprite_3.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	public OpenServerDengjiConf Conf {
		get {
			return conf;
		}
		// Adds one item icon per reward to totalGrid at 0.8 scale; clicking an icon opens its item
		// tips.
		set {
			conf = value;
			dengjiLabel.text = conf.level.ToString()+LanguageXml.GetLanguage("级");
			descLabel.text = conf.desc.ToString();
			foreach (ItemInfo itemInfo in conf.itemList) {
				ItemGrid itemGrid = ItemGrid.GetItemGrid();
				totalGrid.AddChild(itemGrid.transform);
				itemGrid.Info = itemInfo;
				itemGrid.transform.localScale =  Vector3.one*0.8f;
				NguiUtil.BringToTop(gameObject,itemGrid.gameObject);
				UIEventListener.Get(itemGrid.gameObject).onClick = OnItemClick;

			}
		}
	}

	private void OnItemClick(GameObject obj)
	{
		ItemGrid itemGrid = CommonUtil.GetComponent<ItemGrid>(obj.transform,"");
		if (itemGrid.Info != null) {
			ItemTips.Show(itemGrid.Info.ID);
		}
	}

}
