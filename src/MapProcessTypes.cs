/// <summary>
/// Map process types (map table processType) of the camp battlefield and the guild battle.
/// </summary>
public class MapProcessTypes
{
    public const int CAMP_BATTLE = MapProcessType.MAP_PROCESS_4;
    public const int GANG_WAR = MapProcessType.MAP_PROCESS_7;
}
