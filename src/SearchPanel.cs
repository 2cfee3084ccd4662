/*
 * Searches players by name and lets the user pick one as a Paopao target. Show activates the panel
 * and subscribes to socket command 40003; Hide deactivates it and unsubscribes, so replies are
 * handled only while the panel is visible. A search sends the typed text as command 40008. A 40003
 * reply of type 3 or 4 replaces userList and rebuilds the rows on the next frame. Each row is
 * cloned from a hidden template, and its send button, for another online player, hides the panel
 * and dispatches PAOPAO_SEND_TARGET with that player's RelationInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SearchPanel : MonoBehaviour
{
	private List<RelationInfo> userList;
	private UILabel defaultLabel;
	private UIInput searchLabel;
	private UISprite searchButton;
	private UIGrid friendGrid;
	private UILabel noUserLabel;
	private UISprite refreshButton;
	private GameObject UI_PAOPAO_SEARCH_GRID;

	/// <summary>
	/// The hint text shows only while the input is empty and not focused.
	/// </summary>
	public void Update()
	{
		if (searchLabel.value == string.Empty && !searchLabel.isSelected)
		{
			defaultLabel.text = LanguageXml.GetLanguage("输入昵称");
		}
		else
		{
			defaultLabel.text = string.Empty;
		}
	}

	private void Awake()
	{
		CloseButton.AddCloseButton(base.transform, Hide);
		defaultLabel = CommonUtil.GetComponent<UILabel>(base.transform, "defaultLabel");
		searchLabel = CommonUtil.GetComponent<UIInput>(base.transform, "searchLabel");
		searchButton = CommonUtil.GetComponent<UISprite>(base.transform, "searchButton");
		friendGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "friendPanel/friendGrid");
		noUserLabel = CommonUtil.GetComponent<UILabel>(base.transform, "noUserLabel");
		refreshButton = CommonUtil.GetComponent<UISprite>(base.transform, "refreshButton");
		CommonUtil.GetComponent<UIScrollBar>(base.transform, "friendScrollBar").gameObject.SetActive(false);
		UIEventListener.Get(searchButton.gameObject).onClick = new UIEventListener.VoidDelegate(OnSearchClick);
		UIEventListener.Get(refreshButton.gameObject).onClick = new UIEventListener.VoidDelegate(OnRefreshClick);
		UIEventListener.Get(base.transform.Find("mask").gameObject).onClick = new UIEventListener.VoidDelegate(OnMaskClick);
		base.transform.Find("searchButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("搜索");
		base.transform.Find("refreshButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("刷新");
		noUserLabel.text = LanguageXml.GetLanguage("找不到玩家！");
		// Template row kept inactive inside the panel; CheckSearchCount clones it.
		UI_PAOPAO_SEARCH_GRID = base.transform.FindChild("UI_PAOPAO_SEARCH_GRID").gameObject;
		UI_PAOPAO_SEARCH_GRID.SetActive(value: false);
	}

	private void Start()
	{
		UIPanel friendPanel = CommonUtil.GetComponent<UIPanel>(base.transform, "friendPanel");
		// friendPanel is set one depth above this panel's own UIPanel, so the rows draw on top of
		// it.
		friendPanel.depth = base.GetComponent<UIPanel>().depth + 1;
	}

	private void OnDestroy()
	{
		// The command listener is also removed here, because the object can be destroyed while it
		// is shown.
		SocketManager.RemoveCmdListener(40003u, OnCmd_40003);
	}

	private void OnMaskClick(GameObject obj)
	{
		Hide();
	}

	public void Hide()
	{
		base.gameObject.SetActive(value: false);
		SocketManager.RemoveCmdListener(40003u, OnCmd_40003);
	}

	public void Show()
	{
		base.gameObject.SetActive(value: true);
		SocketManager.AddCmdListener(40003u, OnCmd_40003);
		noUserLabel.text = LanguageXml.GetLanguage("找不到玩家！");
	}

	private void OnCmd_40003(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)(object)e;
		Cmd_40003 cmd = new Cmd_40003(socketEvent.Data);
		if (cmd.Type == 3 || cmd.Type == 4)
		{
			userList = cmd.RelationList;
			// The rows are rebuilt on the next frame instead of inside the socket callback.
			Main.RunInNextFrame(delegate
			{
				RefreshSearchList();
			});
		}
	}

	private void RefreshSearchList()
	{
		CheckSearchCount(friendGrid, userList.Count);
		for (int i = 0; i < userList.Count; i++)
		{
			Transform child = friendGrid.GetChild(i);
			// The row name holds its index into userList; OnSendClick reads it back through the
			// button's parent.
			child.name = i.ToString();
			UITexture iconTexture = CommonUtil.GetComponent<UITexture>(child, "iconTexture");
			UILabel nameLabel = CommonUtil.GetComponent<UILabel>(child, "nameLabel");
			UILabel levelLabel = CommonUtil.GetComponent<UILabel>(child, "levelLabel");
			RelationInfo relationInfo = userList[i];
			LoadIcon(relationInfo.AvatarID, iconTexture);
			iconTexture.Grey = !relationInfo.Online;
			nameLabel.text = relationInfo.UserName;
			levelLabel.text = "Lv." + relationInfo.Level;
			// Own entry: greyed, with the send label. Online users: enabled. Offline users:
			// greyed, with an offline label. Greying changes only the look; OnSendClick makes its
			// own checks.
			if (relationInfo.UserID == Global.ActorInfo.UserID)
			{
				CommonUtil.GetComponent<UILabel>(child, "sendBtn/Label").text = LanguageXml.GetLanguage("发送");
				CommonUtil.GetComponent<UISprite>(child, "sendBtn").Grey = true;
			}
			else if (relationInfo.Online)
			{
				CommonUtil.GetComponent<UILabel>(child, "sendBtn/Label").text = LanguageXml.GetLanguage("发送");
				CommonUtil.GetComponent<UISprite>(child, "sendBtn").Grey = false;
			}
			else
			{
				CommonUtil.GetComponent<UISprite>(child, "sendBtn").Grey = true;
				CommonUtil.GetComponent<UILabel>(child, "sendBtn/Label").text = LanguageXml.GetLanguage("离线");
			}
		}
		// The no-user label is shown only when the result list is empty.
		noUserLabel.gameObject.SetActive(userList.Count <= 0);
		CommonUtil.GetComponent<UIScrollView>(base.transform, "friendPanel").ResetPosition();
	}

	private void LoadIcon(int heroID, UITexture texture)
	{
		// heroID indexes heroConfMap to find the icon resource. The load callback checks texture,
		// because the row may be removed before loading finishes.
		string heroNormalIconUrl = AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[heroID].actionResId);
		TextureLoader.Load(heroNormalIconUrl, delegate(Texture2D tex)
		{
			if (texture != null)
			{
				texture.mainTexture = tex;
			}
		});
	}

	private void OnSearchClick(GameObject obj)
	{
		if (searchLabel.value != string.Empty)
		{
			ByteArray byteArray = new ByteArray();
			// The name is written as UTF bytes with a length argument of 33, and the input is
			// cleared before the send.
			byteArray.WriteUTFBytes(searchLabel.value, 33);
			searchLabel.value = string.Empty;
			SocketManager.Send(40008u, byteArray);
		}
	}

	private void OnRefreshClick(GameObject obj)
	{
	}

	private void OnSendClick(GameObject obj)
	{
		// The button's parent is the row, whose name is its index; for example, "2" maps to
		// userList[2]. Indexes out of range are ignored.
		int rowIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
		if (rowIndex >= 0 && rowIndex < userList.Count)
		{
			RelationInfo relationInfo = userList[rowIndex];
			// Clicking the player's own entry does nothing; an offline target only shows a
			// message.
			if (relationInfo.UserID != Global.ActorInfo.UserID)
			{
				if (relationInfo.Online)
				{
					// Hides first, which also stops this panel listening, then dispatches the
					// event that PaopaoSelectUserPanel receives.
					Hide();
					Main.DispatchEvent(MainEvent.PAOPAO_SEND_TARGET, relationInfo);
				}
				else
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("对方不在线！"), 2f);
				}
			}
		}
	}

	/// <summary>
	/// Same resizing as the friend list: 2 rows and count 4 clone the template twice, each clone
	/// wired to OnSendClick, and surplus rows are removed from the front.
	/// </summary>
	private void CheckSearchCount(UIGrid grid, int count)
	{
		int missingRows = count - grid.GetChildList().Count;
		while (missingRows > 0)
		{
			GameObject row = UnityEngine.Object.Instantiate(UI_PAOPAO_SEARCH_GRID) as GameObject;
			row.SetActive(value: true);
			UIEventListener.Get(row.transform.Find("sendBtn").gameObject).onClick = new UIEventListener.VoidDelegate(OnSendClick);
			grid.AddChild(row.transform);
			row.transform.localScale = Vector3.one;
			missingRows--;
		}
		while (missingRows < 0)
		{
			Transform child = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, child);
			missingRows++;
		}
	}
}
