using System.Collections.Generic;

/// <summary>
/// A level gift: the level that unlocks it and the items it gives.
/// </summary>
public class WelfareDengjiConf
{
    public uint level;
    public List<ItemInfo> itemList = new List<ItemInfo>();
}
