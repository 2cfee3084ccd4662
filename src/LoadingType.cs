/// <summary>
/// Which loading bar to show: the normal one, or the one for entering a dungeon fight.
/// </summary>
public class LoadingType
{
    public const uint NORMAL = 0;
    public const uint FUBEN_FIGHTING = 1;
}
