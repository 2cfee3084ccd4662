/*
 * Shows a selectable list of users built from RelationInfo entries and passes the chosen user IDs
 * to a BasePaopao. Awake wires the mask, send and select-all buttons and sets the label texts,
 * then calls the virtual OnAwake so a subclass can set type. A caller sets Paopao and IsMulti
 * before ShowList, which sizes the grid to the list and binds each row's Info. A row click goes
 * either to single selection, kept in currentItem, or to multi selection, kept in
 * SelectedUserList. OnSend checks that something is chosen, calls Send when pp is set, and
 * destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PaopaoFriendListPanel : MonoBehaviour
{
	/// <summary>
	/// Row picked in single-select mode; it stays null until a row is clicked, and OnSend treats
	/// null as nothing chosen.
	/// </summary>
	protected PaopaoUserListItem currentItem;
	protected UIGrid friendGrid;
	/// <summary>
	/// Source data, matched to rows by index: row i of friendGrid shows List[i] in both
	/// RefreshFriendList and OnSelectAll.
	/// </summary>
	protected List<RelationInfo> List;
	protected UIButton sendBtn;
	protected UIButton selectAllBtn;
	protected BasePaopao pp;
	/// <summary>
	/// IDs chosen in multi-select mode. DoMultiSelect keeps them free of duplicates, and
	/// OnSelectAll rebuilds the whole list.
	/// </summary>
	private List<ulong> SelectedUserList;
	protected bool _isMulti;
	/// <summary>
	/// OnAwake sets this to 1 here and to 2 in the gang subclass.
	/// </summary>
	protected uint type;

	private void Awake()
	{
		UISprite maskSprite = CommonUtil.GetComponent<UISprite>(base.transform, "mask");
		UIEventListener.Get(maskSprite.gameObject).onClick = new UIEventListener.VoidDelegate(ClosePanel);
		friendGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "friend/friendPanel/friendGrid");
		sendBtn = CommonUtil.GetComponent<UIButton>(base.transform, "btn");
		selectAllBtn = CommonUtil.GetComponent<UIButton>(base.transform, "selectAllBtn");
		UIEventListener.Get(sendBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnSend);
		UIEventListener.Get(selectAllBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnSelectAll);
		SelectedUserList = new List<ulong>();
		base.transform.Find("bg/UISprite_4/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("请选择要发送的玩家");
		base.transform.Find("selectAllBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键选中");
		base.transform.Find("btn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择发送");
		OnAwake();
	}

	protected virtual void OnAwake()
	{
		type = 1u;
	}

	public BasePaopao Paopao
	{
		set
		{
			pp = value;
		}
	}

	/// <summary>
	/// Must be set after Awake, because the setter uses selectAllBtn. Multi mode shows select-all
	/// and moves the send button right to x 206; single mode hides select-all and centres send at x
	/// 0.
	/// </summary>
	public bool IsMulti
	{
		get
		{
			return _isMulti;
		}
		set
		{
			_isMulti = value;
			if (_isMulti)
			{
				selectAllBtn.gameObject.SetActive(true);
				sendBtn.transform.localPosition = new Vector3(206f, -368f, 0f);
			}
			else
			{
				selectAllBtn.gameObject.SetActive(false);
				sendBtn.transform.localPosition = new Vector3(0f, -368f, 0f);
			}
		}
	}

	private void ClosePanel(GameObject obj)
	{
		// DestroyImmediate removes the panel at once, along with its rows.
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	public void ShowList(List<RelationInfo> list)
	{
		List = list;
		RefreshFriendList(reset: true);
	}

	private void OnSelectAll(GameObject obj)
	{
		// Cleared first so that IDs already picked by hand are not added a second time.
		SelectedUserList.Clear();
		for (int i = 0; i < List.Count; i++)
		{
			Transform child = friendGrid.GetChild(i);
			RelationInfo relationInfo = List[i];
			child.GetComponent<PaopaoUserListItem>().IsSelected = true;
			child.name = i.ToString();
			SelectedUserList.Add(relationInfo.UserID);
		}
	}

	private void OnSend(GameObject obj)
	{
		if (_isMulti)
		{
			// Each mode has its own empty check: multi mode looks at the ID list, single mode at
			// currentItem.
			if (SelectedUserList.Count == 0)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择一个目标，再发一次吧"), 3f);
				return;
			}
		}
		else if (currentItem == null)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择一个目标，再发一次吧"), 3f);
			return;
		}
		// Without a Paopao nothing is sent, but the panel still closes below.
		if (pp != null)
		{
			Send();
		}
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	protected virtual void Send()
	{
		if (_isMulti)
		{
			pp.HandlerAfterSelecetUser(1u, SelectedUserList);
			return;
		}
		// Single mode wraps the one chosen ID in a new list, so both modes call the handler with a
		// list.
		List<ulong> list = new List<ulong>();
		list.Add(currentItem.Info.UserID);
		pp.HandlerAfterSelecetUser(1u, list);
	}

	/// <summary>
	/// Brings the grid's row count to count. For example, 3 rows and count 5 give rowDiff 2, so two
	/// prefab rows are created; count 1 gives -2, so the first child is removed twice. Each new row
	/// gets drag scrolling, the click handler, and a PaopaoUserListItem that starts unlit and
	/// unselected.
	/// </summary>
	protected void CheckUserCount(UIGrid grid, int count)
	{
		int rowDiff = count - grid.GetChildList().Count;
		UIScrollView scrollView = base.transform.Find("friend/friendPanel").gameObject.GetComponent<UIScrollView>();
		while (rowDiff > 0)
		{
			GameObject row = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("FixedModule/Prefabs/Paopao/UI_PAOPAO_USER_ITEM"));
			TextureLoader.SetUISpriteAndLabel(row.transform, "UI_PAOPAO_USER_ITEM");
			UIDragScrollView dragScrollView = row.AddComponent<UIDragScrollView>();
			dragScrollView.scrollView = scrollView;
			row.transform.localScale = Vector3.one;
			UIEventListener.Get(row).onClick = new UIEventListener.VoidDelegate(OnUserBgClick);
			grid.AddChild(row.transform);
			PaopaoUserListItem paopaoUserListItem = row.AddComponent<PaopaoUserListItem>();
			paopaoUserListItem.IsLight = false;
			paopaoUserListItem.IsSelected = false;
			rowDiff--;
		}
		while (rowDiff < 0)
		{
			Transform child = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, child);
			rowDiff++;
		}
	}

	/// <summary>
	/// The reset argument is not read here. Rows are reused by index, and each Info assignment
	/// redraws its row.
	/// </summary>
	protected virtual void RefreshFriendList(bool reset = false)
	{
		CheckUserCount(friendGrid, List.Count);
		for (int i = 0; i < List.Count; i++)
		{
			Transform child = friendGrid.GetChild(i);
			RelationInfo relationInfo = List[i];
			child.GetComponent<PaopaoUserListItem>().Info = relationInfo;
			// The row's name is set to its list index.
			child.name = i.ToString();
		}
	}

	protected virtual void OnUserBgClick(GameObject obj)
	{
		if (_isMulti)
		{
			DoMultiSelect(obj);
		}
		else
		{
			DoSingleSelect(obj);
		}
	}

	protected void DoSingleSelect(GameObject obj)
	{
		// Unity's bool check skips the first click; after that it clears the previous row's mark
		// so only one row shows as selected.
		if ((bool)currentItem)
		{
			currentItem.IsSelected = false;
		}
		currentItem = obj.transform.GetComponent<PaopaoUserListItem>();
		currentItem.IsSelected = true;
	}

	protected void DoMultiSelect(GameObject obj)
	{
		PaopaoUserListItem userItem = obj.GetComponent<PaopaoUserListItem>();
		// Toggles the row, then brings SelectedUserList in line: the ID is added if the row is
		// newly selected and absent, and removed if it is deselected and present.
		userItem.IsSelected = !userItem.IsSelected;
		ulong userID = userItem.Info.UserID;
		int selectedIndex = SelectedUserList.IndexOf(userID);
		if (userItem.IsSelected)
		{
			if (selectedIndex == -1)
			{
				SelectedUserList.Add(userID);
			}
		}
		else if (selectedIndex != -1)
		{
			SelectedUserList.RemoveAt(selectedIndex);
		}
	}
}
