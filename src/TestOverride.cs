/// <summary>
/// Holder of the Space value set that the Lua binding exposes as TestOverride.Space.
/// </summary>
public class TestOverride
{
    public enum Space
    {
        World,
        Self,
    }
}
