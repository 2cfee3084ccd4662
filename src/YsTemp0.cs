/// <summary>
/// One reward of an exploration: item id and count, 32 bits each.
/// </summary>
public class YsTemp0
{
    public int key;
    public int value;

    public YsTemp0(ByteArray data)
    {
        key = (int)data.ReadUnsignedInt();
        value = (int)data.ReadUnsignedInt();
    }
}
