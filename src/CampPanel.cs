/*
 * Drives the camp panel, a UI module that shows which of two camps the player belongs to. It shows
 * the camp leader's avatar and name, the player's merit level, coins and camp-change cooldown, and
 * entry buttons for the camp task, camp war and leader war. OnAwake caches child transforms and
 * binds clicks. OnShow fills the static parts and requests owner info from CampManager, whose
 * "update" event runs onRefreshPanel to store the model and fill the camp-specific parts. A camp
 * change goes through a bag refresh, then UseChangeCampItemTips, which sends the request and
 * reports the server's result code, and OnHide removes the listeners registered along the way.
 */
using UnityEngine;
using ProtoMsg;


public class CampPanel : AppModule
{
    #region content
    /// <summary>
    /// Sprite names set on campTotem: the first for campId erengu, the second for any other campId.
    /// </summary>
    private const string E_REN_GU_ICON = "erg_icon";
    private const string WU_LIN_MENG_ICON = "wlm_icon";

    /// <summary>
    /// These transforms are looked up once in OnAwake by hierarchy path; renaming a child in the
    /// prefab makes Find return null and the following GetComponent or Find call throw.
    /// </summary>
    private Transform mask;
    private Transform left;
    private Transform right;

    private Transform scrollView;

    private Transform btnBackToCamp;
    private Transform btnChangeCamp;
    private Transform btnCampStore;
    private Transform changeCampCD;

    private Transform erenguTexture;
    private Transform wulinmengTexture;

    private UILabel leftTitleName;
    private UILabel rightTitleName;
    private UILabel taskType;


    //左
    private UILabel menPaiType;
    private UILabel menPaiNum;
    private UILabel leaderTitle;
    private UILabel leaderName;
    private UISlider expSlider;
    private UILabel govName;
    private UILabel coinNum;
    private UISprite campTotem;


    //右
    private UILabel campTime;

    /// <summary>
    /// Rows of the right-hand scroll view; each has its own btnGo and tips children, used in
    /// OnAwake, OnShow and initBtnColor.
    /// </summary>
    private Transform task;
    private Transform campWar;
    private Transform leaderWar;

    /// <summary>
    /// Anchor objects passed to Avatar.GetAvatar to place the leader model.
    /// </summary>
    private GameObject avatarTopLeft;
    private GameObject avatarBottomRight;

    /// <summary>
    /// Set only in onRefreshPanel from CampManager, so it stays null until the first "update" event
    /// after OnShow; onClickBackToCamp checks for that.
    /// </summary>
    private CampModel model;
    /// <summary>
    /// Avatar delivered by the GetAvatar callback and destroyed in OnHide.
    /// </summary>
    private Avatar avatar;
    /// <summary>
    /// Resource id chosen in showERenGuUI or showWuLinMengUI from the owner's name and sex.
    /// </summary>
    private int currentResId;

    /// <summary>
    /// Item counted before a camp change; UseChangeCampItemTips holds the same value for its
    /// purchase offer, so both must change together.
    /// </summary>
    private const int CHANGE_CAMP_ITEM_ID = 602400;

    /// <summary>
    /// Mirrors the PlayerPrefs flag read in OnShow; isShowTipsGuideByTask turns true once the guide
    /// has moved to the close button and tells OnHide to pass the guide on to the task tracker.
    /// </summary>
    private bool isShowTipsGuide = false;
    /// <summary>
    /// Filled by the AddCloseButton callback; onTryHideGuide anchors its guide on it.
    /// </summary>
    private CloseButton closeButton;
    private bool isShowTipsGuideByTask = false;
    #endregion
    #region 初始化
    protected override void OnAwake()
    {
        this.isTryGC = true;
        this.isShowOpenEffect = true;
        this.isHidePlayerWhenShow = true;
        // Hide is the close action, and onGetCloseBtn keeps the created button for the guide.
        CloseButton.AddCloseButton(transform, Hide, onGetCloseBtn);

        mask = transform.Find("mask");
        left = transform.Find("left");
        right = transform.Find("right");

        scrollView = right.Find("scrollView");

        btnBackToCamp = right.Find("btnBackToCamp");
        btnChangeCamp = right.Find("btnChangeCamp");
        btnCampStore = right.Find("btnCampStore");
        changeCampCD = right.Find("changeCampCD");

        erenguTexture = transform.Find("bg/erenguTexture");
        wulinmengTexture = transform.Find("bg/wulinmengTexture");

        leftTitleName = left.Find("leftTitleBg/leftTitleName").GetComponent<UILabel>();
        rightTitleName = right.Find("rightTitleBg/rightTitleName").GetComponent<UILabel>();
        taskType = scrollView.Find("task/taskType").GetComponent<UILabel>();

        menPaiType = left.Find("menPaiType").GetComponent<UILabel>();
        menPaiNum = left.Find("menPaiNum").GetComponent<UILabel>();
        leaderTitle = left.Find("leaderTitle").GetComponent<UILabel>();
        leaderName = left.Find("leaderName").GetComponent<UILabel>();
        expSlider = left.Find("expSlider").GetComponent<UISlider>();
        govName = left.Find("govName").GetComponent<UILabel>();
        coinNum = left.Find("coinNum").GetComponent<UILabel>();
        campTotem = left.Find("campTotem").GetComponent<UISprite>();

        task = right.Find("scrollView/task");
        campWar = right.Find("scrollView/campWar");
        leaderWar = right.Find("scrollView/leaderWar");
        // campTime is the same time2 label localized below, and showCampTime rewrites it on every
        // show.
        campTime = campWar.Find("time2").GetComponent<UILabel>();

        avatarTopLeft = transform.Find("topLeft").gameObject;
        avatarBottomRight = transform.Find("bottomRight").gameObject;

        // Clicking the mask outside the panel closes it.
        UIEventListener.Get(mask.gameObject).onClick = onClickMask;

        UIEventListener.Get(btnBackToCamp.gameObject).onClick = onClickBackToCamp;
        UIEventListener.Get(btnChangeCamp.gameObject).onClick = onClickChangeCamp;
        UIEventListener.Get(btnCampStore.gameObject).onClick = onClickCampStore;

        UIEventListener.Get(task.Find("btnGo").gameObject).onClick = onClickTask;
        UIEventListener.Get(campWar.Find("btnGo").gameObject).onClick = onClickCampWar;
        UIEventListener.Get(leaderWar.Find("btnGo").gameObject).onClick = onClickLeaderWar;
        // Static captions are localized once here; the Chinese literals are LanguageXml lookup
        // keys, so a new caption needs a matching key.
        transform.Find("left/gov").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的战功：");
        transform.Find("left/coin").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营币：");
        transform.Find("right/scrollView/task/time0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全天");
        transform.Find("right/scrollView/task/time1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动时间：");
        transform.Find("right/scrollView/task/time").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日可完成任务：");
        transform.Find("right/scrollView/campWar/time0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动是否开放：");
        transform.Find("right/scrollView/campWar/time1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("开放");
        transform.Find("right/scrollView/campWar/time2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每天19:30开启");
        transform.Find("right/scrollView/campWar/time").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动时间：");
        transform.Find("right/scrollView/campWar/taskType").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营战");
        transform.Find("right/scrollView/leaderWar/time0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动是否开放：");
        transform.Find("right/scrollView/leaderWar/time1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("开放");
        transform.Find("right/scrollView/leaderWar/time2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全天开放");
        transform.Find("right/scrollView/leaderWar/time").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动时间：");
        transform.Find("right/scrollView/leaderWar/taskType").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("首领争夺战");
        transform.Find("right/btnCampStore/UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营商店");
        transform.Find("right/btnBackToCamp/UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("回到阵营");
        transform.Find("right/btnChangeCamp/UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("更改阵营");
        transform.Find("right/changeCampCD").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余冷却时间:");
    }
    private void onGetCloseBtn(CloseButton obj)
    {
        closeButton = obj;
    }
    #endregion

    #region 显示 & 隐藏
    protected override void OnShow()
    {
        isStopTracking = true;
        initBtnColor();
        showTaskNum();
        showCampTime();
        // Each row's tips label is visible only while its app id is not open (37 task, 40 camp
        // war, 39 leader war). Its text is "(" plus the first condition value of that id's config
        // plus a localized suffix, so a value of 30 gives "(30" and the suffix. This assumes each
        // config entry exists and has at least one condition.
        task.Find("tips").gameObject.SetActive(!AppOpenManager.IsOpen(37));
        task.Find("tips").GetComponent<UILabel>().text = "(" + SingletonInstance<ConfigManager>.Instance.appOpenConfMap[37].conditionList[0].value.ToString() + LanguageXml.GetLanguage("级以上可参与）");
        campWar.Find("tips").gameObject.SetActive(!AppOpenManager.IsOpen(40));
        campWar.Find("tips").GetComponent<UILabel>().text = "(" + SingletonInstance<ConfigManager>.Instance.appOpenConfMap[40].conditionList[0].value.ToString() + LanguageXml.GetLanguage("级以上可参与）");
        leaderWar.Find("tips").gameObject.SetActive(!AppOpenManager.IsOpen(39));
        leaderWar.Find("tips").GetComponent<UILabel>().text = "(" + SingletonInstance<ConfigManager>.Instance.appOpenConfMap[39].conditionList[0].value.ToString() + LanguageXml.GetLanguage("级以上可参与）");
        // The listener is added before the request is sent, so the reply raises onRefreshPanel,
        // which fills everything that depends on the model.
        CampManager.AddEventListener("update", onRefreshPanel);
        SingletonInstance<CampManager>.Instance.RequestCampOwnerInfo();

        // A stored value above 0 turns on the one-time guide for the camp-war row; while it shows,
        // clicking the row itself (not its btnGo) runs onTryHideGuide.
        isShowTipsGuide = PlayerPrefs.GetInt(MainMenu.isShowTipsGuideByCampPanel) > 0;
        if (isShowTipsGuide)
        {
            GuideManager.Instance.ShowTipsGuide(campWar.gameObject, "bottom", LanguageXml.GetLanguage("阵营战每日19:30准时开打，参加阵营战可获得大量阵营币、阵营功勋、侠客金令等奖励，内容丰富，请每天准时参加"), true, 1, false, false, "left");
            UIEventListener.Get(campWar.gameObject).onClick = onTryHideGuide;
        }
    }
    /// <summary>
    /// Clears the stored flag so this guide is not offered again, then moves the guide to the close
    /// button and records that in isShowTipsGuideByTask for OnHide.
    /// </summary>
    private void onTryHideGuide(GameObject go)
    {
        GuideManager.Instance.HideTipsGuide();
        PlayerPrefs.SetInt(MainMenu.isShowTipsGuideByCampPanel, 0);
        isShowTipsGuideByTask = true;

        GuideManager.Instance.ShowTipsGuide(closeButton.gameObject, "top", LanguageXml.GetLanguage("请点击此处关闭界面。"), true, 1, false, true, "left");
    }
    protected override void OnHide()
    {
        // Runs only after the guide moved to the close button: it sets the task-guide flag and
        // asks MainTaskAndTeam to show its guide, chaining the tutorial onward.
        if (isShowTipsGuideByTask)
        {
            GuideManager.Instance.HideTipsGuide();
            isShowTipsGuideByTask = false;

            PlayerPrefs.SetInt(MainMenu.isShowTipsGuideByTask, 1);
            MainTaskAndTeam.Instance.ShowTipsGuide();
        }
        // Clearing the flag on every hide stops the camp-war guide from reappearing on the next
        // show.
        PlayerPrefs.SetInt(MainMenu.isShowTipsGuideByCampPanel, 0);
        // Dispose removes a pending change-camp reply listener, so a reply arriving after the
        // panel closes shows no popup.
        SingletonInstance<UseChangeCampItemTips>.Instance.Dispose();
        // These removals cover a task request, owner-info request or bag refresh whose reply has
        // not arrived yet.
        TaskManager.RemoveEventListener("CAMP_TASK_UPDATE", onTaskUpdate);
        CampManager.RemoveEventListener("update", onRefreshPanel);
        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdae);
        base.OnHide();
        GameObject.Destroy(avatar);
    }
    #endregion
    /// <summary>
    /// Runs on each CampManager "update" event while shown; any campId other than erengu takes the
    /// wulinmeng layout.
    /// </summary>
    private void onRefreshPanel(BaseEvent obj)
    {
        model = SingletonInstance<CampManager>.Instance.CampModel;
        if (model.campId == (int)CampEnum.erengu)
        {
            showERenGuUI();
        }
        else
        {
            showWuLinMengUI();
        }
        showCDTime();
        // Shows totalGuidCount followed by a localized unit.
        menPaiNum.text = model.totalGuidCount + LanguageXml.GetLanguage("个");
        showBattleScore();
        coinNum.text = model.coins.ToString();
    }
    private void showCDTime()
    {
        // A positive leftChangeCampTime hides the change button and shows the countdown label in
        // its place.
        if (model.leftChangeCampTime > 0)
        {
            showCDUI();
        }
        else
        {
            showNoCDUI();
        }
    }
    private void showCDUI()
    {
        btnChangeCamp.gameObject.SetActive(false);
        changeCampCD.gameObject.SetActive(true);
        timeConvert();
    }
    private void showNoCDUI()
    {
        btnChangeCamp.gameObject.SetActive(true);
        changeCampCD.gameObject.SetActive(false);
    }
    /// <summary>
    /// Builds a rounded-up label by integer division by 60, 60 and 24. For example, 90000 gives
    /// 1500, 25 and 1, so 1 + 1 = 2 days; 3000 gives 50, 0 and 0, so 0 + 1 = 1 hour. Day counts
    /// above 7 show as 7. The cast to uint relies on showCDTime calling this only for a positive
    /// value.
    /// </summary>
    private void timeConvert()
    {
        uint minTime = (uint)model.leftChangeCampTime / 60;
        uint hourTime = minTime / 60;
        uint dayTime = hourTime / 24;
        if (dayTime > 0)
        {
            dayTime += 1;
            if (dayTime > 7) dayTime = 7;
            changeCampCD.Find("Label").GetComponent<UILabel>().text = dayTime.ToString() + LanguageXml.GetLanguage("天");
        }
        else
        {
            hourTime += 1;
            changeCampCD.Find("Label").GetComponent<UILabel>().text = hourTime.ToString() + LanguageXml.GetLanguage("小时");
        }
    }

    /// <summary>
    /// Looks up the level config for the merit total zhangong. At or above the last level (level
    /// &gt;= config count), the slider is full and the label shows zhangong over this level's
    /// score_range. Otherwise the slider is zhangong divided by the next level's score_range, and
    /// the label shows that range minus 1: zhangong 500 with a next range of 1000 gives 0.5 and
    /// "500/999". The level + 1 lookup relies on a config for each level up to the count.
    /// </summary>
    private void showBattleScore()
    {
        BattleScoreLevelConf battleScore = SingletonInstance<ConfigManager>.Instance.getBattleScoreLevel(model.zhangong);
        govName.text = QualityColor.GetColorText(battleScore.levelDesc, battleScore.level);
        if (battleScore.level >= SingletonInstance<ConfigManager>.Instance.BattleScoreLevelConfDict.Count)
        {
            expSlider.value = 1;
            expSlider.transform.Find("Label").GetComponent<UILabel>().text = model.zhangong.ToString() + "/" + battleScore.score_range.ToString() ;
        }
        else
        {
            // Multiplying by 1.0f makes this a float division; an int division would give 0 for
            // any total below the range.
            expSlider.value = model.zhangong / (SingletonInstance<ConfigManager>.Instance.BattleScoreLevelConfDict[battleScore.level + 1].score_range * 1.0f);
            expSlider.transform.Find("Label").GetComponent<UILabel>().text = model.zhangong.ToString() + "/" + (SingletonInstance<ConfigManager>.Instance.BattleScoreLevelConfDict[battleScore.level + 1].score_range - 1).ToString();
        }
    }

    #region 阵营任务数量、活动时间
    /// <summary>
    /// Uses cached campTaskInfos if present; otherwise it subscribes to CAMP_TASK_UPDATE and
    /// requests the data, and onTaskUpdate writes the same label. The count is always shown over a
    /// fixed 10.
    /// </summary>
    private void showTaskNum()
    {
        if (TaskManager.Instance.campTaskInfos != null)
        {
            task.Find("timeNum").GetComponent<UILabel>().text = TaskManager.Instance.campTaskInfos.left_task_finish + "/10";
        }
        else
        {
            TaskManager.AddEventListener("CAMP_TASK_UPDATE", onTaskUpdate);
            TaskManager.Instance.applyCamptask();
        }
    }
    private void showCampTime()
    {
        campTime.text = LanguageXml.GetLanguage("每天19:30开启");
    }
    private string showTimeText()
    {
        int dayOfWeek = (int)TimeManager.Date.DayOfWeek;
        if (dayOfWeek % 2 != 1) dayOfWeek++;
        switch (dayOfWeek)
        {
            case 1:
                return LanguageXml.GetLanguage("周一19:50开启");
            case 3:
                return LanguageXml.GetLanguage("周三19:50开启");
            case 5:
                return LanguageXml.GetLanguage("周五19:50开启");
        }
        return LanguageXml.GetLanguage("周一19:50开启");
    }
    #endregion

    #region onTaskUpdate
    /// <summary>
    /// Removes itself first so one reply writes the label once; later updates are ignored until
    /// showTaskNum subscribes again.
    /// </summary>
    private void onTaskUpdate(BaseEvent e)
    {
        TaskManager.RemoveEventListener("CAMP_TASK_UPDATE", onTaskUpdate);
        task.Find("timeNum").GetComponent<UILabel>().text = TaskManager.Instance.campTaskInfos.left_task_finish + "/10";
    }
    #endregion

    #region Avatar
    /// <summary>
    /// Callback from Avatar.GetAvatar: stores the new avatar, scales it to 1.3 times its current
    /// local scale and sets its Depth to UIDepth.AVATAR.
    /// </summary>
    private void GetAvatar(Avatar instence)
    {
        if (instence != null)
        {
            DestroyImmediate(avatar);
        }
        avatar = instence;
        avatar.transform.localScale *= 1.3f;
        instence.Depth = (int)UIDepth.AVATAR;
    }
    #endregion

    #region 画面调整
    /// <summary>
    /// Shows the erengu background and captions, then picks the leader model. With no owner name
    /// the ids are 2003/2004; with a name they are 2001/2002. The second id of each pair is used
    /// when sex is 2, and the first for 1 or any other value. Ids above 2002, the no-owner ones,
    /// are requested with 13f instead of 0f, and the avatar arrives later through GetAvatar.
    /// </summary>
    private void showERenGuUI()
    {
        erenguTexture.gameObject.SetActive(true);
        wulinmengTexture.gameObject.SetActive(false);
        campTotem.spriteName = E_REN_GU_ICON;
        leftTitleName.text = LanguageXml.GetLanguage("恶人谷（所属）");
        menPaiType.text = LanguageXml.GetLanguage("恶人谷门派 ");
        rightTitleName.text = LanguageXml.GetLanguage("恶人谷活动");
        leaderName.text = model.erenguOwnerName;
        leaderTitle.text = LanguageXml.GetLanguage("谷主");
        taskType.text = LanguageXml.GetLanguage("恶人谷任务");
        // Empty and null are both treated as having no owner.
        if (model.erenguOwnerName == string.Empty || model.erenguOwnerName == null)
        {
            if (model.erenguOwnerSex == 1)
                currentResId = 2003;
            else if (model.erenguOwnerSex == 2)
                currentResId = 2004;
            else
                currentResId = 2003;

        }
        else
        {
            if (model.erenguOwnerSex == 1)
                currentResId = 2001;
            else if (model.erenguOwnerSex == 2)
                currentResId = 2002;
            else
                currentResId = 2001;

        }
        if (currentResId == 0)
        {
            GameObject.Destroy(avatar);
        }
        else
        {
            if (currentResId > 2002)
            {
                Avatar.GetAvatar(currentResId, avatarTopLeft.transform, avatarBottomRight.transform, GetAvatar, transform, 180, true, false, 13f, 0, true);
            }
            else
            {
                Avatar.GetAvatar(currentResId, avatarTopLeft.transform, avatarBottomRight.transform, GetAvatar, transform, 180, true, false, 0f, 0, true);
            }
        }
    }
    /// <summary>
    /// Same steps as showERenGuUI, using the wulinmeng background, sprite, captions and owner
    /// fields, with the same resource-id rules; keep the two methods in step when editing.
    /// </summary>
    private void showWuLinMengUI()
    {
        wulinmengTexture.gameObject.SetActive(true);
        erenguTexture.gameObject.SetActive(false);
        campTotem.spriteName = WU_LIN_MENG_ICON;
        leftTitleName.text = LanguageXml.GetLanguage("武林盟（所属）");
        menPaiType.text = LanguageXml.GetLanguage("武林盟门派 ");
        rightTitleName.text = LanguageXml.GetLanguage("武林盟活动");
        leaderName.text = model.wulinmengOwnerName;
        leaderTitle.text = LanguageXml.GetLanguage("盟主");
        taskType.text = LanguageXml.GetLanguage("武林盟任务");
        if (model.wulinmengOwnerName == string.Empty || model.wulinmengOwnerName == null)
        {
            if (model.wulinmengOwnerSex == 1)
                currentResId = 2003;
            else if (model.wulinmengOwnerSex == 2)
                currentResId = 2004;
            else
                currentResId = 2003;

        }
        else
        {
            if (model.wulinmengOwnerSex == 1)
                currentResId = 2001;
            else if (model.wulinmengOwnerSex == 2)
                currentResId = 2002;
            else
                currentResId = 2001;

        }
        if (currentResId == 0)
        {
            GameObject.Destroy(avatar);
        }
        else
        {

            if (currentResId > 2002)
            {
                Avatar.GetAvatar(currentResId, avatarTopLeft.transform, avatarBottomRight.transform, GetAvatar, transform, 180, true, false, 13f, 0, true);
            }
            else
            {
                Avatar.GetAvatar(currentResId, avatarTopLeft.transform, avatarBottomRight.transform, GetAvatar, transform, 180, true, false, 0f, 0, true);
            }
        }
    }
    #endregion

    #region 按钮事件
    private void onClickMask(GameObject obj)
    {
        Hide();
    }

    /// <summary>
    /// Does nothing until the first refresh has set model. It reads the camp's map id from config.
    /// If the current map is already that map, it shows a short popup and closes; otherwise it
    /// loads the map as a city scene without hiding the panel here.
    /// </summary>
    private void onClickBackToCamp(GameObject go)
    {
        if (model == null)
        {
            return;
        }
        int campMapId = SingletonInstance<ConfigManager>.Instance.GetCampMap(model.campId);
        if (SceneManager.Instance.MapConf.id == campMapId)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经在阵营地图"), 1.5f);
            Hide();
        }
        else
        {
            SceneManager.Instance.Load(campMapId, SceneEnum.CITY);
        }
    }
    /// <summary>
    /// 转换阵营
    /// </summary>
    private void onClickChangeCamp(GameObject go)
    {
        // The item count is checked only after the bag list refreshes, so the check runs in
        // onItemUpdae once ItemUpdate fires.
        ItemManager.AddEventListener("ItemUpdate", onItemUpdae);
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    /// <summary>
    /// Removes itself so one click gives one check. With at least one change-camp item it opens the
    /// confirmation in UseChangeCampItemTips; with none it offers the store purchase page for that
    /// item.
    /// </summary>
    private void onItemUpdae(BaseEvent e)
    {
        ItemManager.RemoveEventListener("ItemUpdate", onItemUpdae);
        if (ItemManager.GetItemCnt(CHANGE_CAMP_ITEM_ID) > 0)
        {
            SingletonInstance<UseChangeCampItemTips>.Instance.Show();
        }
        else
        {
            Alert.Show(LanguageXml.GetLanguage("道具不足，是否购买转阵营道具？"), delegate()
            {
                ModuleManager.Show(ModuleEnum.UI_Store_Buy, SingletonInstance<ConfigManager>.Instance.getStoreItemInfoById(CHANGE_CAMP_ITEM_ID), false, false, true);
            });
        }
    }
    /// <summary>
    /// 阵营商店
    /// </summary>
    private void onClickCampStore(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.zhenYing, false, false, true);
    }
    /// <summary>
    /// 阵营任务
    /// </summary>
    private void onClickTask(GameObject obj)
    {
        // Clicks and greying test Contains, while the tips label in OnShow tests IsOpen, for the
        // same id.
        if (AppOpenManager.Contains(37))
        {
            TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_CAMP);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级不够"), 1.5f);
        }
    }
    /// <summary>
    /// Greys the go button of each row whose app id is not contained.
    /// </summary>
    private void initBtnColor()
    {
        if (!AppOpenManager.Contains(37))
        {
            NguiUtil.SetGrey(task.Find("btnGo").gameObject, true);
        }
        if (!AppOpenManager.Contains(40))
        {
            NguiUtil.SetGrey(campWar.Find("btnGo").gameObject, true);
        }
        if (!AppOpenManager.Contains(39))
        {
            NguiUtil.SetGrey(leaderWar.Find("btnGo").gameObject, true);
        }
    }
    /// <summary>
    /// 阵营大逃杀
    /// </summary>
    private void onClickCampWar(GameObject obj)
    {
        // Clicking the button also dismisses the guide and clears its flag. Both camp branches
        // follow the same rules. If id 40 is open and CampModel.isCamp is true, the panel hides
        // and the registration request goes to CampTuiManager with the clicked object. If id 40 is
        // not open, its not-open tip shows; otherwise a not-started popup appears.
        GuideManager.Instance.HideTipsGuide();
        PlayerPrefs.SetInt(MainMenu.isShowTipsGuideByCampPanel, 0);
        if (Global.ActorInfo.campId == (int)CampEnum.erengu)
        {
            if (AppOpenManager.Contains(40) && SingletonInstance<CampManager>.Instance.CampModel.isCamp)
            {
                Hide();
                CampTuiManager.Instance.stReqRegCBRUIInfo_CS(obj);
               
            }
            else if (!AppOpenManager.Contains(40))
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(40), 1.5f);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动未开启"), 1.5f);
            }
        }
        else
        {
            if (AppOpenManager.Contains(40) && SingletonInstance<CampManager>.Instance.CampModel.isCamp)
            {
                Hide();
                CampTuiManager.Instance.stReqRegCBRUIInfo_CS(obj);
                
            }
            else if (!AppOpenManager.Contains(40))
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(40), 1.5f);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("活动未开启"), 1.5f);
            }
        }
    }
    /// <summary>
    /// 阵营领袖之战
    /// </summary>
    private void onClickLeaderWar(GameObject obj)
    {
        // Both camps need id 39; the panel hides and the player is sent toward a camp-specific
        // NPC, 303002 for erengu and 304002 otherwise.
        if (Global.ActorInfo.campId == (int)CampEnum.erengu)
        {
            if (AppOpenManager.Contains(39))
            {
                Hide();
                NpcManager.Instance.SeekNpc(303002, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(39), 1.5f);
            }
        }
        else
        {
            if (AppOpenManager.Contains(39))
            {
                Hide();
                NpcManager.Instance.SeekNpc(304002, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(39), 1.5f);
            }
        }
    }
    #endregion
}


/// <summary>
/// Singleton that confirms and sends a camp-change request. Show opens a warning alert whose
/// confirm runs Confirm, which registers for the ack and sends. The ack handler removes its
/// listener and reports the result, and CampPanel.OnHide also calls Dispose.
/// </summary>
public class UseChangeCampItemTips : SingletonInstance<UseChangeCampItemTips>
{
    /// <summary>
    /// Same item id as CampPanel.CHANGE_CAMP_ITEM_ID, used for the purchase offer on result 3.
    /// </summary>
    private const int CHANGE_CAMP_ITEM_ID = 602400;

    #region 显示
    public void Show()
    {
        // The warning says current merits and merit level are cleared; the [FF0000]...[-] pair is
        // NGUI colour markup for the red part.
        Alert.Show(LanguageXml.GetLanguage("转换阵营会[FF0000]清空当前战功与战功等级[-]，是否确定转换？"),Confirm);
    }
    #endregion

    #region 销毁
    /// <summary>
    /// Only removes the ack listener, so it serves both after a reply and when the panel hides.
    /// </summary>
    public void Dispose()
    {
        ProtoManager.RemoveMsgListener<stAckChangeCamp_SC>(OnChangeCampBack);
    }

    #endregion
    /// <summary>
    /// 确定
    /// </summary>
    private void Confirm()
    {
        stReqChangeCamp_CS msg = new stReqChangeCamp_CS();
        // The listener is registered before Send so the reply is caught.
        ProtoManager.AddMsgListener<stAckChangeCamp_SC>(OnChangeCampBack);
        ProtoManager.Send<stReqChangeCamp_CS>(msg);
    }

    private void OnChangeCampBack(BaseEvent e)
    {
        // Removes the listener first so the handler runs once per request.
        Dispose();
        ProtoEvent protoEvent = (ProtoEvent)e;
        stAckChangeCamp_SC data = protoEvent.GetData<stAckChangeCamp_SC>();
        // Result codes: 0 success, 1 a sect head cannot switch, 2 still on cooldown, 3 no item
        // (offers the store), 4 during camp war, 5 during the camp drinking event; any other value
        // shows nothing.
        switch (data.ret)
        {
            case 0:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营更改成功"), 1.5f);
                break;
            case 1:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("掌门不能更换阵营"), 1.5f);
                break;
            case 2:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("冷却时间"), 1.5f);
                break;
            case 3:
                Alert.Show(LanguageXml.GetLanguage("道具不足，是否购买转阵营道具？"), delegate()
                {
                    ModuleManager.Show(ModuleEnum.UI_Store_Buy, SingletonInstance<ConfigManager>.Instance.getStoreItemInfoById(CHANGE_CAMP_ITEM_ID), false, false, true);
                });
                break;
            case 4:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前处于阵营战时间内，暂不能转阵营！"), 1.5f);
                break;
            case 5:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营喝酒不能更改阵营！"), 1.5f);
                break;
        }
    }
}
