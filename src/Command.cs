/// <summary>
/// Command ids named by feature.
/// </summary>
public enum Command : uint
{
    /// <summary>
    /// Pushes the actor record again (same layout as 3005) after money changes in a scene.
    /// </summary>
    SC_SCENE_REFRESHMONEY = 5112,
    GUILD_DONAT_INF_40638 = 40638,
}
