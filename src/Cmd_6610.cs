using System.Collections.Generic;

/// <summary>
/// Reward of one cleared mountain-villa stage (reply to 6609); only res 0 carries rewards.
/// </summary>
public class Cmd_6610
{
    public int res;
    public int gold;
    public int score;
    public int size;
    public List<YsTemp0> list;

    public Cmd_6610(ByteArray data)
    {
        res = (int)data.ReadUnsignedByte();
        gold = (int)data.ReadUnsignedInt();
        score = (int)data.ReadUnsignedInt();
        size = (int)data.ReadUnsignedByte();
        list = new List<YsTemp0>();
        for (int i = 0; i < size; i++)
        {
            list.Add(new YsTemp0(data));
        }
    }
}
