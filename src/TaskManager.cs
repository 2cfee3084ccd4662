/*
 * Keeps the client-side copy of the player's quests and handles quest requests to and replies from
 * the game server through a lazily created singleton. Most request methods register a one-shot
 * socket handler and then send a command; the handler decodes the reply into fields such as
 * allInfos, dialyInfos, rewardInfos or campTaskInfos, removes itself and raises TaskEvents through
 * a shared static dispatcher so views can refresh. The full-list reply drives setMainTask and
 * setSubTask, which choose the current main quest and reorder side quests before InitMainTask
 * announces changes. getTemplateListInfo turns whichever tab currentTask names into display rows.
 * The dialogue, NPC and reward-popup helpers act on the chosen main quest and on the reward or
 * camp quest touched last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// this class is only to connect the service
/// </summary>
class TaskManager
{
    /// <summary>
    /// The integer values are compared directly with TaskConf.taskType and with the type value of
    /// accept replies, so they must match the server's numbering.
    /// </summary>
    public enum TASK_TYPE
    {
        /// <summary>
        /// main task
        /// </summary>
        TASK_MAIN = 1,
        /// <summary>
        /// sub task
        /// </summary>
        TASK_SUB = 2,
        /// <summary>
        /// daily task
        /// </summary>
        TASK_DIALY = 3,
        /// <summary>
        /// reward task
        /// </summary>
        TASK_REWARD = 4,

        TASK_WANTED = 5,

        TASK_CAMP = 7,

        TASK_TEAM_WANTED = 8,
    }

    /// <summary>
    /// Field separator: it splits step parameters (the part after it holds a required count),
    /// dialogue lines, the fuben id in a step parameter, and the graded reward groups inside
    /// rewardItem.
    /// </summary>
    public const char SplitA = '#';
    public const char SplitB = '|';
    /// <summary>
    /// Separates individual reward entries in rewardItem and the grade letters in
    /// TaskConf.taskGrade, which popReward matches to reward groups by position.
    /// </summary>
    public const char SplitC = '/';
    public const char SplitD = ',';
    /// <summary>
    /// Placeholder in dialogue text that ConvertRoleName replaces with the player's name.
    /// </summary>
    public const char SplitN = '$';
    public const char SplitM = ':';

    public const char T_S = 's';
    public const char T_M = 'm';
    public const char T_X = 'x';

    /// <summary>
    /// Set to true whenever OnCmd_6306 reports a successful reward claim.
    /// </summary>
    public bool completeOver = false;

    /// <summary>
    /// Last decoded server lists per tab. Each stays null until its first reply arrives, and
    /// getTemplateListInfo returns null for a daily, reward or camp tab whose list is still null.
    /// </summary>
    public Cmd_6311 dialyInfos = null;
    public Cmd_6313 rewardInfos = null;
    public Cmd_6323 campTaskInfos = null;
    public Cmd_6327 teamWantedInfos = null;
    public Cmd_6331 cangBaoInfos = null;
    /// <summary>
    /// Battle id of the pending reward quest fight. sendBattleOver sends the kill report only when
    /// the finished battle resolves to this id, and resets it to 0 first so the report goes out
    /// once.
    /// </summary>
    public int battleNPC = 0;
    public int collectTaskID = 0;
    public int collectBuildID = 0;
    /// <summary>
    /// Same one-shot role as battleNPC, for camp quest fights whose NPC is looked up in campNpcMap.
    /// </summary>
    public int campNpc = 0;

    /// <summary>
    /// Set by isDisPatchMonsterEvent to the conf of the accepted quest whose step type is 30, or to
    /// null when the accepted quest has another step type.
    /// </summary>
    public TaskConf currentCampTaskConf;
    public TaskConf currentRewardTaskConf;
    public TaskConf currentTeamWantedTaskConf;

    /// <summary>
    /// Snapshots of the last lists rendered by getTemplateListInfo. getTaskListId compares new
    /// lists against them so an accepted quest stays on the row it held before.
    /// </summary>
    public Cmd_6313 saveRewardInfos;
    public Cmd_6323 saveCampTaskInfos;

    /// <summary>
    /// Set through changeToOld, together with the monster id of the given fuben.
    /// </summary>
    private bool isOldFuben = false;
    private int oldFubenNpc = 0;


    /// <summary>
    /// Whole quest list from the last full-list reply. Each reply replaces it rather than merging
    /// into it, and it is the input for setMainTask, setSubTask and GetTaskInfo.
    /// </summary>
    private List<TaskInfo> allInfos = new List<TaskInfo>();
    /// <summary>
    /// Side quests only, rebuilt by setSubTask with started or finished ones moved ahead of the
    /// rest.
    /// </summary>
    public List<TaskInfo> subInfos = new List<TaskInfo>();

    /// <summary>
    /// Tab that getTemplateListInfo renders; that method can move it to another tab when the chosen
    /// one has nothing left. It also decides whether OnCmd_6317, EffectOver and popReward treat the
    /// last quest as a camp quest or a reward quest.
    /// </summary>
    private TASK_TYPE currentTask = TASK_TYPE.TASK_SUB;
    /// <summary>
    /// 菜单界面是否打开
    /// </summary>
    public bool isPanelShow = false;

    /// <summary>
    /// Minimum actor levels per feature, refreshed from the app-open config on every Instance
    /// access. They gate list requests and tab fallbacks, and stay 0, meaning no gate, while the
    /// config map is absent.
    /// </summary>
    public static int richangOpenLevel = 0;
    public static int xuangshangOpenLevel = 0;
    public static int campOpenLevel = 0;
    public static int zhixianOpenLevel = 0;
    public static int teamWantedOpenLevel = 0;

    /// <summary>
    /// One-shot flag: when set, the next InitMainTask clears it and runs HandleStoryClick instead
    /// of dispatching TASK_UPDATE.
    /// </summary>
    public bool isUI = false;

    /// <summary>
    /// The main quest shown on the main screen. Id -1 means none is chosen yet, and InitMainTask
    /// only announces ids above 0.
    /// </summary>
    private mainTaskInfo mainInfo = new mainTaskInfo(-1, Task_State.enable_apply);

    private bool isShowOneKeyUseGold = true;

    public bool IsShowOneKeyUseGold
    {
        get { return isShowOneKeyUseGold; }
        set { isShowOneKeyUseGold = value; }
    }

    public TASK_TYPE CurrentTask
    {
        get
        {
            return currentTask;
        }
        set
        {
            currentTask = value;
        }
    }

    public mainTaskInfo MainTaskInfo
    {
        get { return mainInfo; }
    }

    /// <summary>
    /// Private, so Instance is the only creator. Each permanent listener, for pushed task states,
    /// team wanted replies and cang bao replies, is added only if its command has no listener yet,
    /// so the handlers are not doubled.
    /// </summary>
    private TaskManager()
    {
        if (!SocketManager.HasCmdListener(6304))
        {
            SocketManager.AddCmdListener(6304, onCmd6304);
        }
        
        if (!SocketManager.HasCmdListener(6327))
        {
            SocketManager.AddCmdListener(6327, OnTeamWantedTaskBack);
        }
        if (!SocketManager.HasCmdListener(CmdConfig.CL_CS_YELLOW_BREAK))
        {
            SocketManager.AddCmdListener(CmdConfig.CL_CS_YELLOW_BREAK, OnCangBaoTaskBack);
        }
        // Sent during construction, so the first Instance access also requests the team wanted
        // list.
        applyTeamWantedTask();
    }
    /// <summary>
    /// Created on the first access to Instance.
    /// </summary>
    private static TaskManager instance = null;

    /// <summary>
    /// Last main quest state and id announced with GET_MAIN_TASK. InitMainTask and OnCmd_6303
    /// compare against them so the event fires only on a change.
    /// </summary>
    private Task_State lastMainTaskState = Task_State.enable_apply;

    private int lastMainTask = -1;

    /// <summary>
    /// Last reward and camp quest being claimed or completed. OnCmd_6306, OnCmd_6317 and EffectOver
    /// read their task_grade to pick graded rewards.
    /// </summary>
    private XuanShangInfo xuanshangInfo;

    private CampTaskInfo campInfo;

    /// <summary>
    /// Builds the singleton lazily. On each access it rereads the open levels from config entries
    /// 25, 30, 37, 16 and 89, taking the value of each entry's first condition; a key missing from
    /// the map leaves the old value in place.
    /// </summary>
    public static TaskManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TaskManager();
            }
            // If the config map is not loaded yet on an early access, the levels keep their
            // current values until a later access.
            if (ConfigManager.Instance.appOpenConfMap != null)
            {
                if (ConfigManager.Instance.appOpenConfMap.ContainsKey(25))
                {
                    richangOpenLevel = ConfigManager.Instance.appOpenConfMap[25].conditionList[0].value;
                }
                if (ConfigManager.Instance.appOpenConfMap.ContainsKey(30))
                {
                    xuangshangOpenLevel = ConfigManager.Instance.appOpenConfMap[30].conditionList[0].value;
                }
                if (ConfigManager.Instance.appOpenConfMap.ContainsKey(37))
                {
                    campOpenLevel = ConfigManager.Instance.appOpenConfMap[37].conditionList[0].value;
                }
                if (ConfigManager.Instance.appOpenConfMap.ContainsKey(16))
                {
                    zhixianOpenLevel = ConfigManager.Instance.appOpenConfMap[16].conditionList[0].value;
                }
                if (ConfigManager.Instance.appOpenConfMap.ContainsKey(89))
                {
                    teamWantedOpenLevel = ConfigManager.Instance.appOpenConfMap[89].conditionList[0].value;
                }
            }
            return instance;
        }
    }
    #region 任务异常补充
    /// <summary>
    /// 推送任务数据，用于异常补充，但不修改主界面
    /// </summary>
    /// <param name="e"></param>
    private void onCmd6304(BaseEvent e)
    {
        // Handles a state change pushed by the server: a uint task id followed by a uint state.
        SocketEvent pe = e as SocketEvent;
        ByteArray data = pe.Data;
        uint taskId = data.ReadUnsignedInt();
        uint state = data.ReadUnsignedInt();
        // The conf is used without a null check, so the pushed id is expected to exist in config.
        TaskConf conf = ConfigManager.Instance.getTaskByID((int)taskId);
        if (conf.taskType == (int)TASK_TYPE.TASK_MAIN)
        {
            // The server state is offset by two, so server state 0 becomes the Task_State numbered
            // 2, the same mapping setMainTask uses.
            Instance.MainTaskInfo.State = (Task_State)(2 + state);
            // GET_MAIN_TASK is raised here without updating lastMainTask or lastMainTaskState.
            DispatchEvent(new TaskEvent(TaskEvent.GET_MAIN_TASK, null, 0));
        }
        // Re-requests the list that owns this quest. The main screen changes only through the
        // main-quest branch above.
        changeTaskTipsState(taskId, state);
        // The toolbar refresh runs for every pushed state, whatever the quest type.
        Toolbar.Instance.ApplyTaskState();
    }
    /// <summary>
    /// Picks the list to refresh from the quest's configured type: main and side quests share the
    /// full list, while daily, reward and camp quests have their own. Id 0, an unknown id or any
    /// other type refreshes nothing, and state is never read.
    /// </summary>
    private void changeTaskTipsState(uint taskId = 0, uint state = 0)
    {
        if (taskId > 0)
        {
            TaskConf conf = ConfigManager.Instance.getTaskByID((int)taskId);
            if (conf != null)
            {
                switch (conf.taskType)
                {
                    case (int)TASK_TYPE.TASK_MAIN:
                    case (int)TASK_TYPE.TASK_SUB:
                        Instance.applyAlltask();
                        break;

                    case (int)TASK_TYPE.TASK_DIALY:
                        Instance.applyDialytask();
                        break;

                    case (int)TASK_TYPE.TASK_REWARD:
                        Instance.applyRewardtask();
                        break;

                    case (int)TASK_TYPE.TASK_CAMP:
                        Instance.applyCamptask();
                        break;
                }
            }
        }
    }

    #endregion

    #region NPC
    /// <summary>
    /// 发送战斗结束，主要是为处理猎人谷队长的问题，需要在服务器上报后，才能通告队伍导致传送
    /// </summary>
    /// <param name="fubenID">关卡ID</param>
    public void sendBattleOver(int fubenID)
    {
        // Turns the fuben id into the level key of npcBattleMap; see setCurrentLevelFuben.
        int tempLevel = setCurrentLevelFuben(fubenID);

        // A fuben with no mapped battle sends nothing.
        if (ConfigManager.Instance.npcBattleMap.ContainsKey(tempLevel))
        {
            int battleID = ConfigManager.Instance.npcBattleMap[tempLevel];

            //悬赏
            if (instance.battleNPC == battleID)
            {
                // The stored battle id must match before the kill report for the reward NPC is
                // sent. It is cleared first, so a repeat call for the same battle sends nothing.
                if (ConfigManager.Instance.rewardNpcMap.ContainsKey(battleID))
                {
                    instance.battleNPC = 0;
                    int npcID = ConfigManager.Instance.rewardNpcMap[battleID];
                    SocketManager.Send(CmdConfig.CL_CS_TASK_MONSTER_MSG, new object[] { npcID });
                }
            }

            //阵营
            if (instance.campNpc == battleID)
            {
                // campNpc follows the same one-shot rule. Both reports go out if both fields hold
                // this battle id.
                if (ConfigManager.Instance.campNpcMap.ContainsKey(battleID))
                {
                    instance.campNpc = 0;
                    int npcID = ConfigManager.Instance.campNpcMap[battleID];
                    SocketManager.Send(CmdConfig.CL_CS_TASK_MONSTER_MSG, new object[] { npcID });
                }
            }
        }
    }
    /// <summary>
    /// Replaces the third decimal digit with 0. For 12345, the string "12345" becomes "1245" after
    /// removing index 2 and "12045" after inserting "0", so 12045 is returned. An id with fewer
    /// than three digits makes Remove throw.
    /// </summary>
    private int setCurrentLevelFuben(int fubenId)
    {
        int holder = fubenId;
        string strFuben = holder.ToString();
        string strUid = strFuben.Remove(2, 1);
        string strValue = strUid.Insert(2, "0");
        return int.Parse(strValue);
    }

    public bool IsOldFuben
    {
        get
        {
            return isOldFuben;
        }
        set
        {
            isOldFuben = value;
        }
    }

    public int OldFubenNpc
    {
        get
        {
            return oldFubenNpc;
        }
        set
        {
            oldFubenNpc = value;
        }
    }

    /// <summary>
    /// Marks the next fight as an old fuben and records the monster id that FubenManager gives for
    /// this fuben.
    /// </summary>
    public void changeToOld(int fubenID)
    {
        IsOldFuben = true;
        OldFubenNpc = FubenManager.GetMonsterIdByFubenId(fubenID);
    }


    
    #endregion
    #region panel 相关

    /// <summary>
    /// Defaults to the daily tab, and falls back to side quests when the actor is below the daily
    /// open level. isPanelShow is set only on the daily path, and the task module is shown in every
    /// case.
    /// </summary>
    public void OpenTaskPage(TaskManager.TASK_TYPE t_type = TASK_TYPE.TASK_DIALY)
    {
        currentTask = t_type;
        if (t_type == TASK_TYPE.TASK_DIALY)
        {
            isPanelShow = true;
            // Reads Global.ActorInfo directly, so the actor must already be loaded.
            if (richangOpenLevel > Global.ActorInfo.Level)
            {
                currentTask = TASK_TYPE.TASK_SUB;
            }
        }
        ModuleManager.Show(ModuleEnum.UI_TASK);
    }

    /// <summary>
    /// 实时刷新的方法
    /// </summary>
    private void HandleAllTask()
    {
        // Nothing is recomputed in a battle scene. allInfos has already been stored by the caller,
        // but the main and side selections wait for the next reply that arrives outside battle.
        if (SceneManager.Instance.SceneType == SceneEnum.BATTLE)
        {
            return;
        }
        // Order matters: setMainTask must choose mainInfo before InitMainTask checks its level
        // gate and compares it with the last announced id and state.
        setMainTask();
        setSubTask();
        DispatchEvent(new TaskEvent(TaskEvent.SUB_TASK_UPDATE));

        InitMainTask();
        DispatchEvent(new TaskEvent(TaskEvent.MAIN_TASK_UPDATE));
    }

    /// <summary>
    /// 日常任务数据
    /// </summary>
    private void HandleDialy()
    {
        DispatchEvent(new TaskEvent(TaskEvent.TASK_UPDATE));
    }

    /// <summary>
    /// 悬赏任务数据
    /// </summary>
    private void HandleReward()
    {
        DispatchEvent(new TaskEvent(TaskEvent.TASK_UPDATE));
    }
    #endregion

    #region 任务数据筛选
    private void setMainTask()
    {
        // With no quests, or no main quest in the list, the configured first quest becomes
        // current. It is receivable only if the actor's level allows it.
        if (allInfos == null || allInfos.Count == 0 || !containMian())
        {
            mainInfo.Id = ConfigManager.Instance.firstTask.taskID;
            mainInfo.State = Task_State.enable_apply;
            if (Global.ActorInfo != null)
            {
                if (ConfigManager.Instance.canReceiveByLevel((int)Global.ActorInfo.Level, mainInfo.Id))
                {
                    mainInfo.State = Task_State.able_apply;
                }
            }
        }
        else
        {
            List<TaskInfo> temp = new List<TaskInfo>();
            // The first open main quest in list order wins. A state-0 quest whose step type is 1
            // is a talk step: its completion is reported to its submit NPC at once, and the method
            // returns without touching mainInfo.State. Quests in state 0 or 1 take the offset
            // state. Finished quests (state 2) are collected for the search below.
            for (int i = 0; i < allInfos.Count; i++)
            {
                TaskInfo info = allInfos[i];
                if (info.task_type == (int)TASK_TYPE.TASK_MAIN)
                {
                    if (info.state == 0 && ConfigManager.Instance.taskStepType((int)info.task_id) == 1)
                    {
                        if (Global.IsDebug)
                        {
                            Debug.Log(LanguageXml.GetLanguage("主线对话任务状态是0"));
                        }
                        mainInfo.Id = (int)info.task_id;
                        // Instance and this are the same object once the singleton exists.
                        Instance.updateTaskCompleted(mainInfo.Id, ConfigManager.Instance.taskSetNpcId(mainInfo.Id));
                        return;
                    }
                    else if (info.state == 0 || info.state == 1)
                    {
                        mainInfo.Id = (int)info.task_id;
                        mainInfo.State = (Task_State)(2 + info.state);
                        return;
                    }
                    else if (info.state == 2)
                    {
                        temp.Add(info);
                    }
                }
            }

            // Config main quests unlocked at the actor's level, minus every one the server reports
            // finished. The backward loop keeps the indexes valid while entries are removed.
            List<TaskConf> allMainTask = ConfigManager.Instance.getAllMainTaskbyLevel((int)Global.ActorInfo.Level);

            for (int i = allMainTask.Count - 1; i >= 0; i--)
            {
                TaskConf tempConf = allMainTask[i];
                for (int j = 0; j < temp.Count; j++)
                {
                    TaskInfo tempInfo = temp[j];
                    if (tempConf.taskID == tempInfo.task_id)
                    {
                        allMainTask.Remove(tempConf);
                    }
                }
            }
            // Every level-unlocked main quest is finished, so the next quest of the finished quest
            // whose next id is not itself finished becomes current. With A→B and B→C both
            // finished, A is skipped because B is finished, and C becomes current.
            if (allMainTask.Count <= 0)
            {
                List<TaskConf> tempConfs = convertInfoToConf(temp);

                for (int i = 0; i < tempConfs.Count; i++)
                {
                    if (assertNoFinishMainTask(tempConfs, tempConfs[i]))
                    {
                        mainInfo.Id = tempConfs[i].nextTaskID;
                        mainInfo.State = Task_State.enable_apply;
                        if (ConfigManager.Instance.canReceiveByLevel((int)Global.ActorInfo.Level, mainInfo.Id))
                        {
                            mainInfo.State = Task_State.able_apply;
                        }
                        return;
                    }
                }
            }
            else if (allMainTask.Count == 1)
            {
                mainInfo.Id = allMainTask[0].taskID;
                mainInfo.State = Task_State.enable_apply;
                if (ConfigManager.Instance.canReceiveByLevel((int)Global.ActorInfo.Level, mainInfo.Id))
                {
                    mainInfo.State = Task_State.able_apply;
                }
            }
            else
            {
                // Several quests remain: the first one for which Fun2 finds another entry that is
                // neither itself nor its predecessor becomes current.
                for (int i = 0; i < allMainTask.Count; i++)
                {
                    if (Fun2(allMainTask, allMainTask[i]))
                    {
                        mainInfo.Id = allMainTask[i].taskID;
                        mainInfo.State = Task_State.enable_apply;
                        if (ConfigManager.Instance.canReceiveByLevel((int)Global.ActorInfo.Level, mainInfo.Id))
                        {
                            mainInfo.State = Task_State.able_apply;
                        }
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds subInfos from allInfos, then moves entries with state 1 or more to the front.
    /// Collecting backwards and inserting each at index 0 reverses the order twice, so it is kept:
    /// [a0, b1, c2, d0] gives tempList [c, b] and leaves [a, d], which becomes [c, a, d] and
    /// finally [b, c, a, d].
    /// </summary>
    public void setSubTask()
    {
        subInfos.Clear();
        for (int i = 0; i < allInfos.Count; i++)
        {
            TaskInfo info = allInfos[i];
            if (info.task_type == (int)TASK_TYPE.TASK_SUB)
            {
                subInfos.Add(info);
            }
        }

        List<TaskInfo> tempList = new List<TaskInfo>();

        for (int i = subInfos.Count - 1; i >= 0; i--)
        {
            TaskInfo tempInfo = subInfos[i];
            if (subInfos[i].state >= 1)
            {
                tempList.Add(tempInfo);
                subInfos.Remove(tempInfo);
            }

        }

        for (int i = 0; i < tempList.Count; i++)
        {
            subInfos.Insert(0, tempList[i]);
        }
    }

    /// <summary>
    /// 根据任务配置id获取任务信息
    /// </summary>
    /// <param name="taskId">任务配置id</param>
    /// <returns></returns>
    public TaskInfo GetTaskInfo(int taskId)
    {
        foreach (TaskInfo info in allInfos)
        {
            if (info.task_id == taskId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true as soon as one entry differs from task in id and is also not task's lastTaskID.
    /// A list holding only task and its predecessor gives false, and so does an empty list.
    /// </summary>
    private bool Fun2(List<TaskConf> conf, TaskConf task)
    {
        for (int i = 0; i < conf.Count; i++)
        {
            if (task.taskID != conf[i].taskID && task.lastTaskID != conf[i].taskID)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True when task's next quest is not among confs, that is, when task is the last finished link
    /// of its chain in the list.
    /// </summary>
    private bool assertNoFinishMainTask(List<TaskConf> confs, TaskConf task)
    {
        int nextTaskId = task.nextTaskID;
        for (int i = 0; i < confs.Count; i++)
        {
            if (confs[i].taskID == nextTaskId)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// True if any fetched quest is a main quest, whatever its state.
    /// </summary>
    private bool containMian()
    {
        for (int i = 0; i < allInfos.Count; i++)
        {
            TaskInfo info = allInfos[i];
            if (info.task_type == (int)TASK_TYPE.TASK_MAIN)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Looks up each info's config and drops infos with no config, so the result can be shorter
    /// than the input.
    /// </summary>
    private List<TaskConf> convertInfoToConf(List<TaskInfo> info)
    {
        List<TaskConf> confs = new List<TaskConf>();
        for (int i = 0; i < info.Count; i++)
        {
            TaskConf conf = ConfigManager.Instance.getTaskByID((int)info[i].task_id);
            if (conf != null)
            {
                confs.Add(conf);
            }
        }
        return confs;
    }

    #endregion

    #region 组装

    /// <summary>
    /// 获取任务显示数据
    /// </summary>
    /// <returns></returns>
    public List<TaskTemplateInfo> getTemplateListInfo()
    {
        // Builds display rows for the tab in currentTask. While the panel is shown and the tab is
        // not side quests, an empty tab hands over first: an empty daily list goes to reward, then
        // camp, then side quests; a reward tab with none left goes to camp, then side quests; a
        // camp tab with none left goes to side quests. Reward and camp are chosen only when their
        // remaining count is above 0 and the level reaches xuangshangOpenLevel.
        List<TaskTemplateInfo> tlist = new List<TaskTemplateInfo>();

        if (isPanelShow && currentTask != TASK_TYPE.TASK_SUB)
        {
            if (currentTask == TASK_TYPE.TASK_DIALY)
            {
                if (dialyInfos != null)
                {
                    if (dialyInfos.list.Count == 0)
                    {
                        if (rewardInfos != null && rewardInfos.left_task_finish > 0 && Global.ActorInfo.Level >= xuangshangOpenLevel)
                        {
                            currentTask = TASK_TYPE.TASK_REWARD;
                        }
                        else if (campTaskInfos != null && campTaskInfos.left_task_finish > 0 && Global.ActorInfo.Level >= xuangshangOpenLevel)
                        {
                            currentTask = TASK_TYPE.TASK_CAMP;
                        }
                        else
                        {
                            currentTask = TASK_TYPE.TASK_SUB;
                        }
                    }
                }
            }
            else if (currentTask == TASK_TYPE.TASK_REWARD)
            {
                if (rewardInfos != null)
                {
                    if (rewardInfos.left_task_finish == 0)
                    {
                        if (campTaskInfos != null && campTaskInfos.left_task_finish > 0 && Global.ActorInfo.Level >= xuangshangOpenLevel)
                        {
                            currentTask = TASK_TYPE.TASK_CAMP;
                        }
                        else
                        {
                            currentTask = TASK_TYPE.TASK_SUB;
                        }
                    }
                }
            }
            else if (currentTask == TASK_TYPE.TASK_CAMP)
            {
                if (campTaskInfos != null)
                {
                    if (campTaskInfos.left_task_finish == 0)
                    {
                        currentTask = TASK_TYPE.TASK_SUB;
                    }
                }
            }
        }

        // The first TaskTemplateInfo argument repeats the tab's TASK_TYPE value (2, 3, 4 or 7),
        // and the second is the row index within the source list.
        switch (currentTask)
        {
            case TASK_TYPE.TASK_SUB:
                {
                    if (subInfos == null)
                    {
                        return null;
                    }
                    for (int i = 0; i < subInfos.Count; i++)
                    {
                        TaskConf conf = ConfigManager.Instance.getTaskByID((int)subInfos[i].task_id);
                        string str = string.Empty;

                        // Each of states 0 and 1 has its own localized label, and every state
                        // above 1 shares a third one.
                        if (subInfos[i].state == 0)
                        {
                            str = LanguageXml.GetLanguage("前 往");
                        }
                        else if (subInfos[i].state == 1)
                        {
                            str = LanguageXml.GetLanguage("领 取");
                        }
                        else
                        {
                            str = LanguageXml.GetLanguage("完 成");
                        }

                        // Any exception while building a row, such as a missing conf or a step
                        // parameter that does not parse, is swallowed and that row is skipped.
                        try
                        {
                            // Only the required amount from taskStateNow is shown here; the
                            // current amount comes from para2.
                            int[] a = taskStateNow(conf, (int)subInfos[i].para1);

                            // rewardItem is split on '/' into one string per reward entry for the
                            // row.
                            string[] tempb = conf.rewardItem.Split(SplitC);
                            List<string> tempList = new List<string>();
                            for (int j = 0; j < tempb.Length; j++)
                            {
                                tempList.Add(tempb[j]);
                            }

                            tlist.Add(new TaskTemplateInfo(2, i, conf.iconID, conf.taskName, conf.taskDesition, tempList, a[1], (int)subInfos[i].para2, str, (int)(subInfos[i].state), 0, conf));
                        }
                        catch
                        {
                        }
                    }

                    // Rows with state 1 come first, then state 2, then the rest; see taskInfoSort.
                    tlist.Sort(taskInfoSort);
                    break;
                }

            case TASK_TYPE.TASK_DIALY:
                {
                    if (dialyInfos == null)
                    {
                        return null;
                    }

                    for (int i = 0; i < dialyInfos.list.Count; i++)
                    {
                        TaskConf conf = ConfigManager.Instance.getTaskByID(dialyInfos.list[i].id);

                        // A daily quest with the time-recovery step type never gets a row.
                        if (conf.stepType == (int)TASK_STEPTYPE.P_timeRecovery)
                        {
                            continue;
                        }

                        string str = string.Empty;

                        if (dialyInfos.list[i].status == 0)
                        {
                            str = LanguageXml.GetLanguage("前 往");
                        }
                        else if (dialyInfos.list[i].status == 1)
                        {
                            str = LanguageXml.GetLanguage("领 取");
                        }
                        else
                        {
                            str = LanguageXml.GetLanguage("完 成");
                        }

                        try
                        {
                            // For daily rows both values come from taskStateNow, so the current
                            // amount is capped at the required one.
                            int[] a = taskStateNow(conf, dialyInfos.list[i].cur_num);
                            string[] temp = conf.rewardItem.Split(SplitC);
                            List<string> tempList = new List<string>();
                            for (int j = 0; j < temp.Length; j++)
                            {
                                tempList.Add(temp[j]);
                            }
                            tlist.Add(new TaskTemplateInfo(3, i, conf.iconID, conf.taskName, conf.taskDesition, tempList, a[1], a[0], str, dialyInfos.list[i].status, 0, conf));
                        }
                        catch
                        {
                        }
                    }
                    tlist.Sort(taskInfoSort);
                    break;
                }

            case TASK_TYPE.TASK_REWARD:
                {
                    if (rewardInfos == null)
                    {
                        return null;
                    }

                    // Reordered against the previous snapshot so an accepted quest keeps its row.
                    // These rows are not sorted by taskInfoSort.
                    List<XuanShangInfo> temp = getTaskListId(rewardInfos.list);

                    for (int i = 0; i < temp.Count; i++)
                    {
                        XuanShangInfo info = temp[i];

                        string str = string.Empty;

                        // Status 0 offers accept, statuses 1 and 3 show no label, and status 2 or
                        // any other value shows claim.
                        switch (info.accept_status)
                        {
                            case 0:
                                str = LanguageXml.GetLanguage("接 受");
                                break;
                            case 1:
                                str = string.Empty;
                                break;
                            case 2:
                                str = LanguageXml.GetLanguage("领取");
                                break;
                            case 3:
                                str = string.Empty;
                                break;
                            default:
                                str = LanguageXml.GetLanguage("领取");
                                break;
                        }

                        try
                        {
                            TaskConf conf = ConfigManager.Instance.getTaskByID(temp[i].task_id);
                            int[] a = taskStateNow(conf, info.cur_num);
                            // With show false, popReward only returns the reward string. Because
                            // currentTask is the reward tab here, it picks the reward for the
                            // quest's grade.
                            string[] tempb = popReward(info, false).Split(SplitC);
                            List<string> tempList = new List<string>();
                            for (int j = 0; j < tempb.Length; j++)
                            {
                                tempList.Add(tempb[j]);
                            }
                            // task_grade is passed along so the row can carry the quest's grade.
                            tlist.Add(new TaskTemplateInfo(4, i, conf.iconID, conf.taskName, conf.taskDesition, tempList, a[1], a[0], str, info.accept_status, info.task_grade, conf));
                        }
                        catch
                        {
                        }
                    }
                    // The list just rendered becomes the reference order for the next call.
                    saveRewardInfos = rewardInfos;
                    break;
                }
            case TASK_TYPE.TASK_CAMP:
                {
                    if (campTaskInfos == null)
                    {
                        return null;
                    }

                    List<CampTaskInfo> temp = getTaskListId(campTaskInfos.list);

                    for (int i = 0; i < temp.Count; i++)
                    {
                        CampTaskInfo info = temp[i];

                        string str = string.Empty;

                        switch (info.accept_status)
                        {
                            case 0:
                                str = LanguageXml.GetLanguage("接 受");
                                break;
                            case 1:
                                str = string.Empty;
                                break;
                            case 2:
                                str = LanguageXml.GetLanguage("领取");
                                break;
                            case 3:
                                str = string.Empty;
                                break;
                            default:
                                str = LanguageXml.GetLanguage("领取");
                                break;
                        }

                        TaskConf conf = ConfigManager.Instance.getTaskByID(temp[i].task_id);
                        int[] a = taskStateNow(conf, info.cur_num);
                        // Same graded reward lookup as the reward tab, through the camp overload
                        // of popReward.
                        string[] tempb = popReward(info, false).Split(SplitC);
                        List<string> tempList = new List<string>();
                        for (int j = 0; j < tempb.Length; j++)
                        {
                            tempList.Add(tempb[j]);
                        }
                        tlist.Add(new TaskTemplateInfo(7, i, conf.iconID, conf.taskName, conf.taskDesition, tempList, a[1], a[0], str, info.accept_status, info.task_grade, conf));
                    }
                    saveCampTaskInfos = campTaskInfos;
                    break;
                }
        }

        return tlist;
    }
    /// <summary>
    /// Uses the saved snapshot as the reference order, falling back to the current camp list on
    /// first use. It finds the first quest whose saved index i differs from its index j in saveList
    /// while its status is 1 or 2, swaps it back to index i and returns, so at most one row moves
    /// per call. With saved [X, Y, Z], new [Y, X, Z] and X accepted, X returns to index 0. The list
    /// is changed in place.
    /// </summary>
    List<CampTaskInfo> getTaskListId(List<CampTaskInfo> saveList)
    {
        if (saveCampTaskInfos == null)
        {
            saveCampTaskInfos = campTaskInfos;
        }

        if (saveList != null)
        {
            for (int i = 0; i < saveCampTaskInfos.list.Count; i++)
            {
                for (int j = 0; j < saveList.Count; j++)
                {
                    if (saveCampTaskInfos.list[i].task_id == saveList[j].task_id)
                    {
                        if (saveList[j].accept_status == 1 || saveList[j].accept_status == 2)
                        {
                            if (i != j)
                            {
                                CampTaskInfo temp = saveList[j];
                                saveList[j] = saveList[i];
                                saveList[i] = temp;
                                return saveList;
                            }
                        }
                    }
                }
            }
        }
        return saveList;
    }

    /// <summary>
    /// Reward-quest twin of the camp overload above, with the same single-swap rule applied against
    /// saveRewardInfos.
    /// </summary>
    List<XuanShangInfo> getTaskListId(List<XuanShangInfo> saveList = null)
    {
        if (saveRewardInfos == null)
        {
            saveRewardInfos = rewardInfos;
        }

        if (saveList != null)
        {
            for (int i = 0; i < saveRewardInfos.list.Count; i++)
            {
                for (int j = 0; j < saveList.Count; j++)
                {
                    if (saveRewardInfos.list[i].task_id == saveList[j].task_id)
                    {
                        if (saveList[j].accept_status == 1 || saveList[j].accept_status == 2)
                        {
                            if (i != j)
                            {
                                XuanShangInfo temp = saveList[j];
                                saveList[j] = saveList[i];
                                saveList[i] = temp;
                                return saveList;
                            }
                        }
                    }
                }
            }
        }
        return saveList;
    }

    /// <summary>
    /// Puts state 1 before everything else and state 2 next. For rows of equal rank it returns -1
    /// when the first row's task id is higher, and otherwise 0.
    /// </summary>
    private int taskInfoSort(TaskTemplateInfo info1, TaskTemplateInfo info2)
    {
        if (info1.state == 1 && info2.state != 1)
        {
            return -1;
        }
        if (info1.state != 1 && info2.state == 1)
        {
            return 1;
        }

        if (info1.state == 2 && info2.state != 2)
        {
            return -1;
        }
        if (info1.state != 2 && info2.state == 2)
        {
            return 1;
        }

        if (info1.conf.taskID > info2.conf.taskID)
        {
            return -1;
        }
        return 0;

    }

    /// <summary>
    /// Returns {current, required} for a quest's progress, with current capped at required.
    /// Counting step types read the count after '#' when one is present: stepParameter "1001#5"
    /// with progress 7 gives {5, 5}, and "5" with progress 3 gives {3, 5}.
    /// </summary>
    private int[] taskStateNow(TaskConf conf, int progress)
    {
        int[] a = new int[2];
        switch (conf.stepType)
        {
            case (int)TASK_STEPTYPE.P_NpcmonsterKill:
            case (int)TASK_STEPTYPE.P_monsterKill:
            case (int)TASK_STEPTYPE.P_missionWorkComplete:
            case (int)TASK_STEPTYPE.P_CopyXsec:
            case (int)TASK_STEPTYPE.P_XsecCollect:
                {
                    int needProgress = 0;
                    // Counting step types take the text after the first '#' when one is present,
                    // and otherwise parse the whole parameter.
                    if (conf.stepParameter.Contains(SplitA.ToString()))
                    {
                        needProgress = int.Parse(conf.stepParameter.Split(SplitA)[1]);
                    }
                    else
                    {
                        needProgress = int.Parse(conf.stepParameter);
                    }
                    a[0] = progress;
                    a[1] = needProgress; break;
                }
            // Progress for the level step type is the actor's current level, not the value passed
            // in.
            case (int)TASK_STEPTYPE.P_player_LV:
                {
                    a[0] = (int)Global.ActorInfo.Level;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case (int)TASK_STEPTYPE.P_phantomRefining:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case (int)TASK_STEPTYPE.P_playerMonsterKill:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case (int)TASK_STEPTYPE.P_playerCollect:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case (int)TASK_STEPTYPE.P_CopyExit:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            // This step type requires a '#' in its parameter, because the count is read from index
            // 1 of the split.
            case (int)TASK_STEPTYPE.P_yellowpackComplete:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter.Split(TaskManager.SplitA)[1]); break;
                }
            case (int)TASK_STEPTYPE.P_PKhave:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case (int)TASK_STEPTYPE.P_phantomComposite:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case 29:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            // Guide and client-side steps, like any unlisted type, are single actions with a
            // required count of 1.
            case (int)TASK_STEPTYPE.P_Guide_Reverse:
                {
                    a[0] = progress;
                    a[1] = 1; break;
                }
            case (int)TASK_STEPTYPE.Client_Enterscene:
                {
                    a[0] = progress;
                    a[1] = 1; break;
                }
            case (int)TASK_STEPTYPE.Client_Collect:
                {
                    a[0] = progress;
                    a[1] = 1; break;
                }
            case (int)TASK_STEPTYPE.CAMP_BUILD_TASK:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            case (int)TASK_STEPTYPE.VOCATION_GRADE:
                {
                    a[0] = progress;
                    a[1] = int.Parse(conf.stepParameter); break;
                }
            default: { a[0] = progress; a[1] = 1; break; }
        }

        // Caps current at required so the shown progress never exceeds the target.
        if (a[0] >= a[1])
        {
            a[0] = a[1];
        }

        return a;
    }

    #endregion

    #region 向主界面派发信息

    /// <summary>
    /// Upgrades a level-locked main quest to receivable once the actor's level allows it; other
    /// states pass through unchanged. GET_MAIN_TASK fires when the id differs from the last
    /// announced one, or, for the same id, when the state differs. An id of 0 or less never fires.
    /// Then either the pending isUI click runs or TASK_UPDATE is dispatched.
    /// </summary>
    public void InitMainTask()
    {
        switch (mainInfo.State)
        {
            case Task_State.enable_apply:
                {
                    if (ConfigManager.Instance.canReceiveByLevel((int)Global.ActorInfo.Level, mainInfo.Id))
                    {
                        mainInfo.State = Task_State.able_apply;
                    }
                    break;
                }
            case Task_State.able_apply: break;
            case Task_State.already_apply: break;
            case Task_State.finish_no_reward: break;
            case Task_State.finished: break;
        }
        if (mainInfo.Id > 0)
        {
            // When only the id changes, lastMainTaskState keeps its earlier value, and later state
            // comparisons use that value.
            if (lastMainTask != mainInfo.Id)
            {
                lastMainTask = mainInfo.Id;
                DispatchEvent(new TaskEvent(TaskEvent.GET_MAIN_TASK, null, 0));
            }
            else if (lastMainTaskState != mainInfo.State)
            {
                lastMainTaskState = mainInfo.State;
                DispatchEvent(new TaskEvent(TaskEvent.GET_MAIN_TASK, null, 0));
            }
        }

        if (isUI)
        {
            isUI = false;
            HandleStoryClick();
        }
        else
        {
            DispatchEvent(new TaskEvent(TaskEvent.TASK_UPDATE));
        }

    }
    #endregion

    #region 全部任务 6300

    /// <summary>
    /// 获取全部任务数据
    /// </summary>
    public void applyAlltask()
    {
        // The reply handler is registered just before sending and removes itself after use. The
        // reply carries the full quest list.
        SocketManager.AddCmdListener(CmdConfig.LC_SC_ALL_TASK_MSG, OnCmd_6301);
        SocketManager.Send(CmdConfig.CL_CS_ALL_TASK_MSG);
    }

    void OnCmd_6301(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        Cmd_6301 info = new Cmd_6301(pe.Data);
        List<TaskInfo> taskInfos = info.TaskList;
        // Replaces the stored list outright, then recomputes the main and side quests.
        allInfos = taskInfos;
        HandleAllTask();
        // Removed only after the list has been processed.
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_ALL_TASK_MSG, OnCmd_6301);
    }

    #endregion

    #region 接受任务  6302

    /// <summary>
    /// Asks the server to accept a quest; OnCmd_6303 handles the reply.
    /// </summary>
    public void receiveTaskById(int taskID)
    {
        SocketManager.AddCmdListener(CmdConfig.LC_SC_TASK_RECEIVE, OnCmd_6303);
        SocketManager.Send(CmdConfig.CL_CS_TASK_RECEIVE, new object[] { taskID });
    }

    void OnCmd_6303(BaseEvent e)
    {
        // Unsubscribes before parsing, unlike most handlers here.
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_TASK_RECEIVE, OnCmd_6303);
        SocketEvent pe = e as SocketEvent;
        Cmd_6303 info = new Cmd_6303(pe.Data);

        // ret 0 means success, and the reply's type decides what is refreshed. A success for any
        // other type does nothing further.
        if (info.ret == 0)
        {
            if (info.type == (uint)TaskManager.TASK_TYPE.TASK_MAIN)
            {
                recvTaskAnimator();
                // A talk-step main quest is completed right after acceptance by reporting it to
                // its submit NPC. Any other main quest is marked accepted locally, without waiting
                // for a new list.
                if (IsTaskIsDialogue())
                {
                    updateTaskCompleted(MainTaskInfo.Id, ConfigManager.Instance.taskSetNpcId(MainTaskInfo.Id));
                }
                else
                {
                    mainInfo.State = Task_State.already_apply;
                }

                // MAIN_TASK_UPDATE is dispatched on every successful main accept; GET_MAIN_TASK
                // below fires only on a change, using the same rule as InitMainTask.
                DispatchEvent(new TaskEvent(TaskEvent.MAIN_TASK_UPDATE));
                if (mainInfo.Id > 0)
                {
                    if (lastMainTask != mainInfo.Id)
                    {
                        lastMainTask = mainInfo.Id;
                        DispatchEvent(new TaskEvent(TaskEvent.GET_MAIN_TASK, null, 0));
                    }
                    else if (lastMainTaskState != mainInfo.State)
                    {
                        lastMainTaskState = mainInfo.State;
                        DispatchEvent(new TaskEvent(TaskEvent.GET_MAIN_TASK, null, 0));
                    }
                }
            }
            else if (info.type == (uint)TaskManager.TASK_TYPE.TASK_REWARD)
            {
                // Reward and camp accepts play the effect on the next frame, then re-request their
                // list.
                Main.RunInNextFrame(recvTaskAnimator);
                applyRewardtask();
            }
            else if (info.type == (uint)TaskManager.TASK_TYPE.TASK_CAMP)
            {
                Main.RunInNextFrame(recvTaskAnimator);
                applyCamptask();
            }
        }
        else
        {
            // Error codes 1 to 5 each show their own localized popup; any other code shows
            // nothing.
            switch (info.ret)
            {
                case 1:
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经接取"), 1.5f);
                        break;
                    }
                case 2:
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已经完成"), 1.5f);
                        break;
                    }
                case 3:
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("接取条件不符合"), 1.5f);
                        break;
                    }
                case 4:
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("前置任务未完成"), 1.5f);
                        break;
                    }
                case 5:
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("失败"), 1.5f);
                        break;
                    }
            }
        }


    }

    #endregion

    #region 领取任务  6305

    /// <summary>
    /// cmdid:6305 领取任务
    /// </summary>
    /// <param name="taskID">任务ID</param>
    public void getTaskReward(int taskID)
    {
        SocketManager.AddCmdListener(CmdConfig.LC_SC_TASK_REWARD, OnCmd_6306);
        SocketManager.Send(CmdConfig.CL_CS_TASK_REWARD, new object[] { taskID });
    }

    /// <summary>
    /// The sound plays before ret is checked, so a failed claim plays it too.
    /// </summary>
    void OnCmd_6306(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        Cmd_6306 info = new Cmd_6306(pe.Data);

        SingletonInstance<SoundManager>.Instance.Play(307001);
        if (info.ret == 0)
        {
            // mainTaskRewardID defaults to the current main quest. It is overwritten with the
            // claimed id for daily and other types, and popReward reads it later.
            mainTaskRewardID = mainInfo.Id;
            completeOver = true;
            TaskConf conf = ConfigManager.Instance.getTaskByID((int)info.task_id);

            // Reward and camp claims look up the stored entry for the claimed id. A grade above 0
            // picks the graded item set from itemDic; otherwise the plain rewardItem is shown.
            // Each branch then re-requests its own list.
            switch ((TASK_TYPE)conf.taskType)
            {
                case TaskManager.TASK_TYPE.TASK_DIALY:
                    {
                        PopGetItem.ShowPopItem(conf.rewardItem);
                        mainTaskRewardID = (int)info.task_id;
                        applyDialytask();
                        break;
                    }
                case TaskManager.TASK_TYPE.TASK_REWARD:
                    {
                        // The entry stays in xuanshangInfo so a later EffectOver can show its
                        // reward.
                        xuanshangInfo = rewardInfos.getXuanShangInfo((int)info.task_id);
                        if (xuanshangInfo.task_grade > 0)
                        {
                            PopGetItem.ShowPopItem(conf.itemDic[TaskConf.GetTaskGrade(xuanshangInfo.task_grade)]);
                        }
                        else
                        {
                            PopGetItem.ShowPopItem(conf.rewardItem);
                        }
                        applyRewardtask();
                        break;
                    }
                case TaskManager.TASK_TYPE.TASK_CAMP:
                    {
                        campInfo = campTaskInfos.getCampTaskInfo((int)info.task_id);
                        if (campInfo.task_grade > 0)
                        {
                            PopGetItem.ShowPopItem(conf.itemDic[TaskConf.GetTaskGrade(campInfo.task_grade)]);
                        }
                        else
                        {
                            PopGetItem.ShowPopItem(conf.rewardItem);
                        }
                        applyCamptask();
                        break;
                    }
                default:
                    {
                        PopGetItem.ShowPopItem(conf.rewardItem);
                        mainTaskRewardID = (int)info.task_id;
                        applyAlltask();
                        break;
                    }
            }
        }
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_TASK_REWARD, OnCmd_6306);
    }

    #endregion

    #region 触发对话 6307

    /// <summary>
    /// Reports a talk step as done at the given NPC. No reply handler is registered here.
    /// </summary>
    public void updateTaskCompleted(int taskID, int npcID)
    {
        SocketManager.Send(CmdConfig.CL_CS_TASK_NPC_COMPTED, new object[] { taskID, npcID });
    }

    #endregion

    #region 日常任务 6310 6311

    public void applyDialytask()
    {
        // Below the daily open level, or before the actor exists, no request is sent and
        // dialyInfos keeps its old value.
        if (Global.ActorInfo != null && Global.ActorInfo.Level >= richangOpenLevel)
        {
            SocketManager.AddCmdListener(CmdConfig.LC_SC_ACCESS_TASK, OnCmd_6311);
            SocketManager.Send(CmdConfig.CL_CS_ACCESS_TASK);
        }
    }

    void OnCmd_6311(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        // A fresh Cmd_6311 replaces the previous daily data.
        dialyInfos = new Cmd_6311(pe.Data);

        List<diatask> tempList = new List<diatask>();

        // Moves started or finished daily entries (status 1 or more) to the front and keeps their
        // relative order, the same reordering setSubTask does.
        for (int i = dialyInfos.list.Count - 1; i >= 0; i--)
        {
            diatask tempInfo = dialyInfos.list[i];
            if (dialyInfos.list[i].status >= 1)
            {
                tempList.Add(tempInfo);
                dialyInfos.list.Remove(tempInfo);
            }

        }
        for (int i = 0; i < tempList.Count; i++)
        {
            dialyInfos.list.Insert(0, tempList[i]);
        }

        // TASK_UPDATE is raised before the daily-specific event.
        HandleDialy();
        DispatchEvent(new TaskEvent(TaskEvent.DIALY_TASK_UPDATE));
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_ACCESS_TASK, OnCmd_6311);
    }
    #endregion

    #region 悬赏任务 6312 6313

    /// <summary>
    /// requsest reward task list
    /// </summary>
    public void applyRewardtask()
    {
        // Gated by xuangshangOpenLevel in the same way the daily request is gated.
        if (Global.ActorInfo != null && Global.ActorInfo.Level >= xuangshangOpenLevel)
        {
            SocketManager.AddCmdListener(CmdConfig.LC_SC_XUANSHANG_FLUSH, OnCmd_6313);
            SocketManager.Send(CmdConfig.CL_CS_XUANSHANG_FLUSH);
        }
    }
    /// <summary>
    /// got reward task
    /// </summary>
    /// <param name="e"></param>
    void OnCmd_6313(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        rewardInfos = new Cmd_6313(pe.Data);

        // After listeners refresh, isDisPatchMonsterEvent checks the new list for an accepted kill
        // quest.
        HandleReward();
        DispatchEvent(new TaskEvent(TaskEvent.REWARD_TASK_UPDATE));
        isDisPatchMonsterEvent(TASK_TYPE.TASK_REWARD);
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_XUANSHANG_FLUSH, OnCmd_6313);
    }


    #endregion

    #region 刷新 6314 6315

    /// <summary>
    /// 刷新
    /// </summary>
    public void flushRewardtask()
    {
        // Asks the server to reroll the reward list. The reply carries only a result byte.
        SocketManager.AddCmdListener(CmdConfig.LC_SC_FLUSH_XUANSHANG, OnCmd_6315);
        SocketManager.Send(CmdConfig.CL_CS_FLUSH_XUANSHANG);
    }

    void OnCmd_6315(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        // The payload is copied into a fresh ByteArray before the result byte is read. On 0 the
        // new list is fetched.
        ByteArray data = new ByteArray();
        data.WriteBytes(pe.Data, 0);
        int ret = (int)data.ReadUnsignedByte();
        if (ret == 0)
        {
            applyRewardtask();
        }
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_FLUSH_XUANSHANG, OnCmd_6315);
    }

    #endregion

    #region 完成悬赏、阵营 6316  6317

    /// <summary>
    /// Stores the quest so OnCmd_6317 and EffectOver can find its grade, then asks to finish it at
    /// once. Reward and camp quests share this request and its reply.
    /// </summary>
    public void rewardTaskCompolete(XuanShangInfo info)
    {
        xuanshangInfo = info;
        TaskConf conf = ConfigManager.Instance.getTaskByID(info.task_id);
        SocketManager.AddCmdListener(CmdConfig.LC_SC_USE_YUANBAO, OnCmd_6317);
        SocketManager.Send(CmdConfig.CL_CS_USE_YUANBAO, new object[] { info.task_id });
    }

    public void campTaskCompolete(CampTaskInfo info)
    {
        campInfo = info;
        SocketManager.AddCmdListener(CmdConfig.LC_SC_USE_YUANBAO, OnCmd_6317);
        SocketManager.Send(CmdConfig.CL_CS_USE_YUANBAO, new object[] { info.task_id });
    }

    /// <summary>
    /// Which quest finished is decided by currentTask, not by the id in the reply: the camp tab
    /// uses campInfo, and every other tab uses xuanshangInfo. Any non-zero result shows a localized
    /// failure popup.
    /// </summary>
    void OnCmd_6317(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        ByteArray data = new ByteArray();
        data.WriteBytes(pe.Data, 0);
        // The sound is deferred one frame and plays even when the request failed.
        Main.RunInNextFrame(() =>
        {
            SingletonInstance<SoundManager>.Instance.Play(307002);
        }
        );
        // The id is read before the result byte, matching the reply layout.
        int id = (int)data.ReadUnsignedInt();
        int ret = (int)data.ReadUnsignedByte();
        if (ret == 0)
        {
            completeTaskAnimator();
            TaskConf conf = ConfigManager.Instance.getTaskByID(id);
            if (instance.currentTask == TASK_TYPE.TASK_CAMP)
            {
                if (campInfo.task_grade > 0)
                {
                    PopGetItem.ShowPopItem(conf.itemDic[TaskConf.GetTaskGrade(campInfo.task_grade)]);
                }
                else
                {
                    PopGetItem.ShowPopItem(conf.rewardItem);
                }
                applyCamptask();
            }
            else
            {
                if (xuanshangInfo.task_grade > 0)
                {
                    PopGetItem.ShowPopItem(conf.itemDic[TaskConf.GetTaskGrade(xuanshangInfo.task_grade)]);
                }
                else
                {
                    PopGetItem.ShowPopItem(conf.rewardItem);
                }
                applyRewardtask();
            }

        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("元宝不足"), 1.5f);
        }
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_USE_YUANBAO, OnCmd_6317);
    }
    #endregion

    #region 阵营任务 6322 6323

    /// <summary>
    /// 请求阵营任务列表
    /// </summary>
    public void applyCamptask()
    {
        // Gated by campOpenLevel.
        if (Global.ActorInfo != null && Global.ActorInfo.Level >= campOpenLevel)
        {
            SocketManager.AddCmdListener(CmdConfig.LC_SC_CAMP_TASK, OnCmd_6323);
            SocketManager.Send(CmdConfig.CL_CS_CAMP_TASK);
        }
    }
    /// <summary>
    /// 获取阵营任务列表
    /// </summary>
    /// <param name="e"></param>
    void OnCmd_6323(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        ByteArray data = pe.Data;
        campTaskInfos = new Cmd_6323(data);

        // HandleReward is shared with reward lists; it only dispatches TASK_UPDATE.
        HandleReward();
        DispatchEvent(new TaskEvent(TaskEvent.CAMP_TASK_UPDATE));
        isDisPatchMonsterEvent(TASK_TYPE.TASK_CAMP);
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_CAMP_TASK, OnCmd_6323);
    }


    #endregion

    #region 刷新 6324 6325

    /// <summary>
    /// 请求刷新
    /// </summary>
    public void flushCamptask()
    {
        // Gated like applyCamptask. The reply is handled the same way as OnCmd_6315, with a camp
        // list request on success.
        if (Global.ActorInfo != null && Global.ActorInfo.Level >= campOpenLevel)
        {
            SocketManager.AddCmdListener(CmdConfig.LC_SC_CAMP_TASK_FLUSH, OnCmd_6325);
            SocketManager.Send(CmdConfig.CL_CS_CAMP_TASK_FLUSH);
        }
    }

    void OnCmd_6325(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        ByteArray data = new ByteArray();
        data.WriteBytes(pe.Data, 0);
        int ret = (int)data.ReadUnsignedByte();
        if (ret == 0)
        {
            applyCamptask();
        }
        SocketManager.RemoveCmdListener(CmdConfig.LC_SC_CAMP_TASK_FLUSH, OnCmd_6325);
    }

    #endregion

    #region 组队任务 6326,6327,6328

    /// <summary>
    /// The reply reaches the permanent listener added in the constructor, which stores it in
    /// teamWantedInfos.
    /// </summary>
    public void applyTeamWantedTask()
    {
        SocketManager.Send(CmdConfig.CL_CS_TASK_TEAM_WANTED_FLUSH);
    }

    public void accessTeamWantedTask()
    {
        SocketManager.Send(CmdConfig.CL_CS_ACCESS_TEAM_WANTED);
    }

    /// <summary>
    /// This listener is never removed here, so every team wanted reply replaces teamWantedInfos and
    /// raises TEAM_WANTED_UPDATE.
    /// </summary>
    void OnTeamWantedTaskBack(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        ByteArray data = pe.Data;
        teamWantedInfos = new Cmd_6327(data);
        DispatchEvent(new TaskEvent(TaskEvent.TEAM_WANTED_UPDATE));
    }

    /// <summary>
    /// Permanent handler for CL_CS_YELLOW_BREAK replies. applyCangBaoTask sends the matching
    /// request.
    /// </summary>
    void OnCangBaoTaskBack(BaseEvent e)
    {
        SocketEvent pe = e as SocketEvent;
        ByteArray data = pe.Data;
        cangBaoInfos = new Cmd_6331(data);
        DispatchEvent(new TaskEvent(TaskEvent.CANG_BAO_TASK_UPDATE));
    }
    public void applyCangBaoTask()
    {
        SocketManager.Send(CmdConfig.CL_CS_YELLOW_BREAK);
    }
    #endregion

    /// <summary>
    /// One dispatcher shared by all TaskManager events. The static wrappers let views subscribe
    /// without touching Instance, which would construct the manager and send its startup request.
    /// </summary>
    static EventDispatcher partch = new EventDispatcher();

    public static bool HasEventListener(string type)
    {
        return partch.HasEventListener(type);
    }
    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        partch.AddEventListener(type, listener);
    }
    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        partch.RemoveEventListener(type, listener);
    }
    public static void DispatchEvent(BaseEvent evt)
    {
        partch.DispatchEvent(evt);
    }

    #region 故事面板事件

    /// <summary>
    /// 字符串的颜色替换
    /// </summary>
    /// <param name="str">需要改成颜色的文字</param>
    /// <param name="color">颜色的枚举</param>
    /// <returns></returns>
    public static string stringColor(string str, Color color)
    {
        // Produces NGUI color markup. EncodeColor32 yields RRGGBBAA hex and the alpha is cut off,
        // so red and "hi" give "[FF0000]hi[-]".
        string StrVar = "[" + NGUIText.EncodeColor32(color).Substring(0, 6) + "]";
        StrVar += str;
        StrVar += "[-]";
        return StrVar;
    }

    /// <summary>
    /// 请求任务
    /// </summary>
    /// <param name="onComplete"></param>
    public void createTemplate(Action<GameObject> onComplete)
    {
        // The load type passed to the callback is ignored; only the loaded object is forwarded.
        Main.Instance.StartLoad(UIPrefabPath.UI_TASK_TEMPLATE, (go, type) =>
        {
            onComplete(go);
        });
    }

    #endregion
    #region 故事面板数据

    /// <summary>
    /// Performs the main-quest action for the current state, but only while the task module is not
    /// open. A level-locked quest shows the required level, a receivable quest walks to its giving
    /// NPC, an accepted quest runs its action, a finished unclaimed quest walks to its submit NPC,
    /// and any other state does nothing.
    /// </summary>
    public void HandleStoryClick()
    {
        if (ModuleManager.GetModuleByType(ModuleEnum.UI_TASK) == null)
        {
            switch (mainInfo.State)
            {
                case Task_State.enable_apply:
                    {
                        // At or above the required level nothing is shown.
                        int level = ConfigManager.Instance.taskLimitLevel(mainInfo.Id);
                        if (level > Global.ActorInfo.Level)
                        {
                            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("需要") + level + LanguageXml.GetLanguage("级接取"), 1.5f);
                        }
                        break;
                    }
                case Task_State.able_apply:
                    {
                        HandleTaskCanReceive();
                        break;
                    }
                case Task_State.already_apply:
                    {
                        TaskExecute.Execute(mainInfo.Id);
                        break;
                    }
                case Task_State.finish_no_reward:
                    {
                        HandleTaskFinished();
                        break;
                    }
            }
        }
        else
        {
            if (Global.IsDebug)
            {
                Debug.Log(LanguageXml.GetLanguage("执行主线任务的点击被模板挡开"));
            }
        }
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    void HandleTaskFinished()
    {
        // The submit NPC of the current main quest.
        int npcid = ConfigManager.Instance.taskSetNpcId(mainInfo.Id);
        //  task with npc
        taskWithNPC(npcid);
    }

    /// <summary>
    /// 任务可领取
    /// </summary>
    void HandleTaskCanReceive()
    {
        int npcid = ConfigManager.Instance.mainTaskLaunchNpcId(mainInfo.Id);
        // task with npc
        taskWithNPC(npcid);
    }

    /// <summary>
    /// Turns off auto tracking before walking to the NPC. A non-positive id only logs.
    /// </summary>
    void taskWithNPC(int npcId)
    {
        if (npcId > 0)
        {
            PlayerManager.Instance.HeroPlayer.IsTracking = false;
            NpcManager.Instance.SeekNpc(npcId, false);
        }
        else
        {
            Debug.Log("task npcID can not be 0");
        }
    }

    #endregion

    #region 剧情面板事件

    /// <summary>
    /// Callback for the dialogue currently shown. HideDialogue calls it once and clears it.
    /// </summary>
    Action ShowDialogueBack = null;

    /// <summary>
    /// 直接显示剧情对话
    /// </summary>
    /// <param name="back"></param>
    /// <param name="isBegin"></param>
    /// <returns></returns>
    public bool executeStoryBegin(Action back, bool isBegin = true)
    {
        // Stored before any check, so the early exits call back at once while the field still
        // holds the callback.
        ShowDialogueBack = back;

        // Falls straight through to back unless there is an accepted main quest, the fight is a
        // task fuben whose id equals the first '#' field of the quest's step parameter, and the
        // chosen dialogue is longer than one character.
        if (mainInfo.Id <= 0 || mainInfo.State != Task_State.already_apply)
        {
            back();
            return false;
        }

        //修改在非战斗状态退出剧情面板会游戏停滞的问题
        if (SingletonInstance<FightManager>.Instance.battleActionInfo.EnemyType != BattleType.TASK_FUBEN)
        {
            back();
            return false;
        }
        int fubeD = int.Parse(ConfigManager.Instance.getTaskByID(mainInfo.Id).stepParameter.Split(SplitA)[0]);
        if (BattleAIManager.fubenID != fubeD)
        {
            back();
            return false;
        }

        // isBegin picks the opening or the closing dialogue of the quest.
        string str = isBegin ? ConfigManager.Instance.getTaskDialogueConfByTaskID(mainInfo.Id).OperaBeginDialog : ConfigManager.Instance.getTaskDialogueConfByTaskID(mainInfo.Id).OperaEndDialog;

        if (str.Length <= 1)
        {
            back();
            return false;
        }

        string[] tempStr = str.Split(SplitA);

        if (tempStr.Length > 0)
        {
            List<string> tempList = new List<string>();
            for (int i = 0; i < tempStr.Length; i++)
            {
                tempList.Add(tempStr[i]);
            }

            // Lines are split on '#' and '$' is replaced with the player's name. back runs once
            // the module's HIDE event reaches HideDialogue.
            ModuleManager.Show(ModuleEnum.UI_DIALOGUE, ConvertRoleName(tempList), false);
            ModuleManager.AddEventListener(ModuleEvent.HIDE, HideDialogue);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 显示某个步骤的对话
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isBegin"></param>
    /// <param name="back"></param>
    public void ShowGuideDialogue(int id, bool isBegin, Action back)
    {
        // Like executeStoryBegin, but for any quest id and without the battle checks. A dialogue
        // of one character or less calls back at once.
        string str = isBegin ? ConfigManager.Instance.getTaskDialogueConfByTaskID(id).OperaBeginDialog : ConfigManager.Instance.getTaskDialogueConfByTaskID(id).OperaEndDialog;
        ShowDialogueBack = back;
        if (str.Length <= 1)
        {
            back();
            return;
        }

        string[] tempStr = str.Split(SplitA);

        if (tempStr.Length > 0)
        {
            List<string> tempList = new List<string>();
            for (int i = 0; i < tempStr.Length; i++)
            {
                tempList.Add(tempStr[i]);
            }

            ModuleManager.Show(ModuleEnum.UI_DIALOGUE, ConvertRoleName(tempList), false);
            ModuleManager.AddEventListener(ModuleEvent.HIDE, HideDialogue);
        }
        return;
    }

    /// <summary>
    /// Unsubscribes first, so the callback runs at most once per shown dialogue.
    /// </summary>
    void HideDialogue(BaseEvent be)
    {
        ModuleManager.RemoveEventListener(ModuleEvent.HIDE, HideDialogue);
        if (ShowDialogueBack != null)
        {
            ShowDialogueBack();
        }
        ShowDialogueBack = null;
    }

    /// <summary>
    /// Looks only at the first accepted (status 1) entry of the list. If its step type is 30, its
    /// conf is kept as the current conf and KILL_TASK_MONSTER is raised with its id; otherwise the
    /// conf is cleared. With no accepted entry the conf keeps its previous value.
    /// </summary>
    void isDisPatchMonsterEvent(TASK_TYPE type)
    {
        switch (type)
        {
            case TaskManager.TASK_TYPE.TASK_REWARD:
                for (int i = 0; i < rewardInfos.list.Count; i++)
                {
                    if (rewardInfos.list[i].accept_status == 1)
                    {
                        currentRewardTaskConf = ConfigManager.Instance.getTaskByID(rewardInfos.list[i].task_id);
                        if (currentRewardTaskConf.stepType == 30)
                        {
                            DispatchEvent(new TaskEvent(TaskEvent.KILL_TASK_MONSTER, null, rewardInfos.list[i].task_id));
                        }
                        else
                            currentRewardTaskConf = null;
                        break;
                    }
                }
                break;
            case TaskManager.TASK_TYPE.TASK_CAMP:
                for (int i = 0; i < campTaskInfos.list.Count; i++)
                {
                    if (campTaskInfos.list[i].accept_status == 1)
                    {
                        currentCampTaskConf = ConfigManager.Instance.getTaskByID(campTaskInfos.list[i].task_id);
                        if (currentCampTaskConf.stepType == 30)
                        {
                            DispatchEvent(new TaskEvent(TaskEvent.KILL_TASK_MONSTER, null, campTaskInfos.list[i].task_id));
                        }
                        else
                            currentCampTaskConf = null;
                        break;
                    }
                }
                break;
        }
    }

    #endregion

    #region 剧情信息填充

    /// <summary>
    /// A main state that is numerically 0 gives false at once; otherwise NpcWithMainTask decides.
    /// </summary>
    public bool NpcWithTask(int npcId)
    {
        return mainInfo.State != 0 && NpcWithMainTask(npcId);
    }
    /// <summary>
    /// 与主线NPC交互
    /// </summary>
    /// <param name="npcId"></param>
    /// <returns></returns>
    bool NpcWithMainTask(int npcId)
    {
        // A receivable quest matches its giving NPC, while accepted and finished unclaimed quests
        // match their submit NPC. On a match the NPC log panel is shown if hidden, and true is
        // returned.
        switch (mainInfo.State)
        {
            case Task_State.able_apply: 
                {
                    if (ConfigManager.Instance.mainTaskLaunchNpcId(mainInfo.Id) == npcId)
                    {
                        if (!ModuleManager.CheckModuleIsShow(ModuleEnum.UI_NPC_LOG))
                        {
                            ModuleManager.Show(ModuleEnum.UI_NPC_LOG);
                        }
                        return true;
                    }
                    return false;
                }
            case Task_State.already_apply:
                {
                    if (ConfigManager.Instance.taskSetNpcId(mainInfo.Id) == npcId)
                    {
                        if (!ModuleManager.CheckModuleIsShow(ModuleEnum.UI_NPC_LOG))
                        {
                            ModuleManager.Show(ModuleEnum.UI_NPC_LOG);
                        }
                        return true;
                    }
                    return false;
                }
            case Task_State.finish_no_reward:
                {
                    if (ConfigManager.Instance.taskSetNpcId(mainInfo.Id) == npcId)
                    {
                        if (!ModuleManager.CheckModuleIsShow(ModuleEnum.UI_NPC_LOG))
                        {
                            ModuleManager.Show(ModuleEnum.UI_NPC_LOG);
                        }
                        return true;
                    }
                    return false;
                }
            default:
                {
                    return false;
                }
        }
    }

    /// <summary>
    /// 剧情显示时list里面的字符串（角色名用$符号）
    /// </summary>
    /// <returns>list里面的字符串</returns>
    List<string> getNpcLaunchDialogue()
    {
        // Splits the giving dialogue on '#' into lines; role names still contain '$' at this
        // point.
        List<string> tempStr = new List<string>();

        TaskDialogueConf conf = ConfigManager.Instance.getTaskDialogueConfByTaskID(mainInfo.Id);

        string tempConf = conf.launchDialog;

        string[] tempg = tempConf.Split(SplitA);

        for (int i = 0; i < tempg.Length; i++)
        {
            tempStr.Add(tempg[i]);
        }

        return tempStr;
    }

    /// <summary>
    /// 主线完成时的对话（角色名用$符号）
    /// </summary>
    /// <returns>list里面的字符串</returns>
    List<string> getFinishedDialogue()
    {
        List<string> tempStr = new List<string>();

        TaskDialogueConf conf = ConfigManager.Instance.getTaskDialogueConfByTaskID(mainInfo.Id);

        string tempConf = conf.submitDialog;

        string[] tempg = tempConf.Split(SplitA);

        for (int i = 0; i < tempg.Length; i++)
        {
            tempStr.Add(tempg[i]);
        }

        return tempStr;
    }

    /// <summary>
    /// A receivable quest shows the giving dialogue, and accepted and finished unclaimed quests
    /// both show the submit dialogue. Other states return null.
    /// </summary>
    public List<string> getNpcDialogue()
    {
        switch (mainInfo.State)
        {
            case Task_State.able_apply:
                return ConvertRoleName(getNpcLaunchDialogue());
            case Task_State.already_apply:
                return ConvertRoleName(getFinishedDialogue());
            case Task_State.finish_no_reward:
                return ConvertRoleName(getFinishedDialogue());
            default:
                return null;
        }
    }

    /// <summary>
    /// Step type 1 is treated as a talk step, as in setMainTask and OnCmd_6303.
    /// </summary>
    public bool IsTaskIsDialogue()
    {
        return 1 == ConfigManager.Instance.taskStepType(mainInfo.Id);
    }

    /// <summary>
    /// Edits the given list in place and returns the same list.
    /// </summary>
    private List<string> ConvertRoleName(List<string> str)
    {
        for (int i = 0; i < str.Count; ++i)
        {
            if (str[i].Contains(SplitN))
            {
                // Every '$' in a line is replaced, so one line may name the player several times.
                string temp = str[i].Replace(SplitN.ToString(), Global.ActorInfo.UserName.ToString());
                str[i] = temp;
            }
        }

        return str;
    }

    public bool IsCompletePlaying
    {
        get
        {
            return isCompletePlaying;
        }
    }
    #endregion

    #region 特效显示
    bool isCompletePlaying = false;
    string receiveTaskAnimatorPath = "300106"; //接取任务特效
    string completeTaskAnimatorPath = "300107"; //提交任务特效
    /// <summary>
    /// Id whose rewardItem popReward shows outside the reward and camp tabs; set in OnCmd_6306.
    /// </summary>
    int mainTaskRewardID = 0;

    /// <summary>
    /// Queues the accept effect with its sound through PopManager; completeTaskAnimator does the
    /// same for completion.
    /// </summary>
    public void recvTaskAnimator()
    {
        PopManager.Instance.add2List(PopType.EffectPop, receiveTaskAnimatorPath, 307001);
    }

    public void completeTaskAnimator()
    {
        PopManager.Instance.add2List(PopType.EffectPop, completeTaskAnimatorPath, 307002);
    }

    /// <summary>
    /// Raises COMPLETE, then shows the reward popup for the last camp or reward quest, depending on
    /// currentTask.
    /// </summary>
    public void EffectOver()
    {
        DispatchEvent(new TaskEvent(TaskEvent.COMPLETE));
        // currentTask decides which stored quest is rewarded, so it must still name the right tab
        // when the effect ends.
        if (instance.currentTask == TASK_TYPE.TASK_CAMP)
        {
            popReward(campInfo);
        }
        else
        {
            popReward(xuanshangInfo);
        }
    }

    int[,] rewardItem = new int[,]
        {
            {220,0,0,255},
            {75,-75,0,360},
            {140,0,-140,480},
        };

    /// <summary>
    /// Grade letters indexed by task_grade minus one, so grades 1 to 5 map to S through D.
    /// popReward finds the letter's position in taskGrade.
    /// </summary>
    string[] sabcd = new string[5] { "S", "A", "B", "C", "D" };

    /// <summary>
    /// 弹出悬赏奖励面板
    /// </summary>
    public string popReward(XuanShangInfo xuanshangInfo, bool show = true)
    {
        // Builds the reward string, and queues a reward popup when show is true. On the reward
        // tab, a grade from 1 to 5 picks the matching '#' group: grade 2 is "A", taskGrade "S/A/B"
        // has "A" at index 1, so the second '#' group of rewardItem is returned. A grade with no
        // matching letter keeps the full rewardItem.
        string records = string.Empty;
        if (currentTask == TASK_TYPE.TASK_REWARD)
        {
            // A null entry or an unknown quest id leaves the result empty.
            if (xuanshangInfo != null && ConfigManager.Instance.getTaskByID(xuanshangInfo.task_id) != null)
            {
                records = ConfigManager.Instance.getTaskByID(xuanshangInfo.task_id).rewardItem;

                int i = xuanshangInfo.task_grade;

                string[] tempStr = records.Split('#');

                string sa1 = ConfigManager.Instance.getTaskByID(xuanshangInfo.task_id).taskGrade;

                string[] tempA = sa1.Split(SplitC);

                if (i >= 1 && i <= sabcd.Length)
                {
                    for (int j = 0; j < tempA.Length; j++)
                    {
                        if (sabcd[i - 1] == tempA[j])
                        {
                            records = tempStr[j];
                            break;
                        }
                    }
                }
            }
        }
        else if (currentTask == TASK_TYPE.TASK_DIALY)
        {
            // Daily and other tabs use mainTaskRewardID, not the passed entry. For a daily reward,
            // when the actor's Sex is not 1, each "220000" in the string becomes "220001".
            records = ConfigManager.Instance.getTaskByID(mainTaskRewardID).rewardItem;
            if (records.Contains("220000"))
            {
                if (Global.ActorInfo.Sex == 1)
                {
                    records = records.Replace("220000", "220000");
                }
                else
                {
                    records = records.Replace("220000", "220001");
                }
            }
        }
        else
        {
            records = ConfigManager.Instance.getTaskByID(mainTaskRewardID).rewardItem;
        }
        // With show false no popup is queued; getTemplateListInfo calls it that way when it only
        // needs the text.
        if (show)
        {
            PopManager.Instance.add2List(PopType.Rewardpop, records);
        }

        return records;
    }


    /// <summary>
    /// 弹出阵营奖励面板
    /// </summary>
    public string popReward(CampTaskInfo campInfo, bool show = true)
    {
        // Camp twin of the reward overload: on the camp tab, the grade selects a '#' group of the
        // camp quest's rewardItem, and other tabs behave as in the reward overload.
        string records = string.Empty;
        if (currentTask == TASK_TYPE.TASK_CAMP)
        {
            if (campInfo != null)
            {
                records = ConfigManager.Instance.getTaskByID(campInfo.task_id).rewardItem;

                int i = campInfo.task_grade;

                string[] tempStr = records.Split('#');

                string sa1 = ConfigManager.Instance.getTaskByID(campInfo.task_id).taskGrade;

                string[] tempA = sa1.Split(SplitC);

                if (i >= 1 && i <= sabcd.Length)
                {
                    for (int j = 0; j < tempA.Length; j++)
                    {
                        if (sabcd[i - 1] == tempA[j])
                        {
                            records = tempStr[j];
                            break;
                        }
                    }
                }
            }
        }
        else if (currentTask == TASK_TYPE.TASK_DIALY)
        {
            records = ConfigManager.Instance.getTaskByID(mainTaskRewardID).rewardItem;
            if (records.Contains("220000"))
            {
                if (Global.ActorInfo.Sex == 1)
                {
                    records = records.Replace("220000", "220000");
                }
                else
                {
                    records = records.Replace("220000", "220001");
                }
            }
        }
        else
        {
            records = ConfigManager.Instance.getTaskByID(mainTaskRewardID).rewardItem;
        }
        if (show)
        {
            PopManager.Instance.add2List(PopType.Rewardpop, records);
        }

        return records;
    }


    #endregion
}
