/*
 * Turns map configuration into objects and finds routes between maps. MapConf reads one
 * fixed-layout binary record through BinayUtil. MapElementConf.read walks an XML element and fills
 * optional sections of NPCs, buildings, jump-point groups, teleports and cameras, each nested
 * under a named child element. Positions, rotations and scales in that XML are stored multiplied
 * by 100 and are divided back on load. FindMapPath runs a breadth-first search over the teleport
 * targets of the MapElementConf entries in ConfigManager.Instance.mapElementConfMap, starting at
 * the current scene's map, and returns the hops as MapPathNode objects.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

//地图表对应结构
public class MapConf
{
    public int id;                  //地图全局数值ID
    public int processType;         //副本类型
    public int mapMode;             //地图模式（0单人，1组队，2竞技，3动态,4.主城,5.等待点）
    public int syncType;            //(0:同步,1:不同步)
    public int resId;               //地图资源ID
    public int lightMapResId;       //灯光贴图资源ID
    public string mapName;          //显示名称
    public int mapMusic;            //地图背景音效ID
    public int backToCity;          //复活城市
    public bool isAllowTeam;

    //读取二进制配置
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        // Fields are read strictly in declaration order from the reader's running position, and
        // the bytes argument is not touched. Inserting, removing or reordering a read shifts every
        // later field.
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUnsignedInt(out processType);
        binayUtil.readUnsignedInt(out mapMode);
        binayUtil.readUnsignedInt(out syncType);
        binayUtil.readUnsignedInt(out resId);
        binayUtil.readUnsignedInt(out lightMapResId);
        // The name is read with a size of 32, so the record layout must reserve exactly that much
        // for it.
        binayUtil.readUTFBytes(out mapName, 32);
        binayUtil.readUnsignedInt(out mapMusic);
        binayUtil.readUnsignedInt(out backToCity);
        // The team flag arrives as text with size 10 and GeneralUtils.TryParseBool turns it into a
        // bool. The empty initial value is replaced by the out read.
        string isAllowTeamStr = string.Empty;
        binayUtil.readUTFBytes(out isAllowTeamStr, 10);
        GeneralUtils.TryParseBool(isAllowTeamStr,out isAllowTeam);

    }
}

/// <summary>
/// Holds the placed objects of one map, read from XML by read. Each section field stays null when
/// its XML section is missing or has no children, so callers must null-check npcNodes, buildNodes,
/// jumpPointNodesMap, teleportNodes, cameraNodes and battleAppearAndCamera.
/// </summary>
public class MapElementConf
{
    public int id;
    public NpcNode[] npcNodes;
    public List<BuildNode> buildNodes;
    public TeleportNode[] teleportNodes;
    public CameraNode[] cameraNodes;

    //地图人物跳跃节点
    public Dictionary<int, List<JumpPointNode>> jumpPointNodesMap;
    //选人界面相关的摄像机朝向
    public BattleAppearAndCamera battleAppearAndCamera;

    /// <summary>
    /// Reads the xml.
    /// </summary>
    /// <param name="xml">Xml.</param>
    public void read(XmlElement xml)
    {
        // The id attribute is required. GetAttribute returns an empty string when it is missing,
        // and int.Parse then throws.
        id = int.Parse(xml.GetAttribute("id"));

        // 读取MapNPC
        XmlNode tempXmlNode = xml.SelectSingleNode("Npcs");
        if (tempXmlNode != null)
        {
            XmlNodeList npcList = tempXmlNode.ChildNodes;
            if (npcList.Count > 0)
            {
                npcNodes = new NpcNode[npcList.Count];
                int index = 0;
                // The foreach casts every child to XmlElement, so the section may contain only
                // elements. Each one goes through ParseXmlNode, and its values are copied into a
                // new NpcNode at the same index.
                foreach (XmlElement npcNodeXml in npcList)
                {
                    NpcNode tempNpcNode = new NpcNode();
                    npcNodes[index] = tempNpcNode;
                    Node tempNode = ParseXmlNode(npcNodeXml);
                    tempNpcNode.id = tempNode.id;
                    tempNpcNode.pos = tempNode.pos;
                    tempNpcNode.rotation = tempNode.rotation;
                    tempNpcNode.scale = tempNode.scale;

                    index++;
                }
            }
        }

        // 读取MapBuild
        tempXmlNode = xml.SelectSingleNode("Builds");
        if (tempXmlNode != null)
        {
            XmlNodeList buildList = tempXmlNode.ChildNodes;
            if (buildList.Count > 0)
            {
                buildNodes = new List<BuildNode>();
                foreach (XmlElement buildNodeXml in buildList)
                {
                    BuildNode tempBuildNode = new BuildNode();
                    Node tempNode = ParseXmlNode(buildNodeXml);
                    // The integer attribute is cast straight to the enum, with no range check on
                    // the value.
                    tempBuildNode.buildType = (BuildManager.BuildType)int.Parse(buildNodeXml.GetAttribute("buildType"));
                    // Only the exact text "1" gives true. A missing attribute reads as an empty
                    // string and gives false, overriding the true default declared on BuildNode.
                    tempBuildNode.isNeedPreload = (buildNodeXml.GetAttribute("isNeedPreload") == "1") ? true : false;
                    tempBuildNode.id = tempNode.id;
                    tempBuildNode.pos = tempNode.pos;
                    tempBuildNode.rotation = tempNode.rotation;
                    tempBuildNode.scale = tempNode.scale;
                    buildNodes.Add(tempBuildNode);
                }
            }
        }


        // 读取JumpPoint
        tempXmlNode = xml.SelectSingleNode("JumpPoints");
        if (tempXmlNode != null)
        {
            XmlNodeList jumpPointList = tempXmlNode.ChildNodes;
            if (jumpPointList.Count > 0)
            {
                // Jump points come in groups. Each child of JumpPoints is one group with its own
                // id and isAuto attributes, and that group's children are the points.
                jumpPointNodesMap = new Dictionary<int, List<JumpPointNode>>();
                for (int i = 0; i < jumpPointList.Count; i++)
                {
                    XmlNode jumpPointListSingleNode = jumpPointList[i];
                    XmlElement jumpPointListSingleNodeXml = jumpPointListSingleNode as XmlElement;
                    int parentID = int.Parse(jumpPointListSingleNodeXml.GetAttribute("id"));
                    int isAuto = int.Parse(jumpPointListSingleNodeXml.GetAttribute("isAuto"));

                    XmlNodeList jumpPointNodeList = jumpPointListSingleNode.ChildNodes;
                    List<JumpPointNode> jumpPointNodes = new List<JumpPointNode>();
                    // The dictionary key is the group's position among its siblings, not its id
                    // attribute. For example, the second group with id="7" is stored under key 1,
                    // and each of its points gets parentId 7. The list is added before it is
                    // filled, so a group with no points still gets an empty entry.
                    jumpPointNodesMap.Add(i, jumpPointNodes);
                    foreach (XmlElement jumpPointNodeXml in jumpPointNodeList)
                    {
                        JumpPointNode tempJumpPointNode = new JumpPointNode();
                        Node tempNode = ParseXmlNode(jumpPointNodeXml);
                        tempJumpPointNode.parentId = parentID;
                        // Any isAuto value above zero makes every point in the group auto-jump; 0
                        // or a negative value leaves it off.
                        tempJumpPointNode.isAutoJump = isAuto > 0;
                        tempJumpPointNode.id = tempNode.id;
                        tempJumpPointNode.pos = tempNode.pos;
                        tempJumpPointNode.rotation = tempNode.rotation;
                        tempJumpPointNode.scale = tempNode.scale;

                        jumpPointNodes.Add(tempJumpPointNode);
                    }
                }
            }
        }
        // 读取MapTeleport
        tempXmlNode = xml.SelectSingleNode("Teleports");
        if (tempXmlNode != null)
        {
            XmlNodeList teleportList = tempXmlNode.ChildNodes;
            if (teleportList.Count > 0)
            {
                // Teleports don't use ParseXmlNode but repeat its parsing inline. They add
                // targetID, the map id that FindMapPath follows as an edge of the map graph.
                teleportNodes = new TeleportNode[teleportList.Count];
                int index = 0;
                foreach (XmlElement teleportNodeXml in teleportList)
                {
                    TeleportNode tempTeleportNode = new TeleportNode();
                    teleportNodes[index] = tempTeleportNode;

                    tempTeleportNode.id = int.Parse(teleportNodeXml.GetAttribute("id"));
                    tempTeleportNode.targetID = int.Parse(teleportNodeXml.GetAttribute("targetID"));

                    XmlElement posElement = (XmlElement)teleportNodeXml.SelectSingleNode("position");
                    XmlElement roElement = (XmlElement)teleportNodeXml.SelectSingleNode("rotation");
                    XmlElement scaleElement = (XmlElement)teleportNodeXml.SelectSingleNode("scale");

                    // Each component is divided by 100, so x="250" becomes 2.5. The position,
                    // rotation and scale child elements must all be present.
                    tempTeleportNode.pos = new Vector3(float.Parse(posElement.GetAttribute("x")) / 100, float.Parse(posElement.GetAttribute("y")) / 100, float.Parse(posElement.GetAttribute("z")) / 100);
                    tempTeleportNode.rotation = new Quaternion(float.Parse(roElement.GetAttribute("x")) / 100, float.Parse(roElement.GetAttribute("y")) / 100, float.Parse(roElement.GetAttribute("z")) / 100, float.Parse(roElement.GetAttribute("w")) / 100);
                    tempTeleportNode.scale = new Vector3(float.Parse(scaleElement.GetAttribute("x")) / 100, float.Parse(scaleElement.GetAttribute("y")) / 100, float.Parse(scaleElement.GetAttribute("z")) / 100);

                    index++;
                }
            }
        }
        // 读取MapCameras
        tempXmlNode = xml.SelectSingleNode("Cameras");
        if (tempXmlNode != null)
        {
            XmlNodeList cameraList = tempXmlNode.ChildNodes;
            if (cameraList.Count > 0)
            {
                cameraNodes = new CameraNode[cameraList.Count];
                int index = 0;
                foreach (XmlElement cameraNodeXml in cameraList)
                {
                    CameraNode tempCameraNode = new CameraNode();
                    cameraNodes[index] = tempCameraNode;

                    XmlElement posElement = (XmlElement)cameraNodeXml.SelectSingleNode("position");
                    XmlElement roElement = (XmlElement)cameraNodeXml.SelectSingleNode("rotation");
                    XmlElement scaleElement = (XmlElement)cameraNodeXml.SelectSingleNode("scale");
                    // The camp number lives on a separate camp child element and is read from that
                    // child's own camp attribute.
                    XmlElement campElement = (XmlElement)cameraNodeXml.SelectSingleNode("camp");

                    tempCameraNode.pos = GetPos(posElement);
                    tempCameraNode.rotation = GetRot(roElement);
                    tempCameraNode.scale = GetScale(scaleElement);
                    tempCameraNode.camp = int.Parse(campElement.GetAttribute("camp"));
                    index++;
                }
            }
        }

        // 战斗界面技能表现相关的摄像机节点
        tempXmlNode = xml.SelectSingleNode("BattleAppearAndCamera");
        if (tempXmlNode != null)
        {
            XmlElement posElement = (XmlElement)tempXmlNode.SelectSingleNode("position");
            XmlElement roElement = (XmlElement)tempXmlNode.SelectSingleNode("rotation");
            // The battle camera is built only when both the position and rotation children exist;
            // otherwise the field stays null. It has no scale.
            if (posElement != null && roElement != null)
            {
                battleAppearAndCamera = new BattleAppearAndCamera();
                battleAppearAndCamera.pos = GetPos(posElement);
                battleAppearAndCamera.rotation = GetRot(roElement);
            }
        }
    }
    //得到摄像机背向坐标
    private Vector3 GetPos(XmlElement posElement)
    {
        // Uses the same divide-by-100 conversion as ParseXmlNode; a null element throws.
        return new Vector3(float.Parse(posElement.GetAttribute("x")) / 100, float.Parse(posElement.GetAttribute("y")) / 100, float.Parse(posElement.GetAttribute("z")) / 100);
    }
    //得到摄像机旋转量
    private Quaternion GetRot(XmlElement roElement)
    {
        // All four components, w included, are divided by 100 and passed through as given. An
        // identity rotation is therefore written as x=0 y=0 z=0 w=100.
        return new Quaternion(float.Parse(roElement.GetAttribute("x")) / 100, float.Parse(roElement.GetAttribute("y")) / 100, float.Parse(roElement.GetAttribute("z")) / 100, float.Parse(roElement.GetAttribute("w")) / 100);
    }
    //得到摄像机缩放
    private Vector3 GetScale(XmlElement scaleElement)
    {
        return new Vector3(float.Parse(scaleElement.GetAttribute("x")) / 100, float.Parse(scaleElement.GetAttribute("y")) / 100, float.Parse(scaleElement.GetAttribute("z")) / 100);
    }


    /// <summary>
    /// Finds the map path.查找地图的途径
    /// </summary>
    /// <returns>The map path.</returns>
    public static List<MapPathNode> FindMapPath(int targetMapID)
    {
        //队列
        List<MapPathNode> mapPathResult = new List<MapPathNode>();
        // Every map reachable by teleports must be in this map. A map without an entry is skipped
        // and its teleports are never explored; in debug builds a popup names its id.
        Dictionary<int, MapElementConf> mapElementConfMap = ConfigManager.Instance.mapElementConfMap;

        // currentList is the current breadth-first frontier and mapIdList is the visited set. A
        // map id is marked when it is queued, so each map is expanded at most once, and the loop
        // ends because the set only grows.
        List<MapPathNode> currentList = new List<MapPathNode>();
        List<int> mapIdList = new List<int>();
        MapPathNode firstMapPathNode = new MapPathNode();
        // The search starts from the map the scene is in now. That start map is never compared
        // with targetMapID, so asking for the current map returns a path only if some teleport
        // leads back into it.
        firstMapPathNode.id = SceneManager.Instance.MapID;
        firstMapPathNode.parent = null;
        currentList.Add(firstMapPathNode);//将当前地图id加进去
        mapIdList.Add(firstMapPathNode.id);
        while (true)
        {
            List<MapPathNode> newCurrentList = new List<MapPathNode>();
            foreach (var hasCheckMapPathNode in currentList)
            {
                if (mapElementConfMap.ContainsKey(hasCheckMapPathNode.id))
                {
                    MapElementConf mapElementConf = mapElementConfMap[hasCheckMapPathNode.id];
                    //根据curentlist的mapid查找此块地图是否有传送点
                    if (mapElementConf.teleportNodes != null && mapElementConf.teleportNodes.Length > 0)
                    {
                        for (int i = 0; i < mapElementConf.teleportNodes.Length; i++)
                        {
                            TeleportNode teleportNode = mapElementConf.teleportNodes[i];
                            MapPathNode mapPathNode = new MapPathNode();
                            mapPathNode.id = teleportNode.targetID;
                            mapPathNode.parent = hasCheckMapPathNode;
                            // The first teleport to the target found in scan order wins. Because
                            // the frontier grows one hop at a time, the route uses as few
                            // teleports as any other route.
                            if (mapPathNode.id == targetMapID)
                            {
                                // Backtrack example: start map 1 has a teleport to 2, map 2 has a
                                // teleport to 3, and the target is 3. The walk adds nodes 3, 2, 1
                                // and sets node 2's targetMapId to 3 and node 1's to 2.
                                // RemoveAt(0) drops node 3, the target itself, and Reverse gives
                                // [1, 2]. Each returned node is a map to stand in, and its
                                // targetMapId is the map to teleport to next.
                                while (true)
                                {
                                    //找到结果 如果是废节点，反转队列，return
                                    if (mapPathNode.parent == null)
                                    {
                                        mapPathResult.Add(mapPathNode);
                                        mapPathResult.RemoveAt(0);
                                        mapPathResult.Reverse();
                                        return mapPathResult;
                                    }
                                    else
                                    {
                                        mapPathResult.Add(mapPathNode);
                                        // This link is what callers read: it tells the parent
                                        // which map the next hop goes to.
                                        mapPathNode.parent.targetMapId = mapPathNode.id;
                                        mapPathNode = mapPathNode.parent;
                                    }
                                }
                            }
                            else
                            {
                                // Non-target destinations already seen are dropped, which also
                                // keeps cycles in the teleport graph from looping.
                                if (!mapIdList.Contains(mapPathNode.id))
                                {
                                    //没有找到结果，继续搜索
                                    newCurrentList.Add(mapPathNode);
                                    mapIdList.Add(mapPathNode.id);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (Global.IsDebug)
                    {
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("找不到MapElementConf ") + hasCheckMapPathNode.id, 1.5f);
                    }
                }
            }
            //如果下个队列的数量为0 直接返回null
            if (newCurrentList.Count == 0)
            {
                // An empty next frontier means every reachable map was explored without meeting
                // the target. Callers get null, not an empty list.
                Debug.Log("Cant find path to map " + targetMapID);
                return null;
            }
            currentList = newCurrentList;
        }
    }

    /// <summary>
    /// Shared parser for NPC, building and jump-point entries. It needs an id attribute plus
    /// position, rotation and scale children; the child names can be overridden, but every caller
    /// here uses the defaults. A missing child casts to null and the following GetAttribute throws.
    /// All values are divided by 100.
    /// </summary>
    Node ParseXmlNode(XmlElement xmlElement, string position = "position", string rotation = "rotation", string scale = "scale")
    {
        Node node = new Node();
        node.id = int.Parse(xmlElement.GetAttribute("id"));
        XmlElement posElement = (XmlElement)xmlElement.SelectSingleNode(position);
        XmlElement roElement = (XmlElement)xmlElement.SelectSingleNode(rotation);
        XmlElement scaleElement = (XmlElement)xmlElement.SelectSingleNode(scale);
        node.pos = new Vector3(float.Parse(posElement.GetAttribute("x")) / 100, float.Parse(posElement.GetAttribute("y")) / 100, float.Parse(posElement.GetAttribute("z")) / 100);
        node.rotation = new Quaternion(float.Parse(roElement.GetAttribute("x")) / 100, float.Parse(roElement.GetAttribute("y")) / 100, float.Parse(roElement.GetAttribute("z")) / 100, float.Parse(roElement.GetAttribute("w")) / 100);
        node.scale = new Vector3(float.Parse(scaleElement.GetAttribute("x")) / 100, float.Parse(scaleElement.GetAttribute("y")) / 100, float.Parse(scaleElement.GetAttribute("z")) / 100);
        return node;

    }
}

/// <summary>
/// Temporary holder returned by ParseXmlNode. Its fields are copied into the typed node classes, so
/// it never leaves MapElementConf.
/// </summary>
class Node
{
    public int id;
    public Vector3 pos;
    public Quaternion rotation;
    public Vector3 scale;
}

public class NpcNode
{
    public int id;
    public Vector3 pos;
    public Quaternion rotation;
    public Vector3 scale;
}

public class BuildNode
{
    public int id;
    /// <summary>
    /// 建筑类型
    /// </summary>
    public BuildManager.BuildType buildType;
    public Vector3 pos;
    public Quaternion rotation;
    public Vector3 scale;
    /// <summary>
    /// The true default only matters for a BuildNode made outside read, since read always assigns
    /// this field.
    /// </summary>
    public bool isNeedPreload = true;
}

public class TeleportNode
{
    public int id;
    public int targetID;
    public Vector3 pos;
    public Quaternion rotation;
    public Vector3 scale;
}

public class CameraNode
{
    public Vector3 pos;
    public Quaternion rotation;
    public Vector3 scale;
    public int camp;
}


/// <summary>
/// Map path node.地图路径节点
/// </summary>
public class MapPathNode
{
    /// <summary>
    /// The mapid.当前地图id
    /// </summary>
    public int id;
    /// <summary>
    /// The target map id.目标地图id
    /// </summary>
    public int targetMapId;
    /// <summary>
    /// Link back to the node whose teleport reached this map. It is null only on the start node,
    /// which is how the backtrack in FindMapPath knows to stop. targetMapId is filled during that
    /// backtrack, not when the node is created.
    /// </summary>
    public MapPathNode parent;
}
public class JumpPointNode
{
    /// <summary>
    /// Copied from the enclosing group's id attribute, not from the point's own id.
    /// </summary>
    public int parentId;
    public bool isAutoJump;
    public int id;
    public Vector3 pos;
    public Quaternion rotation;
    public Vector3 scale;
}

public class BattleAppearAndCamera
{
    public Vector3 pos;//战斗时候摄像机位置
    public Quaternion rotation;//摄像机的旋转
}
