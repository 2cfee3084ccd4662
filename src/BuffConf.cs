using System;
using System.Collections.Generic;

/// <summary>
/// BUFF(状态)配置表
/// </summary>
public class BuffConf
{
    /// <summary>
    /// buff(状态)的ID，这个ID全局不能重复
    /// </summary>
    public int ID;
    /// <summary>
    /// buff(状态)名称
    /// </summary>
    public string name;
    /// <summary>
    /// 特效的ID
    /// </summary>
    public int effectId;
    /// <summary>
    /// 特效绑定位置，0：默认，1：脚下，2：身体，3：头，4：脚
    /// </summary>
    public int effectPosType;
    /// <summary>
    /// 特效绑定角色，id|id
    /// </summary>
    public List<string> effectCharacterIdList;
    /// <summary>
    /// 挂载buff(状态)受击角色ID
    /// </summary>
    public int buffBeAttackCharacterId;
    /// <summary>
    /// 挂载buff(状态)受击特效ID
    /// </summary>
    public int buffBeAttackEffect;
    /// <summary>
    /// 受击buff特效绑定位置，0：默认，1：脚下，2：身体，3：头，4：脚
    /// </summary>
    public int buffBeAttackEffectPosType;
    /// <summary>
    /// 挂载概率（数值几率/1000）
    /// </summary>
    public int probability;
    /// <summary>
    /// 生效时间，单位s
    /// </summary>
    public int round;
    /// <summary>
    /// HP触发概率%，要求最先读HP
    /// </summary>
    public int precondition;
    /// <summary>
    /// 做成BUFF的话这就是CD表，单位回合
    /// </summary>
    public int cd;
    /// <summary>
    /// 叠加类型（1：重新计算效果和时间，2：仅刷新时间）
    /// </summary>
    public int repeatType;
    /// <summary>
    /// 更换等级个数（1：不可叠加，2：同类型不可复盖，3：同类型可复盖）
    /// </summary>
    public int repeatCount;
    /// <summary>
    /// 0/1？
    /// </summary>
    public int isDebuff;
    /// <summary>
    /// BUFF参数-BUFF类型（0：获得经验，1：当前BUFF免疫，2：下一个BUFF免疫，3：除自身正面BUFF免疫，4：除自身负面BUFF免疫，5：除自身正负面BUFF免疫，6：免疫增益减益，7：免疫嘲讽，8：受击有概率反弹DEBUFF，9：免疫反弹DEBUFF，10：引爆DEBUFF）
    /// </summary>
    public int buffParam;
    /// <summary>
    /// 此状态增加攻击力
    /// </summary>
    public int atk;
    /// <summary>
    /// 此状态增加物理防御
    /// </summary>
    public int def;
    /// <summary>
    /// 此状态增加法术攻击
    /// </summary>
    public int magicAtk;
    /// <summary>
    /// 此状态增加法术防御
    /// </summary>
    public int magicDef;
    /// <summary>
    /// 此状态增加暴击
    /// </summary>
    public int criticalRating;
    /// <summary>
    /// 此状态增加的暴击加成
    /// </summary>
    public int criticalDamage;
    /// <summary>
    /// 此状态增加的速度
    /// </summary>
    public int speed;
    /// <summary>
    /// 此状态增加的连击几率
    /// </summary>
    public int Multiple;
    /// <summary>
    /// 此状态增加的Buff几率
    /// </summary>
    public int buffProbalility;
    /// <summary>
    /// 此状态每回合恢复血量,xx/1000
    /// </summary>
    public int extraBlood;
    /// <summary>
    /// 命中
    /// </summary>
    public int hit;
    /// <summary>
    /// 躲闪
    /// </summary>
    public int Dodge;
    /// <summary>
    /// 此状态增加暴击率几率
    /// </summary>
    public int criticalPercentAdd;
    /// <summary>
    /// 此状态增加普通技能躲闪几率
    /// </summary>
    public int normalSkillDodge;
    /// <summary>
    /// 此状态增加追打概率
    /// </summary>
    public int pursuePerAdd;
    /// <summary>
    /// 此状态增加追打数值
    /// </summary>
    public int atkAdd;
    /// <summary>
    /// 此状态增加攻击力几率
    /// </summary>
    public int defAdd;
    /// <summary>
    /// 此状态增加物理防御几率
    /// </summary>
    public int magicAtkAdd;
    /// <summary>
    /// 此状态增加法术攻击几率
    /// </summary>
    public int magicDefAdd;
    /// <summary>
    /// 此状态增加法术防御几率
    /// </summary>
    public int criticalRatingAdd;
    /// <summary>
    /// 此状态增加的暴击几率
    /// </summary>
    public int criticalDamageAdd;
    /// <summary>
    /// 此状态增加的暴击加成几率
    /// </summary>
    public int speedAdd;
    /// <summary>
    /// 此状态增加的速度几率
    /// </summary>
    public int MultipleAdd;
    /// <summary>
    /// 此状态增加的连击几率
    /// </summary>
    public int buffProbalilityAdd;
    /// <summary>
    /// 此状态减少debuff的剩余时间，xx/1000
    /// </summary>
    public int percentReduce;
    /// <summary>
    /// 此状态反弹debuff的剩余时间给对方，xx/1000
    /// </summary>
    public int percentReback;
    /// <summary>
    /// 此状态的角色增加的攻击
    /// </summary>
    public int atkPercent;
    /// <summary>
    /// 此状态的角色对防御方增加的攻击
    /// </summary>
    public int atkPercentDefender;
    /// <summary>
    /// 此状态的角色增加的法术攻击
    /// </summary>
    public int magicAtkPercent;
    /// <summary>
    /// 此状态的角色对方增加的法术攻击
    /// </summary>
    public int magicAtkPercentDefender;
    /// <summary>
    /// 此状态的角色增加的普通技能伤害
    /// </summary>
    public int normalPercent;
    /// <summary>
    /// 此状态的角色对方增加的普通技能伤害
    /// </summary>
    public int normalPercentDefender;
    /// <summary>
    /// 此状态的角色增加的特殊技能伤害
    /// </summary>
    public int uniquePercent;
    /// <summary>
    /// 此状态的角色对防御方增加的特殊技能伤害
    /// </summary>
    public int uniquePercentDefender;
    /// <summary>
    /// 此状态的角色增加的追打伤害
    /// </summary>
    public int pursuePercent;
    /// <summary>
    /// 此状态的角色对防御方增加的追打伤害
    /// </summary>
    public int pursuePercentDefender;
    /// <summary>
    /// 此状态的角色增加的吸血伤害
    /// </summary>
    public int vampirePercent;
    /// <summary>
    /// 此状态的角色增加的治疗效果
    /// </summary>
    public int curePercent;
    /// <summary>
    /// 此状态的角色对防御方增加的治疗效果
    /// </summary>
    public int curePercentDefender;
    /// <summary>
    /// 此状态盾增加的类型
    /// </summary>
    public int paramIndex;
    /// <summary>
    /// 此状态的盾的吸收数值
    /// </summary>
    public int paramShield;
    /// <summary>
    /// 此状态的减攻
    /// </summary>
    public int atkReduce;
    /// <summary>
    /// 此状态的角色对防御方减的攻击
    /// </summary>
    public int atkReduceDefender;
    /// <summary>
    /// 此状态的减法术攻击
    /// </summary>
    public int magicAtkReduce;
    /// <summary>
    /// 此状态的角色对方减的法术攻击
    /// </summary>
    public int magicAtkReduceDefender;
    /// <summary>
    /// 眩晕
    /// </summary>
    public int xuanyun;
    /// <summary>
    /// 定身
    /// </summary>
    public int dingshen;
    /// <summary>
    /// 禁魔
    /// </summary>
    public int jinmo;
    /// <summary>
    /// 麻痹
    /// </summary>
    public int mabi;
    /// <summary>
    /// 睡眠
    /// </summary>
    public int sleep;
    /// <summary>
    /// 打断
    /// </summary>
    public int interrupt;
    /// <summary>
    /// 混乱
    /// </summary>
    public int hunluan;
    /// <summary>
    /// 免疫debuff buff
    /// </summary>
    public int mianyiDebuff;
    /// <summary>
    /// 反弹debuff
    /// </summary>
    public int rebackDebuff;
    /// <summary>
    /// 嘲讽
    /// </summary>
    public int chaofeng;
    /// <summary>
    /// 免疫嘲讽
    /// </summary>
    public int mianyichaofeng;
    /// <summary>
    /// 免疫死亡
    /// </summary>
    public int enemyNotDie;
    /// <summary>
    /// 免死
    /// </summary>
    public int notBeDied;
    /// <summary>
    /// 0/1 等于1 的时候让角色进入标记状态
    /// </summary>
    public int mark;
    /// <summary>
    /// 角色获得的查克拉
    /// </summary>
    public int chakra;
    /// <summary>
    /// 角色会额外释放的技能。1:释放特殊技能；2：释放觉醒技能。
    /// </summary>
    public int extraNormalSkill;
    /// <summary>
    /// 生命阀值
    /// </summary>
    public int remainBloodRate;
    /// <summary>
    /// 依据生命伤害
    /// </summary>
    public int remainBloodAddHurt;
    /// <summary>
    /// debuff增加伤害,万分比
    /// </summary>
    public int debuffAddHurt;
    /// <summary>
    /// 依据生命防御
    /// </summary>
    public int remainBloodAddDef;
    /// <summary>
    /// 依据生命追打几率
    /// </summary>
    public int remainBloodPursue;
    /// <summary>
    /// 依据查克拉增加伤害,万分比
    /// </summary>
    public int chakraAddHurt;
    /// <summary>
    /// 依据查克拉增加追打几率,万分比
    /// </summary>
    public int chakraPursue;
    /// <summary>
    /// 消耗查克拉，无视CD
    /// </summary>
    public int notCostChakraNoCd;
    /// <summary>
    /// 依据查克拉增加追打几率，万分比
    /// </summary>
    public int pursueByChakra;
    /// <summary>
    /// 将某个BUFF添加到攻击方的角色身上
    /// </summary>
    public int beAttackerBuff;
    /// <summary>
    /// 上状态立刻释放技能
    /// </summary>
    public int NoCD;
    /// <summary>
    /// 清除自己的某个状态
    /// </summary>
    public int removeBuffState;
    /// <summary>
    /// 删除自己的某个MARK标记
    /// </summary>
    public int removeMarkState;
    /// <summary>
    /// 阵法开启（神影囮身所属 没有囮身的话 就不会清除 当囮身死亡的时候会清掉这个状态 随着囮身一起死掉）
    /// </summary>
    public int zhenfa; 
    /// <summary>
    /// 追打A概率
    /// </summary>
    public int pursueA; 
    /// <summary>
    /// 追打B概率
    /// </summary>
    public int pursueB;
    /// <summary>
    /// 追打C概率
    /// </summary>   
    public int pursueC;
    /// <summary>
    /// 规避追打概率
    /// </summary>
    public int avoidPursue;
    /// <summary>
    /// 规避伤害
    /// </summary>
    public int avoidHurt;
    /// <summary>
    /// 规避法术攻击伤害
    /// </summary>
    public int avoidMagicAtk;
    /// <summary>
    /// 规避物理攻击伤害
    /// </summary>
    public int avoidAtk;
    /// <summary>
    /// 改变角色血量状态 SAN值
    /// </summary>
    public int bloodChangeParam;
    /// <summary>
    /// 将某个BUFF添加到自己角色身上
    /// </summary>
    public int addAttackerState;
    /// <summary>
    /// 0:无 1:燃烧 2:眩晕 3:定身 4:禁魔 5:麻痹 6:睡眠 7:打断 8:混乱 9:嘲讽 10:治疗(额外)
    /// </summary>
    public int buffType;
    /// <summary>
    /// 作用3次
    /// </summary>
    public int roundEffectCount;
    /// <summary>
    /// 下X回合被击倒让替死的神灵降临
    /// </summary>
    public int roundReborn;
    /// <summary>
    /// 概率1000挡一次，也可以配置0-10用一次
    /// </summary>
    public int probabilityReborn;
    /// <summary>
    /// 配置剩余几次
    /// </summary>
    public int rebornParam;
    /// <summary>
    /// 作用1次
    /// </summary>
    public int buffEffectType;
    /// <summary>
    /// 1所有debuff移除，2所有buff移除，3所有buffdebuff移除，4所有永久buff移除，5所有永久debuff移除，6所有buffdebuff永久移除
    /// </summary>
    public int removeType;
    /// <summary>
    /// 上状态增加查克拉消耗
    /// </summary>
    public int shineBuff;

    /// <summary>
    /// 读表
    /// </summary>
    /// <param name="buf"></param>
    /// <param name="binayUtil"></param>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        // Every field is read in sequence. Inserting, dropping or reordering one shifts every
        // field after it.
        binayUtil.readUnsignedInt(out ID);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUnsignedInt(out effectId);
        binayUtil.readUnsignedInt(out effectPosType);
        // The list is created even for empty rows, so callers never get null.
        effectCharacterIdList = new List<string>();
        string effectCharacterIds;
        binayUtil.readUTFBytes(out effectCharacterIds, 64);
        // Character ids are split only for non-zero IDs. Empty entries such as those from "a||b"
        // are skipped.
        if (ID != 0)
        {
            string[] character = effectCharacterIds.Split('|');
            foreach (var item in character)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    effectCharacterIdList.Add(item);
                }
            }
        }
        binayUtil.readUnsignedInt(out buffBeAttackCharacterId);
        binayUtil.readUnsignedInt(out buffBeAttackEffect);
        binayUtil.readUnsignedInt(out buffBeAttackEffectPosType);
        // probability is out of 1000, for example 250 means a 25% chance to apply.
        binayUtil.readUnsignedInt(out probability);
        // round is in seconds, while cd is counted in turns.
        binayUtil.readUnsignedInt(out round);
        binayUtil.readUnsignedInt(out precondition);
        binayUtil.readUnsignedInt(out cd);
        // Stacking rules: repeatType 1 recalculates effect and time, 2 only refreshes time.
        // repeatCount sets how levels replace each other.
        binayUtil.readUnsignedInt(out repeatType);
        binayUtil.readUnsignedInt(out repeatCount);
        binayUtil.readUnsignedInt(out isDebuff);
        binayUtil.readUnsignedInt(out buffParam);
        // Flat stat bonuses. Their order must match the table columns one to one.
        binayUtil.readUnsignedInt(out atk);
        binayUtil.readUnsignedInt(out def);
        binayUtil.readUnsignedInt(out magicAtk);
        binayUtil.readUnsignedInt(out magicDef);
        binayUtil.readUnsignedInt(out criticalRating);
        binayUtil.readUnsignedInt(out criticalDamage);
        binayUtil.readUnsignedInt(out speed);
        binayUtil.readUnsignedInt(out Multiple);
        binayUtil.readUnsignedInt(out buffProbalility);
        binayUtil.readUnsignedInt(out extraBlood);
        binayUtil.readUnsignedInt(out hit);
        binayUtil.readUnsignedInt(out Dodge);
        // Chance-based bonuses. The comment on each field names the stat of the read that follows
        // it, so the read order decides the meaning, not the field name.
        binayUtil.readUnsignedInt(out criticalPercentAdd);
        binayUtil.readUnsignedInt(out normalSkillDodge);
        binayUtil.readUnsignedInt(out pursuePerAdd);
        binayUtil.readUnsignedInt(out atkAdd);
        binayUtil.readUnsignedInt(out defAdd);
        binayUtil.readUnsignedInt(out magicAtkAdd);
        binayUtil.readUnsignedInt(out magicDefAdd);
        binayUtil.readUnsignedInt(out criticalRatingAdd);
        binayUtil.readUnsignedInt(out criticalDamageAdd);
        binayUtil.readUnsignedInt(out speedAdd);
        binayUtil.readUnsignedInt(out MultipleAdd);
        binayUtil.readUnsignedInt(out buffProbalilityAdd);
        // percentReduce and percentReback are out of 1000, for example 500 halves the debuff time
        // left or passes half of it back.
        binayUtil.readUnsignedInt(out percentReduce);
        binayUtil.readUnsignedInt(out percentReback);
        // Percent modifiers come in pairs: the holder's own, then the one applied against the
        // defender.
        binayUtil.readUnsignedInt(out atkPercent);
        binayUtil.readUnsignedInt(out atkPercentDefender);
        binayUtil.readUnsignedInt(out magicAtkPercent);
        binayUtil.readUnsignedInt(out magicAtkPercentDefender);
        binayUtil.readUnsignedInt(out normalPercent);
        binayUtil.readUnsignedInt(out normalPercentDefender);
        binayUtil.readUnsignedInt(out uniquePercent);
        binayUtil.readUnsignedInt(out uniquePercentDefender);
        binayUtil.readUnsignedInt(out pursuePercent);
        binayUtil.readUnsignedInt(out pursuePercentDefender);
        binayUtil.readUnsignedInt(out vampirePercent);
        binayUtil.readUnsignedInt(out curePercent);
        binayUtil.readUnsignedInt(out curePercentDefender);
        binayUtil.readUnsignedInt(out paramIndex);
        binayUtil.readUnsignedInt(out paramShield);
        binayUtil.readUnsignedInt(out atkReduce);
        binayUtil.readUnsignedInt(out atkReduceDefender);
        binayUtil.readUnsignedInt(out magicAtkReduce);
        binayUtil.readUnsignedInt(out magicAtkReduceDefender);
        // Control and immunity flags, one int each. The first seven follow the order of the
        // non-zero buffType codes 2 to 8.
        binayUtil.readUnsignedInt(out xuanyun);
        binayUtil.readUnsignedInt(out dingshen);
        binayUtil.readUnsignedInt(out jinmo);
        binayUtil.readUnsignedInt(out mabi);
        binayUtil.readUnsignedInt(out sleep);
        binayUtil.readUnsignedInt(out interrupt);
        binayUtil.readUnsignedInt(out hunluan);
        binayUtil.readUnsignedInt(out mianyiDebuff);
        binayUtil.readUnsignedInt(out rebackDebuff);
        binayUtil.readUnsignedInt(out chaofeng);
        binayUtil.readUnsignedInt(out mianyichaofeng);
        binayUtil.readUnsignedInt(out enemyNotDie);
        binayUtil.readUnsignedInt(out notBeDied);
        binayUtil.readUnsignedInt(out mark);
        binayUtil.readUnsignedInt(out chakra);
        binayUtil.readUnsignedInt(out extraNormalSkill);
        binayUtil.readUnsignedInt(out remainBloodRate);
        binayUtil.readUnsignedInt(out remainBloodAddHurt);
        // debuffAddHurt, chakraAddHurt and chakraPursue are out of 10000, for example 1500 means
        // 15%.
        binayUtil.readUnsignedInt(out debuffAddHurt);
        binayUtil.readUnsignedInt(out remainBloodAddDef);
        binayUtil.readUnsignedInt(out remainBloodPursue);
        binayUtil.readUnsignedInt(out chakraAddHurt);
        binayUtil.readUnsignedInt(out chakraPursue);
        binayUtil.readUnsignedInt(out notCostChakraNoCd);
        binayUtil.readUnsignedInt(out pursueByChakra);
        // Fields that take a buff id, such as beAttackerBuff and addAttackerState, refer to other
        // rows of this table.
        binayUtil.readUnsignedInt(out beAttackerBuff);
        binayUtil.readUnsignedInt(out NoCD);
        binayUtil.readUnsignedInt(out removeBuffState);
        binayUtil.readUnsignedInt(out removeMarkState);
        binayUtil.readUnsignedInt(out zhenfa);
        binayUtil.readUnsignedInt(out pursueA);
        binayUtil.readUnsignedInt(out pursueB);
        binayUtil.readUnsignedInt(out pursueC);
        binayUtil.readUnsignedInt(out avoidPursue);
        binayUtil.readUnsignedInt(out avoidHurt);
        binayUtil.readUnsignedInt(out avoidMagicAtk);
        binayUtil.readUnsignedInt(out avoidAtk);
        binayUtil.readUnsignedInt(out bloodChangeParam);
        binayUtil.readUnsignedInt(out addAttackerState);
        // buffType 0 means none. Codes 1 to 10 cover burn through extra heal, as listed on the
        // field.
        binayUtil.readUnsignedInt(out buffType);
        binayUtil.readUnsignedInt(out roundEffectCount);
        binayUtil.readUnsignedInt(out roundReborn);
        // probabilityReborn is out of 1000 per block. rebornParam counts how many uses are left.
        binayUtil.readUnsignedInt(out probabilityReborn);
        binayUtil.readUnsignedInt(out rebornParam);
        binayUtil.readUnsignedInt(out buffEffectType);
        // removeType selects the scope, from 1 (all debuffs) to 6 (all permanent buffs and
        // debuffs).
        binayUtil.readUnsignedInt(out removeType);
        binayUtil.readUnsignedInt(out shineBuff);
    }
}
