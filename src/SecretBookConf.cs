/*
 * Reads one secret book config row from the binary stream in a fixed field order, with names as
 * 32-byte fields and every other field as an unsigned int. The five base attribute values are also
 * copied into SecretBookAttr, keyed by attribute type. SecretBookChildDetialInfo looks up rows by
 * baseid and uses SecretBookAttr as each base attribute's normal value.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecretBookConf
{
    public int baseid;
    public string name;
    public int quality;
    public int serialID;
    public string serialName;
    public int useLevel;
    public int b_hp;
    public int b_magicdmg;
    public int b_magicdef;
    public int b_physicdmg;
    public int b_physicdef;
    public int cost_gold;
    public int b_exp;
    public int icon;

    /// <summary>
    /// Holds exactly five keys, ATTR_HP, ATTR_MAGIC_DMG, ATTR_MAGIC_DEF, ATTR_PHYSIC_DMG and
    /// ATTR_PHYSIC_DEF, so looking up any other type throws. Read must run once per instance or the
    /// Adds throw on duplicate keys.
    /// </summary>
    public Dictionary<SecretBookAttribute, int> SecretBookAttr = new Dictionary<SecretBookAttribute, int>();
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        // Field order and widths must match the table layout exactly; a single misread shifts
        // every field after it.
        binayUtil.readUnsignedInt(out baseid);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out quality);
        binayUtil.readUnsignedInt(out serialID);
        binayUtil.readUTFBytes(out serialName, 32);
        binayUtil.readUnsignedInt(out useLevel);
        binayUtil.readUnsignedInt(out b_hp);
        SecretBookAttr.Add(SecretBookAttribute.ATTR_HP, b_hp);
        binayUtil.readUnsignedInt(out b_magicdmg);
        SecretBookAttr.Add(SecretBookAttribute.ATTR_MAGIC_DMG, b_magicdmg);
        binayUtil.readUnsignedInt(out b_magicdef);
        SecretBookAttr.Add(SecretBookAttribute.ATTR_MAGIC_DEF, b_magicdef);
        binayUtil.readUnsignedInt(out b_physicdmg);
        SecretBookAttr.Add(SecretBookAttribute.ATTR_PHYSIC_DMG, b_physicdmg);
        binayUtil.readUnsignedInt(out b_physicdef);
        SecretBookAttr.Add(SecretBookAttribute.ATTR_PHYSIC_DEF, b_physicdef);
        binayUtil.readUnsignedInt(out cost_gold);
        binayUtil.readUnsignedInt(out b_exp);
        binayUtil.readUnsignedInt(out icon);
    }
}
