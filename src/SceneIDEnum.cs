/// <summary>
/// Scene (map) ids loaded by number.
/// </summary>
public enum SceneIDEnum
{
    ID40000 = 40000,
}
