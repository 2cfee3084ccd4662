/*
 * Drives a lobby screen for a matchmaking mode. It loads its data from three server replies, then
 * hands the player on to other screens. Showing the panel registers socket listeners and sends one
 * request. Each of the three replies is parsed into a static field on PipeisaiController and sets
 * its own flag. Check redraws the screen only once all three flags are set. Clicks either send
 * follow-up commands, whose replies update parts of the UI, or run per-second countdowns through
 * InvokeRepeating, which OnHide cancels along with the listeners.
 */
using UnityEngine;

public class PipeisaiFirstPanel : AppModule
{
    /// <summary>
    /// Seconds of matchmaking wait that RefreshTime counts down before it falls back to the AI
    /// opponent screen.
    /// </summary>
    private const int WAITING_TIME = 20;
    
    private UIGrid dayOneGrid;
    private UIGrid dayTenGrid;
    private UIPanel heroPanel;
    private UIGrid heroGrid;
    
    private Transform waiting;
    private Transform selectType;
    
    private UILabel pipeiWaitingLabel;
    
    /// <summary>
    /// One flag per data reply. They are reset on every show, so Refresh never runs on data left
    /// over from an earlier visit.
    /// </summary>
    private bool flag_6711 = false;
    private bool flag_6712 = false;
    private bool flag_6713 = false;

    /// <summary>
    /// Seconds left in the current matchmaking wait. OnPVPClick reloads it from WAITING_TIME, and
    /// RefreshTime decrements it once per second.
    /// </summary>
    private int waitingTime = 0;

    private Cmd_6739 cmd_6739;

    private UISprite redNumSp;

    private UISprite cdSp;

    private UISprite pipeiSp;

    private UILabel cdTxt;

    private UIScrollBar scrollBar;

    /// <summary>
    /// Step applied to the hero scroll bar by the prev and next buttons. Refresh replaces the
    /// default 0.1 with a value based on the free hero count.
    /// </summary>
    private float scrollGap = 0.1f;

    private UILabel leftTxt;

    /// <summary>
    /// Local copy of the cooldown seconds from the 6711 reply, so RefreshCdTime can count down
    /// without changing the stored reply.
    /// </summary>
    private int cd_times;

    /// <summary>
    /// Runs once. It anchors the top and bottom bars, looks up and caches child widgets by path,
    /// hides the parts that depend on server data, wires every button to its handler and fills in
    /// the static label texts.
    /// </summary>
    protected override void OnAwake()
    {
        isStopTracking = isHidePlayerWhenShow = true;
        CloseButton.AddCloseButton(transform, OnClose);

        ResizeUtil.AlignToTop(transform.Find("topBg").gameObject);
        ResizeUtil.AlignToBottom(transform.Find("bottomBg").gameObject);

        var bgGo = transform.Find("bg").gameObject.GetComponent<UITexture>().gameObject;
        ResizeUtil.ResizeHeight(bgGo);
        // Copies the y scale into x after ResizeHeight, so the background keeps its aspect ratio
        // instead of stretching on one axis.
        bgGo.transform.localScale = new Vector3(bgGo.transform.localScale.y, bgGo.transform.localScale.y, bgGo.transform.localScale.z);

        dayOneGrid = CommonUtil.GetComponent<UIGrid>(transform, "dayOne/bonusGrid");
        heroPanel = CommonUtil.GetComponent<UIPanel>(transform, "heroPanel");
        heroGrid = CommonUtil.GetComponent<UIGrid>(transform, "heroPanel/heroGrid");

        waiting = transform.Find("waiting");
        selectType = transform.Find("selectType");

        pipeiWaitingLabel = CommonUtil.GetComponent<UILabel>(transform, "waiting/waitingLabel");

        cdSp = CommonUtil.GetComponent<UISprite>(transform, "cdSprite");
        pipeiSp = CommonUtil.GetComponent<UISprite>(transform, "pipeiSprite");
        cdTxt = CommonUtil.GetComponent<UILabel>(transform, "cdSprite/cdLabel");

        scrollBar = CommonUtil.GetComponent<UIScrollBar>(transform, "heroPanel/scrollBar");
        scrollBar.value = 0;

        leftTxt = CommonUtil.GetComponent<UILabel>(transform, "levelLabel/Label/leftLabel");
        leftTxt.text = string.Empty;

        transform.Find("levelLabel/Label").gameObject.SetActive(false);

        redNumSp = CommonUtil.GetComponent<UISprite>(transform, "pipeiSprite/redNumSp");
        redNumSp.gameObject.SetActive(false);

        // All six level badges start hidden. Refresh later turns on at most one of them, once the
        // level is known.
        for (int i = 1; i <= 6; i++)
        {
            var go = CommonUtil.GetComponent<UITexture>(transform, "level/Sprite_" + i).gameObject;
            go.SetActive(false);
        }

        UIEventListener.Get(transform.Find("dayOne/bonusSprite").gameObject).onClick = OnDayOneClick;
        UIEventListener.Get(transform.Find("prevSprite").gameObject).onClick = OnPrevClick;
        UIEventListener.Get(transform.Find("nextSprite").gameObject).onClick = OnNextClick;
        UIEventListener.Get(transform.Find("guizeSprite").gameObject).onClick = OnGuizeClick;
        UIEventListener.Get(transform.Find("yuezhanSprite").gameObject).onClick = OnYuezhanClick;
        UIEventListener.Get(transform.Find("jiangliSprite").gameObject).onClick = OnJiangliClick;
        UIEventListener.Get(transform.Find("shangchengSprite").gameObject).onClick = OnShangchengClick;
        UIEventListener.Get(transform.Find("pipeiSprite").gameObject).onClick = OnPipeiClick;
        UIEventListener.Get(transform.Find("waiting/quitSprite").gameObject).onClick = OnQuitClick;
        UIEventListener.Get(transform.Find("selectType/bgSprite").gameObject).onClick = OnBgClick;
        UIEventListener.Get(transform.Find("selectType/pvpSprite").gameObject).onClick = OnPVPClick;
        UIEventListener.Get(transform.Find("selectType/pveSprite").gameObject).onClick = OnPVEClick;
        UIEventListener.Get(cdSp.gameObject).onClick = OnClearCdClick;

        // 文案替换
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("本周免费");
        transform.Find("dayOne/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("首胜奖励");
        transform.Find("dayOne/bonusSprite/bonusLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取");
        transform.Find("levelLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("勇者徽章");
        transform.Find("levelLabel/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日剩余匹配次数：");
        transform.Find("guizeSprite/UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("规则");
        transform.Find("yuezhanSprite/UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("约战");
        transform.Find("jiangliSprite/UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励");
        transform.Find("shangchengSprite/UILabel_13").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("商城");
        transform.Find("cdSprite/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("失败冷却");
    }

    /// <summary>
    /// Runs on every show. The order matters: state is reset and listeners are registered before
    /// request 6710 goes out, so a fast reply cannot arrive with no handler in place.
    /// </summary>
    protected override void OnShow()
    {
        isStopTracking = true;
        
        PipeisaiController.AddListener();
        
        flag_6711 = false;
        flag_6712 = false;
        flag_6713 = false;

        // Both overlays start closed. A wait or type choice left open on an earlier visit is not
        // restored.
        waiting.gameObject.SetActive(false);
        selectType.gameObject.SetActive(false);

        // Three of these commands carry the screen data. The others are match found (40671), an
        // invite (6723), the first-win claim result (6733) and the cooldown clear result (6744).
        SocketManager.AddCmdListener(6711, OnCmd_6711);
        SocketManager.AddCmdListener(6712, OnCmd_6712);
        SocketManager.AddCmdListener(6713, OnCmd_6713);
        SocketManager.AddCmdListener(40671, OnCmd_40671);
        SocketManager.AddCmdListener(6723, OnCmd_6723);
        SocketManager.AddCmdListener(6733, OnCmd_6733);
        SocketManager.AddCmdListener(6744, OnCmd_6744);

        SocketManager.Send(6710);
    }

    /// <summary>
    /// Undoes everything OnShow and the countdowns set up, so no handler or timer touches this
    /// panel while it is hidden.
    /// </summary>
    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(6711, OnCmd_6711);
        SocketManager.RemoveCmdListener(6712, OnCmd_6712);
        SocketManager.RemoveCmdListener(6713, OnCmd_6713);
        SocketManager.RemoveCmdListener(40671, OnCmd_40671);
        SocketManager.RemoveCmdListener(6723, OnCmd_6723);
        SocketManager.RemoveCmdListener(6733, OnCmd_6733);
        SocketManager.RemoveCmdListener(6744, OnCmd_6744);
        CancelInvoke("RefreshCdTime");
        CancelInvoke("RefreshTime");
    }

    /// <summary>
    /// The 6711, 6712 and 6713 handlers all follow the same pattern: store the parsed reply, mark
    /// it received, then let Check decide whether everything needed for Refresh has arrived.
    /// </summary>
    private void OnCmd_6711(BaseEvent e)
    {
        var evt = e as SocketEvent;
        PipeisaiController.cmd_6711 = new Cmd_6711(evt.Data);
        flag_6711 = true;

        Check();
    }

    private void OnCmd_6712(BaseEvent e)
    {
        var evt = e as SocketEvent;
        PipeisaiController.cmd_6712 = new Cmd_6712(evt.Data);
        flag_6712 = true;

        Check();
    }

    private void OnCmd_6713(BaseEvent e)
    {
        var evt = e as SocketEvent;
        PipeisaiController.cmd_6713 = new Cmd_6713(evt.Data);
        flag_6713 = true;

        Check();
    }

    // 匹配到
    private void OnCmd_40671(BaseEvent e)
    {
        // A match was found: the wait overlay and its countdown stop before this panel hides and
        // the PVE select screen opens.
        waiting.gameObject.SetActive(false);
        CancelInvoke("RefreshTime");
        PipeisaiController.isPVE = true;
        Hide();
        ModuleManager.Show(ModuleEnum.UI_PIPEI_SELECT_PVE, null, true, false, true);
    }

    // 切磋邀请
    private void OnCmd_6723(BaseEvent e)
    {
        var evt = e as SocketEvent;
        var cmd_6723 = new Cmd_6723(evt.Data);
        // An invite that carries this player's own user ID is ignored. Any other user's invite
        // leaves the lobby for the select screen.
        if (cmd_6723.userID != Global.ActorInfo.UserID)
        {
            // Called directly so the socket listeners and timers are removed before Hide, and this
            // panel stops reacting once the next screen is shown.
            OnHide();
            PipeisaiController.cmd_6723 = cmd_6723;
            Hide();
            ModuleManager.Show(ModuleEnum.UI_PIPEI_SELECT, null, true, false, true);
        }
    }

    // 领取首胜奖励
    private void OnCmd_6733(BaseEvent e)
    {
        var evt = e as SocketEvent;
        var cmd_6733 = new Cmd_6733(evt.Data);
        // Only result 0 counts as a successful claim. The claimed flag is also set on the cached
        // 6711 data, so a later Refresh keeps the button greyed out.
        if (cmd_6733.result == 0)
        {
            PipeisaiController.cmd_6711.oneBonus = true;
            NguiUtil.SetGrey(transform.Find("dayOne/bonusSprite").gameObject, true);
            // Turning off the collider stops any further claim clicks, not just their look.
            CommonUtil.GetComponent<BoxCollider>(transform.Find("dayOne/bonusSprite"), string.Empty).enabled = false;
            ItemAlert.Show(PipeisaiXMLInfo.OneWinList);
        }
    }

    private void OnCmd_6744(BaseEvent e)
    {
        var evt = e as SocketEvent;
        // The reply body is a single unsigned byte. A result of 0 means the cooldown was cleared,
        // so the match button returns at once.
        var result = (int)evt.Data.ReadUnsignedByte();
        if (result == 0)
        {
            CancelInvoke("RefreshCdTime");
            cdSp.gameObject.SetActive(false);
            pipeiSp.gameObject.SetActive(true);
        }
    }

    //首胜
    private void OnDayOneClick(GameObject go)
    {
        // The claim request is sent only while the bonus is unclaimed and at least one win has
        // been recorded today. The red point is removed right away, before the 6733 reply arrives.
        if (!PipeisaiController.cmd_6711.oneBonus && PipeisaiController.cmd_6711.dayWinTime >= 1)
        {
            SocketManager.Send(6732);
            Destroy(CommonUtil.GetComponent<RedPoint>(transform.Find("dayOne/bonusSprite"), string.Empty));
        }
    }

    //上一个
    private void OnPrevClick(GameObject obj)
    {
        // Clamped to 0 so that repeated clicks cannot push the scroll bar past its start.
        // OnNextClick clamps at 1 in the same way.
        scrollBar.value = Mathf.Max(0, scrollBar.value - scrollGap);
    }

    //下一个
    private void OnNextClick(GameObject obj)
    {
        scrollBar.value = Mathf.Min(1, scrollBar.value + scrollGap);
    }

    //规则
    private void OnGuizeClick(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_PIPEI_RULE, null, false, false, true);
    }

    //约战
    private void OnYuezhanClick(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_PIPEI_INVITE, null, false, false, true);
    }

    //奖励
    private void OnJiangliClick(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_PIPEI_LEVEL, null, false, false, true);
    }

    //商城
    private void OnShangchengClick(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.piPei, false, false, true);
    }

    //匹配
    private void OnPipeiClick(GameObject go)
    {
        // The main match button skips the type choice and starts a player match directly.
        OnPVPClick(null);
    }

    //等待中退出
    private void OnQuitClick(GameObject go)
    {
        // Closes the wait overlay and stops its countdown locally before telling the server with
        // 40677 to cancel the search.
        waiting.gameObject.SetActive(false);
        CancelInvoke("RefreshTime");
        SocketManager.Send(40677);
    }

    //关闭类型选择
    private void OnBgClick(GameObject go)
    {
        selectType.gameObject.SetActive(false);
    }

    //匹配玩家
    private void OnPVPClick(GameObject go)
    {
        // Shows the wait overlay and starts a countdown from WAITING_TIME. The first RefreshTime
        // tick runs at once, so the label shows 20 immediately.
        waiting.gameObject.SetActive(true);
        selectType.gameObject.SetActive(false);
        waitingTime = WAITING_TIME;
        InvokeRepeating("RefreshTime", 0, 1f);
        PipeisaiController.isPVE = false;

        SocketManager.Send(40670);
    }

    //匹配AI
    private void OnPVEClick(GameObject go)
    {
        selectType.gameObject.SetActive(false);
        // Confirming opens the PVE select screen. Cancelling reopens the type choice that was just
        // closed.
        Alert.Show(LanguageXml.GetLanguage("挑战虚拟玩家可完成任务，但是无法获得胜点！"), () =>
           {
               PipeisaiController.isPVE = true;
               Hide();
               ModuleManager.Show(ModuleEnum.UI_PIPEI_SELECT_PVE, null, true, false, true);
           }, () =>
           {
               selectType.gameObject.SetActive(true);
           });

    }

    private void OnClearCdClick(GameObject go)
    {
        // Only command 6743 is sent here. The button is swapped back in OnCmd_6744 once the server
        // confirms.
        Alert.Show(LanguageXml.GetLanguage("是否花费10元宝清除失败冷却？"), () =>
           {
               SocketManager.Send(6743);
           }, () =>
           {
           });
    }

    private void Check()
    {
        // Replies can arrive in any order. Refresh runs only when the last of the three sets its
        // flag.
        if (flag_6711 && flag_6712 && flag_6713)
        {
            Refresh();
        }
    }

    //刷新匹配按钮
    private void RefreshMatchBtn()
    {
        // A positive cooldown swaps the match button for the cooldown button and starts a
        // one-second tick. Any earlier tick is cancelled first, so two countdowns never run
        // together.
        if (PipeisaiController.cmd_6711.cd_times > 0)
        {
            CancelInvoke("RefreshCdTime");
            cd_times = PipeisaiController.cmd_6711.cd_times;
            cdSp.gameObject.SetActive(true);
            pipeiSp.gameObject.SetActive(false);
            cdTxt.text = CommonUtil.GetCoolingTime((uint)cd_times);
            InvokeRepeating("RefreshCdTime", 0, 1f);
        }
        else
        {
            cdSp.gameObject.SetActive(false);
            pipeiSp.gameObject.SetActive(true);
        }
    }

    //刷新cd计时
    private void RefreshCdTime()
    {
        
        // The first tick fires right away and decrements the count. With 3 seconds left, ticks
        // show 2, 1 and 0, and the tick after that takes the count below zero and restores the
        // match button.
        cd_times--;
        cdTxt.text = CommonUtil.GetCoolingTime((uint)cd_times);
        if (cd_times < 0)
        {
            CancelInvoke("RefreshCdTime");
            cdSp.gameObject.SetActive(false);
            pipeiSp.gameObject.SetActive(true);
        }
    }

    private void Refresh()
    {
        // Redraws the screen from the three cached replies: the match button state, the reward red
        // point, the level badge and stats, first-win progress, the reward items and the free
        // heroes.
        RefreshMatchBtn();
        
        var levelSp = CommonUtil.GetComponent<UISprite>(transform, "jiangliSprite");
        // The rewards button gets a red point while the 6711 reply's level bonus flag is false.
        // The null check keeps a second RedPoint from being added on repeat refreshes.
        if (PipeisaiController.cmd_6711.levelBonus == false)
        {
            if (levelSp.gameObject.GetComponent<RedPoint>() == null)
                levelSp.gameObject.AddComponent<RedPoint>();
        }
        else
        {
            Destroy(levelSp.gameObject.GetComponent<RedPoint>());
        }

        for (int i = 1; i <= 6; i++)
        {
            var go = CommonUtil.GetComponent<UITexture>(transform, "level/Sprite_" + i).gameObject;
            // Level is zero-based against badges Sprite_1 to Sprite_6. For example, level 0 shows
            // Sprite_1 and level 5 shows Sprite_6, and any other value leaves every badge hidden.
            go.SetActive(PipeisaiController.cmd_6712.level + 1 == i);
        }

        CommonUtil.GetComponent<UILabel>(transform, "levelLabel").text = StringDesUtil.GetLevelDes(PipeisaiController.cmd_6712.level);
        CommonUtil.GetComponent<UILabel>(transform, "levelLabel/winLabel").text = LanguageXml.GetLanguage("胜利：") + NguiUtil.GetColorString(PipeisaiController.cmd_6711.weekWinTime.ToString(), "00FF00");
        CommonUtil.GetComponent<UILabel>(transform, "levelLabel/totalLabel").text = LanguageXml.GetLanguage("局数：") + PipeisaiController.cmd_6711.weekTotalTime;
        CommonUtil.GetComponent<UILabel>(transform, "levelLabel/scoreLabel").text = LanguageXml.GetLanguage("胜点：") + PipeisaiController.cmd_6712.score;

        // The win count is shown red below one win and green at one or more, always against a
        // target of 1.
        if (PipeisaiController.cmd_6711.dayWinTime < 1)
        {
            CommonUtil.GetComponent<UILabel>(transform, "dayOne/processLabel").text = NguiUtil.GetColorString(PipeisaiController.cmd_6711.dayWinTime.ToString(), "FF0000") + "/1";
        }
        else
        {
            CommonUtil.GetComponent<UILabel>(transform, "dayOne/processLabel").text = NguiUtil.GetColorString(PipeisaiController.cmd_6711.dayWinTime.ToString(), "00FF00") + "/1";
        }
        // The bar fills in a single step. Zero wins gives width 0, and one or more wins is capped
        // by Min at the full 271.
        CommonUtil.GetComponent<UISprite>(transform, "dayOne/processSprite").width = (int)((Mathf.Min(1f, PipeisaiController.cmd_6711.dayWinTime / 1f)) * 271);

        var dayOneBonusTransfrom = transform.Find("dayOne/bonusSprite");
        // A claimed bonus is greyed out and relabelled. An unclaimed one gets a red point and
        // normal colour only once a win exists, and stays grey otherwise.
        if (PipeisaiController.cmd_6711.oneBonus)
        {
            NguiUtil.SetGrey(dayOneBonusTransfrom.gameObject, true);
            Destroy(CommonUtil.GetComponent<RedPoint>(dayOneBonusTransfrom, string.Empty));
            CommonUtil.GetComponent<UILabel>(transform.Find("dayOne/bonusSprite/bonusLabel"), string.Empty).text = LanguageXml.GetLanguage("已领");
        }
        else
        {
            if (PipeisaiController.cmd_6711.dayWinTime >= 1)
            {
                if (dayOneBonusTransfrom.gameObject.GetComponent<RedPoint>() == null)
                    dayOneBonusTransfrom.gameObject.AddComponent<RedPoint>();
            }
            else
            {
                Destroy(CommonUtil.GetComponent<RedPoint>(dayOneBonusTransfrom, string.Empty));
            }
            NguiUtil.SetGrey(dayOneBonusTransfrom.gameObject, PipeisaiController.cmd_6711.dayWinTime < 1);
            CommonUtil.GetComponent<UILabel>(transform.Find("dayOne/bonusSprite/bonusLabel"), string.Empty).text = LanguageXml.GetLanguage("领取");
        }

        // 每日首胜
        NguiUtil.RemoveGridAllChildren(dayOneGrid);
        // The grid is emptied first, so repeated refreshes do not stack duplicate reward items.
        for (int i = 0; i < PipeisaiXMLInfo.OneWinList.Count; i++)
        {
            var itemGrid = ItemGrid.GetItemGrid();
            itemGrid.Info = PipeisaiXMLInfo.OneWinList[i];
            dayOneGrid.AddChild(itemGrid.transform);
            itemGrid.transform.localScale = 0.55f * Vector3.one;
            NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
            UIEventListener.Get(itemGrid.gameObject).onClick = OnItemClick;
        }

        // Each free hero ID becomes a display-only HeroInfo, with its star and name taken from the
        // hero config and its level and quality set to fixed values.
        NguiUtil.RemoveGridAllChildren(heroGrid);
        for (int i = 0; i < PipeisaiController.cmd_6713.freeList.Count; i++)
        {
            var hero = new HeroInfo(null);
            hero.HeroID = PipeisaiController.cmd_6713.freeList[i];
            hero.Level = 100;
            hero.Star = SingletonInstance<ConfigManager>.Instance.heroConfMap[hero.HeroID].baseStar;
            hero.Quality = 14;
            hero.Name = SingletonInstance<ConfigManager>.Instance.heroConfMap[hero.HeroID].name;

            var heroGrid = HeroGrid.GetHeroGrid();
            heroGrid.IsShowName = true;
            heroGrid.Info = hero;

            this.heroGrid.AddChild(heroGrid.transform);
            heroGrid.transform.localScale = 0.8f * Vector3.one;
            NguiUtil.BringToTop(gameObject, heroGrid.gameObject);
        }

        // The gap scales with the hero count. For example, 20 free heroes give a step of 0.5, so
        // two next clicks reach the end of the scroll bar.
        scrollGap = 10f / PipeisaiController.cmd_6713.freeList.Count;
        scrollBar.value = 0;
    }

    private void OnItemClick(GameObject obj)
    {
        // Only item cells that carry info open a tooltip.
        var itemGrid = obj.GetComponent<ItemGrid>();
        if (itemGrid.Info != null)
        {
            ItemTips.Show(itemGrid.Info.ID);
        }
    }

    //倒计时等待
    private void RefreshTime()
    {
        // The label is written before the decrement, so the last value shown is 0. The next tick
        // takes the count to -1, gives up on finding a player and opens the PVE select screen.
        pipeiWaitingLabel.text = LanguageXml.GetLanguage("正在匹配对手（") + waitingTime + LanguageXml.GetLanguage("s）");
        waitingTime--;
        if (waitingTime < 0)
        {
            waiting.gameObject.SetActive(false);
            CancelInvoke("RefreshTime");
            PipeisaiController.isPVE = true;

            Hide();
            ModuleManager.Show(ModuleEnum.UI_PIPEI_SELECT_PVE, null, true, false, true);

        }
    }

}
