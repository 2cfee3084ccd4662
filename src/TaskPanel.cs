/*
 * Drives a tabbed task window with four tabs: sub (achievement), daily, bounty (reward) and camp
 * tasks. The selected tab is kept in TaskManager.Instance.CurrentTask. A tab click or OnShow sets
 * that type and calls showPageDetailByTaskType, which asks TaskManager for that type's data. When
 * TaskManager raises TASK_UPDATE, UpdateTaskAccept refreshes the bounty or camp header and
 * rebuilds the list through fillTaskGrid and CreateOrUpdateTemplate, reusing pooled row objects.
 * Row buttons come back as Main events carrying the clicked row, whose name is parsed as its list
 * index. A one-second repeating timer counts down refresh and help cooldowns, and OnHide removes
 * every listener that OnShow added.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ProtoMsg;

public class TaskPanel : AppModule
{
    /// <summary>
    /// Grid that holds the task rows; Reposition is called on it after rows are shown or hidden.
    /// </summary>
    private UIGrid scrollViewGrid;
    /// <summary>
    /// Root of the list area ("scrollSprite"); it is hidden only while the current type is
    /// TASK_MAIN.
    /// </summary>
    private GameObject otherTaskPage;
    /// <summary>
    /// Header with remaining counts, the refresh timer and the refresh button; it is shown for the
    /// bounty and camp tabs only.
    /// </summary>
    private GameObject rewardPage;
    private UIPanel scrollPanel;
    /// <summary>
    /// Placeholder shown when the daily list comes back empty; NoSub plays the same role for the
    /// sub tab.
    /// </summary>
    private GameObject NoDialory;
    private GameObject NoReward;
    private GameObject NoSub;

    /// <summary>
    /// Marker on the sub tab, shown or hidden from the 6319 state response; the Pos fields below
    /// keep each badge's position from the prefab so it can be restored.
    /// </summary>
    private GameObject zhi; //支线任务
    private Transform zhiNum;
    /// <summary>
    /// Each badge position is captured once in OnAwake. OnCmd_6319 moves a badge onto its marker
    /// when the marker is hidden and puts it back here when the marker is visible.
    /// </summary>
    private Vector3 zhiNumPos;
    private GameObject ri; //日常任务
    private Transform riNum;
    private Vector3 riNumPos;
    private GameObject xuan; //悬赏任务
    private Transform xuanNum;
    private Vector3 xuanNumPos;
    private GameObject camp; //阵营任务
    private Transform campNum;
    private Vector3 campNumPos;

    private Transform buttonFresh;

    /// <summary>
    /// Help ("qiuzhu") block inside the bounty header. It shows either a cooldown time with a
    /// remaining count or an intro label, never both (see setTimeVisible).
    /// </summary>
    private Transform qiuzhu;
    private UIButton qiuzhuBtn;
    private UILabel qiuzhuNum;
    private UILabel qiuzhuTime;
    private UILabel qiuzhuIntr;
    /// <summary>
    /// Set from outside the panel. On the next OnHide it reopens the hero panel once and resets
    /// itself to false.
    /// </summary>
    public static bool backToHeroPanel = false;


    List<TaskTemplate> templates = new List<TaskTemplate>();
    /// <summary>
    /// Pool of row GameObjects, indexed the same as the info list. Rows past the current list
    /// length are deactivated and cleared rather than destroyed, so later fills can reuse them.
    /// </summary>
    private List<GameObject> taskGridCache = new List<GameObject>();

    // 阵营任务标签引导信息
    private GuideInfo campGuideInfo;
    // 阵营任务标签
    private Transform campTabTransform;
    // 悬赏任务标签引导信息
    private GuideInfo rewardTabGuideInfo;
    // 悬赏任务标签
    private Transform rewardTabTransform;


    /// <summary>
    /// Last bounty and camp data read from TaskManager; several methods reassign these before use,
    /// so they may lag until the next refresh.
    /// </summary>
    private Cmd_6313 rewardCmd;
    private Cmd_6323 campCmd;
    /// <summary>
    /// Static action built once on first need and reused by every panel instance; it re-requests
    /// daily, bounty and camp tasks.
    /// </summary>
    private static System.Action arz;
    /// <summary>
    /// While true, flushRewardTimes counts down the bounty refresh timer. flushReward sets it false
    /// once no bounty finishes remain, and the timer label then shows "0".
    /// </summary>
    private bool rewardFlushFlag = true;
    /// <summary>
    /// Controls the help cooldown countdown; it turns off when the cooldown reaches 0 and is turned
    /// back on when a help response reports a new cooldown.
    /// </summary>
    private bool helpRewardFlag = true;
    private bool campFlushFlag = true;

    /// <summary>
    /// Looks up and caches every child the panel uses, hides the markers and badges until server
    /// state arrives, wires the tab and button clicks, and sets localized static labels. The Find
    /// paths must match the prefab hierarchy, or the lookups here return null.
    /// </summary>
    protected override void OnAwake()
    {
        // Flags read by the AppModule base (GC attempt and caching of the module).
        isTryGC = true;
        isNeedCache = true;

        NoDialory = transform.Find("scrollSprite/NoDialory").gameObject;
        NoReward = transform.Find("scrollSprite/NoReward").gameObject;
        NoSub = transform.Find("scrollSprite/NoSub").gameObject;
        otherTaskPage = transform.Find("scrollSprite").gameObject;
        scrollViewGrid = transform.Find("scrollSprite/scrollView/grid").GetComponent<UIGrid>();
        rewardPage = transform.Find("scrollSprite/reward").gameObject;
        buttonFresh = transform.Find("scrollSprite/reward/ButtonFresh");
        scrollPanel = transform.Find("scrollSprite/scrollView").gameObject.GetComponent<UIPanel>();

        qiuzhu = rewardPage.transform.Find("qiuzhu");
        qiuzhuBtn = qiuzhu.Find("qiuzhuBtn").GetComponent<UIButton>();
        qiuzhuNum = qiuzhu.Find("num").GetComponent<UILabel>();
        qiuzhuTime = qiuzhu.Find("time").GetComponent<UILabel>();
        qiuzhuIntr = qiuzhu.Find("intr").GetComponent<UILabel>();

        // All three empty-list placeholders start hidden; CreateOrUpdateTemplate shows and hides
        // them later.
        NoDialory.SetActive(false);
        NoReward.SetActive(false);
        NoSub.SetActive(false);

        zhi = transform.Find("btnList/ToggleSub/zhi").gameObject;
        ri = transform.Find("btnList/ToggleDialy/ri").gameObject;
        xuan = transform.Find("btnList/ToggleAward/xuan").gameObject;
        camp = transform.Find("btnList/ToggleCamp/camp").gameObject;
        zhiNum = transform.Find("btnList/ToggleSub/zhiRedNum");
        zhiNumPos = zhiNum.localPosition;
        riNum = transform.Find("btnList/ToggleDialy/riRedNum");
        riNumPos = riNum.localPosition;
        xuanNum = transform.Find("btnList/ToggleAward/xuanRedNum");
        xuanNumPos = xuanNum.localPosition;
        campNum = transform.Find("btnList/ToggleCamp/campRedNum");
        campNumPos = campNum.localPosition;

        zhi.SetActive(false);
        ri.SetActive(false);
        xuan.SetActive(false);
        camp.SetActive(false);
        // Badges stay hidden until OnCmd_6319 reports counts. The sub badge is never shown by this
        // class.
        zhiNum.gameObject.SetActive(false);
        riNum.gameObject.SetActive(false);
        xuanNum.gameObject.SetActive(false);
        campNum.gameObject.SetActive(false);

        // 注册点击响应
        GameObject obj = transform.Find("btnList/ToggleSub").gameObject;
        UIEventListener.Get(obj).onClick = OnSubTaskClick;

        obj = transform.Find("btnList/ToggleDialy").gameObject;
        UIEventListener.Get(obj).onClick = OnDialyTaskClick;

        obj = transform.Find("btnList/ToggleAward").gameObject;
        UIEventListener.Get(obj).onClick = OnRewardTaskClick;

        // The null guard keeps a second GuideInfo from being added if OnAwake runs again on the
        // same object. The component's transform field points the guide system at the bounty tab.
        if (rewardTabGuideInfo == null)
        {
            rewardTabGuideInfo = obj.gameObject.AddComponent<GuideInfo>();
            rewardTabGuideInfo.id = 5211;
            rewardTabGuideInfo.transform = transform.Find("btnList/ToggleAward").gameObject.transform;
            rewardTabTransform = transform.Find("btnList/ToggleAward").gameObject.transform;
        }

        obj = transform.Find("btnList/ToggleCamp").gameObject;
        UIEventListener.Get(obj).onClick = OnCampTaskClick;

        if (campGuideInfo == null)
        {
            // Same guide hookup for the camp tab, with its own id. OnCampTaskClick marks it
            // clicked through UpdateGuideInfo.
            campGuideInfo = obj.gameObject.AddComponent<GuideInfo>();
            campGuideInfo.id = 5201;
            campGuideInfo.transform = obj.gameObject.transform;
            campTabTransform = obj.transform;
        }

        UIEventListener.Get(buttonFresh.gameObject).onClick = OnFreshClick;

        UIEventListener.Get(qiuzhuBtn.gameObject).onClick = onClickQiuZhuBtn;
        transform.Find("bg/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("任务");
        transform.Find("scrollSprite/reward/totalLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日剩余完成次数：");
        transform.Find("scrollSprite/reward/redLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余橙色任务完成次数：");
        transform.Find("scrollSprite/reward/fresh/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余刷新时间：");
        transform.Find("scrollSprite/reward/qiuzhu/num/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余    次");
        transform.Find("scrollSprite/reward/qiuzhu/intr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费求助");
    }

    /// <summary>
    /// Runs each time the panel opens. The data argument, when given, is a TASK_TYPE value cast to
    /// int that picks the starting tab; null or daily falls to InitFirst, which shows whatever
    /// CurrentTask already holds. OnShow then greys closed features, starts the countdown timer,
    /// and subscribes to row-button events that OnHide removes.
    /// </summary>
    protected override void OnShow()
    {
        transform.Find("btnList/ToggleDialy").gameObject.GetComponent<NavigateItem>().Label = LanguageXml.GetLanguage("日常");
        transform.Find("btnList/ToggleAward").gameObject.GetComponent<NavigateItem>().Label = LanguageXml.GetLanguage("悬赏");
        transform.Find("btnList/ToggleSub").gameObject.GetComponent<NavigateItem>().Label = LanguageXml.GetLanguage("成就");
        transform.Find("btnList/ToggleCamp").gameObject.GetComponent<NavigateItem>().Label = LanguageXml.GetLanguage("阵营");
        // Guarded because the panel can be shown repeatedly. The check only asks whether any
        // TASK_UPDATE listener exists, not whether it is this one.
        if (!TaskManager.HasEventListener("TASK_UPDATE"))
        {
            TaskManager.AddEventListener("TASK_UPDATE", UpdateTaskAccept);
        }

        CloseButton.AddCloseButton(transform, Hide);

        //初始化ui
        transform.Find("scrollSprite/Scroll Bar").gameObject.GetComponent<UIScrollBar>().value = 0f;
        if (data == null)
        {
            InitFirst();
        }
        else
        {
            int type = (int)data;
            if (type == (int)TaskManager.TASK_TYPE.TASK_DIALY)
            {
                InitFirst();
            }
            else if (type == (int)TaskManager.TASK_TYPE.TASK_REWARD)
            {
                // A null sender skips the guide-click marking in UpdateGuideInfo.
                OnRewardTaskClick(null);
            }
            else if (type == (int)TaskManager.TASK_TYPE.TASK_CAMP)
            {
                OnCampTaskClick(null);
            }
        }

        PanelEffectUtil.Show(transform.Find("mask").gameObject, transform.Find("bg").gameObject, null);

        // Each tab is first reset to enabled. The checks below then grey a tab and disable only
        // its UIButton for closed function ids; the BoxCollider stays on, so clicks still reach
        // the handlers, which apply their own level checks.
        NguiUtil.SetGrey(transform.Find("btnList/ToggleAward").gameObject, false);
        CommonUtil.GetComponent<UIButton>(transform.Find("btnList/ToggleAward"), string.Empty).enabled = true;
        CommonUtil.GetComponent<BoxCollider>(transform.Find("btnList/ToggleAward"), string.Empty).enabled = true;
        NguiUtil.SetGrey(transform.Find("btnList/ToggleDialy").gameObject, false);
        CommonUtil.GetComponent<UIButton>(transform.Find("btnList/ToggleDialy"), string.Empty).enabled = true;
        CommonUtil.GetComponent<BoxCollider>(transform.Find("btnList/ToggleDialy"), string.Empty).enabled = true;
        NguiUtil.SetGrey(transform.Find("btnList/ToggleCamp").gameObject, false);
        CommonUtil.GetComponent<UIButton>(transform.Find("btnList/ToggleCamp"), string.Empty).enabled = true;
        CommonUtil.GetComponent<BoxCollider>(transform.Find("btnList/ToggleCamp"), string.Empty).enabled = true;

        if (!AppOpenManager.CheckFuncIsOpen(30))
        {
            NguiUtil.SetGrey(transform.Find("btnList/ToggleAward").gameObject, true);
            CommonUtil.GetComponent<UIButton>(transform.Find("btnList/ToggleAward"), string.Empty).enabled = false;
        }
        if (!AppOpenManager.CheckFuncIsOpen(25))
        {
            NguiUtil.SetGrey(transform.Find("btnList/ToggleDialy").gameObject, true);
            CommonUtil.GetComponent<UIButton>(transform.Find("btnList/ToggleDialy"), string.Empty).enabled = false;
        }
        if (!AppOpenManager.CheckFuncIsOpen(37))
        {
            NguiUtil.SetGrey(transform.Find("btnList/ToggleCamp").gameObject, true);
            CommonUtil.GetComponent<UIButton>(transform.Find("btnList/ToggleCamp"), string.Empty).enabled = false;
        }

        // flushTimes runs every second, first after one second, until CancelInvoke in OnHide; it
        // drives the bounty, help and camp countdowns.
        InvokeRepeating("flushTimes", 1f, 1f);
        Time5Flush();

        // While the task-guide preference is set, the panel jumps to the sub tab, unless that tab
        // is already current.
        if (PlayerPrefs.GetInt(MainMenu.isShowTipsGuideByTask) > 0 && TaskManager.Instance.CurrentTask != TaskManager.TASK_TYPE.TASK_SUB)//是否触发任务指引
        {
            OnSubTaskClick(null);
        }

        // Row buttons in TaskTemplate raise these Main events with the clicked GameObject as
        // eventObj. The three subscriptions must stay paired with the removals in OnHide, or
        // handlers pile up across shows.
        Main.AddEventListener(MainEvent.TASK_TEMPLATE_BTN_CLICK, OnTaskTemplateBtnClick);
        Main.AddEventListener(MainEvent.TASK_TEMPLATE_BTN_IMMIDATE_CLICK, OnTaskTemplateBtnImmidateClick);
        Main.AddEventListener(MainEvent.TASK_TEMPLATE_BTN_GO_CLICK, OnTaskTemplateBtnGoClick);
    }

    private void OnTaskTemplateBtnGoClick(BaseEvent obj)
    {
        executeGo(obj.eventObj as GameObject);
    }

    private void OnTaskTemplateBtnImmidateClick(BaseEvent obj)
    {
        executeImmidate(obj.eventObj as GameObject);
    }

    private void OnTaskTemplateBtnClick(BaseEvent obj)
    {
        executeOtherTask(obj.eventObj as GameObject);
    }


    /// <summary>
    /// If the local clock is before 05:00, schedules the shared action to re-request daily, bounty
    /// and camp tasks at 05:00. The delay is the number of seconds until 05:00; for example, at
    /// 03:30:00 sec is 12600 and next5Hour is 18000 − 12600 = 5400. At or after 05:00 nothing is
    /// scheduled.
    /// </summary>
    private void Time5Flush()
    {
        int sec = TimeManager.Date.Hour * 3600 + TimeManager.Date.Minute * 60 + TimeManager.Date.Second;
        int next5Hour = 5 * 3600 - sec;
        if (TimeManager.Date.Hour < 5)
        {
            if (arz == null)
            {
                arz = () =>
                {
                    TaskManager.Instance.applyDialytask();
                    TaskManager.Instance.applyRewardtask();
                    TaskManager.Instance.applyCamptask();
                };
            }
            SetTimeout.Start(arz, next5Hour);
        }
    }

    /// <summary>
    /// 界面第一次初始化执行
    /// </summary>
    private void InitFirst()
    {
        showPageDetailByTaskType();
    }

    /// <summary>
    /// 根据taskmanager的数据填充表格
    /// </summary>
    private void fillTaskGrid()
    {
        rewardCmd = TaskManager.Instance.rewardInfos;
        campCmd = TaskManager.Instance.campTaskInfos;
        TaskManager.TASK_TYPE taskType = TaskManager.Instance.CurrentTask;
        List<TaskTemplateInfo> infos = TaskManager.Instance.getTemplateListInfo();

        //向导，任务模板排序
        if (infos != null && PlayerPrefs.GetInt(MainMenu.isShowTipsGuideByTask) > 0)
        {
            TaskTemplateInfo item = null;
            for (int i = 0; i < infos.Count; i++)
            {
                var info = infos[i];
                if (info.conf.stepType == 47)
                {
                    item = info;
                    infos.Remove(item);
                    break;
                }
            }
            if (item != null)
            {
                infos.Insert(0, item);
            }
        }

        //队列开始重排
        if (taskType != TaskManager.Instance.CurrentTask)
        {
            taskSwitchClickInfo();
            return;
        }

        if (infos == null)
        {
            return;
        }

        int index = 0;
        // The build starts at row 0. It continues one row at a time inside CreateOrUpdateTemplate,
        // so it may finish later if new rows are created asynchronously.
        CreateOrUpdateTemplate(index, infos);
    }

    /// <summary>
    /// Fills row index from infos and then recurses to index + 1. Cached rows are reused at once.
    /// When the pool is too short, TaskManager.createTemplate is asked for a new row, and the
    /// recursion continues inside its callback, so pool order always matches list order. Past the
    /// end, surplus rows are hidden and cleared and the grid is repositioned. For example, 5 infos
    /// and 3 cached rows reuse rows 0–2 and create rows 3 and 4; a later list of 2 hides rows 2–4.
    /// </summary>
    private void CreateOrUpdateTemplate(int index, List<TaskTemplateInfo> infos)
    {
        if (index < infos.Count)
        {
            TaskTemplate temp = null;
            if (index < taskGridCache.Count)
            {
                taskGridCache[index].transform.parent = scrollViewGrid.transform;
                temp = taskGridCache[index].GetComponent<TaskTemplate>();
                taskGridCache[index].gameObject.SetActive(true);
                UpdateTemplateInfo(index, infos, temp);
                index++;
                CreateOrUpdateTemplate(index, infos);
            }
            else
            {
                // The lambda captures index, infos and temp. It adds the new row to the pool
                // before filling it, so taskGridCache[index] in UpdateTemplateInfo refers to this
                // object.
                System.Action<GameObject> onCreate = (obj) =>
                {
                    obj.transform.parent = scrollViewGrid.transform;
                    obj.SetActive(true);
                    temp = obj.GetComponent<TaskTemplate>();
                    taskGridCache.Add(obj);
                    UpdateTemplateInfo(index, infos, temp);
                    index++;
                    CreateOrUpdateTemplate(index, infos);   
                };
                TaskManager.Instance.createTemplate(onCreate);
            }
        }
        else
        {
            // Deactivates and clears every pooled row beyond the new list length; they remain in
            // the pool for reuse.
            for (int i = infos.Count; i < taskGridCache.Count; i++)
            {
                taskGridCache[i].gameObject.SetActive(false);
                taskGridCache[i].GetComponent<TaskTemplate>().Clear();
            }
            scrollViewGrid.GetComponent<UIGrid>().Reposition();
            // An empty list shows a placeholder only for daily and sub tasks, and hides the header
            // there. Empty bounty and camp lists change nothing, so their header stays up.
            if (infos.Count <= 0)
            {
                switch (TaskManager.Instance.CurrentTask)
                {
                    case TaskManager.TASK_TYPE.TASK_REWARD:
                        break;
                    case TaskManager.TASK_TYPE.TASK_DIALY:
                        NoDialory.SetActive(true);
                        rewardPage.SetActive(false);
                        break;
                    case TaskManager.TASK_TYPE.TASK_CAMP:
                        break;
                    case TaskManager.TASK_TYPE.TASK_SUB:
                        NoSub.SetActive(true);
                        rewardPage.SetActive(false);
                        break;
                }
            }
            else
            {
                NoDialory.SetActive(false);
                NoReward.SetActive(false);
                NoSub.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hands row index its info and its "finished for today" state. For bounty and camp rows, the
    /// row's own BoxCollider is disabled (clicks go to its inner buttons); other types keep it
    /// enabled so the whole row is clickable. For an accepted stepType 30 entry, the NPC id is the
    /// first '#'-separated field of stepParameter; a parameter of "12#3" stores 12.
    /// </summary>
    private void UpdateTemplateInfo(int index, List<TaskTemplateInfo> infos, TaskTemplate temp)
    {
        switch (TaskManager.Instance.CurrentTask)
        {
            case TaskManager.TASK_TYPE.TASK_REWARD:
                if (infos[index].conf.stepType == 30 && infos[index].state == 1)
                {
                    string[] ss = infos[index].conf.stepParameter.Split('#');
                    int battleNpcID = int.Parse(ss[0]);
                    TaskManager.Instance.battleNPC = battleNpcID;
                }
                // The third argument is true once no finishes remain; it reads the rewardCmd
                // captured in fillTaskGrid.
                temp.Init(index, infos[index], rewardCmd.left_task_finish <= 0);
                taskGridCache[index].GetComponent<BoxCollider>().enabled = false;
                break;
            case TaskManager.TASK_TYPE.TASK_CAMP:
                if (infos[index].conf.stepType == 30 && infos[index].state == 1)
                {
                    string[] ss = infos[index].conf.stepParameter.Split('#');
                    int battleNpcID = int.Parse(ss[0]);
                    TaskManager.Instance.campNpc = battleNpcID;
                }
                // Camp rows store their NPC in campNpc rather than battleNPC, and read the campCmd
                // captured in fillTaskGrid.
                temp.Init(index, infos[index], campCmd.left_task_finish <= 0);
                taskGridCache[index].GetComponent<BoxCollider>().enabled = false;
                break;
            default:
                temp.Init(index, infos[index], false);
                temp.transform.GetComponent<BoxCollider>().enabled = true;
                break;
        }
    }

    /// <summary>
    /// 根据任务类型显示对应的任务界面
    /// </summary>
    private void showPageDetailByTaskType()
    {
        otherTaskPage.SetActive(false);
        // TASK_MAIN leaves the whole list area hidden. Bounty shows the header with the help
        // block, camp shows the header without it, and other types hide the header.
        if (TaskManager.Instance.CurrentTask != TaskManager.TASK_TYPE.TASK_MAIN)
        {
            otherTaskPage.SetActive(true);
            switch (TaskManager.Instance.CurrentTask)
            {
                case TaskManager.TASK_TYPE.TASK_REWARD:
                    rewardPage.SetActive(true);
                    qiuzhu.gameObject.SetActive(true);
                    break;
                case TaskManager.TASK_TYPE.TASK_CAMP:
                    rewardPage.SetActive(true);
                    qiuzhu.gameObject.SetActive(false);
                    break;
                default:
                    rewardPage.SetActive(false);
                    break;                                          
            }
        }

        transform.Find("scrollSprite/Scroll Bar").gameObject.GetComponent<UIScrollBar>().value = 0f;
        // All tabs are deselected first, so exactly the current one ends up selected in the switch
        // below.
        transform.Find("btnList/ToggleDialy").gameObject.GetComponent<NavigateItem>().Select = false;
        transform.Find("btnList/ToggleSub").gameObject.GetComponent<NavigateItem>().Select = false;
        if (transform.Find("btnList/ToggleCamp") != null)
        {
            transform.Find("btnList/ToggleCamp").gameObject.GetComponent<NavigateItem>().Select = false;
        }
        if (transform.Find("btnList/ToggleAward") != null)
        {
            transform.Find("btnList/ToggleAward").gameObject.GetComponent<NavigateItem>().Select = false;
        }
        switch (TaskManager.Instance.CurrentTask)
        {
            case TaskManager.TASK_TYPE.TASK_MAIN:
                TaskManager.Instance.InitMainTask();
                break;
            case TaskManager.TASK_TYPE.TASK_SUB:
                transform.Find("btnList/ToggleSub").gameObject.GetComponent<NavigateItem>().Select = true;
                TaskManager.Instance.applyAlltask();
                break;
            case TaskManager.TASK_TYPE.TASK_DIALY:
                transform.Find("btnList/ToggleDialy").gameObject.GetComponent<NavigateItem>().Select = true;
                TaskManager.Instance.applyDialytask();
                break;
            case TaskManager.TASK_TYPE.TASK_REWARD:
                // The Find result is checked again and the transform cached in OnAwake is the
                // fallback.
                if (transform.Find("btnList/ToggleAward") != null)
                {
                    transform.Find("btnList/ToggleAward").gameObject.GetComponent<NavigateItem>().Select = true;
                }
                else if (rewardTabTransform != null)
                {
                    rewardTabTransform.gameObject.GetComponent<NavigateItem>().Select = true;
                }
                TaskManager.Instance.applyRewardtask();
                break;
            case TaskManager.TASK_TYPE.TASK_CAMP:
                if (transform.Find("btnList/ToggleCamp") != null)
                {
                    transform.Find("btnList/ToggleCamp").gameObject.GetComponent<NavigateItem>().Select = true;
                }
                else if (campTabTransform != null)
                {
                    campTabTransform.gameObject.GetComponent<NavigateItem>().Select = true;
                }
                if (Global.IsDebug)
                {
                    Debug.Log(LanguageXml.GetLanguage("界面首次请求阵营任务"));
                }
                if (Global.IsDebug)
                {
                    Debug.Log("9");
                }
                TaskManager.Instance.applyCamptask();
                break;
        }
    }

    /// <summary>
    /// Shared by the tab handlers and by fillTaskGrid after a type change; it makes sure the scroll
    /// panel is active before the page is rebuilt.
    /// </summary>
    private void taskSwitchClickInfo()
    {
        scrollPanel.gameObject.SetActive(true);
        showPageDetailByTaskType();
    }

    /// <summary>
    /// Requests per-tab state with message 6318 and listens for the 6319 reply. The listener is
    /// removed inside OnCmd_6319, so each request receives one reply handler.
    /// </summary>
    public void TaskState()
    {
        SocketManager.AddCmdListener(6319, OnCmd_6319);
        SocketManager.Send(6318);
    }

    // 获取任务到达标志
    private void OnCmd_6319(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        Cmd_6319 cmd = new Cmd_6319(se.Data);
        if (null != cmd && this != null && zhi != null && ri != null && xuan != null && camp != null)
        {
            zhiNum.gameObject.SetActive(false);
            zhi.SetActive(cmd.zhi == 1 && Global.ActorInfo.Level >= TaskManager.zhixianOpenLevel);
            ri.SetActive(cmd.ri == 1 && Global.ActorInfo.Level >= TaskManager.richangOpenLevel);
            xuan.SetActive(cmd.xuan == 1 && Global.ActorInfo.Level >= TaskManager.xuangshangOpenLevel);
            camp.SetActive(cmd.camp == 1 && Global.ActorInfo.Level >= TaskManager.campOpenLevel);
            if (cmd.riNum > 0 && Global.ActorInfo.Level >= TaskManager.richangOpenLevel)
            {
                // When a tab's marker is hidden, its badge takes the marker's spot; otherwise it
                // goes back to the position saved in OnAwake.
                if (ri.activeSelf == false)
                {
                    riNum.localPosition = ri.transform.localPosition;
                }
                else
                {
                    riNum.localPosition = riNumPos;
                }
                // Two-digit counts need a wider sprite: a count of 12 sets width 54, a count of 7
                // sets width 40. The bounty and camp blocks below use the same rule.
                if (cmd.riNum > 9)
                {
                    riNum.GetComponent<UISprite>().width = 54;
                }
                else
                {
                    riNum.GetComponent<UISprite>().width = 40;
                }
                riNum.Find("num").GetComponent<UILabel>().text = cmd.riNum.ToString();
                riNum.gameObject.SetActive(true);
            }
            else
            {
                riNum.gameObject.SetActive(false);
            }
            if (cmd.xuanNum > 0 && Global.ActorInfo.Level >= TaskManager.xuangshangOpenLevel)
            {
                if (xuan.activeSelf == false)
                {
                    xuanNum.localPosition = xuan.transform.localPosition;
                }
                else
                {
                    xuanNum.localPosition = xuanNumPos;
                }
                if (cmd.xuanNum > 9)
                {
                    xuanNum.GetComponent<UISprite>().width = 54;
                }
                else
                {
                    xuanNum.GetComponent<UISprite>().width = 40;
                }
                xuanNum.Find("num").GetComponent<UILabel>().text = cmd.xuanNum.ToString();
                xuanNum.gameObject.SetActive(true);
            }
            else
            {
                xuanNum.gameObject.SetActive(false);
            }
            if (cmd.campNum > 0 && Global.ActorInfo.Level >= TaskManager.campOpenLevel)
            {
                if (camp.activeSelf == false)
                {
                    campNum.localPosition = camp.transform.localPosition;
                }
                else
                {
                    campNum.localPosition = campNumPos;
                }
                if (cmd.campNum > 9)
                {
                    campNum.GetComponent<UISprite>().width = 54;
                }
                else
                {
                    campNum.GetComponent<UISprite>().width = 40;
                }
                campNum.Find("num").GetComponent<UILabel>().text = cmd.campNum.ToString();
                campNum.gameObject.SetActive(true);
            }
            else
            {
                campNum.gameObject.SetActive(false);
            }
        }
        SocketManager.RemoveCmdListener(6319, OnCmd_6319);
    }

    /// <summary>
    /// 接受任务后执行的回调
    /// </summary>
    /// <param name="bev">B ev.</param>
    private void UpdateTaskAccept(BaseEvent bev)
    {
        Toolbar.Instance.ApplyTaskState();
        TaskState();
        switch (TaskManager.Instance.CurrentTask)
        {
            case TaskManager.TASK_TYPE.TASK_MAIN:
                break;
            case TaskManager.TASK_TYPE.TASK_REWARD:
                flushReward();
                break;
            case TaskManager.TASK_TYPE.TASK_CAMP:
                flushCamp();
                break;
        }
        fillTaskGrid();

    }

    /// <summary>
    /// Fills the bounty header from TaskManager.rewardInfos; it does nothing while the panel is
    /// hidden or the data is null. Zero counts are drawn as a red "0" with NGUI color markup, and
    /// the refresh button is greyed once no finishes remain.
    /// </summary>
    private void flushReward()
    {
        rewardCmd = TaskManager.Instance.rewardInfos;
        if (rewardCmd == null || IsHide)
        {
            return;
        }
        if (rewardCmd.left_task_finish > 0)
        {
            transform.Find("scrollSprite/reward/remain").gameObject.GetComponent<UILabel>().text = rewardCmd.left_task_finish.ToString();
        }
        else
        {
            // Stops the bounty refresh countdown; from then on flushRewardTimes writes "0" into
            // the timer label.
            rewardFlushFlag = false;
            if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_REWARD)
            {
                transform.Find("scrollSprite/reward/remain").gameObject.GetComponent<UILabel>().text = "[FF0000]" + 0 + "[-]";
            }
        }
        if (rewardCmd.left_s_count > 0)
        {
            transform.Find("scrollSprite/reward/remainS").gameObject.GetComponent<UILabel>().text = rewardCmd.left_s_count.ToString();
        }
        else
        {
            transform.Find("scrollSprite/reward/remainS").gameObject.GetComponent<UILabel>().text = "[FF0000]" + 0 + "[-]";
        }
        // A non-positive refresh price shows the free-refresh label with left_free_count; any
        // price shows the paid label.
        if (rewardCmd.left_refresh_money <= 0)
        {
            transform.Find("scrollSprite/reward/ButtonFresh/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费刷新(") + rewardCmd.left_free_count + ")";
        }
        else
        {
            transform.Find("scrollSprite/reward/ButtonFresh/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("立即刷新");
        }
        if (rewardCmd.left_task_finish <= 0)
        {
            NguiUtil.SetGrey(transform.Find("scrollSprite/reward/ButtonFresh").gameObject, true);
        }
        else
        {
            NguiUtil.SetGrey(transform.Find("scrollSprite/reward/ButtonFresh").gameObject, false);
        }

        updateQiuzhu();
    }

    /// <summary>
    /// Copies help count and cooldown from TaskManager.rewardInfos into the help block. A remaining
    /// cooldown shows the timer and count, and the button is greyed once no helps remain.
    /// </summary>
    public void updateQiuzhu()
    {
        rewardCmd = TaskManager.Instance.rewardInfos;
        qiuzhuNum.text = rewardCmd.left_help_count.ToString();
        setTimeVisible(rewardCmd.left_help_time > 0);
        NguiUtil.SetGrey(qiuzhuBtn.gameObject, rewardCmd.left_help_count <= 0);
    }

    /// <summary>
    /// 倒计时时显示的东西，还是显示免费求助
    /// </summary>
    /// <param name="isVisible"></param>
    private void setTimeVisible(bool isVisible)
    {
        qiuzhuTime.gameObject.SetActive(isVisible);
        qiuzhuNum.gameObject.SetActive(isVisible);
        qiuzhuIntr.gameObject.SetActive(!isVisible);
    }

    /// <summary>
    /// Camp version of flushReward. It writes into the same header labels but reads campTaskInfos,
    /// and the refresh price field here is refresh_money. It does not touch the help block.
    /// </summary>
    private void flushCamp()
    {
        if (Global.IsDebug)
        {
            Debug.Log(LanguageXml.GetLanguage("界面中的阵营任务刷新显示"));
        }
        if (this.IsHide)
        {
            return;
        }
        campCmd = TaskManager.Instance.campTaskInfos;
        if (campCmd == null)
        {
            return;
        }
        if (campCmd.left_task_finish > 0)
        {
            transform.Find("scrollSprite/reward/remain").gameObject.GetComponent<UILabel>().text = campCmd.left_task_finish.ToString();
        }
        else
        {
            campFlushFlag = false;
            if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
            {
                transform.Find("scrollSprite/reward/remain").gameObject.GetComponent<UILabel>().text = "[FF0000]" + 0 + "[-]";
            }
        }
        if (campCmd.left_s_count > 0)
        {
            transform.Find("scrollSprite/reward/remainS").gameObject.GetComponent<UILabel>().text = campCmd.left_s_count.ToString();
        }
        else
        {
            transform.Find("scrollSprite/reward/remainS").gameObject.GetComponent<UILabel>().text = "[FF0000]" + 0 + "[-]";
        }
        if (campCmd.refresh_money <= 0)
        {
            transform.Find("scrollSprite/reward/ButtonFresh/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免费刷新(") + campCmd.left_free_count + ")";
        }
        else
        {
            transform.Find("scrollSprite/reward/ButtonFresh/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("立即刷新");
        }
        if (campCmd.left_task_finish <= 0)
        {
            NguiUtil.SetGrey(transform.Find("scrollSprite/reward/ButtonFresh").gameObject, true);
        }
        else
        {
            NguiUtil.SetGrey(transform.Find("scrollSprite/reward/ButtonFresh").gameObject, false);
        }
    }

    /// <summary>
    /// Called once per second by InvokeRepeating from OnShow. Both countdowns tick every second,
    /// but each writes the shared timer label only while its tab is current.
    /// </summary>
    private void flushTimes()
    {
        flushRewardTimes();
        flushCampTimes();
    }

    /// <summary>
    /// Decrements the bounty refresh time by one second per call. The tick that lands on exactly 0
    /// asks TaskManager for fresh bounty tasks. A second block counts down the help cooldown and,
    /// when it reaches 0, stops itself and refreshes the help block.
    /// </summary>
    private void flushRewardTimes()
    {
        if (rewardFlushFlag == true)
        {
            rewardCmd = TaskManager.Instance.rewardInfos;
            // The Unity null checks skip the tick if the panel or its timer label is gone.
            if (rewardCmd != null && this != null && this.transform != null && this.transform.Find("scrollSprite/reward/fresh") != null)
            {
                rewardCmd.left_time--;
                if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_REWARD)
                {
                    transform.Find("scrollSprite/reward/fresh").gameObject.GetComponent<UILabel>().text = CommonUtil.GetCoolingTime((uint)rewardCmd.left_time);
                }
            }
            if (rewardCmd != null && rewardCmd.left_time == 0)
            {
                TaskManager.Instance.applyRewardtask();
            }
        }
        else
        {
            if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_REWARD)
            {
                transform.Find("scrollSprite/reward/fresh").gameObject.GetComponent<UILabel>().text = "0";
            }
        }

        if (helpRewardFlag == true)
        {
            rewardCmd = TaskManager.Instance.rewardInfos;
            if (rewardCmd != null)
            {
                if (rewardCmd.left_help_time > 0)
                {
                    rewardCmd.left_help_time--;
                    qiuzhuTime.text = CommonUtil.GetCoolingTime((uint)rewardCmd.left_help_time);
                }
                else
                {
                    helpRewardFlag = false;
                    updateQiuzhu();
                }
            }
        }
    }

    /// <summary>
    /// Camp version of the refresh countdown. It reads campTaskInfos into a local that hides the
    /// campCmd field, and re-requests camp tasks on the tick that lands on 0.
    /// </summary>
    private void flushCampTimes()
    {
        if (campFlushFlag == true)
        {
            Cmd_6323 campCmd = TaskManager.Instance.campTaskInfos;
            if (campCmd != null && this != null && this.transform != null && this.transform.Find("scrollSprite/reward/fresh") != null)
            {
                campCmd.left_time--;
                if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
                {
                    transform.Find("scrollSprite/reward/fresh").gameObject.GetComponent<UILabel>().text = CommonUtil.GetCoolingTime((uint)campCmd.left_time);
                }
            }
            if (campCmd != null && campCmd.left_time == 0)
            {
                if (Global.IsDebug)
                {
                    Debug.Log("10");
                }
                TaskManager.Instance.applyCamptask();
            }
        }
        else
        {
            if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
            {
                transform.Find("scrollSprite/reward/fresh").gameObject.GetComponent<UILabel>().text = "0";
            }
        }
    }

    /// <summary>
    /// Undoes OnShow: it drops TASK_UPDATE and the row-button events, stops the per-second timer,
    /// and clears pop effects. If backToHeroPanel was set, it reopens the hero panel and resets the
    /// flag.
    /// </summary>
    protected override void OnHide()
    {
        if (TaskManager.HasEventListener("TASK_UPDATE"))
        {
            TaskManager.RemoveEventListener("TASK_UPDATE", UpdateTaskAccept);
        }
        CancelInvoke("flushTimes");
        PopManager.Instance.ClearEffect();

        if (backToHeroPanel)
        {
            backToHeroPanel = false;
            ModuleManager.Show(ModuleEnum.UI_HERO, null);
        }

        Main.RemoveEventListener(MainEvent.TASK_TEMPLATE_BTN_CLICK, OnTaskTemplateBtnClick);
        Main.RemoveEventListener(MainEvent.TASK_TEMPLATE_BTN_IMMIDATE_CLICK, OnTaskTemplateBtnImmidateClick);
        Main.RemoveEventListener(MainEvent.TASK_TEMPLATE_BTN_GO_CLICK, OnTaskTemplateBtnGoClick);
    }

#region 点击事件

    /// <summary>
    /// Switches to the sub tab. A click on the tab that is already current is ignored unless
    /// TaskManager.isPanelShow is true, which forces a reload; the flag is cleared on every click
    /// that gets past the check.
    /// </summary>
    private void OnSubTaskClick(GameObject obj)
    {
        if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_SUB && TaskManager.Instance.isPanelShow == false)
        {
            return;
        }
        TaskManager.Instance.isPanelShow = false;
        //面板切换时，清除推送
        TaskManager.Instance.CurrentTask = TaskManager.TASK_TYPE.TASK_SUB;
        taskSwitchClickInfo();
    }

    /// <summary>
    /// Like OnSubTaskClick, with a player-level check first: below richangOpenLevel a popup names
    /// the required level and the tab does not change.
    /// </summary>
    private void OnDialyTaskClick(GameObject obj)
    {
        if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_DIALY && TaskManager.Instance.isPanelShow == false)
        {
            return;
        }
        TaskManager.Instance.isPanelShow = false;
        //面板切换时，清除推送
        if (Global.ActorInfo.Level < TaskManager.richangOpenLevel)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("日常任务需要达到") + TaskManager.richangOpenLevel + LanguageXml.GetLanguage("级开启"), 1.5f);
            return;
        }
        TaskManager.Instance.CurrentTask = TaskManager.TASK_TYPE.TASK_DIALY;
        taskSwitchClickInfo();
    }

    /// <summary>
    /// Marks the guide click before the duplicate-tab check, so a guided click counts even when the
    /// tab is already current. OnShow and executeDialory call this with null, which skips that
    /// marking.
    /// </summary>
    private void OnRewardTaskClick(GameObject obj)
    {
        UpdateGuideInfo(obj);
        if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_REWARD && TaskManager.Instance.isPanelShow == false)
        {
            return;
        }
        TaskManager.Instance.isPanelShow = false;
        //面板切换时，清除推送
        if (Global.ActorInfo.Level < TaskManager.xuangshangOpenLevel)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("悬赏任务需要达到") + TaskManager.xuangshangOpenLevel + LanguageXml.GetLanguage("级开启"), 1.5f);
            return;
        }
        TaskManager.Instance.CurrentTask = TaskManager.TASK_TYPE.TASK_REWARD;
        taskSwitchClickInfo();
    }

    /// <summary>
    /// Camp tab handler. On top of the level check, the player must have a positive campId;
    /// otherwise a popup appears and CurrentTask stays as it was.
    /// </summary>
    private void OnCampTaskClick(GameObject obj)
    {
        UpdateGuideInfo(obj);
        if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP && TaskManager.Instance.isPanelShow == false)
        {
            return;
        }
        TaskManager.Instance.isPanelShow = false;
        //面板切换时，清除推送
        if (Global.ActorInfo.Level < TaskManager.campOpenLevel)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("阵营任务需要达到") + TaskManager.campOpenLevel + LanguageXml.GetLanguage("级开启"), 1.5f);
            return;
        }
        if (Global.ActorInfo.campId > 0)
        {
            TaskManager.Instance.CurrentTask = TaskManager.TASK_TYPE.TASK_CAMP;
            taskSwitchClickInfo();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未入阵营"), 1.5f);

        }

    }

    /// <summary>
    /// Only while a function guide is running, flags the clicked tab's GuideInfo as clicked; a null
    /// sender is ignored.
    /// </summary>
    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning && obj != null)
        {
            GuideInfo tmpGuideInfo = obj.GetComponent<GuideInfo>();
            if (tmpGuideInfo != null)
            {
                tmpGuideInfo.isClick = true;
            }
        }
    }

    /// <summary>
    /// Handles a click on a row's main button. The GameObject name is its row index and must parse
    /// as an int. The result is picked by tab and row state: an open bounty or camp row is accepted
    /// (after a confirm if another is already accepted), a reward-ready row is claimed with the
    /// slide animation, and daily or sub rows either navigate to their task or claim.
    /// </summary>
    private void executeOtherTask(GameObject obj)
    {
        if (obj != null)
        {
            int index = int.Parse(obj.name);
            if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_REWARD)
            {
                Cmd_6313 cmd = TaskManager.Instance.rewardInfos;
                // An out-of-range index is ignored, covering rows that outlive a shorter reply.
                if (cmd != null && index < cmd.list.Count)
                {
                    int taskState = cmd.list[index].accept_status;
                    int taskID = cmd.list[index].task_id;
                    if (taskState == 0)
                    {
                        if (cmd.left_task_finish <= 0)
                        {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日悬赏任务已全部完成"), 1.5f);
                        }
                        else
                        {
                            // If any row is already accepted (status 1), a confirm dialog is shown
                            // and the new task is received only on confirm; otherwise it is
                            // received at once.
                            for (int i = 0; i < cmd.list.Count; i++)
                            {
                                if (cmd.list[i].accept_status == 1)
                                {
                                    Alert.Show(LanguageXml.GetLanguage("您已经接受一个任务，是否要更换其他任务呢?"), delegate ()
                                    {
                                        TaskManager.Instance.receiveTaskById(taskID);
                                    }, null);
                                    return;
                                }
                            }
                            TaskManager.Instance.receiveTaskById(taskID);
                        }
                    }
                    else if (taskState == 2)
                    {
                        getRewardAnimation(obj, taskID);
                    }
                    else if (taskState == 3)
                    {
                        Debug.Log(LanguageXml.GetLanguage("已经领取奖励了！！！"));
                    }
                }
            }
            else if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_DIALY)
            {
                Cmd_6311 cmd = TaskManager.Instance.dialyInfos;
                if (cmd != null && index < cmd.list.Count)
                {
                    diatask task = cmd.list[index];
                    // Daily rows use status 0 to navigate through executeDialory and status 1 to
                    // claim the reward; other values do nothing.
                    switch (task.status)
                    {
                        case 0:
                            TaskConf conf = ConfigManager.Instance.getTaskByID(task.id);
                            if (conf != null)
                            {
                                executeDialory(conf);
                            }
                            break;
                        case 1:
                            getRewardAnimation(obj, task.id);
                            break;
                    }
                }
            }
            else if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_SUB)
            {
                var subList = TaskManager.Instance.subInfos;
                if (subList != null && index < subList.Count)
                {
                    TaskInfo task = subList[index];
                    switch (task.state)
                    {
                        case 0:
                            TaskConf conf = ConfigManager.Instance.getTaskByID((int)task.task_id);
                            executeDialory(conf);
                            break;
                        case 1:
                            getRewardAnimation(obj, (int)task.task_id);
                            break;
                    }
                }
            }
            else if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
            {
                Cmd_6323 cmd = TaskManager.Instance.campTaskInfos;
                if (cmd != null && index < cmd.list.Count)
                {
                    int taskState = cmd.list[index].accept_status;
                    int taskID = cmd.list[index].task_id;
                    if (taskState == 0)
                    {
                        if (cmd.left_task_finish <= 0)
                        {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日阵营任务已全部完成"), 1.5f);
                        }
                        else
                        {
                            for (int i = 0; i < cmd.list.Count; i++)
                            {
                                if (cmd.list[i].accept_status == 1)
                                {
                                    Alert.Show(LanguageXml.GetLanguage("您已经接受一个任务，是否要更换其他任务呢?"), delegate ()
                                    {
                                        TaskManager.Instance.receiveTaskById(taskID);
                                    }, null);
                                    return;
                                }
                            }
                            TaskManager.Instance.receiveTaskById(taskID);
                        }
                    }
                    else if (taskState == 2)
                    {
                        getRewardAnimation(obj, taskID);
                    }
                    else if (taskState == 3)
                    {
                        Debug.Log(LanguageXml.GetLanguage("已经领取奖励了！！！"));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Slides the clicked button's parent 1920 units left over 0.2 s. It then requests the reward
    /// from a coroutine after 0.21 s, just after the slide ends, so the list rebuild that follows
    /// does not cut the animation off.
    /// </summary>
    private void getRewardAnimation(GameObject obj, int taskID)
    {
        if (obj == null)
        {
            Debug.Log(LanguageXml.GetLanguage("任务第一个对象是空的"));
            return;
        }
        obj = obj.transform.parent.gameObject;
        if (obj == null)
        {
            TaskManager.Instance.getTaskReward(taskID);
        }
        else
        {
            TweenPosition.Begin(obj, 0.2f, new Vector3(obj.transform.localPosition.x - 1920, obj.transform.localPosition.y, obj.transform.localPosition.z));
            StartCoroutine(showReward(0.21f, taskID));
        }
    }
    //延时显示奖励
    IEnumerator showReward(float time, int taskID)
    {
        yield return new WaitForSeconds(time);
        TaskManager.Instance.getTaskReward(taskID);
    }



    /// <summary>
    /// Instant-complete for a bounty or camp row, by index from the button name. It needs VIP level
    /// 5 or more; below that it opens the VIP privilege view for level 5. While IsShowOneKeyUseGold
    /// is true, a confirm with a "don't ask again" toggle comes first, and the 10-diamond balance
    /// is checked inside it; with the prompt off, completion is requested directly.
    /// </summary>
    private void executeImmidate(GameObject obj)
    {
        int taskIndex = int.Parse(obj.name);
        Cmd_6313 cmd = TaskManager.Instance.rewardInfos;
        Cmd_6323 cmd1 = TaskManager.Instance.campTaskInfos;
        if (Global.ActorInfo.VipLevel >= 5)
        {
            if (TaskManager.Instance.IsShowOneKeyUseGold)
            {
                // Confirm closure: fewer than 10 diamonds offers payment; otherwise it completes
                // the row from the camp or bounty list captured when the button was clicked.
                // Cancel runs CancelUseGold and the toggle runs OneKeyUseGold.
                Alert.Show(LanguageXml.GetLanguage("需要花费10元宝立即完成当前任务！！"), delegate ()
                {
                    if (Global.ActorInfo.Diamand < 10)
                    {
                        Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), delegate ()
                        {
                            PayManager.Pay();
                        }, null);
                    }
                    else
                    {
                        if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
                        {
                            CampTaskInfo info = cmd1.list[taskIndex];
                            TaskManager.Instance.campTaskCompolete(info);
                        }
                        else
                        {
                            XuanShangInfo info = cmd.list[taskIndex];
                            TaskManager.Instance.rewardTaskCompolete(info);
                        }
                    }
                }, CancelUseGold, LanguageXml.GetLanguage("勾选后将一键付费，本次登陆不再提示！"), string.Empty, string.Empty, false, false, OneKeyUseGold);
            }
            else
            {
                if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
                {
                    CampTaskInfo info = cmd1.list[taskIndex];
                    TaskManager.Instance.campTaskCompolete(info);
                }
                else
                {
                    XuanShangInfo info = cmd.list[taskIndex];
                    TaskManager.Instance.rewardTaskCompolete(info);
                }
            }
        }
        else
        {
            VipTripsPrivilege.SelectPrivilege(5);
        }
    }

    /// <summary>
    /// Cancelling the confirm turns the prompt back on, whatever the toggle was set to.
    /// </summary>
    private void CancelUseGold()
    {
        TaskManager.Instance.IsShowOneKeyUseGold = true;
    }

    /// <summary>
    /// Each toggle flips the prompt flag. Confirming with the box ticked leaves it false, and later
    /// instant-completes in this login skip the dialog.
    /// </summary>
    private void OneKeyUseGold()
    {
        TaskManager.Instance.IsShowOneKeyUseGold = !TaskManager.Instance.IsShowOneKeyUseGold;
    }

    /// <summary>
    /// "Go" button on a bounty or camp row: it looks up the row's task config and navigates with
    /// executeDialory. Any type other than camp is treated as bounty.
    /// </summary>
    private void executeGo(GameObject obj)
    {
        int index = int.Parse(obj.name);
        if (TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
        {
            Cmd_6323 cmd1 = TaskManager.Instance.campTaskInfos;
            CampTaskInfo info = cmd1.list[index];
            executeDialory(ConfigManager.Instance.getTaskByID(info.task_id));
        }
        else
        {
            Cmd_6313 cmd = TaskManager.Instance.rewardInfos;
            XuanShangInfo info = cmd.list[index];
            executeDialory(ConfigManager.Instance.getTaskByID(info.task_id));
        }
    }

    /// <summary>
    /// Help button. During cooldown it only shows a popup. Otherwise it registers for the reply
    /// before sending a type-8 help request, so the reply cannot arrive before the listener exists.
    /// </summary>
    private void onClickQiuZhuBtn(GameObject go)
    {
        if (rewardCmd.left_help_time > 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("冷却时间未到"), 1.5f);
        }
        else
        {
            ProtoManager.AddMsgListener<stReqHelpBubble_SC>(onGetHelpStrengthenBack);
            stReqHelpBubble_CS cs = new stReqHelpBubble_CS();
            cs.type = 8;
            ProtoManager.Send(cs);
        }
    }

    /// <summary>
    /// Removes itself first so each request gets one reply. For a type-8 reply it writes the new
    /// count and cooldown into TaskManager.rewardInfos, restarts the help countdown if the cooldown
    /// is positive, and redraws the help block.
    /// </summary>
    private void onGetHelpStrengthenBack(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<stReqHelpBubble_SC>(onGetHelpStrengthenBack);
        ProtoEvent protoEvent = (ProtoEvent)e;
        stReqHelpBubble_SC sc = protoEvent.GetData<stReqHelpBubble_SC>();
        if (sc.type == 8)
        {
            TaskManager.Instance.rewardInfos.left_help_count = (int)sc.left_help_count;
            TaskManager.Instance.rewardInfos.left_help_time = (int)sc.left_cd_time;
            if (TaskManager.Instance.rewardInfos.left_help_time > 0)
            {
                helpRewardFlag = true;
            }
            updateQiuzhu();
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("求助类型错误"), 1.5f);
        }
    }
    /// <summary>
    /// Refresh button on the header. Camp: refuse when finishes are used up, refresh free while
    /// left_free_count &gt; 0, otherwise confirm the refresh_money cost and check diamonds. Bounty:
    /// refuse when finishes are used up, refresh directly when the price is non-positive, otherwise
    /// charge one item 103101 if held, else diamonds.
    /// </summary>
    private void OnFreshClick(GameObject obj)
    {
        Cmd_6313 cmd = TaskManager.Instance.rewardInfos;
        Cmd_6323 cmd1 = TaskManager.Instance.campTaskInfos;
        if(TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_CAMP)
        {
            if (cmd1.left_task_finish <= 0)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日阵营任务已全部完成"), 1.5f);
            }
            else if (cmd1.left_free_count > 0)
            {
                TaskManager.Instance.flushCamptask();
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage("需要花费") + cmd1.refresh_money + LanguageXml.GetLanguage("元宝立即刷新任务！！"), delegate ()
                {
                    if (Global.ActorInfo.Diamand < cmd1.refresh_money)
                    {
                        Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), delegate ()
                        {
                            PayManager.Pay();
                        }, null);
                    }
                    else
                    {
                        TaskManager.Instance.flushCamptask();
                    }
                }, null);
            }
        }
        else
        {
            if (cmd.left_task_finish <= 0)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日悬赏任务已全部完成"), 1.5f);
            }
            else if (cmd.left_refresh_money <= 0)
            {
                TaskManager.Instance.flushRewardtask();
            }
            else
            {
                string msgStr = string.Empty;
                // The item count is checked once to word the message and again inside the confirm,
                // so the charge follows what the player holds when they confirm.
                if (ItemManager.GetItemCnt(103101) > 0)
                {
                    msgStr = LanguageXml.GetLanguage("需要花费悬赏令牌*1立即刷新任务！");
                }
                else
                {
                    msgStr = LanguageXml.GetLanguage("需要花费") + cmd.left_refresh_money + LanguageXml.GetLanguage("元宝立即刷新任务！");
                }
                Alert.Show(msgStr, delegate ()
                {
                    if (ItemManager.GetItemCnt(103101) > 0)
                    {
                        TaskManager.Instance.flushRewardtask();
                    }
                    else
                    {
                        if (Global.ActorInfo.Diamand < cmd.left_refresh_money)
                        {
                            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), delegate ()
                            {
                                PayManager.Pay();
                            }, null);
                        }
                        else
                        {
                            TaskManager.Instance.flushRewardtask();
                        }
                    }
                }, null);
            }
        }
    }


#endregion

    /// <summary>
    /// Navigates to wherever conf's stepType leads: panels, scenes, a guild view, or seeking an NPC
    /// or building. stepType values with no case do nothing. Cases 30 and 40 take the first
    /// '#'-separated field of stepParameter as the id to seek and then hide this panel; 13 switches
    /// to the bounty tab inside this panel.
    /// </summary>
    private void executeDialory(TaskConf conf)
    {
        switch (conf.stepType)
        {
            case 2:
                ModuleManager.Show(ModuleEnum.UI_FUBEN, null);
                break;
            case 3:
                FubenPanelData fubendata1 = new FubenPanelData();
                fubendata1.type = FubenEnum.JING_YING;
                ModuleManager.Show(ModuleEnum.UI_FUBEN, fubendata1);
                break;
            case 4:
                ModuleManager.Show(ModuleEnum.UI_HERO, null);
                break;
            case 5:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.QIANG_HUA));
                break;
            case 6:
            case 7:
                SceneManager.Instance.Load(40000, SceneEnum.RECRUIT);
                break;
            case 9:
                ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN, null);
                break;
            case 12:
                ModuleManager.Show(ModuleEnum.UI_YOULINGSHANZHUANG, null);
                break;
            case 13:
                OnRewardTaskClick(null);
                break;
            case 16:
                ModuleManager.Show(ModuleEnum.UI_REINFORCEMENT, null);
                break;
            case 17:
                ModuleManager.Show(ModuleEnum.UI_STORE, null);
                break;
            case 18:
                ModuleManager.Show(ModuleEnum.UI_FUBEN, null);
                break;
            case 21:
                ModuleManager.Show(ModuleEnum.UI_YAOYIYAO, null);
                break;
            case 23:
                // Guild steps (23, 24, 42, 43) open the target only for players in a guild
                // (GuildID > 0); everyone else goes to the guild list. The int passed to
                // UI_GUILD_INFO differs between 23 and 24.
                if (Global.ActorInfo.GuildID > 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 3);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null);
                }
                break;
            case 24:
                if (Global.ActorInfo.GuildID > 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 1);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null);
                }
                break;
            case 29:
                ModuleManager.Show(ModuleEnum.UI_Qualifying, null);
                break;
            case 30:
                string[] ss = conf.stepParameter.Split('#');
                int battleNpcID = int.Parse(ss[0]);
                // The NPC id is stored in TaskManager before seeking, so other code can read which
                // NPC the player is headed to.
                TaskManager.Instance.battleNPC = battleNpcID;
                NpcManager.Instance.SeekNpc(battleNpcID);
                Hide();
                break;
            case 31:
                ModuleManager.Show(ModuleEnum.UI_FUBEN, null);
                break;
            case 33:
                // When the current map's processType is 3, the panel just hides with a popup;
                // otherwise scene 138 is loaded as a city.
                if (SceneManager.Instance.MapConf.processType == 3)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经在阵营地图，请寻找敌对玩家切磋"), 1.5f);
                    Hide();
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请前往阵营地图寻找敌对玩家切磋"), 1.5f);
                    SceneManager.Instance.Load(138, SceneEnum.CITY);
                }
                break;
            case 34:
                ModuleManager.Show(ModuleEnum.UI_ACTIVE, ActivePanel.ActiveType.JingJi);
                break;
            case 35:
                ModuleManager.Show(ModuleEnum.UI_HappyForest, null);
                break;
            case 36:
                HeroPanelData heroData = new HeroPanelData(0, HeroPanelTag.XIU_LIAN);
                ModuleManager.Show(ModuleEnum.UI_HERO, heroData);
                break;
            case 37:
                ModuleManager.Show(ModuleEnum.UI_STORE, null);
                break;
            case 38:
                ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null);
                break;
            case 40:
                string[] ss1 = conf.stepParameter.Split('#');
                int buildID = int.Parse(ss1[0]);
                // Both the task and the building id are stored before seeking, so the collection
                // step can be matched to this task later.
                TaskManager.Instance.collectTaskID = conf.taskID;
                TaskManager.Instance.collectBuildID = buildID;
                BuildManager.Instance.seekBuild(buildID);
                Hide();
                break;
            case 41:
                // In a battle scene the box panel opens with two extra false arguments to
                // ModuleManager.Show; elsewhere it opens with the default arguments.
                if (SceneManager.Instance.SceneType == SceneEnum.BATTLE)
                {
                    ModuleManager.Show(ModuleEnum.UI_PAOPAO_BOX, null, false, false);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_PAOPAO_BOX, null);
                }

                break;
            case 42:
                if (Global.ActorInfo.GuildID > 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GANG_TURNTABLE_PANEL, null);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null);
                }
                break;
            case 43:
                if (Global.ActorInfo.GuildID > 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GANG_TRIAL_PANEL, null);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null);
                }
                break;
            case 44:
                ModuleManager.Show(ModuleEnum.UI_HERO_HANDBOOK_PANEL, null);
                break;
            case 45:
                ModuleManager.Show(ModuleEnum.UI_FRIEND, null);
                break;
            case 46:
                ModuleManager.Show(ModuleEnum.UI_PAOPAO_BOX, null);
                break;
            case 47:
                ModuleManager.Show(ModuleEnum.UI_CampPanel, null);
                break;
        }
    }

}
