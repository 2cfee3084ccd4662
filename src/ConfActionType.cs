/// <summary>
/// Action ids the guide dialogue puts the actor in (the animator's actionType).
/// </summary>
public class ConfActionType
{
    public const int STAND = ActionEnumType.scene_idle;
    public const int SLEEP1 = ActionEnumType.idle2;
    public const int TURN_AROUND = ActionEnumType.walk2;
}
