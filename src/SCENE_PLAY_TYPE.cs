/// <summary>
/// Map process types where the chat bar is closed: the camp battlefield and the guild battle.
/// </summary>
public class SCENE_PLAY_TYPE
{
    public const int ARENA = MapProcessType.MAP_PROCESS_4;
    public const int GVG = MapProcessType.MAP_PROCESS_7;
}
