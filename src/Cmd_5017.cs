using System.Collections.Generic;

/// <summary>
/// One formation (the reply to 5016 for a formation type): the type, the equipped reinforcement,
/// the nine slots, the four-hero play order and the formation's fight point.
/// </summary>
public class Cmd_5017
{
    public uint type;
    public uint reinfid;
    /// <summary>
    /// Nine hero ids, one per slot 1..9 in order, 0 for an empty slot.
    /// </summary>
    public List<ulong> list;
    public List<ulong> orderList;
    public uint fightPoint;

    public Cmd_5017(ByteArray data)
    {
        type = data.ReadUnsignedShort();
        reinfid = data.ReadUnsignedInt();
        // Exactly 9 slots and 4 order entries, with no count prefix, as in 5012 and 5013.
        list = new List<ulong>();
        for (int i = 0; i < 9; ++i)
        {
            list.Add(data.ReadUnsignedLong());
        }
        orderList = new List<ulong>();
        for (int i = 0; i < 4; ++i)
        {
            orderList.Add(data.ReadUnsignedLong());
        }
        fightPoint = data.ReadUnsignedInt();
    }
}
