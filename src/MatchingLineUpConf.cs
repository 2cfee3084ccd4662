/*
 * Holds one formation entry and fills it from a fixed-layout binary record. The record holds an
 * id, a name read with size 32, then the star level and ten bonus values, all as integers. Read
 * takes them in declaration order from the reader's position and ignores buf, so the field order
 * must match the record exactly.
 */
using UnityEngine;

/// <summary>
/// MatchArrayConfig 屏幕匹配配置
/// </summary>
public class MatchingLineUpConf
{
    public int id;//ID
    public string name;//阵法名称
    public int star;//阵法星级
    public int hp;//加生命的千分比
    public int physicdmg;//加物攻千分比
    public int physicdef;//加物防千分比
    public int magicdmg;//加法功千分比
    public int magicdef;//加法防千分比
    public int crit;//加暴输出击千分比
    public int critadd;//加暴击系数
    public int chase;//加追击千分比
    public int captive;//减控制
    public int atkspeed;//加攻速千分比


    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out star);
        binayUtil.readUnsignedInt(out hp);
        binayUtil.readUnsignedInt(out physicdmg);
        binayUtil.readUnsignedInt(out physicdef);
        binayUtil.readUnsignedInt(out magicdmg);
        binayUtil.readUnsignedInt(out magicdef);
        binayUtil.readUnsignedInt(out crit);
        binayUtil.readUnsignedInt(out critadd);
        binayUtil.readUnsignedInt(out chase);
        binayUtil.readUnsignedInt(out captive);
        binayUtil.readUnsignedInt(out atkspeed);

    }

}
