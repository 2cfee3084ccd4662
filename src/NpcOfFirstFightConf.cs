/*
 * Holds the stats of one NPC for a first fight: an id followed by twelve combat values as public
 * fields. Read takes all thirteen integers in declaration order from the binary reader and ignores
 * buf, so the field order is the record layout.
 */
using UnityEngine;

//NPC表对应结构
public class NpcOfFirstFightConf
{
	public int ID;   //NPC全局数值ID    
	public int atk;               //AttackValue
	public int magicAtk;          //MagicAttackValue
	public int def;               //DefenseValue
	public int magicDef;          //MagicDefenseValue
	public int blood;             //BloodValue
	public int speed;             //SpeedValue
	public int roundCure;         //RoundCureValue
	public int multipue;          //MultipleValue
	public int buffProbalility;   //RoundBuffProbability
	public int critical;         //CriticalChanceValue
	public int critiacalAdd;       //CriticalMultiplier
	public int bloodCurrent;   //当前血量


	#region 读取二进制

	/// <summary>
	/// Unlike NpcConf, these stats, current blood included, come straight from the record.
	/// </summary>
	public void Read(byte[] buf, BinayUtil binayUtil)
	{
		binayUtil.readUnsignedInt(out ID);
		binayUtil.readUnsignedInt(out atk);
		binayUtil.readUnsignedInt(out magicAtk);
		binayUtil.readUnsignedInt(out def);
		binayUtil.readUnsignedInt(out magicDef);
		binayUtil.readUnsignedInt(out blood);
		binayUtil.readUnsignedInt(out speed);
		binayUtil.readUnsignedInt(out roundCure);
		binayUtil.readUnsignedInt(out multipue);
		binayUtil.readUnsignedInt(out buffProbalility);
		binayUtil.readUnsignedInt(out critical);
		binayUtil.readUnsignedInt(out critiacalAdd);
		binayUtil.readUnsignedInt(out bloodCurrent);

	}

	#endregion
}
