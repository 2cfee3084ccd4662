/*
 * Shows a paged guild list filtered by camp, and lets the player search, apply to join, or open
 * guild creation. OnShow subscribes to list reply 40609 and apply reply 40603, then requests page
 * 0 for the current camp. Each accepted 40609 reply becomes the shared cmd_40609 state, is
 * filtered into guildFilterList, and is rebuilt as rows by RefreshList. A one-second interval
 * counts down cmd_40609.cd, which hides the create and search area and greys the apply buttons
 * until it reaches zero. Dragging the scroll view past fixed offsets requests the previous or next
 * page, and a particle hint is shown while dragging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildListPanel : AppModule
{
    /// <summary>
    /// Rows per server page. It is used only to turn a page number into a rank; for example, page
    /// 2, row 0 gives rank 13.
    /// </summary>
    private const uint SHOW_MAX_COUNT = 6;

    /// <summary>
    /// Placeholder text for the search input; OnSearchClick treats input equal to it as empty.
    /// </summary>
    private readonly string SEARCH_BTN_TXT = LanguageXml.GetLanguage("请输入搜索的门派名");
    /// <summary>
    /// Entries of the latest page whose campType equals the selected tab; row i on screen shows
    /// entry i here.
    /// </summary>
    private readonly List<GuildInfo> guildFilterList = new List<GuildInfo>();
    private Transform listPanel;
    private GameObject normal;
    private UIInput searchLabel;
    private UILabel cdLabel;
    private ButtonGroup buttonGroup;
    private UIScrollView uiScrollView;
    private int campType;
    /// <summary>
    /// Latest accepted 40609 reply, shared by the list, countdown, paging and apply logic; it is
    /// null until the first reply arrives.
    /// </summary>
    private Cmd_40609 cmd_40609;
    /// <summary>
    /// Row GameObjects created by RefreshList and destroyed by RemoveGuildItems.
    /// </summary>
    private List<GameObject> guildList;
    private NguiParticle loadParticle;

    protected override void OnAwake()
    {
        isStopTracking = isHidePlayerWhenShow = isShowOpenEffect = true;
       
        CloseButton.AddCloseButton(transform, OnHideClick);

        listPanel = transform.Find("list/listPanel");
        uiScrollView = listPanel.gameObject.GetComponent <UIScrollView>();
        normal = transform.Find("normal").gameObject;
        searchLabel = CommonUtil.GetComponent<UIInput>(transform, "normal/searchLabel");
        cdLabel = CommonUtil.GetComponent<UILabel>(transform, "cdLabel");

        buttonGroup = new ButtonGroup();
        buttonGroup.AddBtnByGroup(transform.Find("btns").gameObject, 2);
        buttonGroup.OnSelect = OnSlectType;
        buttonGroup.UpdateTitle(new List<string>
                                {
                                    LanguageXml.GetLanguage("恶人谷"),
                                    LanguageXml.GetLanguage("武林盟")
                                }, false);
        // The player's camp id serves as both the tab index and the camp value sent with list
        // requests, so the panel opens on the player's own camp.
        campType = (int) Global.ActorInfo.campId;
        buttonGroup.SelectButton(campType, false);
        guildList = new List<GameObject>();

        // Paging is driven by where the drag ends; see OnDragFinished.
        uiScrollView.onDragFinished = OnDragFinished;

        UIEventListener.Get(transform.Find("normal/searchSprite").gameObject).onClick = OnSearchClick;
        UIEventListener.Get(transform.Find("normal/createSprite").gameObject).onClick = OnCreateClick;

        transform.Find("UILabel_28").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派列表");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("成员");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("掌门");
        transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级");
        transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("名称");
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营");
        transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名"); 
        transform.Find("UILabel_9").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("标志");
        transform.Find("normal/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("创建门派");
        transform.Find("normal/searchLabel").gameObject.GetComponent<UILabel>().text = SEARCH_BTN_TXT;
    }

    protected override void OnShow()
    {
        // Clears any earlier search text before page 0 is requested.
        searchLabel.value = string.Empty;
        SocketManager.AddCmdListener(40609u, OnCmd_40609);
        SocketManager.AddCmdListener(40603u, OnCmd_40603);
        HeroManager.AddEventListener("update", UpdateHeroInfo);
        ReqGuildList(0);
    }

    protected override void OnHide()
    {
        RemoveGuildItems();
        // Stops the countdown together with the rows, so OnInterval does not keep ticking while
        // the panel is hidden.
        SetInterval.Clear(OnInterval);

        buttonGroup.Dispose();

        SocketManager.RemoveCmdListener(40609u, OnCmd_40609);
        SocketManager.RemoveCmdListener(40603u, OnCmd_40603);
        HeroManager.RemoveEventListener("update", UpdateHeroInfo);
    }

    private void RemoveGuildItems()
    {
        foreach (var item in guildList)
        {
            Destroy(item);
        }
        guildList.Clear();
    }

    /// <summary>
    /// The request carries the page and then the camp, both as unsigned ints; the list comes back
    /// as command 40609.
    /// </summary>
    private void ReqGuildList(uint page)
    {
        var ba = new ByteArray();
        ba.WriteUnsignedInt(page);
        ba.WriteUnsignedInt((uint)campType);
        SocketManager.Send(40629u, ba);
    }

    private void OnSlectType(int index)
    {
        // Switching to another camp discards the old rows at once. Reselecting the same tab
        // re-requests page 0 and keeps the rows until the reply rebuilds them.
        if (index != campType)
        {
            RemoveGuildItems();
        }
        campType = index;
        ReqGuildList(0);
    }

    private void OnCmd_40603(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        var cmd = new Cmd_40603(evt.Data);

        // Result 0 is success: the matching guild in the full page list is marked as applied and
        // the rows are redrawn. Any other result shows the server's error text for 1.5 seconds.
        if (cmd.Result == 0)
        {
            foreach (var info in cmd_40609.guildList)
            {
                if (info.GuildID == cmd.GuildID)
                {
                    info.HasApply = true;
                }
            }
            
            // guildFilterList holds the same GuildInfo objects as cmd_40609.guildList, so the
            // HasApply change shows up in the redrawn rows.
            RefreshList();
        }
        else 
        {
            PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
        }
    }

    private void UpdateHeroInfo(BaseEvent be)
    {
        ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, null, true, false);
    }

    private void OnCmd_40609(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        var cmd = new Cmd_40609(evt.Data);
        // An empty reply with fromType 0 does not replace the page on screen. It is stored only
        // when nothing has been received yet, so later handlers find a non-null cmd_40609.
        if (cmd.guildList.Count == 0 && cmd.fromType == 0)
        {
            if (cmd_40609 == null)
            {
                cmd_40609 = cmd;
            }
            return;
        }
        cmd_40609 = cmd;
        FilterGuildList();
        RefreshCD();
        RefreshList(true);
        // Clearing before starting keeps just one countdown running when replies arrive
        // repeatedly.
        SetInterval.Clear(OnInterval);
        SetInterval.Start(OnInterval, 1.0f, true);
    }
    /// <summary>
    /// 筛选出当前阵营的公会数据
    /// </summary>
    private void FilterGuildList()
    { 
        guildFilterList.Clear();
        foreach (var info in cmd_40609.guildList)
        {
            if(info.campType == campType)
            {
                guildFilterList.Add(info);
            }
        }
    }

    private void OnInterval()
    {
        // Runs once per second. When cd reaches zero the rows are redrawn, so the apply buttons
        // are greyed again against the new cd.
        if (cmd_40609.cd > 0)
        {
            cmd_40609.cd--;
            RefreshCD();
            if (cmd_40609.cd <= 0)
            {
                RefreshList();
            }
        }
    }

    private void RefreshCD()
    {
        // While cd is above zero, the create and search area is hidden and the countdown label is
        // shown instead.
        normal.SetActive(cmd_40609.cd <= 0);
        cdLabel.gameObject.SetActive(cmd_40609.cd > 0);
        // The text is whole hours, a colon, then whole minutes plus one; for cd = 90 this gives
        // "0:2".
        cdLabel.text = (int)Math.Floor(cmd_40609.cd / 3600.0f) + ":" + (int)(Math.Floor(cmd_40609.cd / 60.0f) + 1);
    }

    private void RefreshList(bool isSearch = false)
    {
        // Counted over the whole page, not just the filtered camp; with 10 or more pending
        // applications no apply button is shown.
        var applyNum = 0;
        foreach (var info in cmd_40609.guildList)
        {
            if(info.HasApply) applyNum++;
        }

        // Rows are destroyed and rebuilt on every refresh rather than reused.
        RemoveGuildItems();
        var count = guildFilterList.Count;

        for (var i = 0; i < count; i++)
        {
            var gameObject = Main.Instance.StartLoadGrid("UI_GUILD_ITEM");

            gameObject.transform.Find("applySprite/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("申请");
            gameObject.transform.Find("applyLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("已申请");;
            gameObject.transform.parent = listPanel;
            // Rows sit 120 units apart starting at y = -265, so row 2 is placed at -505.
            gameObject.transform.localPosition = new Vector3(-93, -265 - i * 120);
            guildList.Add(gameObject);
        }
        for (var i = 0; i < count; i++)
        {
            var info = guildFilterList[i];
            var traRank = guildList[i].transform;
            // The row name is its index; OnApplyClick parses it back to find the guild in
            // guildFilterList.
            traRank.name = i.ToString();
            traRank.Find("applyLabel").gameObject.SetActive(info.HasApply);
            traRank.Find("applySprite").gameObject.SetActive(!info.HasApply && applyNum < 10);
            NguiUtil.SetGrey(traRank.Find("applySprite").gameObject, (cmd_40609.cd > 0));
            var normalObj = traRank.Find("applySprite").gameObject;
            NguiUtil.SetGrey(normalObj, info.campType != Global.ActorInfo.campId);
			UIEventListener.Get(normalObj).onClick = OnApplyClick;

            int rank = 0;
            // Page 0 shows medal sprites for the first three rows and leaves their rank at 0,
            // which gives an empty label. From the fourth row on it shows i + 1, so that row reads
            // 4.
            if (cmd_40609.curPage == 0)
            {
                traRank.Find("number1").gameObject.SetActive(i == 0);
                traRank.Find("number2").gameObject.SetActive(i == 1);
                traRank.Find("number3").gameObject.SetActive(i == 2);
                if(i > 2)
                {
                    rank = i + 1;
                }
            }
            else
            {
                traRank.Find("number1").gameObject.SetActive(false);
                traRank.Find("number2").gameObject.SetActive(false);
                traRank.Find("number3").gameObject.SetActive(false);
                // Later pages number on from earlier ones: page 1, row 0 gives 6 * 1 + 0 + 1 = 7.
                rank = (int)SHOW_MAX_COUNT*(int) cmd_40609.curPage + i + 1;
            }

            GangLogo.DrawLogoWithTexture(CommonUtil.GetComponent<UITexture>(traRank, "flagTexture"), info.GuildFlag, 0.5f);
            CommonUtil.GetComponent<UILabel>(traRank, "rankLabel").text = rank == 0 ? string.Empty : rank.ToString();
            // campType 1 gets the first camp name; any other value gets the second.
            CommonUtil.GetComponent<UILabel>(traRank, "campTxt").text = info.campType == 1 ? LanguageXml.GetLanguage("恶人谷") : LanguageXml.GetLanguage("武林盟");
            CommonUtil.GetComponent<UILabel>(traRank, "nameLabel").text = info.GuildName;
            CommonUtil.GetComponent<UILabel>(traRank, "levelLabel").text = info.Level.ToString();
            CommonUtil.GetComponent<UILabel>(traRank, "captainLabel").text = info.CaptainName;
            CommonUtil.GetComponent<UILabel>(traRank, "memberLabel").text = info.UserNum + "/" + info.MaxUserNum;
        }
        // Scrolls back to the start after the rows have changed.
        uiScrollView.ResetPosition();
    }

    private void OnHideClick()
    {
        PanelEffectUtil.Hide(gameObject, Hide);
    }

    private void OnSearchClick(GameObject obj)
    {
        // Trimmed before the checks, so input made only of whitespace counts as empty.
        var name = searchLabel.value.Trim();
        if (name == SEARCH_BTN_TXT || name == string.Empty)
        {
            PopGetItem.ShowSimplePop(SEARCH_BTN_TXT + LanguageXml.GetLanguage("！"), 1.5f);
            return;
        } 
        // The limit counts bytes in the platform default encoding, not characters, so names with
        // multi-byte characters reach it sooner. An accepted name is written into a 32-byte field
        // for request 40651.
        if (System.Text.Encoding.Default.GetBytes(name).Length > 33)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("搜索字符过长！"), 1.5f);
            return;
        }
        var ba = new ByteArray();
        ba.WriteUTFBytes(name, 32);
        SocketManager.Send(40651u, ba);
    }

    /// <summary>
    /// Unity per-frame callback that handles the load hint particle only while the list is being
    /// dragged.
    /// </summary>
    private void Update()
    {
        if (uiScrollView.isDragging)
        {
            // Created on the first drag, parented to the panel, and reused on later drags.
            if (loadParticle == null)
            {
                loadParticle = NguiParticle.GetParticle(10001220);
                loadParticle.transform.parent = transform;
                NguiUtil.BringToTop(gameObject, loadParticle.gameObject);
            }

            var yPos = listPanel.transform.localPosition.y;
            // A position of 510 or less shows the hint at the top, and 640 or more shows it at the
            // bottom; between them it is hidden. Both bounds lie inside the 440 and 725 paging
            // thresholds in OnDragFinished, so the hint appears before a page request would be
            // sent.
            if (yPos <= 510)
            {
                loadParticle.gameObject.SetActive(true);
                loadParticle.transform.localPosition = new Vector3(0, 270);
            }
            else if (yPos >= 640)
            {
                loadParticle.gameObject.SetActive(true);
                loadParticle.transform.localPosition = new Vector3(0, -290);
            }
            else
            {
                SetLoadParticleActive(false);
            }
        }
        else
        {
            SetLoadParticleActive(false);
        }
    }

    private void SetLoadParticleActive(bool value)
    {
        // The second check uses Unity's object-to-bool conversion, which is false once the
        // particle's GameObject has been destroyed.
        if (loadParticle != null && loadParticle.gameObject)
        {
            loadParticle.gameObject.SetActive(value);
        }
    }

    private void OnDragFinished()
    {
        uiScrollView.UpdateScrollbars(true);
        var yPos = listPanel.transform.localPosition.y;
        // Releasing at y 440 or less asks for the previous page when the current page is above 0;
        // releasing above 725 asks for the next page.
        if (yPos <= 440)
        {
            if (cmd_40609.curPage > 0)
            {
                ReqGuildList(cmd_40609.curPage - 1);
            }
        }
        else if (yPos > 725)
        {
            ReqGuildList(cmd_40609.curPage + 1);
        }
    }

    private void OnCreateClick(GameObject obj)
    {
        // Hides this panel before the create panel is opened.
        Hide();
        ModuleManager.Show(ModuleEnum.UI_GUILD_CREATE, null, true, false);
    }

    private void OnApplyClick(GameObject obj)
    {
        // During the cooldown the click is ignored with no message.
        if (cmd_40609.cd > 0)
        {
            return;
        }
        var tran = obj.transform.parent;
        var index = Convert.ToInt32(tran.name);
        var info = guildFilterList[index];
        // Full guilds and guilds of the other camp are refused here with a message. Otherwise
        // request 40602 is sent with the guild id, and the result arrives as 40603.
        if (info.UserNum == info.MaxUserNum)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("人数已满，请申请其他门派！"), 1.5f);
        }
        else if (info.campType != Global.ActorInfo.campId)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能加入对立阵营的门派！"), 1.5f);
        }
        else
        {
            SocketManager.Send(40602u, guildFilterList[index].GuildID);
        }
    }
}
