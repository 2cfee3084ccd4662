/// <summary>
/// Unlock tip row: an id, the unlock level, a 24-byte title and a small image id.
/// </summary>
public class AppOpenTipsConf
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 开启等级
    /// </summary>
    public int openLevel;
    /// <summary>
    /// 标题
    /// </summary>
    public string name;
    /// <summary>
    /// 小图ID
    /// </summary>
    public int resId;

    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUnsignedInt(out openLevel);
        binayUtil.readUTFBytes(out name,24);
        binayUtil.readUnsignedInt(out resId);
    }
}
