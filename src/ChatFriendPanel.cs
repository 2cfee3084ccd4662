/*
 * Runs a list of chat contacts inside a ChatPanel. Init finds the NGUI widgets under the panel's
 * transform and wires the two tabs and the add button. AddEvent then opens the recent tab. Each
 * tab click registers a GET_FRIEND_LIST handler that removes itself once it runs, and asks
 * RelationshipManager for the list. That handler copies FriendList or RecentList into list,
 * resizes the grid through CheckFriendCount, binds each row's FriendGrid and reselects the current
 * chat partner. Clicking an online row makes it chatRelationInfo and unlocks and refreshes the
 * ChatPanel's messages. FriendGrid is the per-row component, and all rows share one static icon
 * cache.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 私聊标签中，好友管理面板
/// </summary>
public class ChatFriendPanel : IChatUserListPanel
{
    protected ChatPanel panel;
    protected UnityEngine.Transform transform;
    /// <summary>
    /// Contact the private chat is aimed at. It stays null until a row is clicked or
    /// RefreshFriendList picks the first online entry. Other code reads and sets it through
    /// ChatRelationInfo.
    /// </summary>
    protected RelationInfo chatRelationInfo;
    protected UISprite friendAddButton;
	protected UnityEngine.GameObject friend;
    protected UIPanel friendPanel;
    /// <summary>
    /// Row whose highlight is on. ClickFriendBg turns the old one off before it replaces this
    /// field.
    /// </summary>
    private FriendGrid selelctFriendGrid;
	protected UIGrid friendGrid;
	/// <summary>
	/// The list last received, FriendList or RecentList. Grid child i always shows list[i].
	/// </summary>
	private List<RelationInfo> list;
    private UISprite FriendTab;
    private UISprite RecentTab;

    public ChatFriendPanel()
    {
    }

    public virtual void Init(ChatPanel panel)
    {
        this.panel = panel;
        this.transform = panel.transform;

        this.friend = transform.Find("friend").gameObject;
        this.friendGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "friend/friendSprite/friendPanel/friendGrid");
        this.friendPanel = CommonUtil.GetComponent<UIPanel>(this.transform, "friend/friendSprite/friendPanel/");
        this.friendAddButton = CommonUtil.GetComponent<UISprite>(this.transform, "friend/addButton");

        FriendTab = CommonUtil.GetComponent<UISprite>(this.transform, "friend/FriendTab");
        RecentTab = CommonUtil.GetComponent<UISprite>(this.transform, "friend/RecentTab");
        UIEventListener.Get(FriendTab.gameObject).onClick = OnClickTab;
        UIEventListener.Get(RecentTab.gameObject).onClick = OnClickTab;

        // Zero places the panel in view; Dispose hides it by moving it to x = 10000 rather than
        // deactivating it.
        this.friend.transform.localPosition = UnityEngine.Vector3.zero;
        this.friendAddButton.gameObject.SetActive(true);
        this.AddEvent();
    }

    protected virtual void AddEvent()
    {
        UIEventListener.Get(this.friendAddButton.gameObject).onClick = OnAddClick;
        PrivateChatManager.AddEventListener(ChatEvent.PRIVATE_CHAT_SUCESS, this.onPrivateChatSucess);

        // Passing RecentTab's object makes OnClickTab select the recent tab and request the list,
        // so the panel opens on recent contacts.
        this.OnClickTab(RecentTab.gameObject);
    }

    void OnAddClick(UnityEngine.GameObject obj) {
        ModuleManager.Show(ModuleEnum.UI_FRIEND_ADD, null, false, false, true);
    }

    public virtual void Dispose()
    {
        this.chatRelationInfo = null;
        NguiUtil.RemoveGridAllChildren(this.friendGrid);
        this.friend.transform.localPosition = new UnityEngine.Vector3(10000, 0, 0);
        PrivateChatManager.RemoveEventListener(ChatEvent.PRIVATE_CHAT_SUCESS, this.onPrivateChatSucess);
        // A tab request may still be waiting for its response when the panel closes, so both
        // possible handlers are removed.
        RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, this.OnGetFriendList);
        RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, this.OnGetFriendList2);
    }

    private void OnGetFriendList(BaseEvent e)
    {
        // Removing itself means each tab click handles exactly one GET_FRIEND_LIST response;
        // OnClickTab adds the handler again on the next click.
        RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, this.OnGetFriendList);
        list = RelationshipManager.Instance.FriendList;
        this.RefreshFriendList(true);
        // Must run after RefreshFriendList, because it matches rows by the RelationInfo just bound
        // to them.
        ChioceFriend();
    }

    private void OnGetFriendList2(BaseEvent e)
    {
        RelationshipManager.RemoveEventListener(RelationshipEvent.GET_FRIEND_LIST, this.OnGetFriendList2);
        // Same as OnGetFriendList, but the rows show the recent contacts.
        list = RelationshipManager.Instance.RecentList;
        this.RefreshFriendList(true);
        ChioceFriend();
    }

	protected virtual void RefreshFriendList(bool reset = false)
    {
        //显示个数少于实际个数，添加物体
        this.CheckFriendCount(this.friendGrid, list.Count);

        int onlineCount = 0;
        // After CheckFriendCount the grid holds exactly list.Count children, so list[i] is in
        // range for every i.
        int childCount = this.friendGrid.GetChildList().Count;
		for (int i = 0; i < childCount; i++) {
            UnityEngine.Transform child = this.friendGrid.GetChild(i);
            RelationInfo info = list[i];
            info.Online = RelationshipManager.Instance.IsOnline(info.UserID);
            child.GetComponent<FriendGrid>().RelationInfo = info;

            // The first online entry becomes the chat target only when none is set. A target
            // chosen earlier is kept even if this list lacks it.
            if (this.chatRelationInfo == null && info.Online) {
                chatRelationInfo = info;
            }
            if (info.Online) {
                onlineCount++;
            }
        }

        if (reset) {
            // A full reload moves the scroll view back to its start position.
            CommonUtil.GetComponent<UIScrollView>(this.friendPanel.transform, string.Empty).ResetPosition();
        }
    }

    /// <summary>
    /// Makes the grid hold exactly count rows. With count 5 and 3 rows, dvalue is 2 and two new
    /// rows are loaded. With count 1 and 3 rows, dvalue is -2 and child 0 is removed twice. Rows
    /// are rebound by index afterwards, so it doesn't matter which ones are removed.
    /// </summary>
    protected void CheckFriendCount(UIGrid grid, int count) {
        int dvalue = count - grid.GetChildList().Count;
        UIScrollView scroll = transform.Find("friend/friendSprite/friendPanel").gameObject.GetComponent<UIScrollView>();
        for (; dvalue > 0; dvalue--)
        {
            UnityEngine.GameObject child = Main.Instance.StartLoadGrid("UI_CHAT_USER_ITEM");
            child.transform.localScale = UnityEngine.Vector3.one;
            // On an active object, AddComponent runs FriendGrid.Awake at once. Awake looks up the
            // row's iconTexture, nameLabel, levelLabel and selectSprite children.
            child.AddComponent<FriendGrid>();

            // Lets a drag that starts on a row scroll the whole list.
            var drag = child.AddComponent<UIDragScrollView>();
            drag.scrollView = scroll;
            UIEventListener.Get(child).onClick = this.OnFriendBgClick;
            grid.AddChild(child.transform);
        }

        for (; dvalue < 0; dvalue++) {
            UnityEngine.Transform child = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, child);
        }
    }

    protected virtual void OnFriendBgClick(UnityEngine.GameObject obj) {
        this.ClickFriendBg(obj);
    }

    /// <summary>
    /// The highlight moves even to an offline row, but only an online row becomes the chat target.
    /// ChioceFriend passes isShowTip false, so an automatic reselect never shows the popup.
    /// </summary>
    void ClickFriendBg(UnityEngine.GameObject obj, bool isShowTip = true) {
        FriendGrid friend = obj.GetComponent<FriendGrid>();
        friend.IsSelect = true;
        if (this.selelctFriendGrid != null) {
            this.selelctFriendGrid.IsSelect = false;
        }
        this.selelctFriendGrid = friend;
        
        if (friend.RelationInfo.Online)
        {
            this.chatRelationInfo = friend.RelationInfo;
            this.panel.Unlock();
            this.panel.RefreshMessage(true);
        }
        else
        {
            // The offline tip appears only on the friend tab; an offline row clicked in the recent
            // tab just stays highlighted.
            if (isFriendTab && isShowTip)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只能和在线好友私聊！"), 1.5f);
            }
        }
    }

    /// <summary>
    /// Acts only while a chat target is set and the ChatPanel is on the private channel. The work
    /// waits one frame. Messages refresh for either sender, but the panel is unlocked only when
    /// FromID is the local player's own UserID.
    /// </summary>
    void onPrivateChatSucess(BaseEvent e) {
        ChatEvent evt = e as ChatEvent;
        Cmd_40112 cmd = evt.info;
        if (this.chatRelationInfo != null && this.panel.CurrentChannel == ChatChannel.PRIVATE)
        {
            Main.RunInNextFrame(() =>
            {
                if (cmd.FromID == Global.ActorInfo.UserID)
                {
                    this.panel.Unlock();
                }
                this.panel.RefreshMessage(false);
            });
        }
    }

    public RelationInfo ChatRelationInfo
    {
        get {
            return chatRelationInfo;
        }
        set {
            chatRelationInfo = value;
        }
    }

    /// <summary>
    /// A heroID of 0 loads nothing; any other ID is looked up in heroConfMap to get its
    /// actionResId. The callback checks texture so a widget destroyed during the load is left
    /// alone.
    /// </summary>
    protected void LoadIcon(int heroID, UITexture texture)
    {
        if (heroID == 0)
        {
            return;
        }
        TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(
          SingletonInstance<ConfigManager>.Instance.heroConfMap[heroID].actionResId),
          (UnityEngine.Texture2D tex) =>
          {
              if (texture != null)
              {
                  texture.mainTexture = tex;
              }
          });
    }

    /// <summary>
    /// Set by OnClickTab and read by ClickFriendBg to decide whether the offline tip is shown.
    /// </summary>
    bool isFriendTab = false;
    void OnClickTab(UnityEngine.GameObject obj)
    {
        // Any object other than FriendTab counts as the recent tab. Both branches send the same
        // GetFriendList request; only the registered handler decides which list is read.
        this.isFriendTab = obj == this.FriendTab.gameObject;
        if (this.isFriendTab)
        {
            SetTabState(this.FriendTab, true);
            SetTabState(this.RecentTab, false);
            RelationshipManager.AddEventListener(RelationshipEvent.GET_FRIEND_LIST, this.OnGetFriendList);
            RelationshipManager.Instance.GetFriendList();
        }
        else
        {
            SetTabState(this.RecentTab, true);
            SetTabState(this.FriendTab, false);
            RelationshipManager.AddEventListener(RelationshipEvent.GET_FRIEND_LIST, this.OnGetFriendList2);
            RelationshipManager.Instance.GetFriendList();
        }
    }

    /// <summary>
    /// Silently reselects the row whose UserID matches chatRelationInfo. Nothing happens when the
    /// list is empty, the target is null or no row matches.
    /// </summary>
    void ChioceFriend()
    {
        if (list.Count > 0)
        {
            System.Collections.Generic.List<UnityEngine.Transform> items = this.friendGrid.GetChildList();
            int itemCount = items.Count;
            for (int i = 0; i < itemCount; i++)
            {
                UnityEngine.GameObject item = items[i].gameObject;
                if (this.chatRelationInfo != null
                    && item.GetComponent<FriendGrid>().RelationInfo.UserID == this.chatRelationInfo.UserID)
                {
                    ClickFriendBg(item, false);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Each tab has two label/background pairs: Label1 and bg1 show when unselected, Label2 and bg2
    /// when selected.
    /// </summary>
    void SetTabState(UISprite sprite, bool isSelect)
    {
        UILabel normalLabel = CommonUtil.GetComponent<UILabel>(sprite.transform, "Label1");
        UILabel selectLabel = CommonUtil.GetComponent<UILabel>(sprite.transform, "Label2");
        UISprite normalBg = CommonUtil.GetComponent<UISprite>(sprite.transform, "bg1");
        UISprite selectBg = CommonUtil.GetComponent<UISprite>(sprite.transform, "bg2");
        normalBg.gameObject.SetActive(!isSelect);
        normalLabel.gameObject.SetActive(!isSelect);
        selectBg.gameObject.SetActive(isSelect);
        selectLabel.gameObject.SetActive(isSelect);
    }
}

/// <summary>
/// 聊天-好友列表网格
/// </summary>
public class FriendGrid : UnityEngine.MonoBehaviour {
    private UITexture iconTexture;
    private UILabel nameLabel;
    private UILabel levelLabel;
    private UnityEngine.GameObject select;
    private RelationInfo relationInfo;
    /// <summary>
    /// Icon resource wanted for the current RelationInfo. It is both the cache key and the test
    /// that drops late loads.
    /// </summary>
    private int actionResId;

    void Awake()
    {
        iconTexture = this.transform.Find("iconTexture").gameObject.GetComponent<UITexture>();
        nameLabel = this.transform.Find("nameLabel").gameObject.GetComponent<UILabel>();
        levelLabel = this.transform.Find("levelLabel").gameObject.GetComponent<UILabel>();
        select = this.transform.Find("selectSprite").gameObject;
        // Rows start without a highlight.
        IsSelect = false;
    }

    /// <summary>
    /// Shared by every row: actionResId mapped to the loaded texture. OnLoadComplete fills it,
    /// keeping the first texture for each id.
    /// </summary>
    private static Dictionary<int, UnityEngine.Texture> iconDic = new Dictionary<int, UnityEngine.Texture>();
    public RelationInfo RelationInfo
    {
        get {
            return relationInfo;
        }
        set {
            relationInfo = value;
            // Offline contacts are shown with a grey icon.
            iconTexture.Grey = !value.Online;
            // Cleared first so the previous contact's icon doesn't show while the new one loads.
            iconTexture.mainTexture = null;

            // An AvatarID missing from heroConfMap falls back to resource id 2001.
            actionResId = SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(value.AvatarID) ?
                SingletonInstance<ConfigManager>.Instance.heroConfMap[value.AvatarID].actionResId : 2001;
            int resId = actionResId;
            // A load that finishes after the grid was given another hero is dropped.
            Action<UnityEngine.Texture2D> onLoad = (UnityEngine.Texture2D tex) => { if (resId == actionResId) OnLoadComplete(tex); };

            // A cached texture is used at once. A missing or null entry starts a load.
            if (iconDic.ContainsKey(actionResId))
            {
                if (iconDic[actionResId] == null)
                {
                    TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(actionResId), onLoad);
                }
                else {
                    iconTexture.mainTexture = iconDic[actionResId];
                }
            }
            else 
            {
                TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(actionResId), onLoad);
            }

            nameLabel.text = value.UserName;
            // For example, level 12 shows "Lv.12".
            levelLabel.text = "Lv." + value.Level;
        }
    }

    /// <summary>
    /// Write-only. It just shows or hides selectSprite.
    /// </summary>
    public bool IsSelect {
        set {
            select.SetActive(value);
        }
    }

    private void OnLoadComplete(UnityEngine.Texture texture) {
        if (iconTexture != null) {
            iconTexture.mainTexture = texture;
            // onLoad has already confirmed that actionResId equals the id this texture was loaded
            // for, so the cache key is correct.
            if (!iconDic.ContainsKey(actionResId))
            {
                iconDic.Add(actionResId, texture);
            }
        }
    }
}
