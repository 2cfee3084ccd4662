/*
 * Shows a chat window with one message list per channel, and sends text or voice to the current
 * channel or to a private contact. OnAwake finds the UI parts and wires the click, drag and voice
 * handlers. OnShow registers socket listeners, which OnHide removes again, and then picks a
 * starting channel. SwitchChannel updates the tab highlights, the contact list and the lock state,
 * and then RefreshMessage rebuilds the message items from ChatMessageManager. The isLock flag is
 * set by dragging away from the bottom or by the lock button; it stops auto-scrolling and freezes
 * readCount, so Update can show how many messages are unread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatPanel : AppModule
{
	/// <summary>
	/// Number of channel tabs; every loop over the tabs maps tab 5 to the object channelButton_6.
	/// </summary>
	private const int CHANNEL_NUM = 5;

	/// <summary>
	/// Characters stripped from outgoing text; OnInputClick removes only the first occurrence of
	/// each one.
	/// </summary>
	private List<string> removeStrList;

	public ChatPanel()
	{
		List<string> list = new List<string>();
		list.Add("[");
		list.Add("]");
		this.removeStrList = list;
	}

    public ChatChannel CurrentChannel
    {
        get
        {
            return this.channel;
        }
    }

    private UILabel defaultLabel;
	private UIInput inputInput;
	private UILabel inputLabel;
	private BoxCollider inputCollider;

	private UISprite inputButton;

	private GameObject friend;

	private UIPanel messagePanel;
	private UIScrollView messageScrollView;
	private UIScrollBar messageScrollBar;

	private UIPanel unreadPanel;
	private UILabel unreadLabel;

	private UIPanel buttonPanel;
	private GameObject messagePopup;
	private ChatChannel channel;

	/// <summary>
	/// isDrag is true between the start and end of a message-list drag; while it is set, Update
	/// does not move the scrollbar.
	/// </summary>
	private bool isDrag;
	private bool isLock;
	/// <summary>
	/// When set, the next SwitchChannel rebuilds everything even if the channel is unchanged;
	/// OnShow and OnMessageClick set it.
	/// </summary>
	private bool forceSwitch;

	/// <summary>
	/// Count of messages treated as read; RefreshMessage only advances it while unlocked, so
	/// totalCount minus readCount is the unread count.
	/// </summary>
	private int readCount;
	private int totalCount;
	/// <summary>
	/// Running vertical offset used while stacking message items; RefreshMessage resets it to zero
	/// on every call.
	/// </summary>
	private int messageBoxHeight;

	/// <summary>
	/// Message whose avatar opened the action popup; the popup's buttons read its userID.
	/// </summary>
	private ChatMessageInfo clickMessageInfo;
	/// <summary>
	/// Private-chat target handed to the contact list panel when InitUserListPanel creates it.
	/// </summary>
	private RelationInfo relationInfo;

    /// <summary>
    /// Runs every frame. While the list is neither locked nor being dragged, it pins the scrollbar
    /// to the newest message (1) if the content overflows, or to the top (0) if it fits.
    /// </summary>
    public void Update()
    {
        if (!isLock && !this.isDrag)
        {
            if (this.messageScrollView.shouldMoveVertically)
            {
                if (this.messageScrollBar != null)
                {
                    this.messageScrollBar.value = 1f;
                }
            }
            else if (this.messageScrollBar != null)
            {
                this.messageScrollBar.value = 0f;
            }
        }
        // The unread strip shows only while some messages are unread; for example, 12 total and 9
        // read shows the strip with a count of 3.
        unreadPanel.gameObject.SetActive(readCount < totalCount);
        unreadLabel.text = LanguageXml.GetLanguage("未读消息") + (totalCount - readCount) + LanguageXml.GetLanguage("条");
        // Pressing Return sends through the same path as the send button, passing null as the
        // clicked object.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            this.OnInputClick(null);
        }

        // Keeps the end of long input visible: once the label is wider than 532 it shifts left by
        // the overflow, so a width of 600 gives x = -68.
        inputLabel.transform.localPosition = new Vector3(Math.Min(0, 532 - inputLabel.width), 0);
		// Moves the collider opposite to the label so it stays over the same visible area; with x
		// = -68 the center is 265 + 68 = 333.
		this.inputCollider.center = new Vector3(265 - this.inputLabel.transform.localPosition.x, -18);

        if (this.channel == ChatChannel.PRIVATE && this.inputInput.value == string.Empty && !this.inputInput.isSelected)
        {
            if (UserListPanel.ChatRelationInfo != null)
            {
                this.defaultLabel.text = LanguageXml.GetLanguage("与") + UserListPanel.ChatRelationInfo.UserName + LanguageXml.GetLanguage("聊天");
                return;
            }
        }
        this.defaultLabel.text = string.Empty;
    }

	/// <summary>
	/// Finds the widgets by hierarchy path, sets up the channel tabs, wires every event handler,
	/// and fills the localized button labels.
	/// </summary>
	protected override void OnAwake()
	{
		CloseButton.AddCloseButton(base.transform, base.Hide, null);

		defaultLabel = CommonUtil.GetComponent<UILabel>(base.transform, "input/defaultLabel");
		inputInput = CommonUtil.GetComponent<UIInput>(base.transform, "input/inputPanel/inputLabel");
		inputLabel = CommonUtil.GetComponent<UILabel>(base.transform, "input/inputPanel/inputLabel");
		inputCollider = CommonUtil.GetComponent<BoxCollider>(base.transform, "input/inputPanel/inputLabel");

		inputButton = CommonUtil.GetComponent<UISprite>(base.transform, "input/inputButton");
        this.voiceButton = CommonUtil.GetComponent<UIButton>(base.transform, "voiceButton");
        // The guide component is added to the voice button only while the field is still null, so
        // it is attached once.
        if (guideInfo == null)
        {
            guideInfo = voiceButton.gameObject.AddComponent<GuideInfo>();
            guideInfo.id = 56002;
            guideInfo.transform = voiceButton.gameObject.transform;
        }
        friend = base.transform.Find("friend").gameObject;

        messagePanel = CommonUtil.GetComponent<UIPanel>(base.transform, "message/messagePanel");
        messageScrollView = CommonUtil.GetComponent<UIScrollView>(base.transform, "message/messagePanel");
        messageScrollBar = CommonUtil.GetComponent<UIScrollBar>(base.transform, "message/messageScrollBar");

        unreadPanel = CommonUtil.GetComponent<UIPanel>(base.transform, "unread");
        unreadLabel = CommonUtil.GetComponent<UILabel>(base.transform, "unread/countLabel");

        buttonPanel = CommonUtil.GetComponent<UIPanel>(base.transform, "button");
        messagePopup = base.transform.Find("button/message").gameObject;

        // Tab captions, in the same order as tabs 1 to 5.
        List<string> list = new List<string>
		{
			LanguageXml.GetLanguage("系统"),
            LanguageXml.GetLanguage("世界"),
            LanguageXml.GetLanguage("阵营"),
            LanguageXml.GetLanguage("门派"),
            LanguageXml.GetLanguage("私聊"),
        };

        UIScrollView scroll = base.transform.Find("btnSprite").gameObject.GetComponent<UIScrollView>();

        // Destroys the unused buttons 5 and 7; the fifth tab is served by channelButton_6.
        this.transform.Find("btnSprite/btnPanel").localPosition = new Vector3(0, 206);
        this.transform.Find("btnSprite/btnPanel").GetComponent<UIScrollView>().disableDragIfFits = true;
        Destroy(this.transform.Find("btnSprite/btnPanel/channelButton_7").gameObject);
        Destroy(this.transform.Find("btnSprite/btnPanel/channelButton_5").gameObject);
        // Vertical position of each tab, indexed by tab number minus one.
        List<int> posList = new List<int>
        {
            -170,
            150,
            70,
            -10,
            -90
        };
        for (int i = 1; i <= CHANNEL_NUM; i++)
        {
            // Tab 5 resolves to channelButton_6, so each button's name suffix is the channel
            // number that OnChannelClick later parses.
            Transform button = base.transform.Find("btnSprite/btnPanel/channelButton_" + (i == 5 ? 6 : i));

            button.Find("normalLabel").gameObject.GetComponent<UILabel>().text = list[i - 1];
            button.Find("selectLabel").gameObject.GetComponent<UILabel>().text = list[i - 1];
            button.localPosition = new Vector3(0, posList[i - 1]);

            // Lets a drag that starts on a tab scroll the tab strip instead of being swallowed by
            // the button.
            UIDragScrollView dragView = button.gameObject.AddComponent<UIDragScrollView>();
            dragView.scrollView = scroll;

            UIEventListener.Get(button.gameObject).onClick = this.OnChannelClick;
        }

		UIEventListener.Get(this.inputButton.gameObject).onClick = this.OnInputClick;
		UIEventListener.Get(base.transform.Find("lock/buttonSprite").gameObject).onClick = this.OnLockClick;

        messageScrollView.onDragFinished = new UIScrollView.OnDragNotification(this.OnDragFinished);
		// OnDrag is attached to the start of a drag and OnDragFinished to its end; isDrag is set
		// by OnDrag and only cleared through OnDragFinished.
		messageScrollView.onDragStarted = new UIScrollView.OnDragNotification(this.OnDrag);

		UIEventListener.Get(base.transform.Find("unread/bgSprite").gameObject).onClick = this.OnUnreadClick;

		UIEventListener.Get(base.transform.Find("button/maskButton").gameObject).onClick = this.OnMaskButtonClick;
        UIEventListener.Get(base.transform.Find("button/message/lookButton").gameObject).onClick = this.OnLookButtonClick;
        UIEventListener.Get(base.transform.Find("button/message/addButton").gameObject).onClick = this.OnAddButtonClick;
        UIEventListener.Get(base.transform.Find("button/message/addBlackBtn").gameObject).onClick = this.OnAddBlack;
        UIEventListener.Get(base.transform.Find("button/message/infoBtn").gameObject).onClick = this.OnShowInfoPanel;

        // Finished recordings from the voice button are delivered to OnVoiceRecord.
        VoiceManager.Instance.AddVoiceController(this.voiceButton.gameObject, OnVoiceRecord);

		ResizeUtil.AlignToBottom(base.gameObject);

		base.transform.Find("button/message/lookButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看信息");
        base.transform.Find("button/message/addButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("添加好友");
        base.transform.Find("button/message/addBlackBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("加入黑名单");
        base.transform.Find("button/message/infoBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("咨询界面");

        base.transform.Find("friend/RecentTab/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("最近联系人");
        base.transform.Find("friend/RecentTab/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("最近联系人");
        base.transform.Find("friend/FriendTab/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的好友");
        base.transform.Find("friend/FriendTab/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的好友");
        base.transform.Find("friend/addButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("添加");

        base.transform.Find("lock/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("锁屏");
        base.transform.Find("input/inputButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("发送");
	}

	/// <summary>
	/// The listeners added here are removed in OnHide. forceSwitch makes reopening on the same
	/// channel rebuild the list anyway.
	/// </summary>
	protected override void OnShow()
	{
        SocketManager.AddCmdListener(6102u, OnCmd_6102);
        SocketManager.AddCmdListener(6103u, OnCmd_6103);
        this.forceSwitch = true;
        ChatMessageInfo chatMessageInfo = this.data as ChatMessageInfo;
        // When opened from a message, the sender becomes the private-chat target for the contact
        // list.
        if (chatMessageInfo != null)
        {
            relationInfo = new RelationInfo();
            relationInfo.UserID = chatMessageInfo.userID;
            relationInfo.UserName = chatMessageInfo.userName;
            relationInfo.Level = (int)chatMessageInfo.level;
            relationInfo.AvatarID = chatMessageInfo.avatarID;
        }

        // Moving the button panel to x = 10000 hides it off-screen; the rest of the file uses the
        // same hide pattern.
        this.buttonPanel.transform.localPosition = new Vector3(10000,0);
		this.messagePopup.SetActive(false);
		// Membership in a paopao group overrides any channel passed in data.
		if (PaopaoManager.Instance.isInPaopaoGroup)
		{
			SwitchChannel(ChatChannel.PAOPAO);
            return;
		}

        if(this.data is ChatChannel)
        {
            SwitchChannel((ChatChannel)this.data);
            return;
        }

        // A non-null data that is not a ChatChannel is read as the ChatMessageInfo and opens its
        // channel; a null data opens WORLD.
        SwitchChannel(this.data != null ? (ChatChannel)chatMessageInfo.channel : ChatChannel.WORLD);
	}

    /// <summary>
    /// Contact list for private chat; its ChatRelationInfo is the current target, and it is
    /// disposed in InitUserListPanel and OnHide.
    /// </summary>
    private IChatUserListPanel UserListPanel;

	private void SwitchChannel(ChatChannel ch)
	{
        // PAOPAO is shown as the SYSTEM tab.
        if(ch == ChatChannel.PAOPAO)
        {
            ch = ChatChannel.SYSTEM;
        }
		// Switching to the current channel does nothing unless a rebuild is pending, so it
		// neither resets the scroll nor rebuilds the friend list.
		if (this.channel != ch || this.forceSwitch)
		{
            this.forceSwitch = false;
            this.channel = ch;

            for (int i = 1; i <= CHANNEL_NUM; i++)
            {
                // Rewrites 5 to 6 inside the loop; the increment then makes i 7, which ends the
                // loop after the fifth tab.
                i = i == 5 ? 6 : i;
                Transform button = base.transform.Find("btnSprite/btnPanel/channelButton_" + i);

                // Highlighting compares each button's number with the channel's integer value, so
                // the enum values match the button suffixes.
                button.Find("normalSprite").gameObject.SetActive(i != (int) this.channel);
                button.Find("normalLabel").gameObject.SetActive(i != (int) this.channel);
                button.Find("selectSprite").gameObject.SetActive(i == (int) this.channel);
                button.Find("selectLabel").gameObject.SetActive(i == (int) this.channel);
            }

            if (this.channel == ChatChannel.PRIVATE)
			{
                this.InitUserListPanel();
			}
			else
			{
                friend.transform.localPosition = new Vector3(10000, 0);
			}
			
			this.buttonPanel.transform.localPosition = new Vector3(10000, 0);

			// Unlocking before the reset refresh makes every message in the new channel count as
			// read.
			Unlock();
			RefreshMessage(true);
		}
	}

    /// <summary>
    /// Disposes any previous contact list and creates the one for the current channel, passing the
    /// stored target before Init.
    /// </summary>
    private void InitUserListPanel()
    {
        if (UserListPanel != null)
        {
            UserListPanel.Dispose();
        }

        switch (this.channel)
        {
            case ChatChannel.PRIVATE:
                UserListPanel = new ChatFriendPanel();
                break;
            case ChatChannel.PAOPAO:
                UserListPanel = new ChatPaopaoPanel();
                break;
        }

        UserListPanel.ChatRelationInfo = relationInfo;

        UserListPanel.Init(this);
    }

    /// <summary>
    /// Rebuilds the item list for the current channel, or only the target's conversation when a
    /// private target is set. Existing item objects are reused; missing ones come from
    /// ChatMessageItem.GetItem and extra ones are destroyed.
    /// </summary>
    public void RefreshMessage(bool reset = false)
	{
		messageBoxHeight = 0;

		List<ChatMessageInfo> channelInfoList = null;
		List<ChatMessageItem> items = CommonUtil.GetComponentsInChildren<ChatMessageItem>(messagePanel.transform);

        if (this.channel != ChatChannel.PRIVATE)
        {
            channelInfoList = ChatMessageManager.GetChannelInfoList(channel);
        }
        else
        {
            if (UserListPanel.ChatRelationInfo == null)
            {
                channelInfoList = ChatMessageManager.GetChannelInfoList(channel);
            }
            else
            {
                channelInfoList = ChatMessageManager.GetChannelInfoList(channel, UserListPanel.ChatRelationInfo.UserID);
            }            
        }

		// While locked, new messages raise totalCount but not readCount, so they show as unread.
		if(!isLock)
		{
			readCount = channelInfoList.Count;
		}

		totalCount = channelInfoList.Count;

		for (int i = items.Count; i < channelInfoList.Count; i++)
		{
			ChatMessageItem item = ChatMessageItem.GetItem();
			item.transform.parent = this.messagePanel.transform;

			// Only the avatar icon reacts to clicks; OnMessageClick finds the item two levels
			// above it.
			UIEventListener.Get(item.transform.Find("icon/iconSprite").gameObject).onClick = this.OnMessageClick;
			items.Add(item);
		}

		// Extras are removed from the front; for example, 8 items and 5 messages destroys the
		// first 3, and the survivors are then refilled in order.
		for (int i = items.Count; i > channelInfoList.Count; i--)
		{
			ChatMessageItem item = items[0];
			GameObject.DestroyImmediate(item.gameObject);
			items.RemoveAt(0);
		}

		for (int i = 0; i < channelInfoList.Count; i++)
		{
			ChatMessageInfo info = channelInfoList[i];
			ChatMessageItem item = items[i];
			item.Info = info;
		}
		
		// Messages are stacked downward with a 15-unit gap, with the local player's on the right
		// at x = 680. For example, heights of 40 and 60 place the items at y 0 and -55, and the
		// total becomes 130.
		for (int i = 0; i < channelInfoList.Count; i++)
		{
			ChatMessageItem item = items[i];
            if (item.Info.userID == Global.ActorInfo.UserID)
            {
                item.transform.localPosition = new Vector3(680, -messageBoxHeight);
            }
            else
            {
                item.transform.localPosition = new Vector3(0, -messageBoxHeight);
            }

			messageBoxHeight += item.Height + 15;
		}

		// A reset jumps to the top first; when unlocked, the block below then moves to the bottom
		// if the content overflows.
		if (reset)
		{
			this.messageScrollBar.value = 0f;
			this.messageScrollView.ResetPosition();
		}

        if (!isLock)
        {
            if (this.messageScrollView.shouldMoveVertically)
            {
                if (this.messageScrollBar != null)
                {
                    this.messageScrollBar.value = 1f;
                }
            }
            else if (this.messageScrollBar != null)
            {
                this.messageScrollBar.value = 0f;
            }
        }
	}

    /// <summary>
    /// Builds a new friend list and initializes it against this panel, without assigning
    /// relationInfo.
    /// </summary>
    private void RefreshCurrentFriend()
    {
        UserListPanel = new ChatFriendPanel();
        UserListPanel.Init(this);
    }
	/// <summary>
	/// Lock and Unlock set the flag, move the switch thumb (x -810 locked, -900 unlocked) and swap
	/// the background sprites.
	/// </summary>
	public void Lock()
	{
		isLock = true;

		base.transform.Find("lock/thumbSprite").localPosition = new Vector3(-810, -480);

		base.transform.Find("lock/bgUnlockSprite").gameObject.SetActive(!isLock);
		base.transform.Find("lock/bgLockSprite").gameObject.SetActive(isLock);
	}

	public void Unlock()
	{
		isLock = false;

		base.transform.Find("lock/thumbSprite").localPosition = new Vector3(-900, -480);

		base.transform.Find("lock/bgUnlockSprite").gameObject.SetActive(!isLock);
		base.transform.Find("lock/bgLockSprite").gameObject.SetActive(isLock);
	}

    /// <summary>
    /// Handles command 6102 only when its channel equals the shown one. If the local player sent
    /// it, the list is unlocked first, so the refresh marks everything read and scrolls to the
    /// newest message.
    /// </summary>
    void OnCmd_6102(BaseEvent e)
	{
        SocketEvent Ev = e as SocketEvent;
        Cmd_6102 cmd = new Cmd_6102(Ev.Data);
        if (cmd.Channel == (long)this.channel)
        {
            if (cmd.UserID == Global.ActorInfo.UserID)
            {
                Unlock();
            }

            RefreshMessage(false);
        }
	}

    /// <summary>
    /// Handles command 6103 only in the battle scene, showing its error text in a popup on the next
    /// frame.
    /// </summary>
    void OnCmd_6103(BaseEvent e)
    {
        if (SceneManager.Instance.SceneType == SceneEnum.BATTLE)
        {
            SocketEvent Ev = e as SocketEvent;
            Cmd_6103 cmd = new Cmd_6103(Ev.Data);
            Main.RunInNextFrame(delegate 
            {
                PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
            });
        }
    }
	private void OnChannelClick(GameObject obj)
    {
        // Takes the number after the underscore in the button name, so channelButton_6 gives 6.
        int channelNum = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
        // Tab 4 needs AppOpenManager entry 24; without it a popup appears and the channel stays
        // unchanged.
        if (channelNum == 4)
        {
            if (!AppOpenManager.Contains(24))
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("门派功能未开启！"), 1.5f);
                return;
            }
        }
        SwitchChannel((ChatChannel)channelNum);
    }

	/// <summary>
	/// Uses the same guards as typed text: the system channel is refused, private chat needs a
	/// target, and talking to oneself is silently dropped.
	/// </summary>
	private void OnVoiceRecord(SingleVoiceModel voice, GameObject obj)
    {
        if (this.channel == ChatChannel.SYSTEM)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("系统频道无法发言！"), 1.5f);
            return;
        }
		
		if (this.channel == ChatChannel.PRIVATE)
		{
            if (UserListPanel.ChatRelationInfo == null)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有聊天对象！"), 1.5f);
				return;
			}

            if (UserListPanel.ChatRelationInfo.UserID == Global.ActorInfo.UserID)
			{
				return;
			}
		}
		
        ByteArray bytes = new ByteArray();
		// The voice message travels as a text of VOICE_TAG, the clip id, "||" and the duration.
		string str = VoiceManager.VOICE_TAG + voice.id + "||" + voice.time;
		bytes.WriteUTFBytes(str, 101);
		
		// Private messages go through PrivateChatManager as a string; other channels send the
		// encoded bytes with command 6101 and the channel number.
		if (channel == ChatChannel.PRIVATE)
		{
            PrivateChatManager.Instance.ChatWithUser(UserListPanel.ChatRelationInfo, str);
		}
		else
		{
			SocketManager.Send(6101u, (int)channel, bytes);
		}
	}

	private void OnInputClick(GameObject obj)
	{
		if (this.channel == ChatChannel.SYSTEM)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("系统频道无法发言！"), 1.5f);
			return;
		}

		if (this.channel == ChatChannel.PRIVATE)
		{
            if (UserListPanel.ChatRelationInfo == null)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("没有聊天对象！"), 1.5f);
				return;
			}

            if (UserListPanel.ChatRelationInfo.UserID == Global.ActorInfo.UserID)
			{
				return;
			}
		}

		string str = this.inputInput.value;
		str = str.Trim();
		// Input is cleared and unfocused before the empty check, so submitting blank text still
		// resets the field.
		this.inputInput.value = string.Empty;

		this.inputInput.isSelected = false;
		if (string.IsNullOrEmpty(str))
			return;

		// A leading slash sends the text as command 6104 with every slash removed; for example,
		// "/a/b" becomes "ab".
		if (str.IndexOf("/") == 0)
		{
			str = str.Replace("/", string.Empty);

			ByteArray cmdBytes = new ByteArray();
			cmdBytes.WriteUTFBytes(str, 256);

			SocketManager.Send(6104u, cmdBytes);
			return;
		}

		// Removes only the first "[" and then the first "]"; for example, "[a][b]" becomes "a][b]"
		// and then "a[b]".
		int index = 0;
		foreach (string removeStr in removeStrList)
		{
			index = str.IndexOf(removeStr);

			if (index != -1)
			{
				str = str.Remove(index, 1);
			}
		}
		
		ByteArray bytes = new ByteArray();
		bytes.WriteUTFBytes(str, 101);
		
		if (channel == ChatChannel.PRIVATE)
		{
            if (UserListPanel.ChatRelationInfo != null)
            {
                PrivateChatManager.Instance.ChatWithUser(UserListPanel.ChatRelationInfo, str);
            }
        }
		else
		{
			SocketManager.Send(6101u, (int)channel, bytes);
		}
	}

	/// <summary>
	/// Ignores messages with no positive user ID and the player's own messages. Clicking a friend
	/// opens a private chat with that friend; clicking anyone else opens the action popup.
	/// </summary>
	private void OnMessageClick(GameObject obj)
    {
        ChatMessageItem item = CommonUtil.GetComponent<ChatMessageItem>(obj.transform.parent.parent,string.Empty);
        if (item.Info.userID <= 0)
        {
            return;
        }

        if (item.Info.userID == Global.ActorInfo.UserID)
        {
            return;
        }

		bool isFriend = RelationshipManager.Instance.IsFriend(item.Info.userID);
		if (isFriend)
		{
			relationInfo = RelationshipManager.Instance.GetFriendInfo(item.Info.userID);
			// Forces the rebuild so the contact list picks up the new target even if the private
			// channel is already shown.
			this.forceSwitch = true;

			SwitchChannel(ChatChannel.PRIVATE);
		}
		else
		{
            clickMessageInfo = item.Info;
            this.buttonPanel.transform.localPosition = Vector3.zero;
            this.messagePopup.SetActive(true);
            // Converts the mouse position to UI units scaled to a 1080-unit height, relative to
            // the screen center and this panel's x, plus 20. On a 1920x1080 screen, a mouse at
            // (1160, 700) gives x = 220 minus the panel x, and y = 160.
            this.messagePopup.transform.localPosition = new Vector3((Input.mousePosition.x - Screen.width / 2) * (1080f / Screen.height) - this.transform.localPosition.x + 20, (Input.mousePosition.y - Screen.height / 2) * (1080f / Screen.height), 0);
		}
	}

    private UIButton voiceButton;
    bool isCancel = false;
    bool isTimeOut = false;

	private void OnLockClick(GameObject obj)
	{
		if (isLock)
		{
			Unlock();
		}
		else
		{
			Lock();
		}
	}
	
	private void OnDrag()
	{
		isDrag = true;
	}
	
	/// <summary>
	/// Acts only when the content overflows. Stopping above the bottom locks the list; stopping at
	/// the bottom unlocks it and refreshes so readCount catches up.
	/// </summary>
	private void OnDragFinished()
	{
		isDrag = false;
		
		if(messageScrollView.shouldMoveVertically)
		{
			if(messageScrollBar.value < 1f)
			{
				Lock();
			}
			else
			{
                Unlock();
                RefreshMessage(false);
			}
		}
    }

	/// <summary>
	/// Clicking the unread strip marks everything read and scrolls to the newest message.
	/// </summary>
	private void OnUnreadClick(GameObject obj)
	{
		Unlock();
		RefreshMessage(false);
	}

	private void OnMaskButtonClick(GameObject obj)
	{
		this.buttonPanel.transform.localPosition = new Vector3(10000, 0);
		this.messagePopup.SetActive(false);
	}

	/// <summary>
	/// Opens the social panel for the clicked sender when the ID is non-zero, leaving the popup
	/// open.
	/// </summary>
	private void OnShowInfoPanel(GameObject obj)
	{
        if (clickMessageInfo.userID != 0)
        {
            SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, clickMessageInfo.userID, false));
        }
	}

	/// <summary>
	/// In camp or faction battle it always opens player info; otherwise it does so only for a
	/// non-zero ID, and the second flag depends on not being in the battle scene.
	/// </summary>
	private void OnLookButtonClick(GameObject obj)
	{
        if (CampTuiController.isCamp || FactionBattleManager.primary != null)
        {
            OnMaskButtonClick(null);

            ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(clickMessageInfo.userID, 0), false, false, true);
            return;
        }
        if (clickMessageInfo.userID != 0)
        {
            OnMaskButtonClick(null);

            ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(clickMessageInfo.userID, 0), SceneManager.Instance.SceneType != SceneEnum.BATTLE, false, true);
        }
	}

	private void OnAddButtonClick(GameObject obj)
	{
		OnMaskButtonClick(null);

        // Sends command 40004 with the sender's user ID, after hiding the popup.
        SocketManager.Send(40004u, clickMessageInfo.userID, 0);
	}

    private void OnAddBlack(GameObject obj)
    {
        OnMaskButtonClick(null);

        RelationManager.Instance.ReqAddBlackList(clickMessageInfo.userID);
    }

	/// <summary>
	/// Removes the listeners added in OnShow and disposes the contact list if one exists.
	/// </summary>
	protected override void OnHide()
	{
        SocketManager.RemoveCmdListener(6102u, OnCmd_6102);
        SocketManager.RemoveCmdListener(6103u, OnCmd_6103);
        if (UserListPanel != null)
        {
            UserListPanel.Dispose();
        }
    }

    /// <summary>
    /// Checked in OnAwake so the guide component is attached only once.
    /// </summary>
    private GuideInfo guideInfo=null;
}
