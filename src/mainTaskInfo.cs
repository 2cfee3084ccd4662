/// <summary>
/// The main quest shown in the task bar: its task id and state.
/// </summary>
public class mainTaskInfo
{
    public int Id;
    public Task_State State;

    public mainTaskInfo(int id, Task_State state)
    {
        Id = id;
        State = state;
    }

    /// <summary>
    /// The quest's row of the task table, or null for an unknown id.
    /// </summary>
    public TaskConf MainTaskConf
    {
        get { return SingletonInstance<ConfigManager>.Instance.getTaskByID(Id); }
    }
}
