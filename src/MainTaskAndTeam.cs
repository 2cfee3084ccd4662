/*
 * Drives the main-screen task tracker: a collapsible side panel listing the main task plus up to
 * six optional task rows. Setup loads the prefab once and keeps it hidden, and the Instance getter
 * later activates it and attaches this component, which runs Awake to wire children, guides and
 * task event listeners. Each task-update event rebuilds one row's TaskUIItemInfo from manager
 * data, shows or hides that row, then updateExtend restacks the visible rows. The left button
 * opens the task page and refrashTaskRedPoint drives its badge, while btnHide slides the panel
 * between two stored positions.
 */
using System;
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class MainTaskAndTeam : MonoBehaviour {
  /// <summary>
  /// Horizontal distance the panel slides when collapsed; newPos is orginalPos shifted right by 358
  /// units.
  /// </summary>
  private const uint extendWidth = 358;
  private static MainTaskAndTeam instance = null;
  private bool _isExtend = true;
  private Transform extend;
  private UISprite btnHide;
  private Vector3 orginalPos, newPos;
  private UIScrollView scrollView;
  private UIGrid grid;
  private UIButton left;
  private UIButton right;
  private UISprite renwuRpSprite;
  private UISprite renwuNumSprite;
  private UILabel renwuNumLabel;

  /// <summary>
  /// Last configs resolved per task kind; mainTaskConf must be set (by onMainTaskUpdate) before
  /// updateMainTask runs, because updateMainTask dereferences it without a null check.
  /// </summary>
  private TaskConf mainTaskConf;
  private TaskConf subTaskConf;
  private TaskConf dialyTaskConf;
  private TaskConf rewardTaskConf;
  private TaskConf campTaskConf;
  private TaskConf teamWantedTaskConf;
  Dictionary<TaskUIItemInfo.TASK_UI_TYPE, TaskUIItemInfo> taskUIInfoDict = new Dictionary<TaskUIItemInfo.TASK_UI_TYPE, TaskUIItemInfo>();

  /// <summary>
  /// Holds the six secondary rows keyed by TASK_UI_TYPE values 2 to 7; the main task row is kept
  /// separately in taskMainGrid.
  /// </summary>
  Dictionary<TaskUIItemInfo.TASK_UI_TYPE, TaskUIItem> taskItemDict = new Dictionary<TaskUIItemInfo.TASK_UI_TYPE, TaskUIItem>();

  /// <summary>
  /// Setting the flag also mirrors it into extendGuide.isClick so the guide on btnHide tracks the
  /// panel state.
  /// </summary>
  public bool isExtend {
    get { return _isExtend; }
    set {
      _isExtend = value;
      if (extendGuide != null) {
        extendGuide.isClick = _isExtend;
      }
    }
  }

  private GuideInfo extendGuide;  
  private GuideInfo tabGuide;

  private GameObject taskBtnSelectGo;
  private GameObject taskBtnNormalGo;

  /// <summary>
  /// Prefab loaded by Setup and reused by the Instance getter; it survives scene loads.
  /// </summary>
  private static GameObject mainMenuGo;

  /// <summary>
  /// False until the asynchronous load in Setup has delivered the prefab.
  /// </summary>
  public static bool isLoadComplete = false;

  /// <summary>
  /// Must be called before Instance is used; until the load callback fires, Instance returns null.
  /// </summary>
  public static void Setup() {
    isLoadComplete = false;
    Main.Instance.StartLoad("UI_MainTaskAndTeam", (GameObject go, string tag) => {
      mainMenuGo = go;
      mainMenuGo.SetActive(false);
      DontDestroyOnLoad(mainMenuGo);

      isLoadComplete = true;
    });

  }

  /// <summary>
  /// Lazily creates the component: the first access after loading activates the prefab, puts its
  /// panel at the bottom module depth and adds this component, which triggers Awake on the now
  /// active object.
  /// </summary>
  public static MainTaskAndTeam Instance {
    get {
      if (! isLoadComplete) {
        return null;
      }
      if (instance == null) {
        GameObject go = mainMenuGo;
        mainMenuGo.SetActive(true);
        DontDestroyOnLoad(go);

        int depth = ModuleManager.BottomDepth;
        CommonUtil.GetComponent<UIPanel>(go.transform, "").depth = depth;

        instance = go.AddComponent<MainTaskAndTeam>();
      }
      return instance;
    }
  }

	/// <summary>
	/// Resolves child widgets by fixed paths, so renaming a child in the prefab makes the matching
	/// Find return null and the following GetComponent throw.
	/// </summary>
	public void Awake() {
    extend = transform.Find("extend");
    btnHide = extend.Find("btnHide").GetComponent<UISprite>();
    extendGuide = btnHide.gameObject.AddComponent<GuideInfo>();
    extendGuide.transform = btnHide.gameObject.transform;
    extendGuide.id = 5101;
    extendGuide.isClick = true;
    scrollView = extend.Find("scrollView").GetComponent<UIScrollView>();
    grid = extend.Find("scrollView/grid").GetComponent<UIGrid>();
    left = extend.Find("left").GetComponent<UIButton>();
    renwuRpSprite = extend.Find("left/rpSprite").GetComponent<UISprite>();
    renwuNumSprite = extend.Find("left/numSprite").GetComponent<UISprite>();
    renwuNumLabel = extend.Find("left/numSprite/numLabel").GetComponent<UILabel>();

    tabGuide = left.gameObject.AddComponent<GuideInfo>();
    tabGuide.transform = left.gameObject.transform;
    tabGuide.id = 5102;
    tabGuide.isClick = false;

    taskBtnSelectGo = extend.Find("left/select").gameObject;
    taskBtnNormalGo = extend.Find("left/normal").gameObject;
    // Depends on taskBtnSelectGo and taskBtnNormalGo found just above, and starts with the task
    // tab selected.
    SelectBtn(true);

    // Alignment runs before the position is recorded, so both orginalPos and newPos are based on
    // the aligned top position.
    ResizeUtil.AlignToTop(extend.gameObject);
    orginalPos = extend.localPosition;
    newPos = orginalPos + new Vector3(extendWidth, 0, 0);

    UIEventListener.Get(btnHide.gameObject).onClick = onClickbtnHide;
    UIEventListener.Get(left.gameObject).onClick = onClickLeft;

    // Creates the rows before listeners are attached, so the first update event already finds its
    // row in taskItemDict.
    generateTaskGrid();

    //TASK
    TaskManager.AddEventListener("MAIN_TASK_UPDATE", onMainTaskUpdate);
    TaskManager.AddEventListener("SUB_TASK_UPDATE", onSubTaskUpdate);
    TaskManager.AddEventListener("DIALY_TASK_UPDATE", onDialyTaskUpdate);
    TaskManager.AddEventListener("REWARD_TASK_UPDATE", onRewardTaskUpdate);
    TaskManager.AddEventListener("CAMP_TASK_UPDATE", onCampTaskUpdate);
    TaskManager.AddEventListener("CANG_BAO_TASK_UPDATE", onCangBaoTaskUpdate);
    ActiveManager.AddEventListener("WANTED_TASK_UPDATE", onWantedTaskUpdate);
    TaskManager.AddEventListener("TEAM_WANTED_UPDATE", onTeamWantedTaskUpdate);

    transform.Find("extend/left/select/LabelShow").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("任务");
  }

  /// <summary>
  /// Reads a stored preference; a value above zero means the task tip should show, and a collapsed
  /// panel is first expanded instantly without a tween so the tip anchors to a visible button.
  /// </summary>
  public void ShowTipsGuide() {
    bool showTask = PlayerPrefs.GetInt(MainMenu.isShowTipsGuideByTask) > 0 ? true : false;
    if (showTask) {
      if(!isExtend)
        onClickbtnHide(true);
      GuideManager.Instance.ShowTipsGuide(left.gameObject, "right", LanguageXml.GetLanguage("参与阵营战后可在任务界面领取丰厚奖励。"), true, 1f, false, true, "left");      
    }
  }

  bool isShowXinShowTips = false;
  TaskUIItem taskMainGrid;

  /// <summary>
  /// Builds the main row once plus one hidden row for each enum value 2 to 7; calling it a second
  /// time would make Dictionary.Add throw because those keys already exist.
  /// </summary>
  void generateTaskGrid() {
    if (taskMainGrid == null) {
      taskMainGrid = TaskUIItem.GetGrid();
      grid.AddChild(taskMainGrid.transform);
      taskMainGrid.transform.localPosition = Vector3.zero;
    }
    for (int i = 2; i <= 7;i++ ) {
      TaskUIItem temp = TaskUIItem.GetGrid();
      grid.AddChild(temp.transform);
      temp.transform.localPosition = Vector3.zero;
      taskItemDict.Add((TaskUIItemInfo.TASK_UI_TYPE)i, temp);
      temp.gameObject.SetActive(false);
      // The background sprite is enabled on each new row; the update methods enable it again
      // whenever they show a row.
      temp.transform.GetComponent<UISprite>().enabled = true;
    }
  }

  /// <summary>
  /// Called after every row update: resets the scroll, lets the grid reposition, then applies
  /// LayoutChildren's own stacking on top.
  /// </summary>
  public void updateExtend() {
    scrollView.ResetPosition();
    grid.Reposition();
    LayoutChildren();
  }

  private void onClickbtnHide(GameObject obj) {
    onClickbtnHide(false);
  }

  /// <summary>
  /// Toggles the panel between orginalPos (expanded) and newPos (collapsed), either with a 0.3
  /// second tween or instantly when isNotTween is true.
  /// </summary>
  private void onClickbtnHide(bool isNotTween) {
    // Below level 10 the toggle is refused with a popup unless the automatic guide has already
    // ended.
    if (!GuideManager.Instance.isAutoGuideEnd && Global.ActorInfo.Level < 10) {
      string tips = LanguageXml.GetLanguage("等级达到") + 10 + LanguageXml.GetLanguage("级后开启");
      PopGetItem.ShowSimplePop(tips, 1.5f);
      return;
    }
    if (isExtend) {
      if (isNotTween) {
        extend.localPosition = newPos;
      } else { 
        TweenPosition.Begin(extend.gameObject, 0.3f, newPos);        
      }
      // A negative x scale mirrors the arrow sprite so it points the other way while the panel is
      // collapsed.
      btnHide.transform.localScale = new Vector3(-1, 1, 1);
    } else {
      if (isNotTween) {
        extend.localPosition = orginalPos;
      } else {
        TweenPosition.Begin(extend.gameObject, 0.3f, orginalPos);        
      }
      btnHide.transform.localScale = Vector3.one;
    }
    // Flipped last, after the move, so the branch above always reads the state before the click.
    isExtend = !isExtend;
  }

  /// <summary>
  /// Hides any pending tip guide first, then opens the daily task page only when the player is
  /// level 10 or higher and the current map's processType is not 6.
  /// </summary>
  private void onClickLeft(GameObject obj) {

    bool showTask = PlayerPrefs.GetInt(MainMenu.isShowTipsGuideByTask) > 0 ? true : false;
    if(showTask == true) {
      GuideManager.Instance.HideTipsGuide();
    }

    if (Global.ActorInfo.Level < 10) {
      PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未达到10级") , 1.5f);
    } else {
      //判断当前地图
      MapConf scenseInfo = SceneManager.Instance.MapConf;
      if(scenseInfo.processType == 6){ //阵营战
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景，此功能不可用") , 1.5f);
      } else {
        TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_DIALY);
        // During a running function guide, marks the tab guide step as clicked.
        if (tabGuide != null && GuideManager.Instance.isFuncGuideRuning) {
          tabGuide.isClick = true;
        }
      }
    }
    // Runs on every path, including the refused ones, so the task tab stays selected.
    SelectBtn(true);
  }

  /// <summary>
  /// Shows the task grid and the selected tab art, or the normal art when false; the grid is
  /// repositioned only when it becomes visible.
  /// </summary>
  private void SelectBtn(bool isSelectTaskBtn) {
    grid.gameObject.SetActive(isSelectTaskBtn);
    taskBtnSelectGo.SetActive(isSelectTaskBtn);
    taskBtnNormalGo.SetActive(!isSelectTaskBtn);
    if (isSelectTaskBtn) {
      grid.Reposition();
    }
  }

  /// <summary>
  /// When the scene says task data is stale, requests every task list from the managers; their
  /// replies arrive later as the update events handled below.
  /// </summary>
  public void Show() {
    if (SceneManager.Instance.IsNeedUpdateTaskFromServer) {
      TaskManager.Instance.applyAlltask();
      TaskManager.Instance.applyDialytask();
      TaskManager.Instance.applyRewardtask();
      TaskManager.Instance.applyCamptask();
      TaskManager.Instance.applyTeamWantedTask();
      ActiveManager.Instance.ApplyWantedActiveInfo(false);
    }
    SelectBtn(true);
    gameObject.SetActive(true);
    // Puts the panel at the global GUI root offset each time it is shown.
    transform.position = Global.GUIRootOffset;
    scrollView.ResetPosition();
  }

  public void Hide() {
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Resolves the main task config before rebuilding, which updateMainTask depends on.
  /// </summary>
  private void onMainTaskUpdate(BaseEvent e) {
    mainTaskConf = ConfigManager.Instance.getTaskByID(TaskManager.Instance.MainTaskInfo.Id);
    updateMainTask();
    updateExtend();
  }

  /// <summary>
  /// This and the daily, reward and camp handlers skip rebuilding while the scene type is BATTLE;
  /// the main, team wanted and treasure handlers do not check the scene.
  /// </summary>
  private void onSubTaskUpdate(BaseEvent e) {
    if(SceneManager.Instance.SceneType != SceneEnum.BATTLE) {
      updateSubTask();
      updateExtend();
    }
  }

  private void onDialyTaskUpdate(BaseEvent e) {
    if (SceneManager.Instance.SceneType != SceneEnum.BATTLE) {
      updateDialyTask();
      updateExtend();
    }
  }

  private void onRewardTaskUpdate(BaseEvent e) {
    if (SceneManager.Instance.SceneType != SceneEnum.BATTLE) {
      updateRewardTask();
      updateExtend();
    }
  }

  private void onCampTaskUpdate(BaseEvent e) {
    if (SceneManager.Instance.SceneType != SceneEnum.BATTLE) {
      updateCampTask();
      updateExtend();
    }
  }

  void onWantedTaskUpdate(BaseEvent e) {
  }
  //-------------组队通缉----
  void onTeamWantedTaskUpdate(BaseEvent e) {

    updateTeamWantedTask();
    updateExtend();
  }

  void onCangBaoTaskUpdate(BaseEvent e) {

    updateCangBaoTask();
    updateExtend();
  }


  /// <summary>
  /// Builds the main row's text from mainTaskConf and the main task's state, using NGUI markup:
  /// [rrggbb]...[-] colours text and [u]...[/u] underlines it.
  /// </summary>
  public void updateMainTask() {
    TaskUIItemInfo tempInfo = new TaskUIItemInfo();
    tempInfo.taskConf = mainTaskConf;
    tempInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_MAIN;
    tempInfo.TitleText = LanguageXml.GetLanguage("主线-") + mainTaskConf.taskName;
    long level = mainTaskConf.limitLevel;
    if (TaskManager.Instance.MainTaskInfo.State == Task_State.unable_apply || TaskManager.Instance.MainTaskInfo.State == Task_State.able_apply) {
      tempInfo.TitleText = "[d58cff]" + LanguageXml.GetLanguage("主线-") + mainTaskConf.taskName + "[-]";
      // If the config's level limit exceeds the player's level, the requirement is appended, e.g.
      // limitLevel 15 at player level 12 adds the 15 level note.
      if (level > Global.ActorInfo.Level) {
        tempInfo.DestText = "[FFFDE7]" + mainTaskConf.taskDesition + "(要求" + level + "级)[-]";
      } else {
        tempInfo.DestText = "[FFFDE7]" + mainTaskConf.taskDesition + "[-]";
      }
    }
    if (TaskManager.Instance.MainTaskInfo.State == Task_State.already_apply) {
      tempInfo.TitleText = "[d58cff]" + LanguageXml.GetLanguage("主线-") + mainTaskConf.taskName + "[-]";
      // A description holding '#' is split into parts: part [1] is shown while the task is in
      // progress and part [0] once it is finished, so "A#B" shows B now and A on completion.
      if (mainTaskConf.taskDescripe.IndexOf('#') != -1) {
        if (level > Global.ActorInfo.Level) {
          tempInfo.DestText = "[FFFDE7]" + mainTaskConf.taskDescripe.Split('#')[1] + LanguageXml.GetLanguage("(要求") + level + LanguageXml.GetLanguage("级)[-]");
        } else {
          tempInfo.DestText = "[FFFDE7]" + mainTaskConf.taskDescripe.Split('#')[1] + "[-]";
        }
      } else {
        if (level > Global.ActorInfo.Level) {
          tempInfo.DestText = "[FFFDE7]" + mainTaskConf.taskDescripe + LanguageXml.GetLanguage("(要求") + level + LanguageXml.GetLanguage("级)[-]");
        } else {
          tempInfo.DestText = "[FFFDE7]" + mainTaskConf.taskDescripe + "[-]";
        }
      }
    }
    // Finished states show the description underlined in green with the completion suffix.
    if (TaskManager.Instance.MainTaskInfo.State == Task_State.finish_no_reward || TaskManager.Instance.MainTaskInfo.State == Task_State.finished) {
      tempInfo.TitleText = "[d58cff]" + LanguageXml.GetLanguage("主线-") + mainTaskConf.taskName + "[-]";
      if (mainTaskConf.taskDescripe.IndexOf('#') != -1) {
        tempInfo.DestText = "[u][00FF00]" + mainTaskConf.taskDescripe.Split('#')[0] + LanguageXml.GetLanguage("(完成)[-][/u]");
      } else {
        tempInfo.DestText = "[u][00FF00]" + mainTaskConf.taskDescripe + LanguageXml.GetLanguage("(完成)[-][/u]");
      }
    }
    //增加对战图表------------
    if(mainTaskConf.stepType == 2){
      tempInfo.IsShow_Zhan_Icon = true;
    }
    taskMainGrid.Info = tempInfo;
    // The newbie guide on the main row follows isShowXinShowTips, set by showXinShowTips and
    // cleared by DeleteXinShouTips.
    if (isShowXinShowTips) {
      taskMainGrid.addXinShouGuide();
    } else {
      taskMainGrid.clearXinShouGuide();
    }
  }
  /// <summary>
  /// Stacks visible rows below the main row at 156 units each, in the dictionary's enumeration
  /// order; e.g. if only the sub and reward rows are active they land at y -156 and -312. Skipped
  /// while a function guide runs so guided rows stay put.
  /// </summary>
  private void LayoutChildren() {
    if (GuideManager.Instance.isFuncGuideRuning) {
      return;
    }
    if (taskMainGrid != null) {
      taskMainGrid.transform.localPosition = Vector3.zero;
    }
    int order = 1;
    foreach (TaskUIItemInfo.TASK_UI_TYPE type in taskItemDict.Keys) {
      if (taskItemDict[type].gameObject.activeSelf) {
        taskItemDict[type].transform.localPosition = new Vector3(0,-order * 156 ) ;
        order++;
      }
    }
  }

  /// <summary>
  /// Shown only when feature 16 is open; the first sub task with state 1 is shown as completed,
  /// otherwise a generic prompt appears, and an empty or null list hides the row.
  /// </summary>
  public void updateSubTask() {
    if (AppOpenManager.Contains(16)) {
      bool isActive = true;
      // Refreshes subInfos in the manager before it is read on the next line.
      TaskManager.Instance.setSubTask();
      List<TaskInfo> subInfos = TaskManager.Instance.subInfos;
      TaskUIItemInfo tempInfo = new TaskUIItemInfo();
      tempInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_SUB;

      if (subInfos != null && subInfos.Count > 0) {
        for (int i = 0; i < subInfos.Count; i++) {
          if (subInfos[i].state == 1) {
            subTaskConf = ConfigManager.Instance.getTaskByID((int)subInfos[i].task_id);
            tempInfo.taskConf = subTaskConf;
            tempInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("成就") + "-" + subTaskConf.taskName + "[-]";
            tempInfo.DestText = "[u][00FF00]" + subTaskConf.taskDesition + "(完成)[-][/u]";
            break;
          }
        }
        if (tempInfo.taskConf == null) {
          tempInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("成就-成就任务") + "[-]";
          tempInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("点击查看成就任务") + "[-]";
        }
      } else {
        tempInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("成就-成就任务") + "[-]";
        tempInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("成就全部完成") + "[-]";
        isActive = false;
      }
      // A hidden row gets null Info; toggling to the opposite state first means the final
      // SetActive always changes state, so the row's enable or disable callbacks run on each
      // update.
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_SUB].Info = isActive ? tempInfo : null;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_SUB].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_SUB].gameObject.SetActive(isActive);      
      if (isActive) {
        taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_SUB].transform.GetComponent<UISprite>().enabled = true;      
      }
    }
  }

  /// <summary>
  /// Same pattern as updateSubTask for daily tasks behind feature 25: the first entry with status 1
  /// shows as completed, else a generic prompt, and no data hides the row.
  /// </summary>
  public void updateDialyTask() {
    if (AppOpenManager.Contains(25)) {
      bool isActive = true;
      Cmd_6311 dialyInfo = TaskManager.Instance.dialyInfos;
      TaskUIItemInfo tempInfo = new TaskUIItemInfo();
      tempInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_DIALY;
      if (dialyInfo != null && dialyInfo.list.Count > 0) {
        for (int i = 0; i < dialyInfo.list.Count; i++) {
          if (dialyInfo.list[i].status == 1) {
            dialyTaskConf = ConfigManager.Instance.getTaskByID(dialyInfo.list[i].id);
            tempInfo.taskConf = dialyTaskConf;
            tempInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("日常-") + dialyTaskConf.taskName + "[-]";
            tempInfo.DestText = "[u][00FF00]" + dialyTaskConf.taskDesition + LanguageXml.GetLanguage("(完成)[-][/u]");
            break;
          }
        }
        if (tempInfo.taskConf == null) {
          tempInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("日常-日常任务") + "[-]";
          tempInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("点击查看日常任务") + "[-]";
        }
        
      } else {
        tempInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("日常-日常任务") + "[-]";
        tempInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("日常全部完成") + "[-]";
        isActive = false;
      }
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_DIALY].Info = isActive ? tempInfo : null;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_DIALY].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_DIALY].gameObject.SetActive(isActive);
      if (isActive) {
        taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_DIALY].transform.GetComponent<UISprite>().enabled = true;
      }
    }
  }

  /// <summary>
  /// Reward task row: when left_task_finish is 0 the row stays only if some entry has accept_status
  /// 2.
  /// </summary>
  public void updateRewardTask() {
    if (AppOpenManager.Contains((int)AppType.XS_TASK)) {
      bool isActive = true;
      Cmd_6313 rewardTaskInfo = TaskManager.Instance.rewardInfos;
      TaskUIItemInfo rewardTaskUIInfo = new TaskUIItemInfo();
      rewardTaskUIInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_REWARD;

      if (rewardTaskInfo != null && rewardTaskInfo.list.Count > 0) {
        if (rewardTaskInfo.left_task_finish == 0) {
          bool flag = false;
          for (int i = 0; i < rewardTaskInfo.list.Count; i++) {
            if (rewardTaskInfo.list[i].accept_status == 2) {
              flag = true;
            }
          }
          if (!flag) {
            isActive = false;
          }
        }
        if (isActive) {
          // Takes the first entry with accept_status 2 (shown completed) or 1 (plain description)
          // in list order, so statuses [0, 1, 2] pick index 1; if neither occurs, a generic "can
          // accept" prompt is used.
          for (int i = 0; i < rewardTaskInfo.list.Count; i++) {
            if (rewardTaskInfo.list[i].accept_status == 2) {
              rewardTaskConf = ConfigManager.Instance.getTaskByID(rewardTaskInfo.list[i].task_id);
              rewardTaskUIInfo.taskConf = rewardTaskConf;
              rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("悬赏-") + rewardTaskConf.taskName + "[-]";
              rewardTaskUIInfo.DestText = "[u][00FF00]" + rewardTaskConf.taskDesition + LanguageXml.GetLanguage("(完成)[-][/u]");
              break;
            } else if (rewardTaskInfo.list[i].accept_status == 1) {
              rewardTaskConf = ConfigManager.Instance.getTaskByID(rewardTaskInfo.list[i].task_id);
              rewardTaskUIInfo.taskConf = rewardTaskConf;
              rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("悬赏-") + rewardTaskConf.taskName + "[-]";
              rewardTaskUIInfo.DestText = rewardTaskConf.taskDesition;
              break;
            }
          }
          if (rewardTaskUIInfo.taskConf == null) {
            rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("悬赏-悬赏任务") + "[-]";
            rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("有悬赏任务可接取") + "[-]";
          }
        }
        
      } else {
        rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("悬赏-悬赏任务") + "[-]";
        rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("悬赏全部完成") + "[-]";
        isActive = false;
      }
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_REWARD].Info = isActive ? rewardTaskUIInfo : null;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_REWARD].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_REWARD].gameObject.SetActive(isActive);
      if (isActive) {
        taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_REWARD].transform.GetComponent<UISprite>().enabled = true;
      }
    }
  }

  /// <summary>
  /// Camp tasks use the same rules as reward tasks: with left_task_finish at 0 the row stays only
  /// if an entry has accept_status 2, and the first status 2 or 1 entry is shown.
  /// </summary>
  public void updateCampTask() {
    if (AppOpenManager.Contains((int)AppType.ZY_TASK)) {
      bool isActive = true;
      Cmd_6323 rewardTaskInfo = TaskManager.Instance.campTaskInfos;
      TaskUIItemInfo rewardTaskUIInfo = new TaskUIItemInfo();
      rewardTaskUIInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_CAMP;
      if (rewardTaskInfo != null && rewardTaskInfo.list.Count > 0) {
        if (rewardTaskInfo.left_task_finish == 0) {
          isActive = false;
          for (int i = 0; i < rewardTaskInfo.list.Count; i++) {
            if(rewardTaskInfo.list[i].accept_status == 2) {
              isActive = true;
            }
          }
        }

        if (isActive) {
          for (int i = 0; i < rewardTaskInfo.list.Count; i++) {
            if (rewardTaskInfo.list[i].accept_status == 2) {
              campTaskConf = ConfigManager.Instance.getTaskByID(rewardTaskInfo.list[i].task_id);
              rewardTaskUIInfo.taskConf = campTaskConf;
              rewardTaskUIInfo.TitleText = "[fff799]" + LanguageXml.GetLanguage("阵营-") + campTaskConf.taskName + "[-]";
              rewardTaskUIInfo.DestText = "[u][00FF00]" + campTaskConf.taskDesition + LanguageXml.GetLanguage("(完成)[-][/u]");
              break;
            } else if (rewardTaskInfo.list[i].accept_status == 1) {
              campTaskConf = ConfigManager.Instance.getTaskByID(rewardTaskInfo.list[i].task_id);
              rewardTaskUIInfo.taskConf = campTaskConf;
              rewardTaskUIInfo.TitleText = "[fff799]" + LanguageXml.GetLanguage("阵营-") + campTaskConf.taskName + "[-]";
              rewardTaskUIInfo.DestText = campTaskConf.taskDesition;
              break;
            }
          }
          if (rewardTaskUIInfo.taskConf == null) {
            rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("阵营-阵营任务") + "[-]";
            rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("有阵营任务可接取") + "[-]";
          }

        }
        
      } else {
        rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("阵营-阵营任务") + "[-]";
        rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("阵营全部完成") + "[-]";
        isActive = false;
      }
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CAMP].Info = isActive ? rewardTaskUIInfo : null;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CAMP].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CAMP].gameObject.SetActive(isActive);
      if (isActive) {
        taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CAMP].transform.GetComponent<UISprite>().enabled = true;
      }
    }
  }

  /// <summary>
  /// Title counts accepted tasks out of 5: an active criminal shows its NPC name, fewer than 5
  /// accepted shows an available prompt, and 5 or more hides the row.
  /// </summary>
  private void updateWantedTask() {
    if (AppOpenManager.Contains((int)AppType.TJ_TASK)) {
      bool isActive = true;
      stAckCriminalActInfo_SC stAck = ActiveManager.Instance.stAckCriminalActInfo;
      TaskUIItemInfo rewardTaskUIInfo = new TaskUIItemInfo();
      rewardTaskUIInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_WANTED;
      if (stAck.criminal_id > 0) {
        NpcConf npcConf = ConfigManager.Instance.getNpcConfByID((int)stAck.criminal_id);
        rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("藏宝(") + stAck.accept_cnt + "/5)[-]";
        rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("抓捕闹事的") + npcConf.name + "[-]";
      } else if(stAck.accept_cnt < 5){
        rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("藏宝(") + stAck.accept_cnt + "/5)[-]";
        rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("有藏宝任务可接取") + "[-]";
      }else {
        rewardTaskUIInfo.TitleText = "[FFF799]" + LanguageXml.GetLanguage("藏宝(5/5)") +"[-]";
        rewardTaskUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("藏宝任务全部完成") + "[-]";
        isActive = false;
      }
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_WANTED].Info = isActive ? rewardTaskUIInfo : null;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_WANTED].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_WANTED].gameObject.SetActive(isActive);
    }
  }

  /// <summary>
  /// Team wanted row behind feature 89: TaskID 0 means none accepted, and the row hides only when
  /// totalNum is also 0; otherwise the title shows loopId out of 10 and the description names the
  /// monster NPC.
  /// </summary>
  private void updateTeamWantedTask() {
    if (AppOpenManager.Contains(89)) {
      Cmd_6327 activeInfo = TaskManager.Instance.teamWantedInfos;
      TaskUIItemInfo activeUIInfo = new TaskUIItemInfo();
      activeUIInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED;
      bool isActive = true;
      if (activeInfo != null) {
        if (activeInfo.TaskID == 0) {
          activeUIInfo.taskConf = null;
          activeUIInfo.TitleText = LanguageXml.GetLanguage("[fff799]通缉[-]");
          activeUIInfo.DestText = LanguageXml.GetLanguage("有通缉任务可领取");
          if (activeInfo.totalNum == 0) {
            isActive = false;
          }
        } else {
          teamWantedTaskConf = ConfigManager.Instance.getTaskByID(activeInfo.TaskID);
          NpcConf npcConf = ConfigManager.Instance.getNpcConfByID(teamWantedTaskConf.monsterID);
          activeUIInfo.taskConf = teamWantedTaskConf;
          activeUIInfo.TitleText = LanguageXml.GetLanguage("[fff799]通缉") + teamWantedTaskConf.loopId + "/10[-]";
          activeUIInfo.DestText = "[FFFDE7]" + LanguageXml.GetLanguage("抓捕") + npcConf.name + "[-]";
        }
      }
      
      // Unlike the other rows, Info is set even when hidden, and a null activeInfo leaves the row
      // visible with only its type filled in.
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED].Info = activeUIInfo;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED].gameObject.SetActive(isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED].transform.GetComponent<UISprite>().enabled = true;  
    }
  }

  /// <summary>
  /// Treasure row: shown with the map count when TotalNum is above 0, hidden when it is 0; as with
  /// team wanted, a null cangBaoInfo leaves the row visible with empty text.
  /// </summary>
  private void updateCangBaoTask() {
    if (AppOpenManager.Contains(89)) {
      Cmd_6331 cangBaoInfo = TaskManager.Instance.cangBaoInfos;
      TaskUIItemInfo cangBaoUIInfo = new TaskUIItemInfo();
      cangBaoUIInfo.TaskUIType = TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao;
      bool isActive = true;
      if (cangBaoInfo != null) {      
        if (cangBaoInfo.TotalNum > 0) {
          cangBaoUIInfo.taskConf = null;
          cangBaoUIInfo.TitleText = LanguageXml.GetLanguage("[fff799]藏宝任务[-]");
          cangBaoUIInfo.DestText = LanguageXml.GetLanguage("拥有藏宝图数量：") + cangBaoInfo.TotalNum;
        } else {
          isActive = false;
        }
      }

      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao].Info = cangBaoUIInfo;
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao].gameObject.SetActive(!isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao].gameObject.SetActive(isActive);
      taskItemDict[TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao].transform.GetComponent<UISprite>().enabled = true;  
    }
  }

  /// <summary>
  /// Sets the flag read by updateMainTask and requests all tasks, so the guide is applied when the
  /// main row is next rebuilt.
  /// </summary>
  public void showXinShowTips() {
    isShowXinShowTips = true;
    TaskManager.Instance.applyAlltask();
  }

  public void DeleteXinShouTips() {
    isShowXinShowTips = false;
  }

  /// <summary>
  /// Blanks and hides all six secondary rows; the main row and the panel position are left as they
  /// are.
  /// </summary>
  public void clear() {
    taskUIInfoDict.Clear();

    foreach (TaskUIItemInfo.TASK_UI_TYPE type in taskItemDict.Keys) {
      taskItemDict[type].Info = null;
      taskItemDict[type].gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Red point follows cmd.canRecive; the number badge sums daily, reward and camp counts for
  /// opened features only, e.g. riNum 3 plus xuanNum 8 with camp closed gives 11.
  /// </summary>
  public void refrashTaskRedPoint(Cmd_6319 cmd) {
    renwuRpSprite.gameObject.SetActive(cmd.canRecive());
    int num = 0;
    num += !AppOpenManager.Contains(25)?0:cmd.riNum;
    num += AppOpenManager.Contains((int)AppType.XS_TASK) ? cmd.xuanNum : 0;
    num += AppOpenManager.Contains((int)AppType.ZY_TASK) ? cmd.campNum : 0;
    if (num > 0) {
      // The badge sits lower (y 5) when the red point is shown and higher (y 35) when it is not,
      // so the two do not overlap.
      if (renwuRpSprite.gameObject.activeSelf) {
        renwuNumSprite.transform.localPosition = new Vector3(246, 5);
      } else {
        renwuNumSprite.transform.localPosition = new Vector3(246, 35);
      }
      // Two or more digits get the wider 54-unit badge, e.g. 11; a single digit uses 36.
      if (num > 9) {
        renwuNumSprite.GetComponent<UISprite>().width = 54;
      } else {
        renwuNumSprite.GetComponent<UISprite>().width = 36;
      }
      renwuNumSprite.gameObject.SetActive(true);
      renwuNumLabel.text = num.ToString();
    } else {
      renwuNumSprite.gameObject.SetActive(false);
    }
  }
}
