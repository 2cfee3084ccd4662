using UnityEngine;

/// <summary>
/// A portal on a map (a teleport node of the map's element table) to the map of its target id.
/// The hero walks to it (WaypointManager, BuildManager, NpcManager set it as the target) and on
/// arrival the target map is loaded; a path over several maps goes on from there.
/// </summary>
public class Waypoint : BaseMapObject
{
    private TeleportNode node;

    public TeleportNode Node
    {
        get { return node; }
        set
        {
            node = value;
            Id = node.id.ToString();
            Position = node.pos;
            InitMapGameObject();
        }
    }

    public override string Name
    {
        get { return "Waypoint" + (node != null ? node.targetID.ToString() : string.Empty); }
    }

    protected override void InitMapGameObject()
    {
        mapObject = (GameObject)GameObject.Instantiate(Resources.Load("UI/Waypoint", typeof(GameObject)));
        mapObject.name = Name;
        MapScene scene = SceneManager.Instance.Scene as MapScene;
        if (scene != null && scene.MapTriggerParent != null)
        {
            mapObject.transform.parent = scene.MapTriggerParent.transform;
        }
        mapObject.transform.position = node.pos;
        mapObject.transform.rotation = node.rotation;
        if (node.scale != Vector3.zero)
        {
            mapObject.transform.localScale = node.scale;
        }
    }

    /// <summary>
    /// The hero reached the portal: the target map is loaded.
    /// </summary>
    public override void RealInteractive()
    {
        if (node != null && node.targetID > 0 && node.targetID != SceneManager.Instance.MapID)
        {
            SceneManager.Instance.Load(node.targetID);
        }
    }
}
