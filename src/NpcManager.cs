/*
 * Places, shows, hides and looks up the NPCs of the current map, and drives the hero's automatic
 * walk toward a chosen NPC. AddNpc sorts each configured node into either a placed Npc or a parked
 * "unopened" node. The choice depends on the current main, camp, reward and team-wanted tasks and
 * the criminal target. Later task events promote parked nodes through ShowNpcByTask. SeekNpc picks
 * the target map and then walks on the current map, loads the target map directly, or follows a
 * waypoint path that StartPath, AutoWalkToWaypoint and StartNewPath consume one leg at a time.
 * UpdateNpcList and onGetNpcConfList fill combat stats into NpcConf entries and dispatch "update";
 * Setup must run first, since it creates the lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NPC管理器
/// </summary>
public class NpcManager : EventDispatcher 
{
    public enum NpcCampType
    {
        erengu = 1,
        wulinmeng = 2,
        monster = 3,
    }

    /// <summary>
    /// Compared with both the current scene's ProcessType and a target MapConf.processType; when
    /// either matches, SeekNpc loads the map directly instead of pathing, and AddNpc places
    /// monsters without the fuben filter.
    /// </summary>
    private const int directToMapLevel = 6;
    /// <summary>
    /// Npc config ids whose displayed name and action resource come from CampManager's leader data
    /// in AddNpcBy instead of from NpcConf.
    /// </summary>
    private const int ERENGU_ID = 303002;
    private const int WULINMENG_ID = 304002;
    /// <summary>
    /// Npc id that seekTeamWantedMonester walks to once the final loop has been reached and no
    /// team-wanted task is active.
    /// </summary>
    private const int teamWantedNPC = 305003;
    /// <summary>
    /// Highest team-wanted loop that still triggers an automatic seek toward the loop's monster.
    /// </summary>
    private const int maxTaskLoop = 10;

    /// NpcManager指针
    private static NpcManager instance;

    /// <summary>
    /// 摆放的NPC
    /// </summary>
    private List<Npc> npcList;
    
    /// <summary>
    /// Positions of nodes whose NpcConf.funcType is 0, collected by AddNpc and used only by
    /// GetNpcBy(Vector3) as candidate points.
    /// </summary>
    private List<Vector3> taskNpcList;

    /// <summary>
    /// Remaining map-to-map legs of the current seek; index 0 is the leg in progress, StartNewPath
    /// pops it, and null means no multi-map route is active.
    /// </summary>
    private List<MapPathNode> _currentPath;

    /// <summary>
    /// Nodes that AddNpc deliberately did not place; they stay here until a task event, the
    /// main-task check or the seek coroutine places them and removes them from this list.
    /// </summary>
    private List<NpcNode> unOpenNpcList;

    private List<Npc> chatRobotNpcList;

    public int lastVoiceNpc;

    /// <summary>
    /// Fuben ids of the tasks running when AddNpc(NpcNode[]) was called; a monster node is placed
    /// only if its fuben id is in this list. Only Clear empties it.
    /// </summary>
    private List<int> currentUnfinishedFubenList;

    public NpcManager()
    {


    }

    public static NpcManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NpcManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Main-task NPCs currently shown because they give or complete the main task;
    /// onCheckHideNpcByMainTask moves any that no longer qualify to mainTaskHideNpcList.
    /// </summary>
    private List<Npc> mainTaskShowNpcList;

    /// <summary>
    /// Main-task NPCs waiting to be hidden; AddHideNpcAndCheckHide keeps at most one entry, and
    /// ShowNpc still shows the one kept here.
    /// </summary>
    private List<Npc> mainTaskHideNpcList;

    /// <summary>
    /// Must be called before AddNpc, UpdateNpcList or any lookup, because every list is null until
    /// this point. Calling it twice would register each listener twice and discard the current
    /// lists.
    /// </summary>
    public void Setup()
    {
        unOpenNpcList = new List<NpcNode>();
        readyNpcConfList = new List<int>();
        npcList = new List<Npc>();
        taskNpcList = new List<Vector3>();
        chatRobotNpcList = new List<Npc>();
        mainTaskShowNpcList = new List<Npc>();
        mainTaskHideNpcList = new List<Npc>();
        currentUnfinishedFubenList = new List<int>();
        TaskManager.AddEventListener("GET_MAIN_TASK", onCheckHideNpcByMainTask);
        TaskManager.AddEventListener("TASK_MONSTER", onCheckHideNpcByTask);
        ActiveManager.AddEventListener("WANTED_TASK_UPDATE", onCheckHideNpcByCriminal);
        ProtoManager.AddMsgListener<ProtoMsg.stRetNpcConf_SC>(onGetNpcConfList);
    }

    /// <summary>
    /// Npc ids whose NpcConf combat stats have already been filled, either from first-fight data or
    /// from a server reply, so they are never requested again.
    /// </summary>
    private List<int> readyNpcConfList;

    /// <summary>
    /// Removes entries from the list passed in. Ids already ready are dropped; ids with first-fight
    /// data get their stats copied locally and are marked ready. Only the rest are requested from
    /// the server. For example, with [a, b, c], where a is ready and b has first-fight data, the
    /// request carries only c, and "update" is dispatched later by onGetNpcConfList.
    /// </summary>
    public void UpdateNpcList(List<int> npcList)
    {
        for (int i = 0; i < npcList.Count;i++ )
        {
            int npc = npcList[i];
            if (readyNpcConfList.IndexOf(npc) != -1)
            {
                npcList.Remove(npc);
                // Step back after a removal so that the element shifted into slot i is not
                // skipped.
                i--;
            }
            else if (SingletonInstance<ConfigManager>.Instance.npcOfFirstFightConfMap.ContainsKey(npc))
            {
                NpcOfFirstFightConf npcConf = SingletonInstance<ConfigManager>.Instance.npcOfFirstFightConfMap[npc];
                NpcConf currentConf = SingletonInstance<ConfigManager>.Instance.npcMap[npc];
                currentConf.Atk = npcConf.atk;
                currentConf.MagicAtk = npcConf.magicAtk;
                currentConf.Def = npcConf.def;
                currentConf.MagicDef = npcConf.magicDef;
                currentConf.Blood = npcConf.blood;
                currentConf.Speed = npcConf.speed;
                currentConf.RoundCure = npcConf.roundCure;
                currentConf.Multipue = npcConf.multipue;
                currentConf.BuffProbalility = npcConf.buffProbalility;
                currentConf.Critical = npcConf.critical;
                currentConf.CritiacalAdd = npcConf.critiacalAdd;
                currentConf.BloodCurrent = npcConf.bloodCurrent;

                readyNpcConfList.Add(npc);
                npcList.Remove(npc);
                i--;
            }
        }
        if (npcList.Count > 0)
        {
            ProtoMsg.stReqNpcConf_CS req = new ProtoMsg.stReqNpcConf_CS();
            for (int i = 0; i < npcList.Count;i++)
            {
                uint npcId = (uint)npcList[i];
                req.npc_id.Add(npcId);
            }
            ProtoManager.Send<ProtoMsg.stReqNpcConf_CS>(req);
        }
        else
        {
            // Every id was already resolved locally, so no server round trip is needed and
            // listeners are told at once.
            DispatchEvent(new DataEvent("update"));
        }
    }

    /// <summary>
    /// Server reply to the request sent by UpdateNpcList: copies each NPC's stats into its NpcConf
    /// (the id must exist in npcMap, or the indexer throws), marks it ready, then dispatches
    /// "update" once for the whole batch.
    /// </summary>
    private void onGetNpcConfList(BaseEvent be)
    {
        ProtoEvent e = (ProtoEvent)be;
        ProtoMsg.stRetNpcConf_SC msg = e.GetData<ProtoMsg.stRetNpcConf_SC>();
        for (int i = 0; i < msg.npc_list.Count;i++)
        {
            ProtoMsg.stNpcConfInfo npcConfInfo = msg.npc_list[i];
            NpcConf currentConf = SingletonInstance<ConfigManager>.Instance.npcMap[(int)npcConfInfo.npc];
            currentConf.Atk = (int)npcConfInfo.atk;
            currentConf.MagicAtk = (int)npcConfInfo.magic_atk;
            currentConf.Def = (int)npcConfInfo.def;
            currentConf.MagicDef = (int)npcConfInfo.magic_def;
            currentConf.Blood = (int)npcConfInfo.blood;
            currentConf.Speed = (int)npcConfInfo.speed;
            currentConf.RoundCure = (int)npcConfInfo.round_cure;
            currentConf.Multipue = (int)npcConfInfo.multipue;
            currentConf.BuffProbalility = (int)npcConfInfo.buff_probalility;
            currentConf.Critical = (int)npcConfInfo.critical;
            currentConf.CritiacalAdd = (int)npcConfInfo.critiacal_add;
            currentConf.BloodCurrent = (int)npcConfInfo.blood_current;

            readyNpcConfList.Add((int)npcConfInfo.npc);
        }
        DispatchEvent(new DataEvent("update"));
    }

    /// <summary>
    /// When the wanted-criminal task changes, reveals the first parked node whose monster maps to
    /// the same fuben as the current criminal.
    /// </summary>
    private void onCheckHideNpcByCriminal(BaseEvent obj)
    {
        TaskEvent e = obj as TaskEvent;
        int targetFubenId = FubenManager.GetFubenIdByMonsterId(ActiveManager.Instance.CriminalID);
        NpcNode node = GetUnopenNpcBy(targetFubenId);
        if (node != null)
        {
            ShowNpcByTask(node);
        }
    }

    /// <summary>
    /// True when an NPC with this config id sits in the hide-waiting list; ShowNpc uses it to keep
    /// that NPC visible.
    /// </summary>
    private bool CheckIsNpcInHideWaittingList(int id)
    {
        for (int i = 0; i < mainTaskHideNpcList.Count;i++)
        {
            Npc npc = mainTaskHideNpcList[i];
            if (npc.NpcConf.ID == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps at most one NPC in mainTaskHideNpcList. A different NPC hides and replaces the current
    /// entry, an NPC with the same id leaves the list as it is, and an empty list simply takes the
    /// NPC.
    /// </summary>
    private void AddHideNpcAndCheckHide(Npc npc)
    {
        Npc firstNpc = null;
        if (mainTaskHideNpcList.Count > 0)
        {
            firstNpc = mainTaskHideNpcList[0];
            if (firstNpc.NpcConf.ID != npc.NpcConf.ID)
            {
                firstNpc.Hide();
                mainTaskHideNpcList.RemoveAt(0);
                mainTaskHideNpcList.Add(npc);
            }
        }
        else
        {
            mainTaskHideNpcList.Add(npc);
        }
    }

    /// <summary>
    /// Handles a main-task change in three steps. First, shown main-task NPCs that no longer
    /// qualify move to the hide queue. Next, the NPC the main task now points to is shown, or
    /// placed from the parked list. If the task points to no NPC, an accepted task with stepType 2
    /// reveals the parked node of its fuben.
    /// </summary>
    private void onCheckHideNpcByMainTask(BaseEvent obj)
    {
        Npc npc = null;
        for(int i=0;i<mainTaskShowNpcList.Count;i++)
        {
            npc = mainTaskShowNpcList[i];
            if (!IsMainTaskNpcCanShow(npc.NpcConf.ID))
            {
                AddHideNpcAndCheckHide(npc);
               
                mainTaskShowNpcList.Remove(npc);
                // Step back after removing so the next NPC, now at index i, is still checked.
                i--;
            }
        }
        int id = GetMainTaskNpcId();
        if (id > 0)
        {
            npc = GetNpc(id);
            
            if (npc != null)
            {
                npc.Show(true);
                // Main-task NPCs must stay active regardless of the hero's distance.
                npc.IsNeedCheckDeactiveByDis = false;
                mainTaskShowNpcList.Add(npc);
            }
            else
            {
                NpcNode unOpenNpc = GetUnOpenNpc(id);
                if (unOpenNpc != null)
                {
                    npc = ShowNpcByTask(unOpenNpc);
                    mainTaskShowNpcList.Add(npc);
                }
            }
        }
        else
        {
            mainTaskInfo maintask = TaskManager.Instance.MainTaskInfo;
            int maintaskFubenId = maintask.MainTaskConf.fubenID;
            if (maintask.State == Task_State.already_apply)
            {
                if (maintask.MainTaskConf.stepType == 2)
                {
                    NpcNode mainNpcNode = GetUnopenNpcBy(maintaskFubenId);

                    if (mainNpcNode != null)
                    {
                        ShowNpcByTask(mainNpcNode);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search of parked nodes by npc id; returns the first match or null.
    /// </summary>
    private NpcNode GetUnopenNpc(int id)
    {
        for (int i = 0; i < unOpenNpcList.Count; i++)
        {
            NpcNode temp = unOpenNpcList[i];
            if (temp.id == id)
            {
                return temp;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Returns the first parked node whose monster id maps to the given fuben id, or null;
    /// FubenManager is queried once per parked node.
    /// </summary>
    private NpcNode GetUnopenNpcBy(int targetFubenId)
    {
        for (int i = 0; i < unOpenNpcList.Count; i++)
        {
            NpcNode temp = unOpenNpcList[i];
            int tempFubenId = FubenManager.GetFubenIdByMonsterId(temp.id);
            if (targetFubenId == tempFubenId)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// If an Npc already exists it is shown with Show(true); otherwise the node is placed through
    /// AddNpcBy. In both cases the node leaves the parked list and the NPC is exempted from
    /// distance-based deactivation.
    /// </summary>
    private Npc ShowNpcByTask(NpcNode targetNpcNode)
    {
        Npc npc = GetNpc(targetNpcNode.id);

        if (npc != null)
        {
            npc.Show(true);
        }
        else
        {
            npc = AddNpcBy(targetNpcNode);
        }
        unOpenNpcList.Remove(targetNpcNode);
        npc.IsNeedCheckDeactiveByDis = false;
        return npc;
    }

    /// <summary>
    /// 是否是主线NPC
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool IsMainTaskNpcCanShow(int id)
    {
        // True only for the giver NPC while the main task is able_apply, or for the turn-in NPC
        // while it is finish_no_reward; also false when there is no main task config.
        mainTaskInfo maintask = TaskManager.Instance.MainTaskInfo;
        if (maintask.MainTaskConf != null)
        {
            if (id == maintask.MainTaskConf.getNPCid && maintask.State == Task_State.able_apply)
            {
                return true;
            }
            else if (id == maintask.MainTaskConf.setNPCid && maintask.State == Task_State.finish_no_reward)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }
        return false;
    }

    /// <summary>
    /// 是否是当前Camp任务的目标
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool IsTaskNpcCanShow(int id)
    {
        // Matches by fuben rather than npc id: any NPC whose monster belongs to the same fuben as
        // the camp task, reward task or criminal counts, and the main-task rule is checked last.
        TaskConf taskConf = TaskManager.Instance.currentCampTaskConf;
        int fubenid = FubenManager.GetFubenIdByMonsterId(id);
        if (taskConf != null)
        {
            if (FubenManager.GetFubenIdByMonsterId(taskConf.monsterID) == fubenid)
            {
                return true;
            }
        }
        taskConf = TaskManager.Instance.currentRewardTaskConf;
        if (taskConf != null)
        {
            if (FubenManager.GetFubenIdByMonsterId(taskConf.monsterID) == fubenid)
            {
                return true;
            }
        }
        if (ActiveManager.Instance.CriminalID > 0)
        {
            if (FubenManager.GetFubenIdByMonsterId(ActiveManager.Instance.CriminalID) == fubenid)
            {
                return true;
            }
        }

        if (IsMainTaskNpcCanShow(id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the giver npc id when the main task is able_apply, the turn-in npc id when it is
    /// finish_no_reward, and 0 otherwise; callers treat 0 as "no NPC to show".
    /// </summary>
    private int GetMainTaskNpcId()
    {
        mainTaskInfo maintask = TaskManager.Instance.MainTaskInfo;
        if (maintask.MainTaskConf != null)
        {
            if (maintask.State == Task_State.able_apply)
            {
                return maintask.MainTaskConf.getNPCid;
            }
            else if (maintask.State == Task_State.finish_no_reward)
            {
                return maintask.MainTaskConf.setNPCid;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }
    /// <summary>
    /// Event data carries the task id; the parked node whose npc id equals that task's monsterID is
    /// placed, and anything else is ignored.
    /// </summary>
    private void onCheckHideNpcByTask(BaseEvent obj)
    {
        TaskEvent e = obj as TaskEvent;
        int taskId = (int)(e.Data);
        TaskConf taskConf = SingletonInstance<ConfigManager>.Instance.getTaskByID(taskId);
        NpcNode node = GetUnOpenNpc(taskConf.monsterID);
        if (node != null)
        {
            ShowNpcByTask(node);
        }
    }
    
    public List<Npc> NpcList
    {
        get
        {
            return npcList;
        }
        set 
        {
            npcList = value;
        }
    }

    /// <summary>
    /// Hides every placed NPC except those whose Info.id equals npcId; no NPC is shown here.
    /// </summary>
    public void HideNpcWithoutNpcId(int npcId)
    {
        foreach (Npc npc in npcList)
        {
            if (npc.Info.id != npcId)
            {
                npc.Hide();
            }
        }
    }

    /// <summary>
    /// Re-shows NPCs that qualify: monsters, functional NPCs (funcType above 0), current task
    /// targets, and the one waiting in the hide queue. Others keep their current visibility.
    /// </summary>
    public void ShowNpc()
    {
        foreach (Npc npc in npcList)
        {
            if (npc.NpcConf.IsMonster())
            {
                npc.Show(false);
            }
            else if (npc.NpcConf.funcType > 0)
            {
                npc.Show(false);
            }
            else if (IsTaskNpcCanShow(npc.NpcConf.ID))
            {
                npc.Show(false);
            }
            else if (CheckIsNpcInHideWaittingList(npc.NpcConf.ID))
            {
                npc.Show(false);
            }
        }
    }
    
    /// <summary>
    /// Builds the unfinished-fuben list from the main task (only when it has stepType 2 and is
    /// already_apply), camp, reward and team-wanted tasks and the criminal, then places each node.
    /// The list must be filled first, because AddNpc(NpcNode) consults it for monsters. It is
    /// appended to, not reset, so Clear should run between maps.
    /// </summary>
    public void AddNpc(NpcNode[] npcNodes)
    {
        int taskfubenId = 0;
        TaskConf taskConf = TaskManager.Instance.MainTaskInfo.MainTaskConf;//添加主线
        if (taskConf != null)
        {
            if (taskConf.stepType == 2)
            {
                if (TaskManager.Instance.MainTaskInfo.State == Task_State.already_apply)
                {
                    currentUnfinishedFubenList.Add(taskConf.fubenID);
                }
            }
        }

        taskConf = TaskManager.Instance.currentCampTaskConf;//添加支线
        if (taskConf != null)
        {
            taskfubenId = FubenManager.GetFubenIdByMonsterId(taskConf.monsterID);
            currentUnfinishedFubenList.Add(taskfubenId);
        }
        taskConf = TaskManager.Instance.currentRewardTaskConf;//添加奖励任务
        if (taskConf != null)
        {
            taskfubenId = FubenManager.GetFubenIdByMonsterId(taskConf.monsterID);
            currentUnfinishedFubenList.Add(taskfubenId);
        }
        taskConf = TaskManager.Instance.currentTeamWantedTaskConf;//添加组队通缉
        if (taskConf != null)
        {
            taskfubenId = FubenManager.GetFubenIdByMonsterId(taskConf.monsterID);
            currentUnfinishedFubenList.Add(taskfubenId);
        }
        if (ActiveManager.Instance.CriminalID > 0)
        {
            int fubenId = FubenManager.GetFubenIdByMonsterId(ActiveManager.Instance.CriminalID);
            currentUnfinishedFubenList.Add(fubenId);
        }

        foreach (NpcNode node in npcNodes)
        {
            AddNpc(node);
        }
    }

    /// <summary>
    /// Nodes whose id is missing from npcMap are ignored. On map ids 137, 136 and 138, every
    /// configured node is placed directly and none of the task filtering below runs. Elsewhere,
    /// monsters follow the fuben rules, functional NPCs are always placed, main-task NPCs are
    /// placed and tracked, and all other NPCs are parked.
    /// </summary>
    public void AddNpc(NpcNode npcNode)
    {
       
        if (SingletonInstance<ConfigManager>.Instance.npcMap.ContainsKey(npcNode.id))
        {
            if(SceneManager.Instance.MapID == 137 || SceneManager.Instance.MapID == 136 || SceneManager.Instance.MapID == 138)
            {
                AddNpcBy(npcNode);
                return;
            }
            NpcConf taskConf = SingletonInstance<ConfigManager>.Instance.npcMap[npcNode.id];
            if (taskConf.funcType == 0)
            {
                // Recorded before the monster and visibility checks, so a funcType-0 position
                // counts for GetNpcBy(Vector3) even if its NPC ends up parked.
                taskNpcList.Add(npcNode.pos);
            }
           
            if (taskConf.IsMonster())
            {
                if (SceneManager.Instance.ProcessType == directToMapLevel && taskConf.ID != Global.defaultGuideNpcID)
                {
                    // In a directToMapLevel scene, monsters are placed unless FubenManager reports
                    // a cooldown for this map and monster; the default guide NPC skips this
                    // branch.
                    if (!FubenManager.CheckIsCDing(SceneManager.Instance.MapID, taskConf.ID))
                    {
                        Npc npc = AddNpcBy(npcNode);
                        npc.IsNeedCheckDeactiveByDis = false;
                    }
                }
                else
                {
                    int tempFubenId = FubenManager.GetFubenIdByMonsterId(npcNode.id);
                    // Monsters with no positive fuben id are neither placed nor parked.
                    if (tempFubenId > 0)
                    {
                        if (currentUnfinishedFubenList.IndexOf(tempFubenId) == -1)
                        {
                            unOpenNpcList.Add(npcNode);
                        }
                        else
                        {
                            Npc npc = AddNpcBy(npcNode);
                            npc.IsNeedCheckDeactiveByDis = false;
                        }
                    }
                    
                }
            }
            else if (taskConf.funcType > 0)
            {
                AddNpcBy(npcNode);
            }
            else if(IsMainTaskNpcCanShow(npcNode.id))
            {
                Npc npc = AddNpcBy(npcNode);
                mainTaskShowNpcList.Add(npc);
            }
            else
            {
                unOpenNpcList.Add(npcNode);
            }
        }
    }

    /// <summary>
    /// Creates the Npc and its MapObjectInfo from the node's transform and NpcConf, adds it to
    /// npcList and shows it with Show(false). The node id must exist in npcMap. Callers remove the
    /// node from unOpenNpcList themselves.
    /// </summary>
    private Npc AddNpcBy(NpcNode npcNode)
    {
        NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[npcNode.id];
        Npc npc = new Npc();

        MapObjectInfo info = new MapObjectInfo();
        info.id = (uint)npcNode.id;
        info.position = npcNode.pos;
        info.scale = npcNode.scale;
        info.rotation = npcNode.rotation;
        info.NpcConf = npcConf;
        if (npcConf.ID == ERENGU_ID)
        {
            info.ActionResId = SingletonInstance<CampManager>.Instance.getERenGULeaderActionId();
            info.Name = SingletonInstance<CampManager>.Instance.getERenGuLeaderName();
        }
        else if (npcConf.ID == WULINMENG_ID)
        {
            info.ActionResId = SingletonInstance<CampManager>.Instance.getWuLinMengLeaderActionId();
            info.Name = SingletonInstance<CampManager>.Instance.getWuLinMengLeaderName();
        }
        else
        {
            info.ActionResId = npcConf.actionId;
            info.Name = npcConf.name;
        }
        // Marks the map object with type 2, the value this class sets for every NPC it creates.
        info.GameObjectType = 2u;
        
        npc.Info = info;
        npcList.Add(npc);
        npc.Show(false);
        return npc;
    }

    /// <summary>
    /// 通过npcId获取Npc对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Npc GetNpc(int id)
    {
        // Id 0 is treated as "no target" and returns null without scanning; otherwise the first
        // NPC whose Info.id matches is returned.
        if (id == 0)
        {
            return null;
        }
        foreach (Npc npc in npcList)
        {
            if (npc.Info.id == id)
            {
                return npc;
            }
        }
        return null;
    }

    public NpcNode GetUnOpenNpc(int id)
    {
        for (int i = 0; i < unOpenNpcList.Count; i++)
        {
            NpcNode temp = unOpenNpcList[i];
            if (temp.id == id)
            {
                return temp;
            }
        }
        return null;
    }
    
    public bool IsHeroInAttackRange()
    {
        foreach (Npc npc in npcList)
        {
            if (npc.IsHeroInAttackRange)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only NPCs with funcType 6 are candidates; returns the closest one to the hero, or null if
    /// there is none. Every NPC's GameObject and the hero GameObject must exist, since positions
    /// are read before the funcType test.
    /// </summary>
    public Npc GetNearestNpc()
    {
        float dis = float.MaxValue;
        Npc nearestNpc = null;
        GameObject heroGo = PlayerManager.Instance.Hero;
        for (int i = 0; i < npcList.Count;i++)
        {
            Npc npc = npcList[i];
            float temp = Vector3.Distance(npc.GameObject.transform.position, heroGo.transform.position);
            if (dis > temp && npc.NpcConf.funcType == 6)
            {
                dis = temp;
                nearestNpc = npc;
            }
        }

        return nearestNpc;
    }

    /// <summary>
    /// 通过Npc名子来获取Npc对象
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Npc GetNpc(string name)
    {
        foreach (Npc npc in npcList)
        {
            // Matches the Unity GameObject name, not the configured NPC name, and skips NPCs whose
            // GameObject has not been created.
            if (npc.GameObject != null && (npc.GameObject).name == name)
            {
                return npc;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取Npc对象
    /// </summary>
    /// <param name="index">0,开始算</param>
    /// <returns>Npc对象</returns>
    public Npc GetNpcBy(int index)
    {
        // Only an empty list is guarded; any other index outside 0..Count-1 throws from the List
        // indexer.
        if (npcList.Count == 0)
        {
            return null;
        }
        return npcList[index];
    }

    /// <summary>
    /// Returns Vector3.zero when no funcType-0 positions were recorded. Otherwise the first three
    /// positions are kept, each later position overwrites every kept entry farther from center than
    /// itself, and one kept entry is chosen at random.
    /// </summary>
    public Vector3 GetNpcBy(Vector3 center)
    {
        List<Vector3> nearestNpcList = new List<Vector3>();
        int count = 3;
        if (taskNpcList.Count > 0)
        {
            for (int i = 0; i < taskNpcList.Count; i++ )
            {
                if (nearestNpcList.Count < count)
                {
                    nearestNpcList.Add(taskNpcList[i]);
                }
                else
                {
                    float dis = Vector3.Distance(center, taskNpcList[i]);
                    for(int j=0;j<nearestNpcList.Count;j++)
                    {
                        float dis2 = Vector3.Distance(center, nearestNpcList[j]);
                        if (dis < dis2)
                        {
                            nearestNpcList[j] = taskNpcList[i];
                        }
                    }
                }
            }
            float index = nearestNpcList.Count * Random.value;
            return nearestNpcList[Mathf.FloorToInt(index)];
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear()
    {
        // Destroys every placed NPC and empties the per-map lists. readyNpcConfList, _currentPath
        // and the event listeners survive, so stats are not requested again.
        foreach (Npc npc in npcList)
        {
            npc.Destroy();
        }
        taskNpcList.Clear();
        unOpenNpcList.Clear();
        currentUnfinishedFubenList.Clear();
        mainTaskHideNpcList.Clear();
        npcList.Clear();
        chatRobotNpcList.Clear();
        mainTaskShowNpcList.Clear();
    }

    /// <summary>
    /// 移动到Npc所在的地图上
    /// </summary>
    /// <param name="npcID"></param>
    public void SeekNpc(int npcID, bool isDirect = false)
    {
        // Each guard below cancels the seek before any tracking state changes; the debug-only
        // popups explain the silent cases.
        if (PlayerManager.Instance.HeroPlayer.IsJoystickWalking)
        {
            if (Global.IsDebug)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在操作摇杆中"), 1.5f);
            }
            return;
        }
        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);
            return;
        }
        if (PlayerManager.Instance.HeroPlayer.IsBlock || PlayerManager.Instance.HeroPlayer.IsJumping)
        {
            return;
        }
        if (PlayerManager.Instance.HeroPlayer.IsWaitingForFight)
        {
            if (Global.IsDebug)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等待进入战斗中"), 1.5f); 
            }
            return;
        }

        if (PlayerManager.Instance.HeroPlayer.IsTracking && PlayerManager.Instance.HeroPlayer.TargetNpcId == npcID)
        {
            if (Global.IsDebug)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在当前寻路中"), 1.5f);
            }
            return;
        }
        // The previous target is dropped before the lookup, so a seek to an NPC that no map lists
        // still clears any earlier tracking.
        PlayerManager.Instance.ClearTrackingTarget();

        int mapId = GetTargetMapId(npcID);

        if (mapId > 0)
        {
            PlayerManager.Instance.HeroPlayer.TargetNpcId = npcID;
            PlayerManager.Instance.HeroPlayer.IsTracking = true;
            if (SceneManager.Instance.MapID == mapId)
            {
                AutoWalkToNpc();
            }
            else
            {
                // VIP level 6 or higher always loads the target map directly, skipping waypoint
                // pathing.
                if (Global.ActorInfo.VipLevel >= 6)
                {
                    isDirect = true;
                }
                if (isDirect)
                {
                    _currentPath = null;
                    SceneManager.Instance.Load(mapId, SceneEnum.CITY);
                }
                else
                {
                    List<MapPathNode> path = MapElementConf.FindMapPath(mapId);
                    if (path != null)
                    {
                        StartPath(path);
                    }
                    else
                    {
                        // Without a path, the target map is loaded directly only if it or the
                        // current scene is a directToMapLevel map; otherwise tracking is fully
                        // cancelled.
                        MapConf mapConf = SingletonInstance<ConfigManager>.Instance.mapConfMap[ mapId];
                        if (mapConf.processType == directToMapLevel)
                        {
                            _currentPath = null;
                            SceneManager.Instance.Load(mapId, SceneEnum.CITY);
                        }
                        else if (SceneManager.Instance.ProcessType == directToMapLevel)
                        {
                            _currentPath = null;
                            SceneManager.Instance.Load(mapId, SceneEnum.CITY);
                        }
                        else
                        {
                            PlayerManager.Instance.HeroPlayer.IsTracking = false;
                            PlayerManager.Instance.HeroPlayer.TurnAstar(false);
                            PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);
                            PlayerManager.Instance.ClearTrackingTarget();
                        }
                    }
                }
                
            }
        }
    }

    public int GetTargetMapId(int npcID)
    {
        MapElementConf mapElementConf = GetTargetMapConf(npcID);

        if (mapElementConf != null)
        {
            return mapElementConf.id;
        }
        return 0;
    }

    /// <summary>
    /// Returns the first map element, in dictionary enumeration order, whose npcNodes contain the
    /// id, or null; GetTargetMapId turns null into 0.
    /// </summary>
    public MapElementConf GetTargetMapConf(int npcID)
    {
        foreach (MapElementConf mapElement in SingletonInstance<ConfigManager>.Instance.mapElementConfMap.Values)
        {
            if (mapElement.npcNodes != null && mapElement.npcNodes.Length > 0)
            {
                foreach (NpcNode node in mapElement.npcNodes)
                {
                    if (node.id == npcID)
                    {
                        return mapElement;
                    } 
                }
                
            }
        }
        return null;

    }

    /// <summary>
    /// 自动寻路到Npc
    /// </summary>
    private void AutoWalkToNpc()
    {
        Npc npcPlayer = GetNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);
        if (npcPlayer != null)
        {
            AutoWalkToNpc(npcPlayer);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("找不到目标Npc。") + PlayerManager.Instance.HeroPlayer.TargetNpcId, 1.5f);

        }
    }

    /// <summary>
    /// Setting TargetMapObject is all it takes to hand the NPC to the hero player's walking.
    /// </summary>
    private void AutoWalkToNpc(Npc npcPlayer)
    {
        PlayerManager.Instance.HeroPlayer.TargetMapObject = npcPlayer;
    }

    /// <summary>
    /// Gives the matching NPC the state and resets every other NPC to -1, so at most one id carries
    /// a task state at a time.
    /// </summary>
    public void SetNpcState(int npcID, int state)
    {
        foreach (Npc npc in npcList)
        {
            if (npc.Info.id == npcID)
            {
                npc.Info.TaskState = state;
            }
            else
            {
                npc.Info.TaskState = -1;
            }
        }
    }

    /// <summary>
    /// A new path makes the hero stand, becomes _currentPath and starts at once. A continued path
    /// (isNew false) keeps the stored path and waits Global.defaultMapCameraPathTime before
    /// walking, so StartNewPath passes _currentPath itself.
    /// </summary>
    public void StartPath(List<MapPathNode> path, bool isNew = true)
    {
        if (path == null || path.Count == 0)
        {
            return;
        }
        if (isNew)
        {
            PlayerManager.Instance.HeroPlayer.Stand();
            _currentPath = path;
        }
        if(isNew)
        {
            Main.Instance.StartCoroutine(AutoWalkToWaypoint(0.0f));
        }
        else
        {
            Main.Instance.StartCoroutine(AutoWalkToWaypoint(Global.defaultMapCameraPathTime));
        }
    }

    /// <summary>
    /// After the delay, the current scene is treated as a MapScene and the waypoint named after leg
    /// 0's target map id becomes the hero's target. A missing waypoint or an empty path stops the
    /// hero and drops the route.
    /// </summary>
    private IEnumerator AutoWalkToWaypoint(float time)
    {
        yield return new WaitForSeconds(time);
        if (_currentPath != null && _currentPath.Count > 0)
        {
            MapScene scene = SceneManager.Instance.Scene as MapScene;
            string targetMapId = _currentPath[0].targetMapId.ToString();
            Waypoint mapWaypointTrigger = scene.GetWaypoint(targetMapId);
            if (mapWaypointTrigger != null)
            {
                PlayerManager.Instance.HeroPlayer.TargetMapObject = mapWaypointTrigger;
            }
            else
            {
                PlayerManager.Instance.HeroPlayer.Stand();
                _currentPath = null;
            }
        }
        else
        {
            PlayerManager.Instance.HeroPlayer.Stand();
            _currentPath = null;
        }
    }

    /// <summary>
    /// Acts only while the hero is tracking a positive npc id. It discards the leg just travelled,
    /// then starts the next leg or, when none remain, the delayed search for the NPC on this map.
    /// </summary>
    public void StartNewPath()
    {
        if (PlayerManager.Instance.HeroPlayer.IsTracking && PlayerManager.Instance.HeroPlayer.TargetNpcId > 0)
        {
            if (_currentPath != null && _currentPath.Count > 0)
            {
                _currentPath.RemoveAt(0);
            }
            if (_currentPath != null && _currentPath.Count > 0)
            {
                StartPath(_currentPath, false);
            }
            else
            {
                Main.Instance.StartCoroutine(AutoWalkToNpc(Global.defaultMapCameraPathTime));
                _currentPath = null;
            }
        }
    }
    /// <summary>
    /// If the target is unplaced on this map it is force-placed. The check repeats every 0.2 s
    /// until GetNpc finds the target or tracking ends.
    /// </summary>
    private IEnumerator AutoWalkToNpc(float time)
    {
        yield return new WaitForSeconds(time);
        if (!PlayerManager.Instance.HeroPlayer.IsTracking || PlayerManager.Instance.HeroPlayer.TargetNpcId <= 0)
        {
            yield break;
        }
        Npc npcPlayer = GetNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);
        if (npcPlayer == null)
        {
            NpcNode node = GetUnOpenNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);
            if (node != null)
            {
                unOpenNpcList.Remove(node);
                AddNpcBy(node);
            }
            Main.Instance.StartCoroutine(AutoWalkToNpc(0.2f));
        }
        else
        {
            AutoWalkToNpc(npcPlayer);
        }
    }

    /// <summary>
    /// Team leaders only. While a team-wanted task is active, it seeks that loop's monster once per
    /// loop number up to maxTaskLoop, recording the loop so repeated calls do nothing. With no
    /// active task, after loop maxTaskLoop it walks once to the issuing NPC and clears
    /// SeekTenLoopNpc.
    /// </summary>
    public void seekTeamWantedMonester()
    {
        if (TaskManager.Instance.teamWantedInfos != null && PlayerManager.Instance.HeroModel != null && PlayerManager.Instance.HeroModel.IsTeamLeader)
        {
            if (TaskManager.Instance.teamWantedInfos.TaskID > 0)
            {
                if (TaskManager.Instance.teamWantedInfos.taskConf.loopId <= maxTaskLoop && TaskManager.Instance.teamWantedInfos.taskConf.loopId != ActiveManager.Instance.TeamWantedLoop)
                {
                    ActiveManager.Instance.SeekTenLoopNpc = true;
                    ActiveManager.Instance.TeamWantedLoop = TaskManager.Instance.teamWantedInfos.taskConf.loopId;
                    NpcManager.Instance.SeekNpc(TaskManager.Instance.teamWantedInfos.taskConf.monsterID);
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自动前往下一任务地点"), 1.5f);
                }
            }
            else
            {
                if (ActiveManager.Instance.TeamWantedLoop == maxTaskLoop && ActiveManager.Instance.SeekTenLoopNpc)
                {
                    ActiveManager.Instance.SeekTenLoopNpc = false;
                    NpcManager.Instance.SeekNpc(teamWantedNPC);
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("自动前往组队通缉发布人处"), 1.5f);
                }
               
            }
        }
    }
    
}
