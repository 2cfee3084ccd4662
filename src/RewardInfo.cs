/// <summary>
/// Reads task_id, then task_grade, from data as unsigned ints.
/// </summary>
public class RewardInfo
{

    public uint task_id;
    public uint task_grade;
    public RewardInfo(ByteArray data)
    {
        task_id = data.ReadUnsignedInt();
        task_grade = data.ReadUnsignedInt();

    }


}
