/// <summary>
/// Map process type of the guild battle map.
/// </summary>
public class Process
{
    public const int UnionBattle = MapProcessType.MAP_PROCESS_7;
}
