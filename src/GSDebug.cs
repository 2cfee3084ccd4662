/// <summary>
/// Holds the game's Debug (a file aliases GSDebug.Debug as Debug): the game's log, GameLog.
/// </summary>
public class GSDebug
{
    public class Debug : GameLog
    {
    }
}
