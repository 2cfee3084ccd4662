/*
 * Lets the player choose a Paopao target from the gang button, the friend button, the random
 * button, or one player found through the search panel. The gang and friend buttons request data
 * asynchronously. Each subscribes a one-shot handler that unsubscribes itself, keeps only online
 * users and opens a list panel through ShowListPanel. A search result arrives as a
 * PAOPAO_SEND_TARGET event that SearchPanel dispatches. The random button calls
 * pp.HandlerAfterSelecetUser with no IDs. Paopao and IsMulti must be set before a list opens,
 * because ShowListPanel copies both into the new panel; this panel then destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PaopaoSelectUserPanel : MonoBehaviour
{
	private SearchPanel searchPanel;
	private UIButton gangBtn;
	private UIButton friendBtn;
	private UIButton zyBtn;
	private UIButton randomBtn;
	private UIButton tedingBtn;
	protected UIGrid friendGrid;
	protected BasePaopao pp;
	private bool _isMulti;
	/// <summary>
	/// The list panel opened last; GetListPanel destroys it before creating another.
	/// </summary>
	private PaopaoFriendListPanel ListPanel;

	private void Awake()
	{
		UISprite component = CommonUtil.GetComponent<UISprite>(base.transform, "mask");
		UIEventListener.Get(component.gameObject).onClick = new UIEventListener.VoidDelegate(ClosePanel);
		gangBtn = CommonUtil.GetComponent<UIButton>(base.transform, "Grid/btn_0");
		friendBtn = CommonUtil.GetComponent<UIButton>(base.transform, "Grid/btn_1");
		zyBtn = CommonUtil.GetComponent<UIButton>(base.transform, "Grid/btn_2");
		randomBtn = CommonUtil.GetComponent<UIButton>(base.transform, "Grid/btn_3");
		tedingBtn = CommonUtil.GetComponent<UIButton>(base.transform, "Grid/btn_4");
		friendGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "friend/friendPanel/friendGrid");
		base.transform.Find("bg/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("请选择发送目标");
		searchPanel = CommonUtil.GetComponent<SearchPanel>(base.transform, "UI_PAOPAO_SEARCH");
		searchPanel.Hide();
		// The search panel is given SuperDepth so it draws above this panel.
		searchPanel.GetComponent<UIPanel>().depth = ModuleManager.SuperDepth;
		UIEventListener.Get(gangBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnGangClick);
		UIEventListener.Get(friendBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnFriendClick);
		UIEventListener.Get(tedingBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnTedingClick);
		UIEventListener.Get(randomBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnRandomClick);
		// Held for the panel's lifetime; it is removed on the first event or in OnDestroy.
		Main.AddEventListener(MainEvent.PAOPAO_SEND_TARGET, OnPaopaoSendTargetUpdate);
	}

	public BasePaopao Paopao
	{
		set
		{
			pp = value;
		}
	}

	public bool IsMulti
	{
		set
		{
			_isMulti = value;
		}
	}

	private void ClosePanel(GameObject obj)
	{
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	private void OnGangClick(GameObject obj)
	{
		// The feature-24 check comes first. A GuildID of 0 then shows an alert whose confirm
		// action opens the guild list, shrinks the Paopao and closes this panel. Only otherwise is
		// the member list requested.
		if (!AppOpenManager.CheckFuncIsOpen(24))
		{
			PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(24), 3f);
		}
		else if (Global.ActorInfo.GuildID == 0)
		{
			Alert.Show(LanguageXml.GetLanguage("你当前没有门派，是否需要加入门派？"), delegate
			{
				ModuleManager.Show(ModuleEnum.UI_GUILD_LIST);
				pp.Small();
				UnityEngine.Object.DestroyImmediate(base.gameObject);
			}, null, string.Empty, LanguageXml.GetLanguage("加入门派"));
		}
		else
		{
			// The listener is added before Setup, so a reply dispatched during Setup still reaches
			// it; OnUpdateMemberList removes it.
			SingletonInstance<GangMemberProxy>.Instance.AddEventListener("UPDATE_MEMBER_LSIT", OnUpdateMemberList);
			SingletonInstance<GangMemberProxy>.Instance.Setup();
		}
	}

	private void OnFriendClick(GameObject obj)
	{
		// The listener is added before the request and removed by onGetFriendList on arrival.
		RelationshipManager.AddEventListener(RelationshipEvent.GET_FRIEND_LIST, onGetFriendList);
		RelationshipManager.Instance.GetFriendList();
	}

	private void OnZyClick(GameObject obj)
	{
		pp.HandlerAfterSelecetUser(3u, null);
		ClosePanel(null);
	}

	private void OnRandomClick(GameObject obj)
	{
		pp.HandlerAfterSelecetUser(4u, null);
		ClosePanel(null);
	}

	private void OnTedingClick(GameObject obj)
	{
		searchPanel.Show();
	}

	protected virtual void OnPaopaoSendTargetUpdate(BaseEvent evt)
	{
		// Removed on first delivery, so at most one search result is handled. It stays removed
		// even when the check below rejects the result.
		Main.RemoveEventListener(MainEvent.PAOPAO_SEND_TARGET, OnPaopaoSendTargetUpdate);
		RelationInfo relationInfo = (RelationInfo)evt.eventObj;
		// Null results and the player's own ID are ignored.
		if (relationInfo != null && relationInfo.UserID != Global.ActorInfo.UserID)
		{
			List<ulong> list = new List<ulong>();
			list.Add(relationInfo.UserID);
			// The panel is destroyed before the handler call; the rest of this method still runs
			// with pp in hand.
			ClosePanel(null);
			pp.HandlerAfterSelecetUser(5u, list);
		}
	}

	private void onGetFriendList(BaseEvent e)
	{
		RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, onGetFriendList);
		List<RelationInfo> friendList = RelationshipManager.Instance.FriendList;
		if (friendList.Count == 0)
		{
			Alert.Show(LanguageXml.GetLanguage("你当前没有好友，是否需要添加好友？"), delegate
			{
				ModuleManager.Show(ModuleEnum.UI_FRIEND_ADD);
				pp.Small();
				// The alert callback can run after this panel has been destroyed, so Unity's null
				// check guards the destroy.
				if (this != null)
				{
					UnityEngine.Object.DestroyImmediate(base.gameObject);
				}
			}, null, string.Empty, LanguageXml.GetLanguage("添 加"));
		}
		else
		{
			// Only online friends are offered; if none are online, a message is shown instead of a
			// list.
			List<RelationInfo> list = new List<RelationInfo>();
			foreach (RelationInfo item in friendList)
			{
				if (item.Online)
				{
					list.Add(item);
				}
			}
			if (list.Count == 0)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你当前没有好友在线，请稍后再试"), 3f);
			}
			else
			{
				ShowListPanel(list, isFriend: true);
			}
		}
	}

	private void OnUpdateMemberList(BaseEvent e)
	{
		SingletonInstance<GangMemberProxy>.Instance.RemoveEventListener("UPDATE_MEMBER_LSIT", OnUpdateMemberList);
		List<ProtoMsg.stGuildMember> gangMemberList = SingletonInstance<GangMemberProxy>.Instance.GangMemberList;
		List<RelationInfo> list = new List<RelationInfo>();
		foreach (ProtoMsg.stGuildMember item in gangMemberList)
		{
			// Keeps members with byonline equal to 1 other than the player. Each becomes a
			// RelationInfo with Online set, which the row then displays.
			if (item.byonline == 1 && item.id != Global.ActorInfo.UserID)
			{
				RelationInfo relationInfo = new RelationInfo(null);
				relationInfo.UserID = item.id;
				relationInfo.UserName = item.membername;
				relationInfo.Level = (int)item.level;
				relationInfo.Online = true;
				list.Add(relationInfo);
			}
		}
		if (list.Count == 0)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前没有同门在线，请稍后再试"), 3f);
		}
		else
		{
			ShowListPanel(list, isFriend: false);
		}
	}

	private void ShowListPanel(List<RelationInfo> list, bool isFriend)
	{
		// A null or empty list opens nothing and leaves this panel open.
		if (list == null)
		{
			return;
		}
		if (list.Count > 0)
		{
			GameObject listPanel = GetListPanel();
			if (isFriend)
			{
				ListPanel = listPanel.AddComponent<PaopaoFriendListPanel>();
			}
			else
			{
				ListPanel = listPanel.AddComponent<PaopaoGangListPanel>();
			}
			ListPanel.Paopao = pp;
			ListPanel.IsMulti = _isMulti;
			// The new panel is parented to the scene UI layer, not to this panel, so it outlives
			// the Destroy below.
			listPanel.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
			listPanel.transform.localPosition = Vector3.zero;
			listPanel.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
			ListPanel.ShowList(list);
			// Destroy is deferred to the end of the frame, unlike the DestroyImmediate calls
			// elsewhere.
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private GameObject GetListPanel()
	{
		if ((bool)ListPanel)
		{
			UnityEngine.Object.DestroyImmediate(ListPanel.gameObject);
		}
		UnityEngine.Object original = Resources.Load("FixedModule/Prefabs/Paopao/UI_PAOPAO_USER_LIST");
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original);
		TextureLoader.SetUISpriteAndLabel(gameObject.transform, "UI_PAOPAO_USER_LIST");
		return gameObject;
	}

	/// <summary>
	/// Removes the search-target listener in case no event arrived before the panel closed.
	/// </summary>
	private void OnDestroy()
	{
		Main.RemoveEventListener(MainEvent.PAOPAO_SEND_TARGET, OnPaopaoSendTargetUpdate);
	}
}
