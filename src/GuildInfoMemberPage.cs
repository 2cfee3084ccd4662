/*
 * Drives the member tab of the guild window. Setup finds the tab's widgets and wires its click
 * handlers, OnShow registers server and proxy listeners, and OnHide removes them again. Member
 * data arrives through the GangMemberProxy update event and is kept in guildMemberList.
 * RefreshList sorts that list and draws it into a grid, naming each row after its index. Clicking
 * a row stores that index in currentIndex and opens an action menu whose buttons depend on the
 * local player's job and the member's job. The action handlers read the member back through
 * currentIndex and send requests, and the replies to 40607, 40617 and 40619 patch the cached list
 * or close the window.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class GuildInfoMemberPage
{
    private Transform transform;
    private UIScrollView memScrollView;
    private UIGrid grid;
    private GameObject operate;
    private GameObject operateBG;
    private GameObject flagTipGO;
    /// <summary>
    /// Action buttons in the fixed order info, chat, add, up, down, remove; OnMemberClick stacks
    /// the visible ones in this order.
    /// </summary>
    private List<GameObject> operateList = new List<GameObject>();
    private UILabel quiteLabel;

    /// <summary>
    /// Position of the clicked row in guildMemberList, in the order of the last RefreshList; every
    /// action handler returns early when it is not below Count.
    /// </summary>
    private int currentIndex = 0;
    /// <summary>
    /// True only when the local player is the head and the sole member; set in RefreshList and read
    /// by OnQuitClick to choose dismissing over quitting.
    /// </summary>
    bool isCanDismiss = false;
    /// <summary>
    /// Latest pending-application state, kept so OnShow can apply it even if it was set before the
    /// flag object was found.
    /// </summary>
    bool isHave = false;
    /// <summary>
    /// Filled from GangMemberProxy; the reply handlers edit it in place and RefreshList re-sorts
    /// it.
    /// </summary>
    List<stGuildMember> guildMemberList;

    public GuildInfoMemberPage()
    {

    }

    /// <summary>
    /// Looks up the widgets under the given root, hides the action menu and the application flag,
    /// and wires every click handler; OnShow, OnHide and all handlers depend on the fields set
    /// here, so this must run first.
    /// </summary>
    public void Setup(Transform tran)
    {
        transform = tran;

        memScrollView = CommonUtil.GetComponent<UIScrollView>(transform, "list/listPanel");
        grid = CommonUtil.GetComponent<UIGrid>(transform, "list/listPanel/listGrid");
        quiteLabel = CommonUtil.GetComponent<UILabel>(transform, "quitSprite/Label");
        operate = transform.Find("operatePanel/operate").gameObject;
        operate.SetActive(false);
        operateBG = transform.Find("operatePanel/bg").gameObject;
        operateBG.SetActive(false);
        flagTipGO = transform.Find("verifySprite/flagTip").gameObject;
        flagTipGO.SetActive(false);

        operateList.Add(transform.Find("operatePanel/operate/infoSprite").gameObject);
        operateList.Add(transform.Find("operatePanel/operate/chatSprite").gameObject);
        operateList.Add(transform.Find("operatePanel/operate/addSprite").gameObject);
        operateList.Add(transform.Find("operatePanel/operate/upSprite").gameObject);
        operateList.Add(transform.Find("operatePanel/operate/downSprite").gameObject);
        operateList.Add(transform.Find("operatePanel/operate/removeSprite").gameObject);

        // A click anywhere on the list area closes the action menu.
        UIEventListener.Get(transform.Find("list").gameObject).onClick = OnHideOpearateClick;
        UIEventListener.Get(transform.Find("verifySprite").gameObject).onClick = OnVerifyClick;
        UIEventListener.Get(transform.Find("quitSprite").gameObject).onClick = OnQuitClick;
        UIEventListener.Get(transform.Find("operatePanel/bg").gameObject).onClick = OnOperateBgClick;
        UIEventListener.Get(transform.Find("operatePanel/operate/infoSprite").gameObject).onClick = OnOperateInfoClick;
        UIEventListener.Get(transform.Find("operatePanel/operate/chatSprite").gameObject).onClick = OnOperateChatClick;
        UIEventListener.Get(transform.Find("operatePanel/operate/addSprite").gameObject).onClick = OnOperateAddClick;
        UIEventListener.Get(transform.Find("operatePanel/operate/upSprite").gameObject).onClick = OnOperateUpClick;
        UIEventListener.Get(transform.Find("operatePanel/operate/downSprite").gameObject).onClick = OnOperateDownClick;
        UIEventListener.Get(transform.Find("operatePanel/operate/removeSprite").gameObject).onClick = OnOperateRemoveClick;
        
        //多语言处理
        transform.Find("operatePanel/operate/upSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("提升职位");
        transform.Find("operatePanel/operate/downSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("降低职位");
        transform.Find("operatePanel/operate/removeSprite/UILabel_20").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("移除门派");
        transform.Find("operatePanel/operate/chatSprite/UILabel_21").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("私人聊天");
        transform.Find("operatePanel/operate/addSprite/UILabel_22").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("加为好友");
        transform.Find("operatePanel/operate/infoSprite/UILabel_23").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看信息");
        transform.Find("UILabel_29").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("名称");
        transform.Find("UILabel_30").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级");
        transform.Find("UILabel_31").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("职务");
        transform.Find("UILabel_32").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("贡献");
        transform.Find("UILabel_33").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战力");
        transform.Find("UILabel_34").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("状态");
        transform.Find("quitSprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("退出门派");
        transform.Find("verifySprite/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("申请列表");
    }

    public void OnShow()
    {
        transform.gameObject.SetActive(true);

        // Reply listeners are added on each show and removed in OnHide, so this page reacts to
        // these replies only while shown.
        SocketManager.AddCmdListener(40607, OnCmd_40607);
        SocketManager.AddCmdListener(40617, OnCmd_40617);
        SocketManager.AddCmdListener(40619, OnCmd_40619);

        // Registered before the proxy's Setup, so an update raised from within Setup is not
        // missed.
        SingletonInstance<GangMemberProxy>.Instance.AddEventListener(GangMemberProxy.UPDATE_MEMBER_LSIT, UpdateMemberList);
        SingletonInstance<GangMemberProxy>.Instance.Setup();

        // The page opens with the action menu closed and the flag matching the last known
        // application state.
        OnOperateBgClick(null);
        flagTipGO.SetActive(isHave);
    }

    public void OnHide()
    {
        transform.gameObject.SetActive(false);

        SocketManager.RemoveCmdListener(40607, OnCmd_40607);
        SocketManager.RemoveCmdListener(40617, OnCmd_40617);
        SocketManager.RemoveCmdListener(40619, OnCmd_40619);

        SingletonInstance<GangMemberProxy>.Instance.Dispose();
        SingletonInstance<GangMemberProxy>.Instance.RemoveEventListener(GangMemberProxy.UPDATE_MEMBER_LSIT, UpdateMemberList);
    }

    /// <summary>
    /// Write-only; the value is stored so OnShow can reapply it, and the flag object is only
    /// touched once Setup has found it.
    /// </summary>
    public bool IsHavaApply
    {
        set
        {
            isHave = value;
            if (flagTipGO != null)
            {
                flagTipGO.SetActive(isHave);
            }
        }
    }

    private void OnHideOpearateClick(GameObject go)
    {
        OnOperateBgClick(null);
    }

    // 申请列表
    private void OnVerifyClick(GameObject obj)
    {
        // Jobs rise numerically from COMMON 0 to ZHANG_MEN 3, so below ZHANG_LAO means a common or
        // elite member.
        if (Global.ActorInfo.GuildJob < GangJobEnum.ZHANG_LAO)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有长老和掌门才有权限！"), 1.5f);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_GUILD_VERIFY);
        }
    }

    // 点击退出门派按钮
    // 退出门派
    private void OnQuitClick(GameObject obj)
    {
        // In dismiss mode, 40618 is sent only after the alert is confirmed.
        if (isCanDismiss)
        {
            Alert.Show(LanguageXml.GetLanguage("解散门派将扣除对应的门派贡献，是否继续解散？"), delegate { SocketManager.Send(40618); });
        }
        else
        {
            // A head who still has other members cannot quit and is told to hand over the head
            // role; anyone else confirms, then 40610 is sent and the guild window is closed at
            // once.
            if (Global.ActorInfo.GuildJob == GangJobEnum.ZHANG_MEN)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请先转让掌门职位才能退出门派！"), 1.5f);
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("退出门派将扣除对应的门派贡献，是否继续退出？"), delegate { SocketManager.Send(40610); ModuleManager.Hide(ModuleEnum.UI_GUILD_INFO); });
            }
        }
    }

    // 隐藏操作菜单
    private void OnOperateBgClick(GameObject obj)
    {
        operate.SetActive(false);
        operateBG.SetActive(false);
    }

    // 查看信息
    private void OnOperateInfoClick(GameObject obj)
    {
        // currentIndex comes from a row name and is kept across list changes, so it is checked
        // against the current Count before indexing.
        if (currentIndex >= guildMemberList.Count)
        {
            return;
        }

        stGuildMember info = guildMemberList[currentIndex];
        ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(info.id, PlayerInfoType.OTHER));
    }

    private void OnOperateChatClick(GameObject obj)
    {
        if (currentIndex >= guildMemberList.Count)
        {
            return;
        }

        stGuildMember info = guildMemberList[currentIndex];
        // Private chat needs the member to be online; otherwise only a short popup is shown.
        if (info.byonline == (uint)PlayerOnlineEnum.OFF)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("玩家已下线，无法私聊！"), 1.5f);
        }
        else
        {
            ModuleManager.Hide(ModuleEnum.UI_GUILD_INFO);

            // userID, name and level describe the chat target, while avatarID, icon and image come
            // from the local player.
            ChatMessageInfo chatMessageInfo = new ChatMessageInfo();
            chatMessageInfo.userID = info.id;
            chatMessageInfo.userName = info.membername;
			chatMessageInfo.avatarID = Global.ActorHeroID;
            chatMessageInfo.level = info.level;
            chatMessageInfo.channel = (int)ChatChannel.PRIVATE;

            chatMessageInfo.icon = Global.ActorInfo.icon;
            chatMessageInfo.image = Global.ActorInfo.image;
            ModuleManager.Show(ModuleEnum.UI_CHAT, chatMessageInfo);
        }
    }

    // 请求加为好友
    // 加为好友
    private void OnOperateAddClick(GameObject obj)
    {
        if (currentIndex >= guildMemberList.Count)
        {
            return;
        }

        // The menu closes before the request goes out; the add button is only visible when the
        // member's flag is non-zero.
        OnOperateBgClick(null);

        stGuildMember info = guildMemberList[currentIndex];
        SocketManager.Send(40004, info.id, 0);
    }

    // 提升职位 
    private void OnOperateUpClick(GameObject obj)
    {
        if (currentIndex >= guildMemberList.Count)
        {
            return;
        }

        OnOperateBgClick(null);

        stGuildMember info = guildMemberList[currentIndex];
        // Promoting an elder yields ZHANG_MEN, i.e. handing over the head role, so that case asks
        // first; any other job is sent with the next job at once, e.g. an elite member (1) is sent
        // with 2.
        if (info.occupation == GangJobEnum.ZHANG_LAO)
        {
            Alert.Show(LanguageXml.GetLanguage("确定将掌门转让给") + info.membername + LanguageXml.GetLanguage("吗？"), delegate { SocketManager.Send(40616, info.id, info.occupation + 1); });
        }
        else
        {
            SocketManager.Send(40616, info.id, info.occupation + 1);
        }

    }

    // 降低职位
    private void OnOperateDownClick(GameObject obj)
    {
        if (currentIndex >= guildMemberList.Count)
        {
            return;
        }

        OnOperateBgClick(null);

        stGuildMember info = guildMemberList[currentIndex];
        // occupation is unsigned, so this guard also keeps a common member (0) from wrapping
        // around to uint.MaxValue; nothing is sent for them.
        if (info.occupation > GangJobEnum.COMMON)
        {
            SocketManager.Send(40616, info.id, info.occupation - 1);
        }
    }

    // 移除门派
    private void OnOperateRemoveClick(GameObject obj)
    {
        if (currentIndex >= guildMemberList.Count)
        {
            return;
        }

        OnOperateBgClick(null);

        stGuildMember info = guildMemberList[currentIndex];
        // 40606 with the member id is sent only after confirmation; the cached list changes only
        // when OnCmd_40607 succeeds.
        Alert.Show(LanguageXml.GetLanguage("确定将") + info.membername + LanguageXml.GetLanguage("移出门派吗？"), delegate { SocketManager.Send(40606, info.id); });
    }

    // 点击单个成员 弹出“查看信息、加为好友、提升职位、降低职位、移除门派”
    private void OnMemberClick(GameObject obj)
    {
        // RefreshList names each row after its index, so the name maps straight back to the sorted
        // list.
        currentIndex = Convert.ToInt32(obj.name);
        stGuildMember info = guildMemberList[currentIndex];
        // Clicking one's own row opens no menu.
        if (info.id == Global.ActorInfo.UserID)
        {
            OnOperateBgClick(null);
            return;
        }
        operate.SetActive(true);
        operateBG.SetActive(true);

        UILabel label = transform.Find("operatePanel/operate/nameTxt").gameObject.GetComponent<UILabel>();
        label.text = info.membername;

        transform.Find("operatePanel/operate/addSprite").gameObject.SetActive(info.flag != 0);
        // && binds tighter than ||, so an elder may promote only common members, while a head may
        // promote anyone.
        transform.Find("operatePanel/operate/upSprite").gameObject.SetActive(Global.ActorInfo.GuildJob == GangJobEnum.ZHANG_LAO && info.occupation < GangJobEnum.JING_YING || Global.ActorInfo.GuildJob == GangJobEnum.ZHANG_MEN);
        // A head may demote anyone; an elder may demote only elite members, since the job must be
        // below elder and not common.
        transform.Find("operatePanel/operate/downSprite").gameObject.SetActive(Global.ActorInfo.GuildJob == GangJobEnum.ZHANG_MEN || Global.ActorInfo.GuildJob == GangJobEnum.ZHANG_LAO && info.occupation < GangJobEnum.ZHANG_LAO && info.occupation != GangJobEnum.COMMON);
        // Removal needs an elder or head acting on a common or elite member.
        transform.Find("operatePanel/operate/removeSprite").gameObject.SetActive(Global.ActorInfo.GuildJob >= GangJobEnum.ZHANG_LAO && info.occupation < GangJobEnum.ZHANG_LAO);
        // The up button's label switches to the head transfer when the target is already an elder,
        // matching OnOperateUpClick.
        if (info.occupation < GangJobEnum.ZHANG_LAO)
        {
            CommonUtil.GetComponent<UILabel>(transform, "operatePanel/operate/upSprite/Label").text = LanguageXml.GetLanguage("提升职位");
        }
        else
        {
            CommonUtil.GetComponent<UILabel>(transform, "operatePanel/operate/upSprite/Label").text = LanguageXml.GetLanguage("转让掌门");
        }

        int showNum = 0;
        int i;
        GameObject go;
        // Visible buttons are stacked 100 units apart, starting at y=110 (first 110, second 10,
        // third -90), and hidden ones keep their position and do not count; this relies on operate
        // having been activated above, or activeInHierarchy would be false for every button.
        for (i = 0; i < operateList.Count; i++)
        {
            go = operateList[i];
            if (go.activeInHierarchy)
            {
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, (1 - showNum) * 100 + 10);
                showNum++;
            }
        }

        UISprite bg0 = CommonUtil.GetComponent<UISprite>(transform, "operatePanel/operate/bgSprite1");
        UISprite bg = CommonUtil.GetComponent<UISprite>(transform, "operatePanel/operate/bgSprite2");
        UISprite bg1 = CommonUtil.GetComponent<UISprite>(transform, "operatePanel/operate/bgSprite3");
        UISprite bg2 = CommonUtil.GetComponent<UISprite>(transform, "operatePanel/operate/bgSprite4");

        // The backgrounds grow with the button count: with 3 visible buttons bgSprite1 is 425
        // high, bgSprite2 402 and bgSprite4 375.
        bg0.height = showNum * 100 + 125;
        bg.height = bg0.height - 23;
        bg2.height = bg0.height - 50;

        // bgSprite3 is placed 193 right and 60 below bgSprite1, and the name label sits 150 left
        // of and 10 above bgSprite3.
        Vector3 target = bg0.transform.localPosition;
        Vector3 v0 = new Vector3(target.x + 193, target.y - 60, target.z);
        bg1.transform.localPosition = v0;
        label.transform.localPosition = new Vector3(v0.x - 150, v0.y + 10, 0);

        // The menu follows the click height in operatePanel space but never goes below -(540 -
        // height); with a height of 425 the lowest y is -115.
        Vector3 pos = ResizeUtil.ScreenToLocal(Input.mousePosition, transform.Find("operatePanel").gameObject);
        operate.transform.localPosition = new Vector3(0, Math.Max(pos.y, -(540 - bg0.height)));
    }

    private void UpdateMemberList(BaseEvent  e)
    {
        // Replaces the cached list with the proxy's list and redraws.
        guildMemberList = SingletonInstance<GangMemberProxy>.Instance.GangMemberList;
        RefreshList();
    }

    private void OnCmd_40607(BaseEvent e)
    {
        SocketEvent socketEvent = e as SocketEvent;
        Cmd_40607 info = new Cmd_40607(socketEvent.Data);
        // Result 0 is success here: the member with the returned UserID is dropped and the list
        // redrawn, and the break right after Remove ends the foreach before the changed list is
        // enumerated again; otherwise the error text pops up.
        if (info.Result == 0)
        {
            foreach (stGuildMember item in guildMemberList)
            {
                if (item.id == info.UserID)
                {
                    guildMemberList.Remove(item);
                    break;
                }
            }
            RefreshList();
        }
        else
        {
            PopGetItem.ShowSimplePop(info.GetError(), 1.5f);
        }
    }

    private void OnCmd_40617(BaseEvent e)
    {
        SocketEvent socketEvent = e as SocketEvent;
        Cmd_40617 info = new Cmd_40617(socketEvent.Data);
        if (info.Result == 1)
        {
            // A new job of ZHANG_MEN means the head role moved, so the local player's entry and
            // Global.ActorInfo.GuildJob fall to COMMON before the target gets its new job.
            if (info.Job == GangJobEnum.ZHANG_MEN)
            {
                foreach (stGuildMember item in guildMemberList)
                {
                    if (item.id == Global.ActorInfo.UserID)
                    {
                        item.occupation = GangJobEnum.COMMON;
                        Global.ActorInfo.GuildJob = GangJobEnum.COMMON;
                        break;
                    }
                }
            }

            foreach (stGuildMember item in guildMemberList)
            {
                if (item.id == info.UserID)
                {
                    // Fields are assigned through the foreach variable, so stGuildMember is a
                    // reference type and the change lands in the cached entry.
                    item.occupation = (uint)info.Job;
                    break;
                }
            }
            RefreshList();
        }
        else
        {
            PopGetItem.ShowSimplePop(info.GetError(), 1.5f);
        }
    }

    private void OnCmd_40619(BaseEvent e)
    {
        SocketEvent socketEvent = e as SocketEvent;
        Cmd_40619 info = new Cmd_40619(socketEvent.Data);
        if (info.Result == 0)
        {
            // Clearing GuildID makes GuildInfoPanel refuse later tab switches.
            Global.ActorInfo.GuildID = 0;
            ModuleManager.Hide(ModuleEnum.UI_GUILD_INFO);
        }
        else
        {
            PopGetItem.ShowSimplePop(info.GetError(), 1.5f);
        }
    }

    private void RefreshList()
    {
        // For example, a head alone in the guild gets the dismiss label, and once a second member
        // is listed the label reverts to quit.
        isCanDismiss = Global.ActorInfo.GuildJob == GangJobEnum.ZHANG_MEN && guildMemberList.Count == 1;
        quiteLabel.text = isCanDismiss ? LanguageXml.GetLanguage("解散门派") : LanguageXml.GetLanguage("退出门派");

        // Sorting comes before the drawing loop, so row i and its name refer to the sorted order
        // that OnMemberClick reads.
        guildMemberList.Sort(SortList);

        // Rows are reused: the grid is grown or shrunk to the member count before each row is
        // filled.
        CheckListNum(grid, guildMemberList.Count);
        for (int i = 0; i < guildMemberList.Count; i++)
        {
            stGuildMember info = guildMemberList[i];
            Transform item = grid.GetChild(i);
            item.name = i + "";
            UIEventListener.Get(item.gameObject).onClick = OnMemberClick;

            String onlineDes = LanguageXml.GetLanguage("在线");
            if (info.byonline == (uint)PlayerOnlineEnum.OFF)
            {
                NguiUtil.SetGrey(item.gameObject, true);

                onlineDes = LanguageXml.GetLanguage("离线");
                int lastTime = (int)(TimeManager.Time - info.last_online_time);
                // Under an hour, rounded-up minutes are shown, e.g. 90 s gives 2. Otherwise hours
                // are rounded up and days are derived from them: 3700 s gives 2 hours and 1 day,
                // so hours are shown, while 60 hours gives 3 days. 7 or more days show the fixed
                // over-7-days text.
                if (lastTime < 3600)
                {
                    onlineDes += Math.Ceiling(lastTime / 60f) + LanguageXml.GetLanguage("分钟");
                }
                else
                {
                    int lastHour = (int)Math.Ceiling(lastTime / 3600f);
                    int lastDay = (int)Math.Ceiling(lastHour / 24f);

                    // 1-3天
                    if (lastDay < 3)
                    {
                        onlineDes += lastHour + LanguageXml.GetLanguage("小时");
                    }

                    // 3-7天
                    else if (lastDay < 7)
                    {
                        onlineDes += lastDay + LanguageXml.GetLanguage("天");
                    }

                    // 大于7天
                    else
                    {
                        onlineDes += LanguageXml.GetLanguage("7天以上");
                    }
                }
            }
            else
            {
                NguiUtil.SetGrey(item.gameObject, false);
            }

            CommonUtil.GetComponent<UILabel>(item, "stateLabel").text = onlineDes;
            CommonUtil.GetComponent<UILabel>(item, "nameLabel").text = info.membername;
            CommonUtil.GetComponent<UILabel>(item, "levelLabel").text = info.level.ToString();
            // GANG_POST is indexed by the job number, so occupation must be between 0 and 3.
            CommonUtil.GetComponent<UILabel>(item, "jobLabel").text = GangJobEnum.GANG_POST[info.occupation];
            CommonUtil.GetComponent<UILabel>(item, "contributeLabel").text = info.contribute.ToString();
            CommonUtil.GetComponent<UILabel>(item, "forceLabel").text = info.power.ToString();
        }
    }

    /// <summary>
    /// 成员列表排序
    /// </summary>
    private int SortList(ProtoMsg.stGuildMember info_1, ProtoMsg.stGuildMember info_2)
    {
        // 在线状态
        if (info_1.byonline > info_2.byonline)
        {
            // Keys are compared in turn, the larger value first: online flag, job, power,
            // contribution. On a full tie the local player goes ahead; otherwise 0 leaves the
            // order to List.Sort, which is not stable.
            return -1;
        }
        if (info_1.byonline < info_2.byonline)
        {
            return 1;
        }

        // 观察职位
        if (info_1.occupation > info_2.occupation)
        {
            return -1;
        }
        if (info_1.occupation < info_2.occupation)
        {
            return 1;
        }

        // 战力
        if (info_1.power > info_2.power)
        {
            return -1;
        }
        if (info_1.power < info_2.power)
        {
            return 1;
        }

        // 贡献
        if (info_1.contribute > info_2.contribute)
        {
            return -1;
        }
        if (info_1.contribute < info_2.contribute)
        {
            return 1;
        }

        // 玩家自己
        if (info_1.id == Global.ActorInfo.UserID && info_2.id != Global.ActorInfo.UserID)
        {
            return -1;
        }
        if (info_1.id != Global.ActorInfo.UserID && info_2.id == Global.ActorInfo.UserID)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// 增删 list
    /// </summary>
    private void CheckListNum(UIGrid grid, int numChildren)
    {
        // A positive difference adds rows and a negative one removes them: 5 members with 3 rows
        // adds 2, and 2 members with 5 rows removes 3.
        int subValue = numChildren - grid.GetChildList().Count;
        for (; subValue > 0; subValue--)
        {
            var tmp = Main.Instance.StartLoadGrid("UI_GUILD_MEMBER_ITEM");
            grid.AddChild(tmp.transform);
            tmp.transform.localScale = Vector3.one;
            // The drag component is pointed at the member scroll view, so dragging a row scrolls
            // the list.
            tmp.AddComponent<UIDragScrollView>();
            tmp.GetComponent<UIDragScrollView>().scrollView = memScrollView;
        }
        for (; subValue < 0; subValue++)
        {
            // The first child is always taken, since the remaining rows are refilled by index
            // anyway.
            Transform item = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, item);
        }

    }
}

/// <summary>
/// Job numbers ascend with rank, and the &lt; and &gt;= checks in the member page rely on that
/// order.
/// </summary>
public class GangJobEnum
{

    /// <summary>
    /// 普通
    /// </summary>
    public const uint COMMON = 0;

    /// <summary>
    /// 精英
    /// </summary>
    public const uint JING_YING = 1;

    /// <summary>
    /// 长老
    /// </summary>
    public const uint ZHANG_LAO = 2;

    /// <summary>
    /// 掌门
    /// </summary>
    public const uint ZHANG_MEN = 3;
    

    /// <summary>
    /// Static initializer, so the texts are looked up once, when the class is first used.
    /// </summary>
    public static string[] GANG_POST = new string[] { LanguageXml.GetLanguage("成员"), LanguageXml.GetLanguage("精英"), LanguageXml.GetLanguage("长老"), LanguageXml.GetLanguage("掌门") };
}
