/*
 * Shows players returned by a list or search request and lets the user act on each one, either
 * challenging them, adding them to the blacklist or sending a friend request, depending on the
 * mode chosen when the panel is shown. OnShow picks the mode from the panel's data and registers
 * the listeners that OnHide removes. Replies to command 40003 of type 3 or 4 replace userList, and
 * one frame later RefreshSearchList rebuilds the rows. Each row is named by its index, so
 * OnAddClick maps a click back into userList through that name, and rows shown in invite mode are
 * collected for the one-key invite request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendAddPanel : AppModule
{
    /// <summary>
    /// Last player list received in a 40003 reply; row i of friendGrid shows element i, and
    /// OnAddClick relies on that match.
    /// </summary>
    private List<RelationInfo> userList;

    private UILabel defaultLabel;
    private UIInput searchLabel;
    private UISprite searchButton;
    private UIGrid friendGrid;
    private UILabel noUserLabel;

    private UISprite refreshButton;

    /// <summary>
    /// True when the panel was shown with a bool as its data; rows then offer a challenge instead
    /// of an invite or blacklist action.
    /// </summary>
    private bool isFindOnlinePlayerByPinzhan;

    //显示的可邀请的好友
    private List<ulong> currentShowAddableList;

    //一键邀请按钮
    private GameObject addAllBtn;

    public void Update()
    {

        // Runs every frame: the placeholder shows only while the input is empty and unfocused, so
        // it disappears as soon as the field is focused or holds text.
        if (searchLabel.value == string.Empty && searchLabel.isSelected == false)
        {
            defaultLabel.text = LanguageXml.GetLanguage("输入昵称");
        }
        else
        {
            defaultLabel.text = string.Empty;
        }
    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide, null);

        defaultLabel = CommonUtil.GetComponent<UILabel>(transform, "defaultLabel");
        searchLabel = CommonUtil.GetComponent<UIInput>(transform, "searchLabel");
        searchButton = CommonUtil.GetComponent<UISprite>(transform, "searchButton");
        friendGrid = CommonUtil.GetComponent<UIGrid>(transform, "friendPanel/friendGrid");
        noUserLabel = CommonUtil.GetComponent<UILabel>(transform, "noUserLabel");
        refreshButton = CommonUtil.GetComponent<UISprite>(transform, "refreshButton");

        UIEventListener.Get(searchButton.gameObject).onClick = OnSearchClick;
        UIEventListener.Get(refreshButton.gameObject).onClick = OnRefreshClick;
        UIEventListener.Get(transform.Find("mask").gameObject).onClick = OnMaskClick;

        transform.Find("searchButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("搜索");
        transform.Find("refreshButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("刷新");
        transform.Find("addAllButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键邀请");


        noUserLabel.text = LanguageXml.GetLanguage("找不到玩家！");

        // Created here so OnAddAllFriends works before any list has arrived, sending an empty
        // request.
        currentShowAddableList = new List<ulong>();

        addAllBtn = transform.Find("addAllButton").gameObject;
        UIEventListener.Get(addAllBtn).onClick = OnAddAllFriends;
    }

    /// <summary>
    /// Copies every ID collected in the last rebuild into one request; with no invite rows it still
    /// sends, with an empty name_list.
    /// </summary>
    void OnAddAllFriends(GameObject go)
    {
        ProtoMsg.stReqAddFriendOnekey_CS cs = new ProtoMsg.stReqAddFriendOnekey_CS();

        for (int i = 0; i < currentShowAddableList.Count; i++)
        {
            ulong ukk = currentShowAddableList[i];
            cs.name_list.Add(ukk);
        }

        ProtoManager.Send(cs);
    }

    private void OnMaskClick(GameObject obj)
    {
        Hide();
    }

    protected override void OnShow()
    {
        // Listeners are added on each show and removed in OnHide, so OnHide must run before the
        // next OnShow to keep one registration each.
        SocketManager.AddCmdListener(40003, OnCmd_40003);

        ProtoManager.AddMsgListener<ProtoMsg.stRetChallengeOther_SC>(onRetChallengeOther_SC);


        ProtoManager.AddMsgListener<ProtoMsg.stRetAddFirendOnekey_SC>(onRetAddFirendOnekey_SC);

        // Any bool data selects challenge mode, whatever its value; int 0 selects blacklist mode
        // with an empty no-user label and no automatic request; null or any other int sends
        // command 40007 to fetch a list.
        if (data != null && data is bool == true)
        {
            noUserLabel.text = LanguageXml.GetLanguage("找不到玩家！");
            isFindOnlinePlayerByPinzhan = true;
        }
        else
        {
            if (data != null && (int)data == 0)
            {
                noUserLabel.text = string.Empty;

            }
            else
            {
                SocketManager.Send(40007);

            }
            isFindOnlinePlayerByPinzhan = false;
        }
    }

    private void onRetAddFirendOnekey_SC(BaseEvent obj)
    {
        var protoEvent = obj as ProtoEvent;
        var msg = protoEvent.GetData<ProtoMsg.stRetAddFirendOnekey_SC>();

        // Only ret 0 gives feedback; other codes are ignored.
        if (msg.ret == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("一键邀请成功"), 1.5f);
        }
    }

    private void onRetChallengeOther_SC(BaseEvent obj)
    {
        var protoEvent = obj as ProtoEvent;
        var msg = protoEvent.GetData<ProtoMsg.stRetChallengeOther_SC>();

        // Codes outside 0 to 5 match no case and show nothing.
        var key = (REQ_CHALLENGE_RET)msg.ret;
        switch (key)
        {
            case REQ_CHALLENGE_RET.RET_CHAL_SUC:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("发起成功，等待对方应答"), 1.5f);
                break;
            case REQ_CHALLENGE_RET.RET_CHAL_SELF_STATE:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自身状态不可发起挑战"), 1.5f);
                break;
            case REQ_CHALLENGE_RET.RET_CHAL_TARGET_STATE:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("目标状态不可发起挑战"), 1.5f);
                break;
            case REQ_CHALLENGE_RET.RET_CHAL_TOO_OFEN:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("发起挑战过于频繁"), 1.5f);
                break;
            case REQ_CHALLENGE_RET.RET_CHAL_TOO_FAR:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("对方走远了"), 1.5f);
                break;
           
            case REQ_CHALLENGE_RET.RET_CHAL_MAP_FORBID:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前地图不可进行切磋"), 1.5f);
                break;
        }
    }

    private void OnCmd_40003(BaseEvent e)
    {
        SocketEvent socketEvent = e as SocketEvent;
        var response = new Cmd_40003(socketEvent.Data);
        // Other reply types on this command are ignored by this panel.
        if (response.Type == 3 || response.Type == 4)
        {
            userList = response.RelationList;

            // The rebuild is deferred one frame, but userList is set now, so if a second reply
            // arrives first, its list is the one drawn.
            Main.RunInNextFrame(() =>
                {
                    RefreshSearchList();

                });
        }
    }

    private void RefreshSearchList()
    {
        // Cleared first so the one-key list holds only IDs from this rebuild.
        currentShowAddableList.Clear();

        // The grid is resized to exactly userList.Count rows, so GetChild(i) exists for every i
        // below.
        CheckSearchCount(friendGrid, userList.Count);
        for (int i = 0; i < userList.Count; i++)
        {
            Transform child = friendGrid.GetChild(i);
            // OnAddClick parses this name to find the entry.
            child.name = i.ToString();
            UITexture iconTexture = CommonUtil.GetComponent<UITexture>(child, "iconTexture");
            UILabel nameLabel = CommonUtil.GetComponent<UILabel>(child, "nameLabel");
            UILabel levelLabel = CommonUtil.GetComponent<UILabel>(child, "levelLabel");

            RelationInfo info = userList[i];
            LoadIcon(info.AvatarID, iconTexture);
            iconTexture.Grey = !info.Online;
            nameLabel.text = info.UserName;
            levelLabel.text = "Lv." + info.Level;
            // The local player's own row greys its button; OnAddClick also ignores that ID.
            CommonUtil.GetComponent<UISprite>(child, "addButton").Grey = info.UserID == Global.ActorInfo.UserID;

            UILabel buttonLabel = CommonUtil.GetComponent<UILabel>(child, "addButton/Label");
            // This branch order matches OnAddClick, so the label always names the action a click
            // performs.
            if (isFindOnlinePlayerByPinzhan)
            {
                buttonLabel.text = LanguageXml.GetLanguage("拼战");
            }
            else if (data != null && (int)data == 0)
            {
                //添加到黑名单
                buttonLabel.text = LanguageXml.GetLanguage("添加");
            }
            else
            {
                // Only invite-mode rows feed the one-key invite list.
                currentShowAddableList.Add(info.UserID);
                buttonLabel.text = LanguageXml.GetLanguage("邀请");
            }
        }

        // The no-user label is shown only when the list is empty.
        noUserLabel.gameObject.SetActive(userList.Count <= 0);

        CommonUtil.GetComponent<UIScrollView>(transform, "friendPanel").ResetPosition();
    }

    /// <summary>
    /// Looks up the hero config by ID for its resource ID and loads the icon asynchronously; the
    /// null check covers a row destroyed before the load finishes.
    /// </summary>
    private void LoadIcon(int heroID, UITexture texture)
    {
        TextureLoader.Load(
            AssetUtil.GetHeroNormalIconUrl(ConfigManager.Instance.heroConfMap[heroID].actionResId),
            (tex) =>
            {
                if (texture != null)
                {
                    texture.mainTexture = tex;
                }
            });
    }

    private void OnSearchClick(GameObject obj)
    {
        // Empty input sends nothing.
        if (searchLabel.value != string.Empty)
        {
            ByteArray ba = new ByteArray();
            // The name is written with the limit 33 passed to WriteUTFBytes, and the field is
            // cleared before command 40008 goes out.
            ba.WriteUTFBytes(searchLabel.value, 33);
            searchLabel.value = string.Empty;
            SocketManager.Send(40008, ba);
        }
    }

    private void OnRefreshClick(GameObject obj)
    {
        // Same request OnShow sends in the default mode.
        SocketManager.Send(40007);
    }

    /**
     * 点击邀请按钮
     */
    private void OnAddClick(GameObject obj)
    {
        // The button's parent is the row, whose name RefreshSearchList set to its index; the range
        // check rejects indexes outside userList.
        int index = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (index >= 0 && index < userList.Count)
        {
            RelationInfo info = userList[index];
            if (info.UserID != Global.ActorInfo.UserID)
            {
                if (isFindOnlinePlayerByPinzhan)
                {
                    ProtoMsg.stReqChallengeOther_CS protoInfo = new ProtoMsg.stReqChallengeOther_CS();
                    protoInfo.targetid = info.UserID;
                    protoInfo.is_pk = 1;
                    ProtoManager.Send(protoInfo);
                }
                else if (data != null && (int)data == 0)
                {
                    //添加到黑名单
                    RelationManager.Instance.ReqAddBlackList(info.UserID);
                }
                else
                {
                    // Default mode sends command 40004 with the target ID and 0.
                    SocketManager.Send(40004, info.UserID, 0);
                }
            }
        }
    }



    /// <summary>
    /// Adds or removes rows until the grid has count children. With 3 rows and count 5, gridCount
    /// is 2, so two prefabs load; with 5 rows and count 2 it is -3, so the first child is removed
    /// three times. Click handlers are attached only to new rows, and reused rows keep theirs.
    /// </summary>
    private void CheckSearchCount(UIGrid grid, int count)
    {
        int gridCount = count - grid.GetChildList().Count;
        for (; gridCount > 0; gridCount--)
        {
            GameObject go = Main.Instance.StartLoadGrid("UI_FRIEND_ADD_GRID");
            UIEventListener.Get(go.transform.Find("addButton").gameObject).onClick = OnAddClick;
            grid.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
        }
        for (; gridCount < 0; gridCount++)
        {
            Transform firstGrid = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, firstGrid);
        }
    }

    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetChallengeOther_SC>(onRetChallengeOther_SC);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetAddFirendOnekey_SC>(onRetAddFirendOnekey_SC);

        SocketManager.RemoveCmdListener(40003, OnCmd_40003);
    }

    /// <summary>
    /// Values match the ret codes of the challenge reply, which onRetChallengeOther_SC casts
    /// directly to this enum.
    /// </summary>
    private enum REQ_CHALLENGE_RET
    {
        RET_CHAL_SUC = 0,//发起成功
        RET_CHAL_SELF_STATE = 1, //自己不可发起邀请
        RET_CHAL_TARGET_STATE = 2,//目标不可进行邀请
        RET_CHAL_TOO_OFEN = 3,//操作过于频繁
        RET_CHAL_TOO_FAR = 4,//双方距离过远
       
        RET_CHAL_MAP_FORBID = 5,//当前地图不可Pk
    }
}
