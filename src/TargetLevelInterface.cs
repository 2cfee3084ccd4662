/// <summary>
/// Marks the level-goal system's manager.
/// </summary>
public interface TargetLevelInterface
{
}
