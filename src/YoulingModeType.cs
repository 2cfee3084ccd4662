/// <summary>
/// Difficulty chosen for the mountain villa; none until one is picked.
/// </summary>
public enum YoulingModeType
{
    none = 0,
    normal = 1,
    hard = 2,
}
