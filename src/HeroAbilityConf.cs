/*
 * Reads one hero ability row with no parsing: id, a 32-length name, five integers from attack to
 * skill, then the 512-length desc.
 */
using UnityEngine;

public class HeroAbilityConf
{
    public int id;
    public string name;
    public int attack;
    public int defense;
    public int life;
    public int team;
    public int skill;
    public string desc;

    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out attack);
        binayUtil.readUnsignedInt(out defense);
        binayUtil.readUnsignedInt(out life);
        binayUtil.readUnsignedInt(out team);
        binayUtil.readUnsignedInt(out skill);
        binayUtil.readUTFBytes(out desc, 512);
    }

}
