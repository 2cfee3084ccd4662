/*
 * Parses star level, star experience, star count and seven combat stats, each a 4-byte unsigned
 * value.
 */
using UnityEngine;

public class Cmd_6371 
{
    public uint star_lv;
    public uint star_exp;
    public uint has_star;
    public uint attack;
    public uint magicAttack;
    public uint attackDef;
    public uint magicDef;
    public uint critical;
    public uint criticalDef;
    public uint hp;
    public Cmd_6371(ByteArray data)
    {
        star_lv = data.ReadUnsignedInt();
        star_exp = data.ReadUnsignedInt();
        has_star = data.ReadUnsignedInt();
        // hp comes fourth on the wire, before attack, which differs from the field declaration
        // order; keep this read sequence when editing.
        hp =  data.ReadUnsignedInt();
        attack = data.ReadUnsignedInt();
        magicAttack = data.ReadUnsignedInt();
        attackDef = data.ReadUnsignedInt();
        magicDef = data.ReadUnsignedInt();
        critical = data.ReadUnsignedInt();
        criticalDef = data.ReadUnsignedInt();
    }
}
