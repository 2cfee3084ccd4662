/*
 * Sets up a playable map scene and drives its map flow. Awake takes the parent objects from
 * SceneManager, creates the caches and registers the scene as SceneManager.Instance.MapScene.
 * InitMap then places waypoints, spawn-and-camera objects grouped by camp, the hero, NPCs, builds
 * and jump points. It adds a selector and a camera controller to the main camera and creates
 * MapProcess_<processType> by reflection, falling back to BaseMapProcess. LoadCompleted waits
 * until the hero object exists and its team is ready, then starts each manager's paths and tells
 * the process. Update forwards to the process every frame, and OnDisable stops it, destroys the
 * waypoints and jump points, and drops the caches and listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Pathfinding;
using System.Reflection;

/// <summary>
/// Scene for a playable map: builds waypoints, spawn cameras, hero, NPCs, buildings and jump points, then runs
/// the map flow chosen by the map's process type.
/// </summary>
public class MapScene : Scene
{
    /// <summary>
    /// Taken from SceneManager in Awake, like the two fields below.
    /// </summary>
    public GameObject PlayerParent;//玩家精灵父级
    public GameObject MapTriggerParent;//触发器父级
    public GameObject NpcParent;//怪物父级

    //缓存相关地图数据
    MapElementConf mapElementConf;
    /// <summary>
    /// Added to the main camera in InitMap; OnDisable only disables it.
    /// </summary>
    MapSelector mapSelector;//主角鼠标（包括怪物选中和地面点击）
    List<Waypoint> mapWaypointTriggerList;//地图传送点触发器物体
    /// <summary>
    /// Key is a camera node's camp value and each value lists that camp's PlayerSpawn objects;
    /// OnDisable sets it to null, after which GetPlayerSpawn returns null.
    /// </summary>
    Dictionary<int, List<GameObject>> playerSpawnMap;//地图上出生点物体
    /// <summary>
    /// After InitMap this is never null, because it falls back to BaseMapProcess; only OnDisable
    /// clears it.
    /// </summary>
    BaseMapProcess mapProcess;//地图流程，如果为空则说明是无流程地图

    private GameObject aStarInitor;
    private GameObject playerSpawnAndCamera;

    private List<Jumppoint> jumppointList;

    private MapCameraController mapCameraController;

    private Camera mainCamera;

    void Awake()
    {
        base.Awake();
        PlayerParent = SceneManager.Instance.PlayerParent;
        MapTriggerParent = SceneManager.Instance.MapTriggerParent;
        NpcParent = SceneManager.Instance.NpcParent;
        playerSpawnMap = new Dictionary<int, List<GameObject>>();
        jumppointList = new List<Jumppoint>();
        mapWaypointTriggerList = new List<Waypoint>();

        SoundManager.Instance.PlaySceneSound();
        InitAstarPath();
        
        // Applies the game's configured time scale each time a map scene wakes.
        Time.timeScale = Global.TimeScale;
        SceneManager.Instance.MapScene = this;
        ModuleManager.showDelayPanel();
    }

    protected override void Update()
    {
        base.Update();

        if (mapProcess != null)
        {
            // Gives the map process a per-frame tick.
            mapProcess.Update();
        }
    }

    public Camera MainCamera
    {
        get { return mainCamera; }
    }

    public MapCameraController MapCameraController
    {
        get { return mapCameraController; }
        set { mapCameraController = value; }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (mapProcess != null)
        {
            mapProcess.OnDisable();
            // Cleared so that Update stops forwarding to a process that has been torn down.
            mapProcess = null;
        }
        if(mapSelector)
        {
            mapSelector.enabled = false;
        }
        mapElementConf = null;

        //销毁传送点
        foreach (Waypoint waypoint in mapWaypointTriggerList)
        {
            waypoint.Destroy();
        }

        //销毁跳点
        foreach (Jumppoint jp in jumppointList)
        {
            jp.Destroy();
        }

        mapWaypointTriggerList.Clear();
        jumppointList.Clear();
        playerSpawnMap.Clear();
        // Stops the seekTeamWantedMonester timer started in LoadCompletedAndHeroReady.
        SetTimeout.Clear(seekTeamWantedMonester);

        playerSpawnMap = null;
        // Both "addHero" and "heroTeamReady" are removed here, in case the hero never became ready.
        PlayerManager.Instance.RemoveEventListener("addHero", onAddHeroComplete);
        PlayerManager.Instance.RemoveEventListener("heroTeamReady", onHeroTeamComplete);
    }

    protected override void InitMap()
    {
        //做地图<element>对应的数据
        mapElementConf = SceneManager.Instance.MapElementConf;

        Toolbar.Instance.Show();
        MoveJoystick.Show();

        // Keep this order: base setup first, then the spawn-and-camera objects before the hero,
        // NPCs and builds, and the process only after all map objects exist.
        base.InitMap();
        AddWaypoint();
        InitCamera();
        AddHero();
        AddNpc();
        AddBuild();
        AddJumppoint();
        SingletonInstance<FightCompareManager>.Instance.Setup(); //设置战斗力比较相关

        //add 相机控制
        mainCamera = Camera.main;
        // The selector and camera controller are added to the main camera each time InitMap runs.
        mapSelector = mainCamera.gameObject.AddComponent<MapSelector>();

        mapCameraController = mainCamera.gameObject.AddComponent<MapCameraController>();

        // 地图时间记录
        if (SceneManager.Instance.ProcessType == ProtoMsg.enumMapProcessType.ProcessType_EliteActiveMap)
        {
            // Only elite active maps record a map cooldown; any other process type clears it.
            FubenManager.AddMapCD(SceneManager.Instance.MapID);
        }
        else
        {
            FubenManager.RemoveMapCD();
        }

        //加载对应的地图流程
        string processName = "MapProcess_" + SceneManager.Instance.MapConf.processType;
        //System.Reflection.Assembly.GetExecutingAssembly()利用反射根据流程类型 实例化对应的流程类对象
        Assembly ass = Assembly.GetExecutingAssembly();
        // For example, processType 9 gives "MapProcess_9". CreateInstance returns null when no
        // such type exists, and the as cast gives null when the type is not a BaseMapProcess.
        mapProcess = ass.CreateInstance(processName) as BaseMapProcess;
        //这里有一个知识点 C#中反射机制 可以灵活创建对象
        if (mapProcess != null)
        {
            mapProcess.Start();
        }
        else//反射有可能找不到MapProcess_XLZZ
        {
            mapProcess = new BaseMapProcess();
            mapProcess.Start();
        }

        // Types 4 and 7 use a player-add gap of 0; every other type uses 15.
        switch (SceneManager.Instance.MapConf.processType)
        {
            case 4: //multiPlayerActiveMap
            case 7: //gangWar9v9
                PlayerManager.Instance.SetAddPlayerGap(0);
                break;

            case 5: //gangWar
            case 6: //eliteActiveMap
            default:
                PlayerManager.Instance.SetAddPlayerGap(15);
                break;
        }

        PlayerManager.Instance.CheckShowPlayer();
        // Dispatched last, so listeners find the process, the cameras and the map objects already
        // set.
        SceneManager.Instance.DispatchEvent(new SceneEvent(SceneEvent.INIT_COMPLETE, this));
    }

    /// <summary>
    /// 加载传送塔，按钮
    /// </summary>
    private void AddWaypoint()
    {
        if (mapElementConf != null && mapElementConf.teleportNodes != null)
        {
           foreach (TeleportNode node in mapElementConf.teleportNodes)
           {
             WaypointManager.Instance.AddWaypoint(node);
           }
        }
    }

    private void AddJumppoint()
    {
        if (mapElementConf.jumpPointNodesMap != null)
        {
            foreach (List<JumpPointNode> jpList in mapElementConf.jumpPointNodesMap.Values)
            {
                // One Jumppoint is made per node list in jumpPointNodesMap, and each is shown with
                // false.
                Jumppoint jp = new Jumppoint();
                jumppointList.Add(jp);
                jp.Node = jpList;
                jp.Show(false);
            }
        }
    }

    public void ClearJumpTrigerCD()
    {
        for (int i = 0; i < jumppointList.Count; i++)
        {
            Jumppoint jp = jumppointList[i];
            jp.ClearTriggerCD();
        }
    }

    public Waypoint GetWaypoint(string targetMapId)
    {
        return WaypointManager.Instance.GetWaypoint(targetMapId);
    }
    private void AddHero()
    {
        PlayerManager.Instance.AddHero();

    }
    private void AddNpc()
    {
        if (mapElementConf.npcNodes != null)
        {
            NpcManager.Instance.AddNpc(mapElementConf.npcNodes);
        }
    }
    /// <summary>
    /// The map's configured buildings, which SceneAssetsManager leaves to the map to place.
    /// </summary>
    private void AddBuild()
    {
        // Each build node in SceneAssetsManager.notPreloadBuildMap is handed to BuildManager here.
        foreach (BuildNode node in SceneAssetsManager.notPreloadBuildMap)
        {
            BuildManager.Instance.AddNotPreloadBuild(node);
        }
    }
    /// <summary>
    /// 加载相机
    /// </summary>
    private void InitCamera()              
    {
        if (mapElementConf.cameraNodes != null && mapElementConf.cameraNodes.Length > 0)
        {
          // Each camera node creates its own prefab instance; nodes that share a camp append to
          // the same list, and GetPlayerSpawn uses only the first entry.
          foreach (CameraNode node in mapElementConf.cameraNodes)
          {
              // This field is overwritten on every pass, so afterwards it holds only the last
              // instance.
              playerSpawnAndCamera = null;
            if (SceneManager.Instance.MapConf.processType == 6)
            {
               // Process type 6 uses the second prefab variant; all other types use the default
               // one.
               playerSpawnAndCamera = UnityEngine.Object.Instantiate(Resources.Load("UI/PlayerSpawnAndCamera2")) as GameObject;
               playerSpawnAndCamera.name = "PlayerAndCamera2";
            }
           else
            {
               playerSpawnAndCamera = UnityEngine.Object.Instantiate(Resources.Load("UI/PlayerSpawnAndCamera")) as GameObject;
               playerSpawnAndCamera.name = "PlayerAndCamera";
            }

            playerSpawnAndCamera.transform.position = node.pos;
            playerSpawnAndCamera.transform.rotation = node.rotation;

            GameObject playerSpawn = playerSpawnAndCamera.transform.Find("PlayerSpawn").gameObject;
            if (!playerSpawnMap.ContainsKey(node.camp))
            {
                playerSpawnMap[node.camp] = new List<GameObject>();
            }
            List<GameObject> goList = playerSpawnMap[node.camp];
            goList.Add(playerSpawn);
          }
        }
    }

    #region 地图对象，Npc，Player，渲染对象
    /// <summary>
    /// 返回本地玩家出生点
    /// </summary>
    /// <returns></returns>
    public GameObject GetHeroSpawn()
    {
        return GetPlayerSpawn(PlayerManager.Instance.HeroModel.CampType, PlayerManager.Instance.HeroModel.GangSpawnPos);
    }

    public Vector3 GetOfflinePlayerSpawn()
    {
        if (WaypointManager.Instance.offlineAIPlayerRespawnList.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so the index is always valid;
            // an empty list gives Vector3.zero.
            int index = UnityEngine.Random.Range(0, WaypointManager.Instance.offlineAIPlayerRespawnList.Count);
            TeleportNode node = WaypointManager.Instance.offlineAIPlayerRespawnList[index];
            return node.pos;
        }

        return Vector3.zero;
    }

    public GameObject GetPlayerSpawn(int campType = 0, int gangSpawnPos = 0)
    {
        if (playerSpawnMap != null)
        {
            // The key comes from the team position in PK team battles and from the camp in
            // multi-site maps; for example, campType 2 there gives key 1. In all other cases, or
            // when the value is 0 or less, the key is 0.
            int positionIndex = 0;
            if (SceneManager.Instance.ProcessType == ProtoMsg.enumMapProcessType.ProcessType_PkTeamBattle
              &&  gangSpawnPos > 0)
            {
                positionIndex = gangSpawnPos-1;
            }
            else if (SceneManager.Instance.ProcessType == ProtoMsg.enumMapProcessType.ProcessType_MultiSiteActiveMap && campType > 0)
            {
                positionIndex = campType - 1;
            }
            else
            {
                positionIndex = 0;
            }

            if (playerSpawnMap.ContainsKey(positionIndex))
            {
                List<GameObject> goList = playerSpawnMap[positionIndex];
                // Returns the first spawn in that camp's list, or null when no camera node used
                // that key.
                return goList[0];
            }
        }

        return null;
    }

    private void InitAstarPath()
    {
        aStarInitor = SceneAssetsManager.aStarInitor;
    }

    public BaseMapProcess MapProcess
    {
        get { return mapProcess; }
    }

    /// <summary>
    /// 获取地图上物体
    /// </summary>
    /// <param name="name"></param>
    /// <param name="tag"></param>
    /// <returns></returns>
    public BaseMapObject GetMapObject(string name, string tag)
    {
        switch (tag)
        {
            case "NPC":
                return NpcManager.Instance.GetNpc(name);
            case "Player":
                return PlayerManager.Instance.GetPlayer(name, false);
            case "Waypoint":
                return GetWaypoint(name);
            case "Build":
                // The name is parsed as a build id; int.Parse throws when the name is not a
                // number.
                return BuildManager.Instance.GetBuild(int.Parse(name));
            default:
                return null;
        }
    }
    #endregion

    protected override void LoadCompleted()
    {
        base.LoadCompleted();
        // Requests the player list for the current map id before the hero check.
        PlayerManager.Instance.RequestPlayerList((uint)(SceneManager.Instance.MapID));

        // Both conditions must hold. Either event can arrive first, so each handler checks both
        // again, and LoadCompletedAndHeroReady removes both listeners so it runs once on this
        // path.
        if (PlayerManager.Instance.HeroPlayer.GameObject != null && PlayerManager.Instance.HeroPlayer.IsTeamReady)
        {
            LoadCompletedAndHeroReady();
        }
        else
        {
            PlayerManager.Instance.AddEventListener("addHero", onAddHeroComplete);
            PlayerManager.Instance.AddEventListener("heroTeamReady", onHeroTeamComplete);
        }
    }

    private void onHeroTeamComplete(BaseEvent obj)
    {
        PlayerManager.Instance.RemoveEventListener("heroTeamReady", onHeroTeamComplete);
        if (PlayerManager.Instance.HeroPlayer.GameObject != null && PlayerManager.Instance.HeroPlayer.IsTeamReady)
        {
            LoadCompletedAndHeroReady();
        }
    }

    private void onAddHeroComplete(BaseEvent obj)
    {
        PlayerManager.Instance.RemoveEventListener("addHero", onAddHeroComplete);
        if (PlayerManager.Instance.HeroPlayer.GameObject != null && PlayerManager.Instance.HeroPlayer.IsTeamReady)
        {
            LoadCompletedAndHeroReady();
        }
    }

    private void LoadCompletedAndHeroReady()
    {
        PlayerManager.Instance.RemoveEventListener("addHero", onAddHeroComplete);
        PlayerManager.Instance.RemoveEventListener("heroTeamReady", onHeroTeamComplete);

        // Starts the timer with a delay of 0.5 seconds; OnDisable clears it.
        SetTimeout.Start(seekTeamWantedMonester, 0.5f, true);       // 等待所有npc创建完毕

        NpcManager.Instance.StartNewPath();
        BuildManager.Instance.StartNewPath();
        WaypointManager.Instance.StartNewPath();
        PlayerManager.Instance.StartNewPath();      // 等待所有场景物体创建完毕

        if (mapProcess != null)
        {
            // The process is told only after every manager's paths have started.
            mapProcess.onAddHeroComplete();
        }
    }

    void seekTeamWantedMonester()
    {
        // Called by the SetTimeout started in LoadCompletedAndHeroReady.
        NpcManager.Instance.seekTeamWantedMonester();
    }
}
