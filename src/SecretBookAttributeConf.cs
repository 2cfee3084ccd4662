/*
 * Holds one quality tier's secret-book stats read from binary data, and also collects the positive
 * combat stats into SecretBookBaseAttribute by attribute.
 */
using System.Collections.Generic;

public class SecretBookAttributeConf
{
    public int quality;
    public int hp;
    public int magicdmg;
    public int magicdef;
    public int physicdmg;
    public int physicdef;
    public int maxlevel;
    public int addrate;
    public Dictionary<SecretBookAttribute, int> SecretBookBaseAttribute = new Dictionary<SecretBookAttribute, int>();

    public SecretBookAttributeConf()
    {

    }

    /// <summary>
    /// Reads eight values through binayUtil in the order of the fields. A stat of zero or less
    /// stays in its field but not in the map: hp 500 and magicdmg 0 give only ATTR_HP: 500. Reading
    /// into the same object again throws when a stat key repeats, since Dictionary.Add rejects
    /// duplicates.
    /// </summary>
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out this.quality);
        binayUtil.readUnsignedInt(out this.hp);
        if (this.hp > 0)
        {
            this.SecretBookBaseAttribute.Add(SecretBookAttribute.ATTR_HP, this.hp);
        }
        binayUtil.readUnsignedInt(out this.magicdmg);
        if (this.magicdmg > 0)
        {
            this.SecretBookBaseAttribute.Add(SecretBookAttribute.ATTR_MAGIC_DMG, this.magicdmg);
        }
        binayUtil.readUnsignedInt(out this.magicdef);
        if (this.magicdef > 0)
        {
            this.SecretBookBaseAttribute.Add(SecretBookAttribute.ATTR_MAGIC_DEF, this.magicdef);
        }
        binayUtil.readUnsignedInt(out this.physicdmg);
        if (this.physicdmg > 0)
        {
            this.SecretBookBaseAttribute.Add(SecretBookAttribute.ATTR_PHYSIC_DMG, this.physicdmg);
        }
        binayUtil.readUnsignedInt(out this.physicdef);
        if (this.physicdef > 0)
        {
            this.SecretBookBaseAttribute.Add(SecretBookAttribute.ATTR_PHYSIC_DEF, this.physicdef);
        }
        binayUtil.readUnsignedInt(out this.maxlevel);
        binayUtil.readUnsignedInt(out this.addrate);
    }
}
