/// <summary>
/// Ids of UI prefabs loaded by number through Main.StartLoad(int) (the bundle is named after the
/// id).
/// </summary>
public class UIPrefabPath
{
    /// <summary>
    /// One row of the task list (carries TaskTemplate).
    /// </summary>
    public const int UI_TASK_TEMPLATE = 40000003;
}
