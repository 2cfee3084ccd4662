using UnityEngine;

/// <summary>
/// The data behind a character shown in the world or in battle: where it stands, its name and
/// camp, the action resource its model is loaded from, and its configuration. Listeners are told
/// of changes through its events (MapObjectInfo raises them).
/// </summary>
public class GameObjectModel : EventDispatcher
{
    protected int actionResId;
    protected int campType;

    public GameObjectModel()
    {
        scale = Vector3.one;
        rotation = Quaternion.identity;
    }

    public uint id { get; set; }

    private string name;

    /// <summary>
    /// A change of name is told as "update" + DataEvent.UpdateName, the name Role's name plate waits for.
    /// </summary>
    public string Name
    {
        get { return name; }
        set { if (name != value) { name = value; DispatchEvent(new DataEvent(DataEvent.Update + DataEvent.UpdateName)); } }
    }

    public int sex { get; set; }

    /// <summary>
    /// Battle slot (1..9) of a fighter.
    /// </summary>
    public int index { get; set; }

    public bool isCopy { get; set; }

    public Vector3 position { get; set; }

    public Quaternion rotation { get; set; }

    public Vector3 scale { get; set; }

    /// <summary>
    /// How the player relates to this character (RelationManager.GetRelationShipType).
    /// </summary>
    public int RelationShipType { get; set; }

    /// <summary>
    /// 1 player, 2 NPC.
    /// </summary>
    public uint GameObjectType { get; set; }

    public BattleHeroInfo battleHeroInfo;
    public HeroConf heroConf;
    public NpcConf npcConf;

    public virtual int ActionResId
    {
        get { return actionResId; }
        set { actionResId = value; }
    }

    /// <summary>
    /// HeroCampType: 1 own side, 2 enemy.
    /// </summary>
    public virtual int CampType
    {
        get { return campType; }
        set { campType = value; }
    }

    /// <summary>
    /// Takes a fighter's data: its slot, side (the team id), name and sex, and its hero (or, for a
    /// monster, NPC) configuration, whose action resource the model is loaded from.
    /// </summary>
    public void CopyFrom(BattleHeroInfo info)
    {
        battleHeroInfo = info;
        id = (uint)info.HeroID;
        index = info.Index - 1;
        CampType = info.TeamID;
        Name = info.Name;
        sex = (int)info.sex;
        ConfigManager conf = ConfigManager.Instance;
        heroConf = null;
        npcConf = null;
        if (conf.heroConfMap != null && conf.heroConfMap.TryGetValue(info.HeroID, out heroConf))
        {
            ActionResId = heroConf.actionResId;
        }
        else if (conf.npcMap != null && conf.npcMap.TryGetValue(info.HeroID, out npcConf))
        {
            ActionResId = npcConf.actionId;
        }
    }
}
