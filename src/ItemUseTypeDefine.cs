/// <summary>
/// Item table UseType values, by what the bag does with the item (the same numbers as ItemUseType).
/// </summary>
public class ItemUseTypeDefine
{
    public const int ITEM_BOX = (int)ItemUseType.BATCH;                       // gift box
    public const int ITEM_SINGLE = (int)ItemUseType.SINGLE;                   // consumable
    public const int ITEM_HIDE = (int)ItemUseType.CAN_NOT_USE;
    public const int ITEM_EXPECIAL = (int)ItemUseType.OPEN_HERO_LEVEL_UP;     // hero exp stone
    public const int ITEM_XING_EXP_STONE = (int)ItemUseType.OPEN_HERO_LEVEL_STAR;
    public const int ITEM_HECHENG_STONE = (int)ItemUseType.OPEN_DIAMOND;      // gem compose stone
    public const int ITEM_EQUIP_UPGRADE_STONE = (int)ItemUseType.OPEN_EQUIP;
    public const int ITEM_TUPO_STONE = (int)ItemUseType.OPEN_HERO_LEVEL_JIEJI;
    public const int ITEM_EQUIP_REFINING_STONE = (int)ItemUseType.OPEN_REFINING;
    public const int ITEM_PURIFICATION_STONE = (int)ItemUseType.OPEN_PURIFICATION;
    public const int ITEM_CAMP_CHANGE_STONE = (int)ItemUseType.OPEN_CAMP;
    public const int ITEM_RECRUIT_TICKET = (int)ItemUseType.OPEN_CHOU_JIANG;
    public const int ITEM_NAME_CHANGE_STONE = (int)ItemUseType.OPEN_ChangePanel;
    public const int ITEM_CHOICE_ITEM = (int)ItemUseType.CHOICE_ITEM_PANEL;
    public const int ITEM_FRIEND = (int)ItemUseType.OPEN_FINDONLINE_PLAYER;
}
