/*
 * Runs the hero-pick screen for a matched two-player mode. OnShow resets the pick state, registers
 * socket handlers and asks HeroManager for the hero list. OnHeroUpdate then builds the shared
 * library, seeds each side with its lead hero and fills the filterable list used by the hero grid.
 * Server commands alternate turns (6717 ours with a pick count, 6718 the opponent's), 6720 records
 * each confirmed pick, and 6721 hands both lineups to PipeisaiController and opens the formation
 * screen. Clicks collect in clickHeroList until OK, or the per-second countdown expiring, sends
 * one 6719 per clicked hero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PipeisaiSelectPanel : AppModule
{
    //等待时间
    private const int WAIT_TIME = 28;

    /// <summary>
    /// Dropdown titles, localized in the constructor so OnAwake can pass them to the
    /// DropListElements.
    /// </summary>
    private string STAR_TITLE;
    private string CHASE_STATE_TITLE;
    private string RESULT_STATE_TITLE;
    private string FEATURE_TITLE;

    /// <summary>
    /// Option labels for the four dropdowns; the first entry of each is the "all" choice.
    /// </summary>
    private List<string> starNameList;
    private List<string> chaseStateNameList;
    private List<string> resultStateNameList;
    private List<string> featureStateNameList;

    private UIGrid selfHeroGrid;            //我方阵容
    private UIGrid enemyHeroGrid;           //敌方阵容
    private UIGrid heroGrid;
    private UILabel statusLabel;            //状态文本
    private UISprite okButton;              //OK按钮
    private UISprite randomButton;          //随机按钮
    private Transform selectNotice;         //提示信息
    private UILabel noticeLabel;            //提示Lable

    private bool selfSelect;                //是否已选
    private int maxSelectCnt;               //选择英雄数量
    private int waitingTime;                //等待时间
    private List<HeroInfo> libHeroList;     //服务器英雄列表
    private List<HeroInfo> selfHeroList;    //已选我方英雄列表
    private List<HeroInfo> enemyHeroList;   //已选敌方英雄列表
    private List<int> freeHeroList;         //自由选人列表
    private List<int> clickHeroList;        //已点击列表
    private List<int> selectHeroList;       //已选列表
    private DropListGroup dropListGroup;    //下拉列表组
    private List<HeroHandbookInfo> allInfoList; //所有英雄列表
    private List<HeroInfo> searchHeroInfo; //筛选过的英雄列表

    //筛选器下标初始化
    private int starIndex;
    /// <summary>
    /// Each filter index holds the dropdown value minus one, and UpdateSearchType treats 0 as "no
    /// filter".
    /// </summary>
    private int chaseStateIndex;
    private int resultStateIndex;
    private int featureIndex;

    /// <summary>
    /// Only localizes strings; UI lookups wait for OnAwake, where the transform hierarchy is
    /// available.
    /// </summary>
    public PipeisaiSelectPanel()
    {
        STAR_TITLE = LanguageXml.GetLanguage("星级");
        CHASE_STATE_TITLE = LanguageXml.GetLanguage("追打状态");
        RESULT_STATE_TITLE = LanguageXml.GetLanguage("造成状态");
        FEATURE_TITLE = LanguageXml.GetLanguage("特征");

        starNameList = new List<string>() {
            LanguageXml.GetLanguage("全部"),
			LanguageXml.GetLanguage("1星"),
			LanguageXml.GetLanguage("2星"),
			LanguageXml.GetLanguage("3星"),
			LanguageXml.GetLanguage("4星"),
			LanguageXml.GetLanguage("5星")
        };

        chaseStateNameList = new List<string>() {
            LanguageXml.GetLanguage("全部"),
            LanguageXml.GetLanguage("追击天"),
            LanguageXml.GetLanguage("追击地"),
            LanguageXml.GetLanguage("追击人"),
        };

        resultStateNameList = new List<string>() {
            LanguageXml.GetLanguage("全部"),
            LanguageXml.GetLanguage("天"),
            LanguageXml.GetLanguage("地"),
            LanguageXml.GetLanguage("人"),
            LanguageXml.GetLanguage("中毒"),
            LanguageXml.GetLanguage("点燃"),
            LanguageXml.GetLanguage("流血"),
            LanguageXml.GetLanguage("混乱"),
            LanguageXml.GetLanguage("标记"),
            LanguageXml.GetLanguage("眩晕"),
            LanguageXml.GetLanguage("定身"),
            LanguageXml.GetLanguage("麻痹"),
            LanguageXml.GetLanguage("睡眠"),
            LanguageXml.GetLanguage("封穴"),
        };

        featureStateNameList = new List<string>() {
            LanguageXml.GetLanguage("全部"),
            LanguageXml.GetLanguage("护盾"),
            LanguageXml.GetLanguage("分身"),
            LanguageXml.GetLanguage("治疗"),
            LanguageXml.GetLanguage("多次攻击"),
            LanguageXml.GetLanguage("中毒"),
            LanguageXml.GetLanguage("点燃"),
            LanguageXml.GetLanguage("定身"),
            LanguageXml.GetLanguage("眩晕"),
            LanguageXml.GetLanguage("混乱"),
            LanguageXml.GetLanguage("封穴"),
            LanguageXml.GetLanguage("麻痹"),
            LanguageXml.GetLanguage("睡眠"),
        };
    }

    /// <summary>
    /// Caches widgets, wires the OK and random buttons, localizes static labels and builds the four
    /// filter dropdowns; allInfoList and searchHeroInfo are created here and refilled on each show.
    /// </summary>
    protected override void OnAwake()
    {
        // 调整位置
        ResizeUtil.AlignToTop(transform.Find("top").gameObject);
        ResizeUtil.AlignToBottom(transform.Find("bottom").gameObject);
        ResizeUtil.ResizeHeight(transform.Find("midBg").gameObject);

        // Paths are relative to this module's root; the three grids hold our lineup, the enemy
        // lineup and the selectable library.
        selfHeroGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "selfHero/heroGrid");
        enemyHeroGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "enemyHero/heroGrid");
        heroGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "heroPanel/heroGrid");
        statusLabel = CommonUtil.GetComponent<UILabel>(base.transform, "statusLabel");
        okButton = CommonUtil.GetComponent<UISprite>(base.transform, "okSprite");
        randomButton = CommonUtil.GetComponent<UISprite>(base.transform, "randomSprite");
        selectNotice = transform.Find("selectNotice");
        noticeLabel = CommonUtil.GetComponent<UILabel>(base.transform, "selectNotice/noticeLabel");

        UIEventListener.Get(okButton.gameObject).onClick = OnOkClick;
        UIEventListener.Get(randomButton.gameObject).onClick = OnRandomBtnClick;

        transform.Find("selfHero/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我方阵容");
        transform.Find("tagSprite_1/Label_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("选择侠客");
        transform.Find("tagSprite_2/Label_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("调整阵型");
        transform.Find("enemyHero/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("敌方阵容");
        transform.Find("randomSprite/UILabel_26").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("随机选择");

        //筛选初始化
        transform.Find("searchList").localPosition = new Vector3(150, -65, 0);
        // Each element binds a child of searchList to its option list, title and callback, and the
        // group manages them together.
        List<DropListElement> dropListElements = new List<DropListElement>();

        DropListElement element = new DropListElement(transform.Find("searchList/starLevelSearchList"), starNameList, STAR_TITLE, OnStarLevelSelect);
        dropListElements.Add(element);

        element = new DropListElement(transform.Find("searchList/chaseStateSearchList"), chaseStateNameList, CHASE_STATE_TITLE, OnChaseStateSelect);
        dropListElements.Add(element);

        element = new DropListElement(transform.Find("searchList/resultStateSearchList"), resultStateNameList, RESULT_STATE_TITLE, OnResultStateSelect);
        dropListElements.Add(element);

        element = new DropListElement(transform.Find("searchList/signSearchList"), featureStateNameList, FEATURE_TITLE, OnFeatureSelect);
        dropListElements.Add(element);

        dropListGroup = new DropListGroup();
        dropListGroup.AddDropList(dropListElements);
        allInfoList = new List<HeroHandbookInfo>();
        searchHeroInfo = new List<HeroInfo>();
    }

    #region 筛选回调
    /// <summary>
    /// The incoming index is decremented, so a callback index of 1 gives 0 (no star filter) and 3
    /// keeps only heroes with Star == 2.
    /// </summary>
    private void OnStarLevelSelect(int index)
    {
        starIndex = index;
        starIndex--;
        UpdateSearchType();
    }

    /// <summary>
    /// Same offset as the star filter; the result is matched against each hero's ChaseStateList.
    /// </summary>
    private void OnChaseStateSelect(int index)
    {
        chaseStateIndex = index;
        chaseStateIndex--;
        UpdateSearchType();
    }

    /// <summary>
    /// Same offset; the result is matched against each hero's ResultStateList.
    /// </summary>
    private void OnResultStateSelect(int index)
    {
        resultStateIndex = index;
        resultStateIndex--;
        UpdateSearchType();
    }

    /// <summary>
    /// Same offset; the result is matched against each hero's SearchSignList.
    /// </summary>
    private void OnFeatureSelect(int index)
    {
        featureIndex = index;
        featureIndex--;
        UpdateSearchType();
    }

    #endregion

    /// <summary>
    /// Rebuilds searchHeroInfo from allInfoList by ANDing the four filters, with any filter at 0
    /// passing every hero. Then it re-sorts by hero type and redraws. RefreshLib must run before
    /// RefreshClick because RefreshClick expects heroGrid to already have one child per entry.
    /// </summary>
    private void UpdateSearchType()
    {
        searchHeroInfo.Clear();
        foreach (HeroHandbookInfo info in allInfoList)
        {
            if (info.HeroInfoes.Star == starIndex || starIndex == 0)
            {
                if (info.ChaseStateList.Contains(chaseStateIndex) || chaseStateIndex == 0)
                {
                    if (info.ResultStateList.Contains(resultStateIndex) || resultStateIndex == 0)
                    {
                        if (info.SearchSignList.Contains(featureIndex) || featureIndex == 0)
                        {

                            searchHeroInfo.Add(info.HeroInfoes);
                        }
                    }
                }
            }
        }
        //重新排序
        searchHeroInfo.Sort(SortHeroList);
        RefreshLib();
        RefreshClick();
    }
    /// <summary>
    /// Collects filter data for every library hero. For stars 1 to 5 it walks the hero's configured
    /// skills, keeping each non-zero PursueType once and appending every result state, duplicates
    /// included. Only Contains is used on these lists later. Each hero is also appended to
    /// searchHeroInfo, so the first view is unfiltered and in libHeroList order.
    /// </summary>
    private void GetAllHeroInfo()
    {//整理所有英雄信息
        HeroConf heroConf;
        int star;
        List<int> skillList;
        SkillConf skillConf;
        SkillHeroConf skillHeroConf;

        int maxChakra = 0;
        foreach (HeroInfo info in libHeroList)
        {
            heroConf = ConfigManager.Instance.heroConfMap[info.HeroID];
            List<int> chaseStateList = new List<int>();
            List<int> resultStateList = new List<int>();
            for (star = 1; star <= 5; star++)
            {
                // Skills come from the hero config for every star, not from the hero's own
                // SkillList, so filters reflect all star tiers.
                skillList = heroConf.GetSkillList(heroConf.id, star);
                foreach (int skillID in skillList)
                {
                    skillConf = ConfigManager.Instance.skillMap[skillID];
                    skillHeroConf = ConfigManager.Instance.skillHeroDic[skillID];//技能信息
                    if (skillConf.PursueType != 0 && !chaseStateList.Contains(skillConf.PursueType))
                    {
                        chaseStateList.Add(skillConf.PursueType);
                    }
                    if (skillHeroConf.resultStateList.Count > 0)
                    {
                        resultStateList = resultStateList.Concat(skillHeroConf.resultStateList).ToList();
                    }
                    if (skillConf.Type == SkillType.UNIQUE)
                    {
                        maxChakra = skillConf.CostChakra;
                    }
                }
            }
            HeroHandbookInfo heroHandbookInfo = new HeroHandbookInfo(info, 0, true, chaseStateList, resultStateList, maxChakra);
            allInfoList.Add(heroHandbookInfo);
            searchHeroInfo.Add(info);
        }
    }

    /// <summary>
    /// Resets the pick state from PipeisaiController and starts the one-second countdown. It
    /// registers socket handlers and hides the panel behind a loading alarm until HeroManager
    /// raises "update" and OnHeroUpdate builds the lists.
    /// </summary>
    protected override void OnShow()
    {
        selectNotice.gameObject.SetActive(false);
        // 初始化状态
        selfSelect = PipeisaiController.selfSelect;
        maxSelectCnt = PipeisaiController.selfSelectCnt;
        waitingTime = WAIT_TIME;
        // Fires RefreshTime immediately and then every second; WAIT_TIME is therefore a count of
        // seconds.
        InvokeRepeating("RefreshTime", 0.0f, 1.0f);

        // 初始化界面
        PipeisaiController.RemoveListener();

        libHeroList = new List<HeroInfo>();
        selfHeroList = new List<HeroInfo>();
        enemyHeroList = new List<HeroInfo>();
        freeHeroList = new List<int>();
        clickHeroList = new List<int>();
        selectHeroList = new List<int>();

        // 添加监听
        SocketManager.AddCmdListener(6717u, OnCmd_6717);
        SocketManager.AddCmdListener(6718u, OnCmd_6718);
        SocketManager.AddCmdListener(6720u, OnCmd_6720);
        SocketManager.AddCmdListener(6721u, OnCmd_6721);

        // 加载数据
        gameObject.SetActive(false);
        LoadingAlert.ShowAlarm(string.Empty);
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
    }

    /// <summary>
    /// Undoes OnShow: it clears the filter data so GetAllHeroInfo starts empty next time, removes
    /// the same four socket handlers and the hero listener, and stops the countdown.
    /// </summary>
    protected override void OnHide()
    {
        dropListGroup.Dispose();
        searchHeroInfo.Clear();
        allInfoList.Clear();
        SocketManager.RemoveCmdListener(6717u, OnCmd_6717);
        SocketManager.RemoveCmdListener(6718u, OnCmd_6718);
        SocketManager.RemoveCmdListener(6720u, OnCmd_6720);
        SocketManager.RemoveCmdListener(6721u, OnCmd_6721);
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        CancelInvoke("RefreshTime");
    }

    /// <summary>
    /// Unsubscribes first, so only the first hero update after OnShow builds the lists.
    /// </summary>
    private void OnHeroUpdate(BaseEvent e)
    {
        // 移除监听
        HeroManager.RemoveEventListener("update", OnHeroUpdate);

        // 整理列表
        HeroConf conf;

        // Free heroes the player does not own are added at their config base star and are also
        // tracked in freeHeroList, which drives the free marker and enemy pick blocking.
        foreach (int index in PipeisaiController.cmd_6713.freeList)
        {
            if (!HeroManager.Contains(index))
            {
                conf = ConfigManager.Instance.heroConfMap[index];
                HeroInfo info = new HeroInfo();
                info.HeroID = index;
                info.Name = conf.name;
                info.Level = 100;
                info.Star = conf.baseStar;
                info.Quality = (int)QualityEnum.White;
                info.SkillList = conf.GetSkillList(index, conf.baseStar);
                libHeroList.Add(info);
                freeHeroList.Add(info.HeroID);
            }
        }

        // Owned heroes other than the player's actor are copied with level and quality normalized
        // to 100 and White. Star, skills and Index are kept from the owned copy.
        foreach (HeroInfo info in HeroManager.GetList())
        {
            if (!HeroInfo.IsActor(info.HeroID))
            {
                HeroInfo weakInfo = new HeroInfo();
                weakInfo.HeroID = info.HeroID;
                weakInfo.Name = ConfigManager.Instance.heroConfMap[weakInfo.HeroID].name;
                weakInfo.Level = 100;
                weakInfo.Star = info.Star;
                weakInfo.Quality = (int)QualityEnum.White;
                weakInfo.Index = info.Index;
                weakInfo.SkillList = info.SkillList;
                libHeroList.Add(weakInfo);
            }
        }
        libHeroList.Sort(SortHeroList);

        // Our lineup always starts with the actor hero, and the enemy lineup starts with the
        // opponent's hero taken from cmd_6723.
        HeroInfo initHeroInfo = new HeroInfo();
        initHeroInfo.HeroID = Global.ActorHeroInfo.HeroID;
        initHeroInfo.Name = Global.ActorHeroInfo.Name;
        initHeroInfo.Level = 100;
        initHeroInfo.Star = Global.ActorHeroInfo.Star;
        initHeroInfo.Quality = (int)QualityEnum.White;
        initHeroInfo.SkillList = Global.ActorHeroInfo.SkillList;
        selfHeroList.Add(initHeroInfo);

        HeroInfo enemyHeroIfo = new HeroInfo();
        enemyHeroIfo.HeroID = PipeisaiController.cmd_6723.heroID;
        enemyHeroIfo.Name = PipeisaiController.cmd_6723.userName;
        enemyHeroIfo.Level = 100;
        enemyHeroIfo.Star = PipeisaiController.cmd_6723.heroStar;
        enemyHeroIfo.Quality = (int)QualityEnum.White;
        enemyHeroList.Add(enemyHeroIfo);

        gameObject.SetActive(true);
        LoadingAlert.HideAlarm();

        // 刷新界面
        GetAllHeroInfo();
        RefreshLib();
        RefreshUser(selfHeroList);
        RefreshClick();
        ShowNotice();
    }

    /// <summary>
    /// Comparison for List.Sort that orders heroes ascending by their config type and returns 0 for
    /// equal types.
    /// </summary>
    private int SortHeroList(HeroInfo info1, HeroInfo info2)
    {
        if (ConfigManager.Instance.heroConfMap[info1.HeroID].type > ConfigManager.Instance.heroConfMap[info2.HeroID].type)
        {
            return 1;
        }
        else
        {
            return ConfigManager.Instance.heroConfMap[info1.HeroID].type < ConfigManager.Instance.heroConfMap[info2.HeroID].type ? -1 : 0;
        }
    }

    /// <summary>
    /// Our turn: cnt is how many heroes we must pick. The timer restarts and any pending clicks are
    /// dropped.
    /// </summary>
    private void OnCmd_6717(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        Cmd_6717 cmd = new Cmd_6717(socketEvent.Data);

        // 刷新列表
        selfSelect = true;
        maxSelectCnt = cmd.cnt;
        waitingTime = WAIT_TIME;
        clickHeroList.Clear();

        // 刷新界面
        RefreshClick();
        ShowNotice();
    }

    /// <summary>
    /// Opponent's turn: maxSelectCnt 0 keeps OK greyed, and ShowNotice hides both buttons.
    /// </summary>
    private void OnCmd_6718(BaseEvent e)
    {
        // 刷新列表
        selfSelect = false;
        maxSelectCnt = 0;
        waitingTime = WAIT_TIME;
        clickHeroList.Clear();

        // 刷新界面
        RefreshClick();
        ShowNotice();
    }

    /// <summary>
    /// A confirmed pick. Our own pick joins selfHeroList and selectHeroList. An enemy pick joins
    /// enemyHeroList but only blocks us if it is a free hero, since owned heroes are per player.
    /// RefreshUser is given only confirmed heroes, so any click preview disappears.
    /// </summary>
    private void OnCmd_6720(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        Cmd_6720 cmd = new Cmd_6720(socketEvent.Data);

        // 刷新列表
        if (cmd.userID == Global.ActorInfo.UserID)
        {
            HeroConf conf = ConfigManager.Instance.heroConfMap[cmd.heroID];
            HeroInfo info = new HeroInfo();
            info.HeroID = cmd.heroID;
            info.Name = conf.name;
            info.Level = 100;
            info.Star = cmd.star;
            info.Quality = (int)QualityEnum.White;
            info.SkillList = conf.GetSkillList(cmd.heroID, cmd.star);
            selfHeroList.Add(info);
            selectHeroList.Add(cmd.heroID);
        }
        else
        {
            HeroConf conf = ConfigManager.Instance.heroConfMap[cmd.heroID];
            HeroInfo info = new HeroInfo();
            info.HeroID = cmd.heroID;
            info.Name = conf.name;
            info.Level = 100;
            info.Star = cmd.star;
            info.Quality = (int)QualityEnum.White;
            info.SkillList = conf.GetSkillList(cmd.heroID, cmd.star);
            enemyHeroList.Add(info);
            if (freeHeroList.Contains(info.HeroID))
            {
                selectHeroList.Add(cmd.heroID);
            }
        }

        // 刷新界面
        RefreshClick();
        RefreshUser(selfHeroList);
    }

    /// <summary>
    /// Final result: server IDs are copied onto our heroes by HeroID. Both lineups go to
    /// PipeisaiController for the formation module shown next.
    /// </summary>
    private void OnCmd_6721(BaseEvent e)
    {
        SocketEvent socketEvent = (SocketEvent)e;
        Cmd_6721 cmd = new Cmd_6721(socketEvent.Data);

        // 整理列表
        foreach (HeroInfo selfHeroInfo in selfHeroList)
        {
            foreach (PipeisaiHeroInfo heroInfo in cmd.heroList)
            {
                if (selfHeroInfo.HeroID == heroInfo.HeroID)
                {
                    selfHeroInfo.ID = heroInfo.ID;
                    break;
                }
            }
        }
        PipeisaiController.selfSelectList = selfHeroList;
        PipeisaiController.enemySelectList = enemyHeroList;
        PipeisaiController.isPVE = false;

        // 跳转模块
        Hide();
        ModuleManager.Show(ModuleEnum.UI_PIPEI_FORMATION);
    }

    /// <summary>
    /// Only acts on our turn; it also runs with a null argument when the countdown expires. Each
    /// clicked hero goes out as its own 6719 message. If nothing was clicked, nothing is sent.
    /// </summary>
    private void OnOkClick(GameObject go)
    {
        if (selfSelect)
        {
            // 发送消息
            foreach (int heroID in clickHeroList)
            {
                SocketManager.Send(6719u, heroID);
            }
            clickHeroList.Clear();
            // 刷新界面
            RefreshClick();
            // The clicks were just cleared, so this shows only confirmed picks until the server
            // answers with 6720.
            RefreshUserList();
        }
    }

    /// <summary>
    /// Fills clickHeroList by drawing random entries from the whole library, ignoring the current
    /// filter, until min(maxSelectCnt, available) distinct unselected heroes are chosen. For
    /// example, with 3 to pick but only 2 unselected IDs left, it stops at 2 rather than looping
    /// forever.
    /// </summary>
    private void OnRandomBtnClick(GameObject go)
    {
        if (selfSelect)
        {
            clickHeroList.Clear();
            // Distinct is needed because the same HeroID can appear more than once in libHeroList,
            // and one ID may only be clicked once.
            int available = libHeroList.Select(h => h.HeroID).Distinct().Count(id => !selectHeroList.Contains(id));
            while (clickHeroList.Count < Math.Min(maxSelectCnt, available))
            {
                int rand = RandomUtil.Random(0, libHeroList.Count);
                HeroInfo randomInfo = libHeroList[rand];

                if (clickHeroList.Contains(randomInfo.HeroID))
                {//已点击武将
                    continue;
                }
                if (selectHeroList.Contains(randomInfo.HeroID))
                {//已选武将
                    continue;
                }
                if (clickHeroList.Count >= maxSelectCnt)
                {
                    clickHeroList.RemoveAt(0);
                }
                clickHeroList.Add(randomInfo.HeroID);
            }
            // 刷新界面
            RefreshClick();
            RefreshUserList();
        }
    }

    /// <summary>
    /// CheckGridNum attaches this handler to cells in all three grids. The parent check makes only
    /// library cells respond.
    /// </summary>
    private void OnHeroClick(GameObject obj)
    {
        if (selfSelect)
        {
            if (obj.transform.parent.parent == heroGrid.transform)
            {
                PipeisaiSelectGrid grid = CommonUtil.GetComponent<PipeisaiSelectGrid>(obj.transform.parent, string.Empty);
                if (clickHeroList.Contains(grid.Grid.Info.HeroID))
                {
                    return;
                }
                if (selectHeroList.Contains(grid.Grid.Info.HeroID))
                {
                    return;
                }
                // When the quota is full, the oldest click is dropped. With maxSelectCnt 2 and
                // clicks A, B, clicking C leaves B, C.
                if (clickHeroList.Count >= maxSelectCnt)
                {
                    clickHeroList.RemoveAt(0);
                }
                clickHeroList.Add(grid.Grid.Info.HeroID);
                // 刷新界面
                RefreshClick();
                RefreshUserList();
            }
        }
    }

    /// <summary>
    /// Sizes heroGrid to searchHeroInfo and binds each cell to its hero in order, so child i always
    /// shows searchHeroInfo[i].
    /// </summary>
    private void RefreshLib()
    {
        int childCnt = searchHeroInfo.Count;
        CheckGridNum(heroGrid, childCnt);
        for (int i = 0; i < childCnt; i++)
        {
            HeroInfo info = searchHeroInfo[i];
            PipeisaiSelectGrid grid = CommonUtil.GetComponent<PipeisaiSelectGrid>(heroGrid.GetChild(i), string.Empty);
            grid.Grid.Info = info;
            grid.NameLabel.text = info.GetQualityName();
            grid.NameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(info.Quality));
            grid.FreeSprite.gameObject.SetActive(freeHeroList.Contains(info.HeroID));
        }
    }

    /// <summary>
    /// Previews our lineup as confirmed heroes followed by pending clicks in click order. Each
    /// click is resolved to the first libHeroList entry with that HeroID.
    /// </summary>
    private void RefreshUserList()
    {
        List<HeroInfo> refreshSelfHeroList = new List<HeroInfo>();
        refreshSelfHeroList.AddRange(selfHeroList);
        List<int> clickList = new List<int>();
        clickList.AddRange(clickHeroList);
        foreach (int clickHeroId in clickList)
        {
            foreach (HeroInfo info in libHeroList)
            {
                if (clickHeroId == info.HeroID)
                {
                    refreshSelfHeroList.Add(info);
                    break;
                }
            }
        }
        RefreshUser(refreshSelfHeroList);
    }

    /// <summary>
    /// Sizes and binds both lineup grids. The given list is used for our side, while the enemy side
    /// always comes from enemyHeroList.
    /// </summary>
    private void RefreshUser(List<HeroInfo> list)
    {
        //移动至顶端
        CheckGridNum(selfHeroGrid, list.Count);
        CheckGridNum(enemyHeroGrid, enemyHeroList.Count);
        for (int i = 0; i < list.Count; i++)
        {
            HeroInfo info = list[i];
            PipeisaiSelectGrid grid = CommonUtil.GetComponent<PipeisaiSelectGrid>(selfHeroGrid.GetChild(i), string.Empty);
            grid.Grid.Info = info;
            grid.NameLabel.text = info.GetQualityName();
            grid.NameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(info.Quality));
            NguiUtil.BringToTop(base.gameObject, grid.gameObject);
        }
        for (int i = 0; i < enemyHeroList.Count; i++)
        {
            HeroInfo info = enemyHeroList[i];
            PipeisaiSelectGrid grid = CommonUtil.GetComponent<PipeisaiSelectGrid>(enemyHeroGrid.GetChild(i), string.Empty);
            grid.Grid.Info = info;
            grid.NameLabel.text = info.GetQualityName();
            grid.NameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(info.Quality));
            NguiUtil.BringToTop(base.gameObject, grid.gameObject);
        }
    }

    /// <summary>
    /// OK stays grey until it is our turn and the click count reaches the quota. For example, with
    /// maxSelectCnt 3 and 2 clicks it is still grey. Each library cell's click marker is then
    /// synced with clickHeroList.
    /// </summary>
    private void RefreshClick()
    {
        int childCnt, i;
        NguiUtil.SetGrey(okButton.gameObject, !selfSelect || clickHeroList.Count < maxSelectCnt);

        childCnt = searchHeroInfo.Count; ;
        for (i = 0; i < childCnt; i++)
        {
            PipeisaiSelectGrid grid = CommonUtil.GetComponent<PipeisaiSelectGrid>(heroGrid.GetChild(i), string.Empty);
            grid.ClickSprite.gameObject.SetActive(clickHeroList.Contains(grid.Grid.Info.HeroID));
        }
    }

    /// <summary>
    /// Same walk as RefreshClick, but it syncs the selected marker with selectHeroList.
    /// </summary>
    private void RefreshSelect()
    {
        int childCnt, i;

        childCnt = searchHeroInfo.Count; ;
        for (i = 0; i < childCnt; i++)
        {
            PipeisaiSelectGrid grid = CommonUtil.GetComponent<PipeisaiSelectGrid>(heroGrid.GetChild(i), string.Empty);
            grid.SelectSprite.gameObject.SetActive(selectHeroList.Contains(grid.Grid.Info.HeroID));
        }
    }

    /// <summary>
    /// Counts down once per call. From 28 the label shows 28 to 0 across 29 ticks, and on the tick
    /// that drops the value to -1 it submits through OnOkClick. After that it does nothing until
    /// 6717 or 6718 resets waitingTime.
    /// </summary>
    private void RefreshTime()
    {
        if (waitingTime >= 0)
        {
            if (selfSelect)
            {
                statusLabel.text = LanguageXml.GetLanguage("请在") + waitingTime + LanguageXml.GetLanguage("s内选择") + maxSelectCnt + LanguageXml.GetLanguage("个英雄");
            }
            else
            {
                statusLabel.text = LanguageXml.GetLanguage("等待对手选择英雄（") + waitingTime + LanguageXml.GetLanguage("s）");
            }
            waitingTime--;
            if (waitingTime < 0)
            {
                OnOkClick(null);
            }
        }
    }

    /// <summary>
    /// Adds or removes cells until the grid has numChildren. For example, 3 children wanted at 5
    /// adds 2, and wanted at 1 leaves i at -2 and removes the first child twice. New cells get
    /// OnHeroClick.
    /// </summary>
    private void CheckGridNum(UIGrid grid, int numChildren)
    {
        int i;

        // 检测子节点数量
        for (i = numChildren - grid.GetChildList().Count; i > 0; i--)
        {
            PipeisaiSelectGrid wrapGrid = PipeisaiSelectGrid.GetGrid();
            grid.AddChild(wrapGrid.transform);
            UIEventListener.Get(wrapGrid.Grid.gameObject).onClick = OnHeroClick;
        }
        for (; i < 0; i++)
        {
            Transform child = grid.GetChild(0);
            NguiUtil.RemoveGridChild(grid, child);
        }
    }

    /// <summary>
    /// On our turn it shows the pick count, enables the buttons and hides the notice after 2
    /// seconds. On the opponent's turn the waiting notice stays up, with the buttons hidden, until
    /// the next ShowNotice.
    /// </summary>
    private void ShowNotice()
    {
        if (selfSelect)
        {
            noticeLabel.text = LanguageXml.GetLanguage("你将选择") + maxSelectCnt + LanguageXml.GetLanguage("个英雄");
            SetBtnActive(true);
            Invoke("HideNotice", 2.0f);

        }
        else
        {
            SetBtnActive(false);
            noticeLabel.text = LanguageXml.GetLanguage("等待对手选择英雄");
        }
        selectNotice.gameObject.SetActive(true);
    }

    private void HideNotice()
    {
        selectNotice.gameObject.SetActive(false);
    }

    private void SetBtnActive(bool isShow)
    {
        if (!isShow)
        {
            okButton.gameObject.SetActive(false);
            randomButton.gameObject.SetActive(false);
        }
        else
        {
            okButton.gameObject.SetActive(true);
            randomButton.gameObject.SetActive(true);
        }
    }
}
