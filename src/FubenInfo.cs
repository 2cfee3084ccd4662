using System;

/// <summary>
/// The player's record of one dungeon: id, best star rating (0-3), attempts left today and resets
/// bought today, read in that order as 32-bit values.
/// </summary>
public class FubenInfo
{
    public int ID;
    public int Star;
    public int PassTime;
    public int ResetTime;

    public FubenInfo(ByteArray data)
    {
        if (data == null)
            return;

        ID = (int)data.ReadUnsignedInt();
        Star = (int)data.ReadUnsignedInt();
        PassTime = (int)data.ReadUnsignedInt();
        ResetTime = (int)data.ReadUnsignedInt();
    }

    /// <summary>
    /// The dungeon's row of the dungeon table.
    /// </summary>
    public FubenConf FubenConf
    {
        get { return SingletonInstance<ConfigManager>.Instance.fubenMap[ID]; }
    }
}
