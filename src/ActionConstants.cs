/// <summary>
/// Action ids a walking hero reports (the animator's actionType); NoAction means none is set.
/// </summary>
public class ActionConstants
{
    public const int NoAction = 0;
    public const int Stand = ActionEnumType.scene_idle;
    public const int Run = ActionEnumType.walk;
}
