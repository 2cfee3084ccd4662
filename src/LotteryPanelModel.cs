/// <summary>
/// Reads two unsigned bytes, then two unsigned ints, from the packet in field order: the two
/// counts, then the two timeouts.
/// </summary>
public class LotteryPanelModel
{
    public uint gold_count, yb_count, gold_time_out, yb_time_out;
    public LotteryPanelModel(ByteArray data)
    {
        gold_count = data.ReadUnsignedByte();
        yb_count = data.ReadUnsignedByte();
        gold_time_out = data.ReadUnsignedInt();
        yb_time_out = data.ReadUnsignedInt(); 
    }
}
