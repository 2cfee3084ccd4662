/*
 * Reuses ChatFriendPanel's widgets and row pool to show the members of a bubble group. Init runs
 * the base setup and then hides the add button. AddEvent is replaced: it only listens for
 * stReqBubbleGroup_SC and sends the group request. Each reply stores user_list and rebuilds the
 * rows. RefreshFriendList writes icon, name and level straight into each row's child widgets
 * instead of setting FriendGrid.RelationInfo, and row clicks do nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 泡泡聊天好友列表管理
/// </summary>
public class ChatPaopaoPanel : ChatFriendPanel
{
    private List<ProtoMsg.stGroupUserInfo> UserList;
    public ChatPaopaoPanel()
    {
    }

    public override void Init(ChatPanel panel)
    {
        base.Init(panel);
        this.friendAddButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Because this replaces the base AddEvent, the recent tab isn't opened here and no
    /// private-chat listener is added. The listener is registered before the request is sent so the
    /// reply is caught.
    /// </summary>
    protected override void AddEvent()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stReqBubbleGroup_SC>(this.OnGroupList);
        var temp = new ProtoMsg.stReqBubbleGroup_CS();
        ProtoManager.Send(temp);
    }

    /// <summary>
    /// Doesn't call base.Dispose; it only undoes what this class set up.
    /// </summary>
    public override void Dispose()
    {
        NguiUtil.RemoveGridAllChildren(this.friendGrid);
        this.friend.transform.localPosition = new UnityEngine.Vector3(10000, 0, 0);
        ProtoManager.RemoveMsgListener<ProtoMsg.stReqBubbleGroup_SC>(this.OnGroupList);
    }

    private void OnGroupList(BaseEvent e)
    {
        UnityEngine.Debug.Log("group list refresh");
        ProtoEvent evt = e as ProtoEvent;
        var msg = evt.GetData<ProtoMsg.stReqBubbleGroup_SC>();
        // RefreshFriendList reads UserList, so it must be set before the call below.
        this.UserList = msg.user_list;
        int count = UserList.Count;
        this.RefreshFriendList(true);

        for (int i = 0; i < count; i++)
        {
            UnityEngine.Transform child = this.friendGrid.GetChild(i);
            var info = UserList[i];
        }
    }

    /// <summary>
    /// The `new` keyword hides the base property rather than overriding it. Code that uses this
    /// class's type gets null and its writes are ignored; code that uses the base type still
    /// reaches the base field.
    /// </summary>
    public new RelationInfo ChatRelationInfo
    {
        get {
            return null;
        }
        set {
        }
    }

	protected override void RefreshFriendList(bool reset = false)
    {
        //显示个数少于实际个数，添加物体
        this.CheckFriendCount(this.friendGrid, this.UserList.Count);

        int onlineCount = 0;
		for (int i = 0; i < this.UserList.Count; i++) {
            UnityEngine.Transform child = this.friendGrid.GetChild(i);
            var info = UserList[i];
            UITexture iconTexture = CommonUtil.GetComponent<UITexture>(child, "iconTexture");
            int icon;
            // icon 1 maps to hero ID 2000 and any other value to 2001. These IDs are then looked
            // up in heroConfMap by LoadIcon.
            if (info.icon == 1) {
                icon = 2000;
            } else {
                icon = 2001;
            }
            this.LoadIcon(icon, iconTexture);

            UILabel nameLabel= CommonUtil.GetComponent<UILabel>(child, "nameLabel");
            nameLabel.text = info.name;
            UILabel levelLabel = CommonUtil.GetComponent<UILabel>(child, "levelLabel");
            levelLabel.text = "Lv." + info.level;
        }

        if (reset) {
            CommonUtil.GetComponent<UIScrollView>(this.friendPanel.transform, string.Empty).ResetPosition();
        }
    }
    /// <summary>
    /// Empty override, so clicking a group member selects nothing.
    /// </summary>
    protected override void OnFriendBgClick(UnityEngine.GameObject obj) {}
    /// <summary>
    /// Returns a new empty list on every call.
    /// </summary>
    public List<RelationInfo> FriendList
    {
        get {
            return new List<RelationInfo>();
        }
    }
}
