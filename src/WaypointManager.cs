/*
 * Walks the hero across maps through teleport waypoints and keeps the current map's waypoints.
 * SeekMap gets a list of map hops from MapElementConf.FindMapPath, and StartPath targets the
 * waypoint for the first hop. StartNewPath drops the finished hop and targets the next one after a
 * delay. Incoming TeleportNodes become offline AI respawn entries when their targetID is 10000,
 * and Waypoint objects otherwise. AddWaypoint(int) places a node at a random reachable point found
 * by an A* ConstantPath search around the hero.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Pathfinding;

public class WaypointManager : SingletonInstance<WaypointManager>
{
    private List<Waypoint> waypointList;
    private TeleportNode waypointNode;
    private List<MapPathNode> currentPath;
    public List<TeleportNode> offlineAIPlayerRespawnList;    // 离线AI投放信息
    /// <summary>
    /// A targetID equal to this marks a node as an offline AI respawn entry rather than a waypoint.
    /// </summary>
    private readonly int offlineAIPlayerTeleportNodeTag = 10000;

    public void Setup()
    {
        waypointList = new List<Waypoint>();
        offlineAIPlayerRespawnList = new List<TeleportNode>();
    }

    //寻找地图
    public void SeekMap(int mapId)
    {
        PlayerManager.Instance.ClearTrackingTarget();
        if (SceneManager.Instance.MapID == mapId){
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前已在该主城"), 1.5f);
        }else {
            PlayerManager.Instance.HeroPlayer.TargetMapId = mapId;
            currentPath = MapElementConf.FindMapPath(mapId);
            if(currentPath != null) {
                PlayerManager.Instance.HeroPlayer.IsTracking = true;
                PlayerManager.Instance.HeroPlayer.TurnAstar(true);                
                PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);
                StartPath(true);
            } else {
                PlayerManager.Instance.HeroPlayer.IsTracking = false;
                PlayerManager.Instance.HeroPlayer.TurnAstar(false);
                PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);                
            }
        }
    }

    /// <summary>
    /// With isNew the hero stops and the target is set at once; otherwise the coroutine waits
    /// Global.defaultMapCameraPathTime seconds first.
    /// </summary>
    public void StartPath(bool isNew = true)
    {
        if(currentPath == null || currentPath.Count == 0) {
            return;
        }

        if(isNew) {
            PlayerManager.Instance.HeroPlayer.Stand();
            Main.Instance.StartCoroutine(AutoWalkToWaypoint(0));
        } else {
            Main.Instance.StartCoroutine(AutoWalkToWaypoint(Global.defaultMapCameraPathTime));
        }
    }

    /// <summary>
    /// After the wait, looks up the first hop's waypoint in the current MapScene. If the path is
    /// empty or no waypoint is found, the hero stands and the route is dropped.
    /// </summary>
    private IEnumerator AutoWalkToWaypoint(float time)
    {
        yield return new WaitForSeconds(time);     
        
        if(currentPath.Count > 0) {
            MapScene spaceScene = SceneManager.Instance.Scene as MapScene;
            string targetMapId = currentPath[0].targetMapId.ToString();
            Waypoint wayPoint = spaceScene.GetWaypoint(targetMapId);
            if (wayPoint != null) {
                PlayerManager.Instance.HeroPlayer.TargetMapObject = wayPoint;
            } else {
                PlayerManager.Instance.HeroPlayer.Stand();
                currentPath = null;
            }
        } else {
            PlayerManager.Instance.HeroPlayer.Stand();
            currentPath = null;
        }
    }

    /// <summary>
    /// Acts only while tracking toward a target map. Hops [A,B] become [B], and B's waypoint is
    /// targeted after the delay; removing the last hop starts nothing more.
    /// </summary>
    public void StartNewPath()
    {
        if (PlayerManager.Instance.HeroPlayer.IsTracking && PlayerManager.Instance.HeroPlayer.TargetMapId > 0) {
            if (currentPath != null && currentPath.Count > 0) {
                currentPath.RemoveAt(0);
            }

			if (currentPath != null && currentPath.Count > 0) {
				StartPath(false);
			}
        }
    }

    /// <summary>
    /// Requires Setup to have run. It destroys each waypoint before emptying both lists.
    /// </summary>
    public void Clear()
    {
        //同时销毁集合中的对象
        for (int i = 0; i < waypointList.Count; i++){
            Waypoint point = waypointList[i];
            point.Destroy();
        }
        waypointList.Clear();
        offlineAIPlayerRespawnList.Clear();
    }

    public void AddWaypoint(TeleportNode node)
    {
        if (node.targetID == offlineAIPlayerTeleportNodeTag){
            offlineAIPlayerRespawnList.Add(node);
        }
        else{
            Waypoint waypoint = new Waypoint();
            waypoint.Node = node;
            waypoint.Show(false);
            waypointList.Add(waypoint);
        }
    }

    /// <summary>
    /// The node gets a random id from 0 to 99999, and OnPathComplete fills in its position. Only
    /// one pending node is held, so a second call before completion replaces it.
    /// </summary>
    public void AddWaypoint(int targetMapId)
    {
        TeleportNode node = new TeleportNode();
        node.id = (int)(UnityEngine.Random.value * 100000);
        node.targetID = targetMapId;
        node.pos = Vector3.zero;
        node.rotation = Quaternion.identity;
        waypointNode = node;
        Main.Instance.StartCoroutine(Constant());
    }

    public void PriorPassMap(int passArea)
    {
        //立即寻找地图        
        PlayerManager.Instance.HeroPlayer.IsTracking = true;        
        PlayerManager.Instance.HeroPlayer.TurnAstar(true);
        PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(false);
        AutoWalkToWayPoint(passArea);        
    }

    private void AutoWalkToWayPoint(int passArea)
    {        
        Waypoint waypoint = GetWaypoint(passArea.ToString());
        if (waypoint != null){
            PlayerManager.Instance.HeroPlayer.TargetMapObject = waypoint;
        }
    }

    /// <summary>
    /// Collects the graph nodes reachable within a search length of 1000 from the hero, with
    /// OnPathComplete as the callback.
    /// </summary>
    public IEnumerator Constant()
    {
        Vector3 pos = PlayerManager.Instance.HeroPlayer.Info.position;
        int searchLength = 1000;           // General search distance

        // We pass it regardless off if this method didn't find a path or not. It's not null.
        ConstantPath constPath = ConstantPath.Construct(pos, searchLength, OnPathComplete);

        // Launch it on a seperate thread (not asynchronously, but we will wait for it later)

        AstarPath.StartPath(constPath, false);

        // Wait for the path to finish calculating
        yield return constPath.WaitForPath();
    }

    /// <summary>
    /// Ignored while the hero is hidden. If the search fails, the node is placed at the hero.
    /// Otherwise the index is floor((count-1)*r): with 21 nodes and r=0.5 it is 10, and the last
    /// node is chosen only when r is exactly 1.
    /// </summary>
    public void OnPathComplete(Path path)
    {
        if(!PlayerManager.Instance.HeroPlayer.IsVisible)
        {
            return;
        }

        if (path.error){
            waypointNode.pos = PlayerManager.Instance.HeroPlayer.Info.position;
            AddWaypoint(waypointNode);
        }else{
            if (path.GetType() == typeof(ConstantPath)){
                ConstantPath cPath = path as ConstantPath;
                List<GraphNode> gNodes = cPath.allNodes;
                float v = (gNodes.Count - 1) * Random.value;
                int index = Mathf.FloorToInt(v);

                Vector3 p = (Vector3)gNodes[index].position;
                waypointNode.pos = p;
                AddWaypoint(waypointNode);
            }
        }
    }

    /// <summary>
    /// Linear search that compares target ids as strings; the first match wins, and null is
    /// returned when there is none.
    /// </summary>
    public Waypoint GetWaypoint(string targetMapId)
    {
        for (int i = 0; i < waypointList.Count; i++){
            Waypoint waypoint = waypointList[i];
            if (waypoint.Node.targetID.ToString() == targetMapId)
            {
                return waypoint;
            }
        }
        return null;
    }
}
