/// <summary>
/// Reads five unsigned ints from data in this order: task_id, task_type, state, para1, para2. The
/// data must not be null.
/// </summary>
public class TaskInfo
{
    public uint task_id;
    public uint task_type;
    public uint state;
    public uint para1;
    public uint para2;
    public TaskInfo(ByteArray data)
    {
        task_id = data.ReadUnsignedInt();
        task_type = data.ReadUnsignedInt();
        state = data.ReadUnsignedInt();
        para1 = data.ReadUnsignedInt();
        para2 = data.ReadUnsignedInt();

    }


}
