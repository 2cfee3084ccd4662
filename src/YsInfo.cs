/// <summary>
/// One element-stone entry of a hero (HeroYS): its type id and level, 32 bits each.
/// </summary>
public class YsInfo
{
    public int ID;
    public int Level;

    public YsInfo(ByteArray data)
    {
        ID = (int)data.ReadUnsignedInt();
        Level = (int)data.ReadUnsignedInt();
    }
}
