using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists owned hero fragments that have an entry in pieceSplitMap, six slots per page, with arrows
/// and one dot per page.
/// </summary>
public class LianhuaSelectGridPage : MonoBehaviour
{
	private UIGrid gridGroup;

	private Transform leftBtn;

	private Transform rightBtn;

	private UITexture icon;

	private int totalPage;

	private int currentPage;

	private List<ItemInfo> itemsList;

	private List<LianhuaGrid> lianhuaGridList;

	private List<GameObject> pointList;

	/// <summary>
	/// Must match the slot count under "lianhuaGrid"; showPage fills only as many slots as
	/// lianhuaGridList holds.
	/// </summary>
	private readonly int maxGridCount = 6;

	private void Awake()
	{
		this.itemsList = new List<ItemInfo>();
		this.lianhuaGridList = new List<LianhuaGrid>();
		// One LianhuaGrid is attached to each child carrying a BoxCollider, in hierarchy order,
		// which sets the slot order on a page.
		BoxCollider[] componentsInChildren = base.transform.Find("lianhuaGrid").GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			BoxCollider boxCollider = componentsInChildren[i];
			LianhuaGrid item = boxCollider.gameObject.AddComponent<LianhuaGrid>();
			this.lianhuaGridList.Add(item);
		}
		this.gridGroup = base.transform.Find("lianhuaGrid").GetComponent<UIGrid>();
		this.leftBtn = base.transform.Find("leftBtn");
		this.rightBtn = base.transform.Find("rightBtn");
		UILabel component = base.transform.Find("lianhuaTips").GetComponent<UILabel>();
		component.text = LanguageXml.GetLanguage("请选择放入侠客碎片");
	}

	public void Show()
	{
		// The listener is added before the list refresh is requested, so the update event that
		// refresh raises is not missed.
		ItemManager.AddEventListener("ItemUpdate", new Action<BaseEvent>(this.OnItemUpdate));
		ItemManager.UpdateList(ItemEnum.HERO_PART);
		base.gameObject.SetActive(true);
	}

	private void OnItemUpdate(BaseEvent obj)
	{
		ItemEvent itemEvent = (ItemEvent)obj;
		bool flag = itemEvent.ItemType != ItemEnum.HERO_PART;
		if (!flag)
		{
			// Handled once per Show: the listener is removed on the first HERO_PART update, so
			// later updates do not rebuild the pages.
			ItemManager.RemoveEventListener("ItemUpdate", new Action<BaseEvent>(this.OnItemUpdate));
			this.itemsList.Clear();
			Dictionary<int, ItemInfo> itemDict = ItemManager.GetItemDict(ItemEnum.HERO_PART);
			foreach (ItemInfo current in itemDict.Values)
			{
				bool flag2 = SingletonInstance<ConfigManager>.Instance.pieceSplitMap.ContainsKey(current.ID);
				if (flag2)
				{
					this.itemsList.Add(current);
				}
			}
			// Rounds up, e.g. 13 fragments / 6 = 2.17 -> 3 pages. With no fragments this is 0,
			// which none of the arrow branches in showPage checks for.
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
		bool flag = this.itemsList != null;
		if (flag)
		{
			int num = 0 + currentPage * this.maxGridCount;
			// Last index on the page, capped by the list end, e.g. page 2 of 13 items: min(17, 12)
			// = 12, so slots 0 holds item 12 and the other five are hidden.
			int num2 = Mathf.Min(this.maxGridCount - 1 + currentPage * this.maxGridCount, this.itemsList.Count - 1);
			for (int i = 0; i < this.lianhuaGridList.Count; i++)
			{
				LianhuaGrid lianhuaGrid = this.lianhuaGridList[i];
				bool flag2 = num <= num2;
				if (flag2)
				{
					ItemInfo info = this.itemsList[num];
					lianhuaGrid.Show(info);
					num++;
				}
				else
				{
					lianhuaGrid.Show(null);
				}
			}
			// A single page greys and disables both arrows; disabling the collider is what blocks
			// clicks, greying is only visual.
			bool flag3 = this.totalPage == 1;
			if (flag3)
			{
				NguiUtil.SetGrey(this.leftBtn.gameObject, true);
				this.leftBtn.GetComponent<BoxCollider>().enabled = false;
				NguiUtil.SetGrey(this.rightBtn.gameObject, true);
				this.rightBtn.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				bool flag4 = currentPage == 0;
				if (flag4)
				{
					this.showRight();
				}
				else
				{
					bool flag5 = currentPage == this.totalPage - 1;
					if (flag5)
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

	/// <summary>
	/// Dots are created lazily by cloning the "0" template until there is one per page; surplus
	/// dots from an earlier, larger list are never removed, only left unlit.
	/// </summary>
	private void showPoint()
	{
		Debug.Log("currentPage " + this.currentPage);
		UIGrid component = base.transform.Find("Point").GetComponent<UIGrid>();
		GameObject gameObject = null;
		bool flag = this.pointList == null;
		if (flag)
		{
			this.pointList = new List<GameObject>();
			gameObject = component.transform.Find("0").gameObject;
			this.pointList.Add(gameObject);
		}
		gameObject = this.pointList[0];
		while (this.pointList.Count < this.totalPage)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			component.AddChild(gameObject2.transform);
			gameObject2.transform.localScale = Vector3.one;
			this.pointList.Add(gameObject2);
			// Named by index so the name matches the page the dot stands for.
			gameObject2.name = (this.pointList.Count - 1).ToString();
		}
		// Reposition lays out the newly added dots in the UIGrid.
		component.Reposition();
		for (int i = 0; i < this.pointList.Count; i++)
		{
			bool flag2 = this.currentPage != i;
			if (flag2)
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
		// Bounds are checked here too, since the arrow state is set only in showPage.
		bool flag = this.currentPage > 0;
		if (flag)
		{
			this.currentPage--;
			this.showPage(this.currentPage);
		}
	}

	private void onClickRight(GameObject obj)
	{
		bool flag = this.currentPage < this.totalPage - 1;
		if (flag)
		{
			this.currentPage++;
			this.showPage(this.currentPage);
		}
	}
}
