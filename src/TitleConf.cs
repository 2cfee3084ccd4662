using UnityEngine;

/// <summary>
/// 称号表
/// </summary>
public class TitleConf
{
    /// <summary>
    /// 称号标示符
    /// </summary>
    public int id;
    /// <summary>
    /// 称号名称
    /// </summary>
    public string name;
    /// <summary>
    /// 称号类型（暂定为大厅/战斗内）
    /// </summary>
    public int type;
    /// <summary>
    /// 称号品质（需要展示的样式）
    /// </summary>
    public int quality;
    /// <summary>
    /// 称号展示类型（需要展示的样式）
    /// </summary>
    public int showType;
    /// <summary>
    /// 获得类型
    /// </summary>
    public int creatType;
    /// <summary>
    /// 称号图标
    /// </summary>
    public int iconId;
    /// <summary>
    /// 称号条件
    /// </summary>
    public string conditionStr;
    /// <summary>
    /// 称号限制条件
    /// </summary>
    public string limitStr;

    /// <summary>
    /// The field order and the 32- and 128-byte string widths must match the binary title table.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out this.id);
        binayUtil.readUTFBytes(out this.name, 32);
        binayUtil.readUnsignedInt(out this.type);
        binayUtil.readUnsignedInt(out quality);
        binayUtil.readUnsignedInt(out showType);
        binayUtil.readUnsignedInt(out creatType);
        binayUtil.readUnsignedInt(out iconId);
        // Condition and limit strings are kept raw here; nothing in this method parses them.
        binayUtil.readUTFBytes(out this.conditionStr, 128);
        binayUtil.readUTFBytes(out this.limitStr, 128);
    }
}
