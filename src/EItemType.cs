/// <summary>
/// Item table Type values of hero cards and equipment boxes.
/// </summary>
public enum EItemType
{
    Item_Type_Hero = 2003,
    Item_Type_EquipBox = 2004,
}
