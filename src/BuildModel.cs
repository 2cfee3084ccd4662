/// <summary>
/// A building of the map that the player can walk up to; its row of the building table is
/// MapObjectInfo.BuildConf (null when the table has none).
/// </summary>
public class BuildModel : MapObjectInfo
{
}
