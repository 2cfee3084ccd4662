/*
 * Drives the friend tab of the relations window. It shows a sorted friend list and a
 * pending-application list in two NGUI grids, and two tab sprites switch between them. OnShow
 * subscribes to the two relation events and the bubble reply, then sends message 40002; the events
 * fill friendList and applyList, and CheckUpdate redraws once data is present. Each refresh sorts
 * a list, resizes its grid and names every row by its index, which the row click handlers parse
 * back into that same sorted list. The bubble button is gated by a per-instance lock awaiting the
 * server reply and by a static cooldown that all instances share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendMainView
{
    /// <summary>
    /// Cooldown for the bubble button, in seconds as shown in the countdown popup; it is also the
    /// delay passed to SetTimeout for ending the cooldown.
    /// </summary>
    private const uint paopaoBtnCDTime = 120;

    /// <summary>
    /// Both lists stay null until their first server event arrives; CheckUpdate uses the nulls to
    /// decide which grids can be drawn.
    /// </summary>
    private List<RelationInfo> friendList = null;
    private List<RelationInfo> applyList = null;

    private Transform friend;
    private UIGrid friendGrid;
    private Transform apply;
    private UIGrid applyGrid;
    private Transform transform;

    private UILabel friendLabel;
    private UILabel applyLabel;
    private UILabel offlineLabel;

    private int showRankBgCount = 3; // 彩色底图数量
    /// <summary>
    /// Set while a bubble request awaits its reply; cleared by the reply or by the 5f timeout.
    /// </summary>
    private bool paopaoBtnlocked = false;
    /// <summary>
    /// Static, so the cooldown and its start time are shared by every FriendMainView instance and
    /// are not reset when the view is hidden and shown again.
    /// </summary>
    static bool paopaoBtnInCD = false;
    static uint lastPaopaoTime = 0;

    public FriendMainView(Transform tf)
    {
        transform = tf;
        friend = transform.Find("friend");
        friendGrid = CommonUtil.GetComponent<UIGrid>(transform, "friend/friendPanel/friendGrid");
        apply = transform.Find("apply");
        applyGrid = CommonUtil.GetComponent<UIGrid>(transform, "apply/applyPanel/applyGrid");

        friendLabel = CommonUtil.GetComponent<UILabel>(transform, "friendSprite/friendLabel");
        applyLabel = CommonUtil.GetComponent<UILabel>(transform, "applySprite/applyLabel");

        friendLabel.text = LanguageXml.GetLanguage("好友");
        applyLabel.text = LanguageXml.GetLanguage("好友申请");

        UIEventListener.Get(transform.Find("friendSprite").gameObject).onClick = OnFriendClick;
        UIEventListener.Get(transform.Find("applySprite").gameObject).onClick = OnApplyClick;
        UIEventListener.Get(transform.Find("addSprite").gameObject).onClick = OnAddClick;
        UIEventListener.Get(transform.Find("deleteSprite").gameObject).onClick = OnDeleteClick;
    }

    public void OnShow()
    {
        transform.gameObject.SetActive(true);
        RelationManager.AddEventListener(RelationEvent.FRIEND_RELATION_LIST_INFO, OnGetFriendListInfo);
        RelationManager.AddEventListener(RelationEvent.FRIEND_APPLY_LIST_INFO, OnGetFriendApplyListInfo);
        // Starts on the friend tab; CheckUpdate may switch to the application tab later if
        // applications are pending.
        OnFriendClick(null);
        SocketManager.Send(40002);
        ProtoManager.AddMsgListener<ProtoMsg.stRetFriendBubble_SC>(OnReqFriendBubble);
    }

    public void OnHide()
    {
        // Removes the same three listeners OnShow added; pending SetTimeout callbacks are left
        // running, so the bubble lock and cooldown still expire on schedule.
        transform.gameObject.SetActive(false);
        RelationManager.RemoveEventListener(RelationEvent.FRIEND_RELATION_LIST_INFO, OnGetFriendListInfo);
        RelationManager.RemoveEventListener(RelationEvent.FRIEND_APPLY_LIST_INFO, OnGetFriendApplyListInfo);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetFriendBubble_SC>(OnReqFriendBubble);
    }

    private void OnReqFriendBubble(BaseEvent e)
    {
        // The reply arrived, so the pending 5f timeout is cancelled and the button unlocked; the
        // cooldown keeps running.
        SetTimeout.Clear(OnReqFriendBubbleTimeout);
        paopaoBtnlocked = false;
        ProtoEvent eve = (ProtoEvent)e;
        ProtoMsg.stRetFriendBubble_SC msg = eve.GetData<ProtoMsg.stRetFriendBubble_SC>();
        Debug.Log("获取跑跑成功");
    }

    private void OnGetFriendListInfo(BaseEvent e)
    {
        RelationEvent relationEvt = (RelationEvent)e;
        Cmd_40003 cmd = (Cmd_40003)relationEvt.data;

        // 获取列表
        if (cmd.Type == 0)
        {
            // Type 0 replaces the whole list; CheckUpdate then decides whether the application
            // grid can be drawn too.
            friendList = cmd.RelationList;
            CheckUpdate();
        }
        // 增加
        else if (cmd.Type == 1)
        {
            // Type 1 carries one new friend in RelationList[0]; it is appended only if no entry
            // has the same UserID, so a repeated add event leaves the list unchanged.
            bool hasInfo = false;
            foreach (RelationInfo rInfo in friendList)
            {
                if (rInfo.UserID == cmd.RelationList[0].UserID)
                {
                    hasInfo = true;
                }
            }
            if (!hasInfo)
            {
                friendList.Add(cmd.RelationList[0]);
                RefreshFriendList();
            }
        }
        // 删除
        else if (cmd.Type == 2)
        {
            // Type 2 removes the first entry with the given UserID. The break is required, because
            // removing from a List inside foreach makes the next iteration throw
            // InvalidOperationException. The list is redrawn even when nothing matched.
            foreach (RelationInfo rInfo in friendList)
            {
                if (rInfo.UserID == cmd.RelationList[0].UserID)
                {
                    friendList.Remove(rInfo);
                    break;
                }
            }
            RefreshFriendList();
        }

    }

    private void OnGetFriendApplyListInfo(BaseEvent e)
    {
        RelationEvent relationEvt = (RelationEvent)e;
        Cmd_40010 cmd = (Cmd_40010)relationEvt.data;

        // Each application event replaces the whole list; there is no incremental add or delete
        // for applications.
        applyList = cmd.relationList;
        CheckUpdate();
    }

    private void CheckUpdate()
    {
        bool isUpdate = false;
        // The application grid is drawn only once both lists exist, and pending applications
        // switch the view to the application tab. With only the friend list, just that grid is
        // refreshed; with only applications, nothing is drawn until the friends arrive.
        if (friendList != null && applyList != null)
        {
            if (applyList.Count > 0)
            {
                OnApplyClick(null);
            }
            RefreshFriendList();
            RefreshApplyList();

            isUpdate = true;
        }

        if (!isUpdate && friendList != null)
        {
            RefreshFriendList();
        }
    }

    private void RefreshFriendList()
    {
        // Sorting before the rows are filled keeps row i paired with friendList[i], which the
        // click handlers rely on when they parse the row name.
        friendList.Sort(SortList);

        CheckFriendCount(friendGrid, friendList.Count);
        int onlineNum = 0;
        for (int i = 0; i < friendList.Count; i++)
        {
            Transform child = friendGrid.GetChild(i);
            // The row name is the index into the sorted list; OnFriendLookClick, OnHuaClick,
            // OnPKClick and OnPaopaoClick read it back from the clicked button's parent.
            child.name = i.ToString();

            UITexture iconTexture = CommonUtil.GetComponent<UITexture>(child, "iconTexture");
            UILabel nameLabel = CommonUtil.GetComponent<UILabel>(child, "nameLabel");
            UILabel friendlyLabel = CommonUtil.GetComponent<UILabel>(child, "friendlyLabel");
            UILabel _offlineLabel = CommonUtil.GetComponent<UILabel>(child, "offlineLabel");
            UILabel levelLabel = CommonUtil.GetComponent<UILabel>(child, "star/levelTxt");
            UISlider friendlySlider = CommonUtil.GetComponent<UISlider>(child, "Hp");
            UISprite bgSprite = CommonUtil.GetComponent<UISprite>(child, "bgSprite");

            // With showRankBgCount at 3, rows 0 to 2 get "dk1" and every later row gets "dk2".
            if (i < showRankBgCount)
            {
                bgSprite.spriteName = "dk1";
            }
            else
            {
                bgSprite.spriteName = "dk2";
            }

            RelationInfo friendInfo = friendList[i];
            LoadIcon(friendInfo.icon, iconTexture);
            iconTexture.Grey = !friendInfo.Online;
            // Pushes each friend's online flag to RelationshipManager on every refresh.
            RelationshipManager.Instance.ChangeOnlineState((uint)friendInfo.UserID, friendInfo.Online);
            nameLabel.transform.localPosition = new Vector3(110, -25f);
            levelLabel.text = friendInfo.rela_level.ToString();
            // Fill fraction is experience over its maximum, so 30 of 120 gives 0.25.
            friendlySlider.value = friendInfo.rela_exp / (float)friendInfo.rela_exp_max * 1;
            nameLabel.text = "Lv." + friendInfo.Level + " " + friendInfo.UserName;
            friendlyLabel.text = LanguageXml.GetLanguage("好感度：");

            if (friendInfo.Online)
            {
                _offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
            }
            else
            {
                Color friendLastOfflineColor = ColorUtil.ColorFromString("#FFAEAEAE");
                // Elapsed seconds are bucketed and rounded up. For example, 90 seconds shows 2
                // minutes, 5000 seconds (under 86400) shows 2 hours, and 100000 seconds shows 2
                // days.
                if (TimeManager.Time - friendInfo.LastOffline < 3600)
                {
                    _offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((TimeManager.Time - friendInfo.LastOffline) / 60f)) + LanguageXml.GetLanguage("分钟"), friendLastOfflineColor);
                }
                else if (TimeManager.Time - friendInfo.LastOffline < 86400)
                {
                    _offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((TimeManager.Time - friendInfo.LastOffline) / 3600f)) + LanguageXml.GetLanguage("小时"), friendLastOfflineColor);
                }
                else
                {
                    _offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((TimeManager.Time - friendInfo.LastOffline) / 86400f)) + LanguageXml.GetLanguage("天"), friendLastOfflineColor);
                }
            }
            if (friendInfo.Online)
            {
                onlineNum++;
            }
        }
        // The header shows the online count over the total, so 3 online of 10 friends gives 3/10
        // after the localized prefix.
        friendLabel.text = LanguageXml.GetLanguage("好友(") + onlineNum + "/" + friendList.Count + ")";
    }

    private void RefreshApplyList()
    {
        // Same ordering as the friend list, so row i matches applyList[i] for OnApplyLookClick,
        // OnOkClick and OnCancelClick.
        applyList.Sort(SortList);

        CheckApplyCount(applyGrid, applyList.Count);

        for (int i = 0; i < applyList.Count; i++)
        {
            Transform child = applyGrid.GetChild(i);
            child.name = i.ToString();

            UITexture iconTexture = CommonUtil.GetComponent<UITexture>(child, "iconTexture");
            UILabel nameLabel = CommonUtil.GetComponent<UILabel>(child, "nameLabel");
            UILabel friendlyLabel = CommonUtil.GetComponent<UILabel>(child, "friendlyLabel");
            UILabel groupLabel = CommonUtil.GetComponent<UILabel>(child, "offlineLabel");

            RelationInfo applyInfo = applyList[i];
            // Applicants with an icon of 0 or less fall back to AvatarID.
            if (applyInfo.icon > 0)
            {
                LoadIcon(applyInfo.icon, iconTexture);
            }
            else
            {
                LoadIcon(applyInfo.AvatarID, iconTexture);
            }
            iconTexture.Grey = !applyInfo.Online;

            nameLabel.transform.localPosition = new Vector3(140f, -25f);
            nameLabel.text = "Lv." + applyInfo.Level + " " + applyInfo.UserName;
            friendlyLabel.text = LanguageXml.GetLanguage("好感度：--");
            if (applyInfo.Online)
            {
                groupLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
            }
            else
            {
                Color friendLastOfflineColor = ColorUtil.ColorFromString("#FFAEAEAE");
                // Unlike the friend list there is no minute bucket, so 90 seconds offline rounds
                // up to 1 hour.
                if (TimeManager.Time - applyInfo.LastOffline < 86400)
                {
                    groupLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((TimeManager.Time - applyInfo.LastOffline) / 3600f)) + LanguageXml.GetLanguage("小时"), friendLastOfflineColor);
                }
                else
                {
                    groupLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling(((TimeManager.Time - applyInfo.LastOffline) / 86400f)) + LanguageXml.GetLanguage("天"), friendLastOfflineColor);
                }
            }
        }
        applyLabel.text = LanguageXml.GetLanguage("好友申请(") + applyList.Count + ")";
    }

    private void OnFriendClick(GameObject obj)
    {
        // Tabs switch by moving the unused panel to x 10000 rather than deactivating it, and by
        // toggling the two selection highlights.
        friend.transform.localPosition = Vector3.zero;
        apply.transform.localPosition = new Vector3(10000f, 0f);

        transform.Find("friendSprite/selectSprite").gameObject.SetActive(true);
        transform.Find("applySprite/selectSprite").gameObject.SetActive(false);
    }

    private void OnApplyClick(GameObject obj)
    {
        friend.transform.localPosition = new Vector3(10000f, 0f);
        apply.transform.localPosition = Vector3.zero;

        transform.Find("friendSprite/selectSprite").gameObject.SetActive(false);
        transform.Find("applySprite/selectSprite").gameObject.SetActive(true);
    }

    private void OnAddClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_FRIEND_ADD, null);
    }

    private void OnDeleteClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_FRIEND_DELETE, null);
    }

    private void CheckFriendCount(UIGrid grid, int count)
    {
		// Grows or shrinks the grid to exactly count rows. New rows are loaded from UI_FRIEND_GRID
		// and get their button handlers wired once here, so refreshes only rewrite content.
		// Surplus rows are removed from the front, and the refresh loop then renames the remaining
		// rows by index.
		int rowDiff = count - grid.GetChildList().Count;
		while(rowDiff > 0)
		{
			GameObject go = Main.Instance.StartLoadGrid("UI_FRIEND_GRID");
			grid.AddChild(go.transform);
			go.transform.localScale = Vector3.one;

			UIEventListener.Get(go.transform.Find("iconSprite").gameObject).onClick = OnFriendLookClick;
			UIEventListener.Get(go.transform.Find("huaSprite").gameObject).onClick = OnHuaClick;
			UIEventListener.Get(go.transform.Find("qiecuo").gameObject).onClick = OnPKClick;
            UIEventListener.Get(go.transform.Find("paopaoBtn").gameObject).onClick = OnPaopaoClick;
            go.transform.Find("friendlyLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("好感度：");
			rowDiff--;
		}
		while(rowDiff < 0)
		{
			Transform trans = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, trans);
			rowDiff++;
		}
    }

    private void CheckApplyCount(UIGrid grid, int count)
    {
        // Same resizing as CheckFriendCount, using the application row prefab with view, accept
        // and reject handlers and their fixed button labels.
        int rowDiff = count - grid.GetChildList().Count;
		while(rowDiff > 0)
		{
			GameObject go = Main.Instance.StartLoadGrid("UI_FRIEND_APPLY_GRID");
			grid.AddChild(go.transform);
			go.transform.localScale = Vector3.one;

			UIEventListener.Get(go.transform.Find("iconSprite").gameObject).onClick = OnApplyLookClick;
			UIEventListener.Get(go.transform.Find("okSprite").gameObject).onClick = OnOkClick;
			UIEventListener.Get(go.transform.Find("cancelSprite").gameObject).onClick = OnCancelClick;
			go.transform.Find("okSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("同意");
			go.transform.Find("cancelSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拒绝");
			rowDiff--;
		}
		while(rowDiff < 0)
		{
			Transform trans = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, trans);
			rowDiff++;
		}
    }

    private void OnFriendLookClick(GameObject obj)
    {
        // The row name holds the index set during the refresh; the bounds check skips an index
        // that no longer fits the list.
        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < friendList.Count)
        {
            RelationInfo info = friendList[itemIndex];
            SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, info.UserID));
        }
    }

    private void OnHuaClick(GameObject obj)
    {
        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < friendList.Count)
        {
            RelationInfo info = friendList[itemIndex];
            ModuleManager.Show(ModuleEnum.UI_FLOWER_PANEL, info);
        }
    }

    private void OnPKClick(GameObject obj)
    {
        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < friendList.Count)
        {
            RelationInfo info = friendList[itemIndex];
            // A PK request is sent only for online friends; offline ones get a popup instead.
            if (info.Online)
            {
                NotifyManager.Instance.ReqPkSomeone((uint)info.UserID);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("亲，好友不在线，无法切磋"), 2);
            }
        }
    }

    private void OnPaopaoClick(GameObject obj)
    {
        // Checks run in order: the bubble display setting, the pending-reply lock, then the shared
        // cooldown. Any one of them stops the request.
        if (SingletonInstance<SettingManager>.Instance.PaopaoIsShow == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已开启屏蔽泡泡"), 1.5f);
            return;
        }
        
        //lock btn
        if (paopaoBtnlocked)
        {
            Debug.Log("已获取泡泡,请等待返回");
            return;
        }

        //cd Time
        if (paopaoBtnInCD)
        {
            // Remaining seconds: 30 seconds after the last request gives 120 - 30 = 90, shown
            // truncated to an int.
            float restTime = paopaoBtnCDTime - (TimeManager.Time - lastPaopaoTime);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("冷却中，剩余时间 ：") + (int)restTime + "s", 1.5f);
            return;
        }

        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < friendList.Count)
        {
            RelationInfo info = friendList[itemIndex];
            // Clicking your own entry does nothing.
            if (info.UserID == Global.ActorInfo.UserID)
            {
                return;
            }
            if (!info.Online)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("好友已经离线了！"), 2);
                return;
            }
            ProtoMsg.stReqFriendBubble_CS req = new ProtoMsg.stReqFriendBubble_CS();
            req.charid = (uint)info.UserID;
            req.name = info.UserName;
            ProtoManager.Send(req);
            // After sending, the lock blocks repeats until the reply or the 5f timeout. The
            // cooldown start is recorded for the countdown, and OnReqFriendBubbleCDTimeout clears
            // the cooldown after paopaoBtnCDTime.
            paopaoBtnlocked = true;
            paopaoBtnInCD = true;
            lastPaopaoTime = TimeManager.Time;
            SetTimeout.Start(OnReqFriendBubbleTimeout, 5f);
            SetTimeout.Start(OnReqFriendBubbleCDTimeout, paopaoBtnCDTime);
        }
    }

    private void OnReqFriendBubbleCDTimeout()
    {
        paopaoBtnInCD = false;
    }

    private void OnReqFriendBubbleTimeout()
    {
        // No reply came within 5f; unlocking lets another request go out once the cooldown also
        // ends.
        paopaoBtnlocked = false;
        Debug.LogError("请求泡泡超时");
    }

    private void OnApplyLookClick(GameObject obj)
    {
        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < applyList.Count)
        {
            RelationInfo info = applyList[itemIndex];
            // The third argument is true outside battle scenes.
            ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(info.UserID, 0), SceneManager.Instance.SceneType != SceneEnum.BATTLE);
        }
    }

    private void OnOkClick(GameObject obj)
    {
        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < applyList.Count)
        {
            RelationInfo info = applyList[itemIndex];
            // Accept sends 40009 with the applicant's UserID and flag 0, then drops the entry
            // locally and redraws without waiting for a reply; OnCancelClick does the same with
            // flag 1.
            SocketManager.Send(40009, new object[] { info.UserID, (UInt16)0 });
            applyList.Remove(info);
            RefreshApplyList();
        }
    }

    private void OnCancelClick(GameObject obj)
    {
        int itemIndex = Convert.ToInt32(obj.transform.parent.gameObject.name);
        if (itemIndex >= 0 && itemIndex < applyList.Count)
        {
            RelationInfo info = applyList[itemIndex];
            SocketManager.Send(40009, new object[] { info.UserID, (UInt16)1 });
            applyList.Remove(info);
            RefreshApplyList(); 
        }
    }

    /// <summary>
    /// Order: online first, then higher relation level, then higher player level, then lower
    /// UserID. Equal UserIDs return 0.
    /// </summary>
    private int SortList(RelationInfo info_1, RelationInfo info_2)
    {
        // Each tier returns as soon as the two entries differ, so later keys only break ties.
        if (info_1.Online && !info_2.Online)
        {
            return -1;
        }
        else if (!info_1.Online && info_2.Online)
        {
            return 1;
        }

        if (info_1.rela_level > info_2.rela_level)
        {
            return -1;
        }
        else if (info_1.rela_level < info_2.rela_level)
        {
            return 1;
        }

        if (info_1.Level > info_2.Level)
        {
            return -1;
        }
        else if (info_1.Level < info_2.Level)
        {
            return 1;
        }

        if (info_1.UserID < info_2.UserID)
        {
            return -1;
        }
        else if (info_1.UserID > info_2.UserID)
        {
            return 1;
        }
        return 0;
    }

    private void LoadIcon(int heroID, UITexture texture)
    {
        string path = AssetUtil.GetHeroFightIconUrl(heroID);
        TextureLoader.Load(path, (tex) =>
        {
            // The texture arrives later through the callback. Unity's null check also skips a
            // component destroyed in the meantime, such as a row removed when the grid shrinks.
            if (texture != null)
            {
                texture.mainTexture = tex;
            }
        });
    }
}
