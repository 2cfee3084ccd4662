using System.Collections.Generic;

/// <summary>
/// A power gift: the fight power that unlocks it and the items it gives.
/// </summary>
public class WelfareZhandouliConf
{
    public uint force;
    public List<ItemInfo> itemList = new List<ItemInfo>();
}
