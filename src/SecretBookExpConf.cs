/*
 * Reads one row of the exp table: a breakthrough level followed by nine unsigned ints, one for
 * each quality from 1 to 9. Each value is also stored in SecretBookQualityExp under its quality
 * number, so callers can index by a quality number instead of choosing a field.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecretBookExpConf
{
    public int breakthroughLevel;
    public int quality_1;
    public int quality_2;
    public int quality_3;
    public int quality_4;
    public int quality_5;
    public int quality_6;
    public int quality_7;
    public int quality_8;
    public int quality_9;

    /// <summary>
    /// Keys 1 to 9 map to the matching quality_N values. Calling Read twice on the same instance
    /// throws on the duplicate key.
    /// </summary>
    public Dictionary<int, int> SecretBookQualityExp = new Dictionary<int, int>();
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out breakthroughLevel);
        binayUtil.readUnsignedInt(out quality_1);
        SecretBookQualityExp.Add(1, quality_1);
        binayUtil.readUnsignedInt(out quality_2);
        SecretBookQualityExp.Add(2, quality_2);
        binayUtil.readUnsignedInt(out quality_3);
        SecretBookQualityExp.Add(3, quality_3);
        binayUtil.readUnsignedInt(out quality_4);
        SecretBookQualityExp.Add(4, quality_4);
        binayUtil.readUnsignedInt(out quality_5);
        SecretBookQualityExp.Add(5, quality_5);
        binayUtil.readUnsignedInt(out quality_6);
        SecretBookQualityExp.Add(6, quality_6);
        binayUtil.readUnsignedInt(out quality_7);
        SecretBookQualityExp.Add(7, quality_7);
        binayUtil.readUnsignedInt(out quality_8);
        SecretBookQualityExp.Add(8, quality_8);
        binayUtil.readUnsignedInt(out quality_9);
        SecretBookQualityExp.Add(9, quality_9);
    }
}
