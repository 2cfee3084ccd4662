/*
 * Reads a color type and its rate, two integers in that order, from the binary reader.
 */
using UnityEngine;

/// <summary>
/// 净化配置类
/// </summary>
public class PurificationConf {
    public int colorType;    //BoboItemColor
    public int rate;    

	public void Read(byte[] buf, BinayUtil binayUtil)
	{
        binayUtil.readUnsignedInt(out colorType);
        binayUtil.readUnsignedInt(out rate);
	}
}
