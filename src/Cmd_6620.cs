using System.Collections.Generic;

/// <summary>
/// Reply to buying one shop slot (6619): the result, the ghost coins left and the slot states.
/// </summary>
public class Cmd_6620
{
    public int res;
    public int score;
    public int size;
    public List<int> list;

    public Cmd_6620(ByteArray data)
    {
        res = (int)data.ReadUnsignedByte();
        score = (int)data.ReadUnsignedInt();
        size = (int)data.ReadUnsignedInt();
        list = new List<int>();
        for (int i = 0; i < size; i++)
        {
            list.Add((int)data.ReadUnsignedByte());
        }
    }
}
