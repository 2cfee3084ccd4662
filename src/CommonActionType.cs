/// <summary>
/// Action ids of a hero in battle (the animator's actionType).
/// </summary>
public class CommonActionType
{
    public const int stay1 = ActionEnumType.fight_idle;
    public const int die = ActionEnumType.die;
    public const int win = ActionEnumType.idle2;
}
