/// <summary>
/// A building of the map that the player can walk up to, with its row of the building table
/// (null when the table has none).
/// </summary>
public class BuildModel : MapObjectInfo
{
    public BuildConf BuildConf;
}
