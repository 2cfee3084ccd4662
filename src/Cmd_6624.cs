using System.Collections.Generic;

/// <summary>
/// All rewards of the mountain-villa exploration (reply to 6623): copper, ghost coins and items.
/// </summary>
public class Cmd_6624
{
    public int tongbi;
    public int youlingbi;
    public int size;
    public List<YsTemp0> list;

    public Cmd_6624(ByteArray data)
    {
        tongbi = (int)data.ReadUnsignedInt();
        youlingbi = (int)data.ReadUnsignedInt();
        size = (int)data.ReadUnsignedByte();
        list = new List<YsTemp0>();
        for (int i = 0; i < size; i++)
        {
            list.Add(new YsTemp0(data));
        }
    }
}
