/// <summary>
/// One engraving slot of a hero: its level and exp, read as two 32-bit values.
/// </summary>
public class HeroEngraveInfo
{
    public int Level;
    public int Exp;

    public HeroEngraveInfo(ByteArray data)
    {
        Level = (int)data.ReadUnsignedInt();
        Exp = (int)data.ReadUnsignedInt();
    }
}
