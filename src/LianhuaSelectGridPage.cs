/*
 * Shows the player's hero-fragment items that have an entry in pieceSplitMap, six per page, with
 * arrow buttons and page dots. Show subscribes to ItemUpdate and then asks ItemManager to refresh
 * HERO_PART items. The first HERO_PART update unsubscribes, rebuilds the filtered list, computes
 * the page count, binds the arrows and draws page 0. showPage fills the cells and sets the arrow
 * states, and showPoint keeps one dot per page with only the current page's dot lit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LianhuaSelectGridPage : MonoBehaviour
{
	private UIGrid gridGroup;

	private Transform leftBtn;

	private Transform rightBtn;

	private UITexture icon;

	private int totalPage;

	private int currentPage;

	private List<ItemInfo> itemsList;

	/// <summary>
	/// One cell for each BoxCollider under "lianhuaGrid"; showPage walks every cell, and cells past
	/// the page's last item are hidden.
	/// </summary>
	private List<LianhuaGrid> lianhuaGridList;

	/// <summary>
	/// Created lazily in showPoint; element 0 is the existing child "0", which serves as the
	/// template for cloned dots.
	/// </summary>
	private List<GameObject> pointList;

	private readonly int maxGridCount = 6;

	private void Awake()
	{
		this.itemsList = new List<ItemInfo>();
		this.lianhuaGridList = new List<LianhuaGrid>();
		BoxCollider[] colliders = base.transform.Find("lianhuaGrid").GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			BoxCollider boxCollider = colliders[i];
			LianhuaGrid item = boxCollider.gameObject.AddComponent<LianhuaGrid>();
			this.lianhuaGridList.Add(item);
		}
		this.gridGroup = base.transform.Find("lianhuaGrid").GetComponent<UIGrid>();
		this.leftBtn = base.transform.Find("leftBtn");
		this.rightBtn = base.transform.Find("rightBtn");
		UILabel tipsLabel = base.transform.Find("lianhuaTips").GetComponent<UILabel>();
		tipsLabel.text = LanguageXml.GetLanguage("请选择放入侠客碎片");
	}

	public void Show()
	{
		// Subscribing before UpdateList means the update is caught even if UpdateList raises it
		// immediately.
		ItemManager.AddEventListener("ItemUpdate", new Action<BaseEvent>(this.OnItemUpdate));
		ItemManager.UpdateList(ItemEnum.HERO_PART);
		base.gameObject.SetActive(true);
	}

	private void OnItemUpdate(BaseEvent obj)
	{
		ItemEvent itemEvent = (ItemEvent)obj;
		// Updates for other item types are ignored and leave the listener in place.
		bool notHeroPart = itemEvent.ItemType != ItemEnum.HERO_PART;
		if (!notHeroPart)
		{
			// Only the first HERO_PART update rebuilds the list; later ones need another Show.
			ItemManager.RemoveEventListener("ItemUpdate", new Action<BaseEvent>(this.OnItemUpdate));
			this.itemsList.Clear();
			Dictionary<int, ItemInfo> itemDict = ItemManager.GetItemDict(ItemEnum.HERO_PART);
			foreach (ItemInfo itemInfo in itemDict.Values)
			{
				bool canSplit = SingletonInstance<ConfigManager>.Instance.pieceSplitMap.ContainsKey(itemInfo.ID);
				if (canSplit)
				{
					this.itemsList.Add(itemInfo);
				}
			}
			// 13 items give 13/6 ≈ 2.17, rounded up to 3 pages; 0 items give 0 pages.
			this.totalPage = Mathf.CeilToInt((float)this.itemsList.Count / this.maxGridCount);
			UIEventListener.Get(this.leftBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickLeft);
			UIEventListener.Get(this.rightBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickRight);
			this.currentPage = 0;
			this.showPage(0);
		}
	}

	public void Hide()
	{
		ItemManager.RemoveEventListener("ItemUpdate", new Action<BaseEvent>(this.OnItemUpdate));
		UIEventListener.Get(this.leftBtn.gameObject).onClick = null;
		UIEventListener.Get(this.rightBtn.gameObject).onClick = null;
		base.gameObject.SetActive(false);
	}

	private void showPage(int currentPage)
	{
		bool hasItems = this.itemsList != null;
		if (hasItems)
		{
			// For page 1 of 13 items, itemIndex is 6 and lastIndex is min(11, 12) = 11, so items 6
			// to 11 are shown; page 2 gives 12 to min(17, 12) = 12, so one item is shown and the
			// other cells are hidden.
			int itemIndex = 0 + currentPage * this.maxGridCount;
			int lastIndex = Mathf.Min(this.maxGridCount - 1 + currentPage * this.maxGridCount, this.itemsList.Count - 1);
			for (int i = 0; i < this.lianhuaGridList.Count; i++)
			{
				LianhuaGrid lianhuaGrid = this.lianhuaGridList[i];
				bool hasItem = itemIndex <= lastIndex;
				if (hasItem)
				{
					ItemInfo info = this.itemsList[itemIndex];
					lianhuaGrid.Show(info);
					itemIndex++;
				}
				else
				{
					lianhuaGrid.Show(null);
				}
			}
			// Arrow states: with one page both arrows are greyed and unclickable; the first page
			// enables only right, the last page only left, and middle pages both. With 0 pages the
			// first-page branch runs, and onClickRight's bound check then keeps the page at 0.
			bool singlePage = this.totalPage == 1;
			if (singlePage)
			{
				NguiUtil.SetGrey(this.leftBtn.gameObject, true);
				this.leftBtn.GetComponent<BoxCollider>().enabled = false;
				NguiUtil.SetGrey(this.rightBtn.gameObject, true);
				this.rightBtn.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				bool firstPage = currentPage == 0;
				if (firstPage)
				{
					this.showRight();
				}
				else
				{
					bool lastPage = currentPage == this.totalPage - 1;
					if (lastPage)
					{
						this.showLeft();
					}
					else
					{
						NguiUtil.SetGrey(this.leftBtn.gameObject, false);
						this.leftBtn.GetComponent<BoxCollider>().enabled = true;
						NguiUtil.SetGrey(this.rightBtn.gameObject, false);
						this.rightBtn.GetComponent<BoxCollider>().enabled = true;
					}
				}
			}
			this.showPoint();
		}
	}

	private void showLeft()
	{
		NguiUtil.SetGrey(this.leftBtn.gameObject, false);
		this.leftBtn.GetComponent<BoxCollider>().enabled = true;
		NguiUtil.SetGrey(this.rightBtn.gameObject, true);
		this.rightBtn.GetComponent<BoxCollider>().enabled = false;
	}

	private void showRight()
	{
		NguiUtil.SetGrey(this.leftBtn.gameObject, true);
		this.leftBtn.GetComponent<BoxCollider>().enabled = false;
		NguiUtil.SetGrey(this.rightBtn.gameObject, false);
		this.rightBtn.GetComponent<BoxCollider>().enabled = true;
	}

	private void showPoint()
	{
		Debug.Log("currentPage " + this.currentPage);
		// Looked up on every call rather than cached.
		UIGrid pointGrid = base.transform.Find("Point").GetComponent<UIGrid>();
		GameObject pointTemplate = null;
		bool noPoints = this.pointList == null;
		if (noPoints)
		{
			this.pointList = new List<GameObject>();
			pointTemplate = pointGrid.transform.Find("0").gameObject;
			this.pointList.Add(pointTemplate);
		}
		pointTemplate = this.pointList[0];
		// Clones the template until there is one dot per page, naming each by its index (the third
		// dot is "2"); dots are never removed when the page count drops.
		while (this.pointList.Count < this.totalPage)
		{
			GameObject point = UnityEngine.Object.Instantiate(pointTemplate) as GameObject;
			pointGrid.AddChild(point.transform);
			point.transform.localScale = Vector3.one;
			this.pointList.Add(point);
			point.name = (this.pointList.Count - 1).ToString();
		}
		pointGrid.Reposition();
		// Reads the currentPage field, not showPage's parameter; every caller passes the field, so
		// the two match.
		for (int i = 0; i < this.pointList.Count; i++)
		{
			bool notCurrentPage = this.currentPage != i;
			if (notCurrentPage)
			{
				this.pointList[i].GetComponent<UISprite>().enabled = false;
			}
			else
			{
				this.pointList[i].GetComponent<UISprite>().enabled = true;
			}
		}
	}

	private void onClickLeft(GameObject obj)
	{
		// The bounds checks in both arrow handlers stop the page from moving outside 0 to
		// totalPage - 1 even when the arrow's collider is enabled.
		bool canGoLeft = this.currentPage > 0;
		if (canGoLeft)
		{
			this.currentPage--;
			this.showPage(this.currentPage);
		}
	}

	private void onClickRight(GameObject obj)
	{
		bool canGoRight = this.currentPage < this.totalPage - 1;
		if (canGoRight)
		{
			this.currentPage++;
			this.showPage(this.currentPage);
		}
	}
}
