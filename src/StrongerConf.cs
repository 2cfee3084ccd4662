/// <summary>
/// Holds one guidance entry read from a binary record: two integers, a 64-byte name, an icon
/// number, then tip and introduction texts in fixed-width slots.
/// </summary>
public class StrongerConf
{
    public int index;
    public int type;
    public string name;
    public int icon;
    public string tips;
    public string intr;
    public int showCount;
    public int param;

    public StrongerConf()
    {
    }

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out index);
        binayUtil.readUnsignedInt(out type);
        binayUtil.readUTFBytes(out name, 64);
        binayUtil.readUnsignedInt(out icon);
        binayUtil.readUTFBytes(out tips, 300);
        binayUtil.readUTFBytes(out intr, 128);
    }
}
