using System;
using System.Collections.Generic;

//系统主要功能:技能主表
public class SkillConf
{
	public int ID;		//技能的唯一标识
	public string Name;	//技能的名字
	
	public int Type; //技能类型	- 参考攻击动画类型。 伤害类型 - 怪物用申命 0表示无效 1表示普通攻击 2表示合体技 3表示被动技能
	public int DamageType; //技能伤害类型 1物理 2法术 3真实
	public int AttackType; //技能的 攻击类型 根据不同数值按对应[技能攻击运算]计算 1-20
	public List<int> AttackArgs;//技能C1-C3的参数 分别占据一个字段,通过下划线"_"隔开
	public List<int> skillExtraArgs;//技能ParamVaule值 通过下划线"_"隔开
	//技能必属buf
	public int IsCanHunluan; //buf jna:1可受混乱 2不受混乱
	public string BuffStr;//必属buf,多个用|隔开
	public List<int> buffList;//绑定解析后buf
	public string SelfBuffStr;//目标必属buf,多个用|隔开
	public List<int> selfBuffList;//绑定解析后buf
	
	//技能释放等级条件 技能触发条件表
	public int CostChakra; //消耗查克拉
	public int CostCombo; //消耗连击数
	
	//技能CD组参数
	public int NormalCD; //普通CD
	public int PreviousCD; //开场CD
	public int CastCnt; //技能组提供CD的次数
	public int skillTargetType = 1;		// 技能攻击方式 1：随机次数攻击，2：多段命中攻击
	public int TargetTeam = 1;	   //技能目标 1攻击目标team 2：自己team
	public int TargetNum = 1;	   //技能目标的数量
	
	/// <summary>
	/// 技能增加的连击数据 默认为0
	/// 技能按照不同的目标攻击数来增加连击数
	/// 例：可能攻击一个目标为一次连击，攻击4个目标增加为4次连击
	/// </summary>
	public int ComboCount;
	
	/// 技能表现速度的等级,以3为一级,[0，10]表示速度为1,[11,13]表示速度为2,[14,16]表示速度为3,[17,19]表示速度为4
    /// 以此类推
    /// </summary>
    public int SpeedRating;
	
	/// <summary>
	/// 额外攻击对象: ‘0’无，‘1’目标可以额外攻击，‘2’自己可以额外攻击
	/// 可以增加伤害判断的概率
	/// </summary>
	public int PursueType;
	
	/// <summary>
	/// 真正影响连击的对象: ‘0’不影响，‘1’提升目标连击概率，‘2’提升自己的连击概率
	/// 当类型为2时，会影响所有属于自己的技能
    /// 例：合体技配置到技能组后，会影响自己到技能组配置所有技能
    /// 由于自动合体的功能，合体技类型的技能此值为1
	/// </summary>
	public int OutputPursueType;
	
	/// <summary>
	/// 技能选择器 技能转换条件
	/// </summary>
	public int skillTransferCondition;
	
	/// <summary>
	/// 技能选择器 重置技能ID
	/// </summary>
	public int resetSkillId;
	
	/// <summary>
	/// 技能选择器	后置条件技能ID
	/// </summary>
	public int postConditionSkillId;
	/// <summary>
	/// 额外攻击的概率 万分之
	/// 默认为10000
	/// </summary>
	public int PursuePrecent;
	
	/// <summary>
	/// 额外触发暴击的概率 万分之
	/// </summary>
	public int Critical;
	
	/// <summary>
	/// 额外触发命中的概率 万分之
	/// </summary>
	public int Hit;
	
	/// <summary>
	/// 此技能是否可被打断
	/// 1为可被打断 0为不可被打断
	/// </summary>
	public int IsCanInterrupt;
	
	/// <summary>
	/// 技能表现编号
	/// </summary>
	public int SkillProcId;
	
	/// <summary>
	/// 技能图标ID
	/// </summary>
	public int IconId;

	/// <summary>
	/// 技能 来源升级类型
	/// </summary>
	public int upStarType;

	public SkillConf()
	{
	}

	/// <summary>
	/// The read order and string widths form the record layout; every read must stay in place even
	/// for an empty record, or all later fields shift.
	/// </summary>
	public void Read(byte[] buf, BinayUtil binayUtil)
	{
		char[] split1 = { '|' };
		char[] split2 = { ',' };
		binayUtil.readUnsignedInt(out ID);
		binayUtil.readUTFBytes(out Name, 32);
		binayUtil.readUnsignedInt(out Type);
		binayUtil.readUnsignedInt(out DamageType);
		binayUtil.readUnsignedInt(out AttackType);
		AttackArgs = new List<int>();
		string attackArgsStr;
		binayUtil.readUTFBytes(out attackArgsStr, 32);
		// A zero ID skips parsing but still consumes the bytes; any non-numeric piece in a real
		// record makes int.Parse throw.
		if(ID!=0){
			foreach(string a in attackArgsStr.Split(split1)){
				AttackArgs.Add(int.Parse(a));
			}
		}
		skillExtraArgs = new List<int>();
		{
			string skillExtraArgsStr;
			binayUtil.readUTFBytes(out skillExtraArgsStr, 32);
			if (ID != 0) {
				foreach (string b in skillExtraArgsStr.Split (split1)) {
					skillExtraArgs.Add (int.Parse (b));
				}
			}
			// This field comes after the two argument strings in the layout; moving it misaligns
			// everything after.
			binayUtil.readUnsignedInt(out IsCanHunluan);

			buffList = new List<int>();
			binayUtil.readUTFBytes(out BuffStr, 32);
			if(ID!=0){
				foreach(string a in BuffStr.Split(split1)){
					int b = int.Parse(a);
					// A zero buff ID is a placeholder and is dropped, so "0" or "12|0" yields a
					// list without zeros.
					if(b!=0)
					buffList.Add(b);
				}
			}
			selfBuffList = new List<int>();
			binayUtil.readUTFBytes(out SelfBuffStr, 32);
			if(ID!=0){
				foreach(string a in SelfBuffStr.Split(split1)){
					int b = int.Parse(a);
					if(b!=0)
					selfBuffList.Add(b);
				}
			}
			
			binayUtil.readUnsignedInt(out CostChakra);
			binayUtil.readUnsignedInt(out CostCombo);
			
			binayUtil.readUnsignedInt(out NormalCD);
			binayUtil.readUnsignedInt(out PreviousCD);
			binayUtil.readUnsignedInt(out CastCnt);
			binayUtil.readUnsignedInt(out skillTargetType);
			binayUtil.readUnsignedInt(out TargetTeam);
			binayUtil.readUnsignedInt(out TargetNum);
			binayUtil.readUnsignedInt(out ComboCount);
			binayUtil.readUnsignedInt(out SpeedRating);
			binayUtil.readUnsignedInt(out PursueType);
			binayUtil.readUnsignedInt(out skillTransferCondition);
			binayUtil.readUnsignedInt(out resetSkillId);
			binayUtil.readUnsignedInt(out postConditionSkillId);
			// OutputPursueType is read after postConditionSkillId, not in field declaration order;
			// the file order is what matters here.
			binayUtil.readUnsignedInt(out OutputPursueType);
			binayUtil.readUnsignedInt(out PursuePrecent);
			binayUtil.readUnsignedInt(out SkillProcId);
			binayUtil.readUnsignedInt(out IconId);
			binayUtil.readUnsignedInt(out Critical);
			binayUtil.readUnsignedInt(out Hit);
			binayUtil.readUnsignedInt (out IsCanInterrupt);
			binayUtil.readUnsignedInt (out upStarType);
		}
	}

	/// <summary>
	/// The clone copies only ID, CastCnt, PursueType, OutputPursueType and ComboCount; every other
	/// field, including the lists, stays at its default.
	/// </summary>
	public SkillConf CloneToFormation(){
		SkillConf tmp = new SkillConf();
		tmp.ID = this.ID;
		tmp.CastCnt = this.CastCnt;
		tmp.PursueType = this.PursueType;
		tmp.OutputPursueType = this.OutputPursueType;
		tmp.ComboCount = this.ComboCount;
		return tmp;
	}
}

public class SkillUpStarType
{
	public const int NOMAL = 0;//默认升级
	public const int EFFECT_UP = 1;//效果升级
	public const int NEW_ADD = 2;//新增加型
}
