/*
 * Holds one pet's base data, read from a fixed binary layout. The order is id, a name with size
 * 32, quality, clip count, ten combat values, and finally the starting skill text with size 128.
 * Read follows declaration order from the reader's position and ignores buf, so adding or moving a
 * field means changing the record too.
 */
using UnityEngine;
/// <summary>
/// 宠物配置
/// </summary>
public class PetConf {
    public int id;                  //宠物全局数值ID
    public string name;             //宠物名称
    public int quality;             //宠物品质
    public int clipNum;    		    //拼图个数
    public int blood;               //生命
    public int atk;                 //物攻
    public int def;                 //物防
    public int magicAtk;            //魔攻
    public int magicDef;            //魔防
    public int speed;               //速度
    public int critical;            //暴击率
    public int criticalAdd;         //暴击伤害
    public int pursue;              //追击率
    public int buffProbability;     //技能触发
    public string skillStr;         //宠物初始技能

    /// <summary>
    /// 读取二进制配置
    /// </summary>
    /// <param name="buf">Bytes.</param>
    /// <param name="binayUtil">Binay util.</param>
    public void Read(byte[] buf, BinayUtil binayUtil) {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out quality);
        binayUtil.readUnsignedInt(out clipNum);
        binayUtil.readUnsignedInt(out blood);
        binayUtil.readUnsignedInt(out atk);
        binayUtil.readUnsignedInt(out def);
        binayUtil.readUnsignedInt(out magicAtk);
        binayUtil.readUnsignedInt(out magicDef);
        binayUtil.readUnsignedInt(out speed);
        binayUtil.readUnsignedInt(out critical);
        binayUtil.readUnsignedInt(out criticalAdd);
        binayUtil.readUnsignedInt(out pursue);
        binayUtil.readUnsignedInt(out buffProbability);
        // skillStr is kept as raw text; nothing here splits it into skill ids.
        binayUtil.readUTFBytes(out skillStr, 128);
    }
}
