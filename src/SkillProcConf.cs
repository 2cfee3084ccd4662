/*
 * Describes how one skill is shown. Read pulls a long, fixed sequence of integers and fixed-width
 * text fields from BinayUtil, then builds runtime data from the text. Pipe-separated fields are
 * split by position: InitBeAttack turns each hit-reaction segment into a BeAttackModel, and
 * InitSkillEffect turns each effect segment into a SkillEffectModel that takes the BeAttackModel
 * at the same index, so InitBeAttack must run first. Other helpers parse the move target, the path
 * points and the camera path, and ActionPathEaseType maps a stored number to an iTween ease type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillProcConf
{
	private const int maxEffect = 6;
	private const int xyz = 3;

	public int id;

    /// <summary>
    /// 施放者性别
    /// </summary>
    public int sex;

    /// 攻击动作ID
    /// </summary>
    public int attackActionId;

    /// 攻击动作参数
    /// </summary>
    public int attackActionParam;

    /// 攻击动作循环方式 1为循环 2为单次
    /// </summary>
    public int actionPlayLoopType;

    /// 行为路径 播动作时是否位移 等于0无位移 等于1相对当前位置 等于2另外指定
    /// </summary>
    public int actionPlayType;

    /// 攻击过程路径 0 无路径 1 直线运动 2 曲线运动 3 左右来回走动 4 抛物线
    /// </summary>
    public int actionPathType;

    /// 攻击过程路径参数
    /// </summary>
    public float actionPathParam;

    /* 第N行 攻击过程缓动 */

    private int actionPathEaseType;

    /* 第N行 攻击过程路径点 */

    private string actionPathPointParam;

    /// 施放者受攻击后位移路径参数
    /// </summary>
    public string actionTargetPathParam;

    /// 攻击移动速度（m/s)速度每个攻击动画的速度都要调配
    /// </summary>
	public float actionSpeed;

    /// 此处内容为攻击动作的攻击次数抛出
    /// </summary>
    public int actionEventCount;

    /// 攻击到远程目标时的施放者动作
    /// </summary>
    public int attackEffect;

    /// 攻击过程中施放者往前移动的位移距离
    /// </summary>
    public float attackEffectParam;

    /// 攻击时使用的攻击特效类型
    /// </summary>
    public string attackEffectType2;

    /// 技能特效编号 多段技能以|区分 单段/0 = 无动画
    /// </summary>
	public string skillEffect;

    /// 技能特效类型 多段技能以|区分 1为手持特效 2为角色中心特效 3为脚下区域特效（魔方） 4为脚下目标点特效（连击） 5为角色后背固定点特效 6为目标中心特效 
    /// </summary>
    public string skillEffectType;

    /// 技能延迟释放时间 里面的内容为单个特效距离主特效释放时间 多段技能以|区分
    /// </summary>
    public string skillEffectTriggerDelay;

    /// 技能作用点延迟时间 里面的内容为单个特效需要的延时时间<单效果单作用点> 多段技能以|区分
    /// </summary>
    public string skillEffectPlayDelay;

    /// 多作用点类型1(脚下区域特效中心点，跳转节点)
    /// </summary>
    public string skillEffectPt;

    /// 多作用点类型2(作用点/作用对象编号)
    /// </summary>
    public string skillEffectPt2;

    /// 单效果路径参数(路径直线/曲线/XYZ运动/弧线飞行，前置空中飞行的距离，角色脚下区域特效延时播放固定值|角色脚下区域特效播放分屏固定值)
    /// </summary>
    public string skillEffectPathParam;

    /// 单效果路径参数2(路径直线耗时时间，曲线距离，XYZ角度,路径预警飞行耗时，跳转节点，固定时间降落节点/跳转节点/弹出耗时（在落点处显示技能对象，目标位置，向施放者靠拢,碰撞半径）)
    /// </summary>
    public string skillEffectPathParam2;

    /// 单效果路径参数3(路径直线目标偏移，曲线方向，XYZ方向,出现延迟)
    /// </summary>
    public string skillEffectPathParam3;

    /* 受击配置 */

    /// 中伤动作可以填写多种动作 同 技能攻击动作ID(NPC)
    /// </summary>
    public string beAttackAction;

    /// 中伤动作类型 同 技能攻击动作类型（NPC）
    /// </summary>
    private string beAttackActionType;

    /// 中伤动作动画播放类型 同 技能攻击动作类型
    /// </summary>
    private string beAttackActionType2;

    /// 屏幕震动参数 同 技能屏幕震动参数
    /// </summary>
    private string shakeParam;

    /// 中伤动作的受击效果 同 技能攻击动作ID(NPC)
    /// </summary>
    private string beAttackEffect;

    /// 中伤动作的受击效果参数
    /// </summary>
    private string beattackEffectParam;

    /// 受击飞行路径参数(路径直线，抛物线，弹道，抛物线中间点，抛物线落地，耗时,高度X,Y|技能飞行高度,路径正负对称)
    /// </summary>
    public string beattackFlyParam;

    /// 受击飞行路径参数(路径直线，抛物线，弹道，抛物线中间点，抛物线落地，耗时,高度X,Y|技能飞行高度,路径正负对称)
    /// </summary>
    public string beattackFlyParam2;

    /// 受击退路径参数(路径直线，曲线，回弹，回位,回弹,正负为方向（相对角色自己）摔落,正负为方向（相对角色自己）,高度|时间|时间（默认0），曲线x|方向y|高度)
    /// </summary>
    public string beattackBackParam;

    /// 受击退路径参数(路径直线，曲线，回弹，回位,回弹,正负为方向（相对角色自己）摔落,正负为方向（相对角色自己）,高度|时间|时间（默认0），曲线x|方向y|高度)
    /// </summary>
    public string beattackBackParam2;

    /// 中伤击退后动作ID(NPC)
    /// </summary>
    public string beAttackBackAction;

    /// 中伤动作与中伤击退后动作间隔时间。
    /// </summary>
    public float beAttackGapTime;

    /// 多目标特效飞行参数如对方十字形对角线升塔|攻击武将对角线降塔|角色位置编码|技能对象相对编号
    /// </summary>
    public string moreTargetParam;

    /// 播放技能特效是否等待执行完成才执行表现
    /// </summary>
    public int isTriggerNoWait;

    /// 摄像机镜头固定移动路径
    /// </summary>
    private string cameraPath;

    /// <summary>
    /// Comma-split pieces of cameraPath, set near the end of Read; an empty path gives one empty
    /// piece.
    /// </summary>
    public string[] cameraPathList;

    /// 摄像机镜头固定移动路径特效类型
    /// </summary>
    public string cameraEffect;

    /// 技能类型 1 普通攻击 2 合体技能 3 被动技能
    /// </summary>
    public int attackSkillType;

    /// 1 主角技能 2 伙伴技能
    /// </summary>
    public int pursueType;

    /// 是否包含闪现技能
    /// </summary>
    public int zhuijiPreFlag;

    /// <summary>
    /// 总效果
    /// </summary>
    public int totalSkillEffectCount;

    /// <summary>
    /// 技能特效数据
    /// </summary>
    public List<SkillEffectModel> skillEffectModelList;

    /// <summary>
    /// 受击
    /// </summary>
    public List<BeAttackModel> beAttackModelList;
    /// <summary>
    /// 真正受击
    /// </summary>
    private BeAttackModel beAttackModel;


    /// <summary>
    /// Set by InitPathTarget only for a three-number target that is not all zero; otherwise it
    /// keeps Vector3's zero default.
    /// </summary>
    public Vector3 actionTarget;

    public bool hasNext;

    /// <summary>
    /// Built by InitActionPathPoint from actionPathPointParam, with one point for each piece that
    /// holds three comma parts.
    /// </summary>
    public List<Vector3> pointPathList;

    /// <summary>
    /// Holds one float for each nonempty pipe piece of skillEffectPathParam2 and is built at the
    /// end of Read.
    /// </summary>
    public List<float> attackDelayBeAttackList;
    
    /// <summary>
    /// Copy of the first entry of hetiHeroIdList; it stays 0 when that text is empty.
    /// </summary>
    public int hetiHeroId;
    public List<int> hetiHeroIdList;


    /// <summary>
    /// 技能喊名字
    /// </summary>
    public int skillNameSound;
    public int copyAppearEffect;

    /// <summary>
    /// Reads the fields strictly in record order. The width given to each readUTFBytes is that
    /// field's slot size, so changing any order or width shifts every later field. Once the text
    /// fields are in, the Init helpers and splits build the runtime data, and two final integers
    /// close the record.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
	{
        binayUtil.readUnsignedInt(out id);

        binayUtil.readUnsignedInt(out sex);

        binayUtil.readUnsignedInt(out attackActionId);

        binayUtil.readUnsignedInt(out attackActionParam);

        binayUtil.readUnsignedInt(out actionPlayLoopType);

        binayUtil.readUnsignedInt(out actionPlayType);

        binayUtil.readUnsignedInt(out actionPathType);

	    string pathParamValue;
	    // This number is stored as text, so it is read into a local and then parsed as a float.
	    binayUtil.readUTFBytes(out pathParamValue, 8);

        GeneralUtils.TryParseFloat(pathParamValue, out actionPathParam);

        binayUtil.readUnsignedInt(out actionPathEaseType);
		
		binayUtil.readUTFBytes(out actionPathPointParam, 4);

        binayUtil.readUTFBytes(out actionTargetPathParam, 16);

        string speedValue;

        binayUtil.readUTFBytes(out speedValue, 8);
        GeneralUtils.TryParseFloat(speedValue, out actionSpeed);

        binayUtil.readUnsignedInt(out actionEventCount);

        binayUtil.readUnsignedInt(out attackEffect);

        string effectValue;
        binayUtil.readUTFBytes(out effectValue, 8);

        // Only this float has a fallback: if its text fails to parse, attackEffectParam becomes 1.
        bool prased = GeneralUtils.TryParseFloat(effectValue, out attackEffectParam);
        if (!prased)
            attackEffectParam = 1f;

        // The effect strings below are kept raw here, and InitSkillEffect splits each one on pipes
        // later.
        binayUtil.readUTFBytes(out skillEffect, 16);

        binayUtil.readUTFBytes(out skillEffectType, 8);

        binayUtil.readUTFBytes(out skillEffectTriggerDelay, 8);

        binayUtil.readUTFBytes(out skillEffectPlayDelay, 8);

        binayUtil.readUTFBytes(out skillEffectPt, 32);

        binayUtil.readUTFBytes(out skillEffectPt2, 32);

        binayUtil.readUTFBytes(out skillEffectPathParam, 30);

        binayUtil.readUTFBytes(out skillEffectPathParam2, 60);

        binayUtil.readUTFBytes(out skillEffectPathParam3, 32);
		
		
		// The hit-reaction strings are split on pipes later by InitBeAttack, and the number of
		// beAttackAction pieces sets how many segments exist.
		binayUtil.readUTFBytes(out beAttackAction, 32);

        binayUtil.readUTFBytes(out beAttackActionType, 32);

        binayUtil.readUTFBytes(out beAttackActionType2, 32);

        binayUtil.readUTFBytes(out shakeParam, 40);

        binayUtil.readUTFBytes(out beAttackEffect, 32);

        binayUtil.readUTFBytes(out beattackEffectParam, 32);

        binayUtil.readUTFBytes(out beattackFlyParam, 32);

        binayUtil.readUTFBytes(out beattackFlyParam2, 16);

        binayUtil.readUTFBytes(out beattackBackParam, 32);

        binayUtil.readUTFBytes(out beattackBackParam2, 16);

        binayUtil.readUTFBytes(out beAttackBackAction, 16);

	    string gapValue;
	    // The gap time is stored as text in a 32-byte slot and parsed as a float.
	    binayUtil.readUTFBytes(out gapValue, 32);

        GeneralUtils.TryParseFloat(gapValue, out beAttackGapTime);

        binayUtil.readUTFBytes(out moreTargetParam, 16);

        binayUtil.readUnsignedInt(out isTriggerNoWait);

        // cameraPath is private, so callers see only the cameraPathList that is split from it
        // below.
        binayUtil.readUTFBytes(out cameraPath, 40);

        binayUtil.readUTFBytes(out cameraEffect, 8);

        binayUtil.readUnsignedInt(out attackSkillType);

        binayUtil.readUnsignedInt(out pursueType);

        binayUtil.readUnsignedInt(out zhuijiPreFlag);
        {
            // Each comma-separated id goes through ForceInt, so the list keeps one entry per piece
            // and the first entry becomes hetiHeroId. For empty text, the list stays null and
            // hetiHeroId stays 0.
            string hetiId;
            binayUtil.readUTFBytes(out hetiId, 32);
            if (!string.IsNullOrEmpty(hetiId))
            {
                hetiHeroIdList = new List<int>();
                string[] hetiHeroId = hetiId.Split(',');
                for (int i = 0; i < hetiHeroId.Length; i++)
                {
                    hetiHeroIdList.Add(GeneralUtils.ForceInt(hetiHeroId[i]));
                }
                if (hetiHeroIdList.Count > 0)
                {
                    this.hetiHeroId = hetiHeroIdList[0];
                }
            }
        }



        /// 行为路径顺序设置
        InitPathTarget();

        /// 行为路径点设置
        InitActionPathPoint();

        /// 受击配置
        InitBeAttack();

        // 攻击效果
        skillEffect.Trim();
        // InitBeAttack has already run, so each effect can pick up its matching hit model. When
        // skillEffect is empty, skillEffectModelList stays null and totalSkillEffectCount stays 0.
        if(!string.IsNullOrEmpty(skillEffect))
            InitSkillEffect();

        // When no effect was parsed, the first hit model is kept to be used directly, but only if
        // its action id is nonzero. Index 0 exists here because InitBeAttack adds one model per
        // piece of beAttackAction, and Split returns at least one piece.
        if (totalSkillEffectCount == 0 && beAttackModelList[0].beAttackAction != 0)
            beAttackModel = beAttackModelList[0];

        /// 摄像机镜头固定移动路径
        cameraPathList = cameraPath.Split(',');

        // This list uses the same pipe pieces of skillEffectPathParam2 as each effect's
        // skillEffectPathWorkParam, but drops empty pieces, so its positions can differ from
        // effect positions: "0.5||1" gives two entries from three effect slots.
        attackDelayBeAttackList = new List<float>();

        string[] attackDelay = skillEffectPathParam2.Split('|');

        for (int i = 0; i < attackDelay.Length; i++)
        {
            if (!string.IsNullOrEmpty(attackDelay[i]))
            {
                float delayTime = GeneralUtils.ForceFloat(attackDelay[i]);
                attackDelayBeAttackList.Add(delayTime);
            }
        }
        // The record ends with these two integers. The parsing above consumes no bytes, so only
        // the order of the read calls themselves must match the record.
        binayUtil.readUnsignedInt(out skillNameSound);

        binayUtil.readUnsignedInt(out copyAppearEffect);
    }

    /// <summary>
    /// 行为路径顺序设置
    /// </summary>
    private void InitPathTarget()
    {
        // The target needs exactly three comma pieces, each passed through int.Parse, so a piece
        // such as "1.5" throws instead of being skipped. "0,2,-1" yields (0, 2, -1), while "0,0,0"
        // leaves actionTarget unchanged.
        string[] pathTargetStr = actionTargetPathParam.Split(',');
        if (pathTargetStr.Length == 3)
        {
            float x = int.Parse(pathTargetStr[0]);
            float y = int.Parse(pathTargetStr[1]);
            float z = int.Parse(pathTargetStr[2]);

            if (x != 0 || y != 0 || z != 0)
            {
                actionTarget = new Vector3(x, y, z);
            }
        }
    }

    /// <summary>
    /// 缓动算法解析
    /// </summary>
    public iTween.EaseType ActionPathEaseType
    {
        get
        {
            // Stored values are one above the enum's numeric values: 0 returns linear directly,
            // and n looks up the member whose value is n-1, so 1 gives the member valued 0.
            // Enum.GetName returns null for a number with no member, and Enum.Parse then throws.
            if (actionPathEaseType == 0)
                return iTween.EaseType.linear;
            string str = System.Enum.GetName(typeof(iTween.EaseType), (actionPathEaseType - 1));
            iTween.EaseType easeType =
                (iTween.EaseType)System.Enum.Parse(typeof(iTween.EaseType), str);
            return easeType;
        }
    }

    private void InitActionPathPoint()
    {
        // Each pipe piece with exactly three comma parts becomes one point, in order; other
        // pieces, such as the single empty piece from empty text, are skipped. "1,2,3|4,5,6" gives
        // two points, and a non-integer part makes int.Parse throw.
        pointPathList = new List<Vector3>();
        string[] vector3Value = actionPathPointParam.Split('|');
        foreach (var v in vector3Value)
        {
            string[] p = v.Split(',');
            if (p.Length == 3)
            {
                float x = int.Parse(p[0]);
                float y = int.Parse(p[1]);
                float z = int.Parse(p[2]);
                Vector3 point = new Vector3(x, y, z);
                pointPathList.Add(point);
            }
        }
    }


    private void InitSkillEffect()
    {
        // Effect i takes piece i of every pipe field. A field with fewer pieces leaves that value
        // at the model's default, while a piece that int.TryParse rejects becomes 0, since
        // TryParse writes 0 to its output on failure.
        skillEffectModelList = new List<SkillEffectModel>();

        string[] skillEffectValue = skillEffect.Split('|');
        /// 技能特效类型
        string[] skillEffectTypeValue = skillEffectType.Split('|');

        /// 特效触发延时播放
        string[] skillEffectTriggerDelayValue = skillEffectTriggerDelay.Split('|');

        /// 特效播放延迟时间
        string[] skillEffectPlayDelayValue = skillEffectPlayDelay.Split('|');

        /// 作用点1
        string[] skillEffectPtValue = skillEffectPt.Split('|');

        /// 作用点2
        string[] skillEffectPt2Value = skillEffectPt2.Split('|');

        /// 路径参数1
        string[] skillEffectPathParamValue = skillEffectPathParam.Split('|');

        /// 路径参数2
        string[] skillEffectPathParam2Value = skillEffectPathParam2.Split('|');

        /// 路径参数3
        string[] skillEffectPathParam3Value = skillEffectPathParam3.Split('|');

        string[] moreTargetValue = moreTargetParam.Split('|');

        for (int i = 0; i < skillEffectValue.Length; i++)
        {
            SkillEffectModel skillEffectModel = new SkillEffectModel();

            // The loop stops at the first effect piece that is not an integer, so "12|x|14" gives
            // one effect and a totalSkillEffectCount of 1, and 14 is never reached.
            bool result = int.TryParse(skillEffectValue[i], out skillEffectModel.skillEffect);

            if (!result)
            {
                /// 如果检查到无技能特效 可能是后置攻击 或者静默
                break;
            }
            totalSkillEffectCount++;

            // A type string with fewer pieces than the effect string leaves the later types at
            // their defaults.
            if (skillEffectTypeValue.Length > i)
                int.TryParse(skillEffectTypeValue[i], out skillEffectModel.skillEffectType);

            if (skillEffectTriggerDelayValue.Length > i && skillEffectTriggerDelayValue[i] != null)
                GeneralUtils.TryParseFloat(skillEffectTriggerDelayValue[i], out skillEffectModel.skillEffectTriggerDelay);

            if (skillEffectPlayDelayValue.Length > i && skillEffectPlayDelayValue[i] != null)
                GeneralUtils.TryParseFloat(skillEffectPlayDelayValue[i], out skillEffectModel.skillEffectPlayDelay);

            if (skillEffectPtValue.Length > i && skillEffectPtValue[i] != null)
                int.TryParse(skillEffectPtValue[i], out skillEffectModel.skillEffectPt);

            if (skillEffectPt2Value.Length > i && skillEffectPt2Value[i] != null)
                int.TryParse(skillEffectPt2Value[i], out skillEffectModel.skillEffectPt2);

            if (skillEffectPathParamValue.Length > i && skillEffectPathParamValue[i] != null)
				GeneralUtils.TryParseFloat(skillEffectPathParamValue[i], out skillEffectModel.skillEffectPathParam);

            if (skillEffectPathParam2Value.Length > i && skillEffectPathParam2Value[i] != null)
                GeneralUtils.TryParseFloat(skillEffectPathParam2Value[i], out skillEffectModel.skillEffectPathWorkParam);

            if (skillEffectPathParam3Value.Length > i && skillEffectPathParam3Value[i] != null)
                int.TryParse(skillEffectPathParam3Value[i], out skillEffectModel.skillEffectPathEaseType);
            
            if (moreTargetValue.Length > i && moreTargetValue[i] != null)
                GeneralUtils.TryParseFloat(moreTargetValue[i], out skillEffectModel.moreTargetParam);

            // Effect i uses hit model i, so with three effects and two hit pieces the third effect
            // gets a null BeAttackModel.
            if (i >= beAttackModelList.Count)
            {
                skillEffectModel.BeAttackModel = null;
            }
            else
            {
                skillEffectModel.BeAttackModel = beAttackModelList[i];
            }

            skillEffectModelList.Add(skillEffectModel);
        }
    }
    private void InitBeAttack()
    {
        // One model is made for each pipe piece of beAttackAction, so that field decides the
        // count. Every other field adds its piece at the same index when it has that many pieces.
        // A piece that int.TryParse rejects leaves 0, because TryParse writes 0 to its output on
        // failure.
        beAttackModelList = new List<BeAttackModel>();

        string[] beAttackValue = beAttackAction.Split('|');
        string[] beAttackActionTypeValue = beAttackActionType.Split('|');
        string[] beAttackActionPlayTypeValue = beAttackActionType2.Split('|');
        string[] shakeParamValue = shakeParam.Split('|');
        string[] beAttackEffectValue = beAttackEffect.Split('|');

        string[] flyValue = beattackFlyParam.Split('|');
        string[] flyValue2 = beattackFlyParam2.Split('|');

        string[] backValue = beattackBackParam.Split('|');
        string[] backValue2 = beattackBackParam2.Split('|');
        string[] beAttackBackActionValue = beAttackBackAction.Split('|');
        string[] beAttackEffectParamValue = beattackEffectParam.Split('|');

        for (int i = 0; i < beAttackValue.Length; i++)
        {
            BeAttackModel beAttackModel = new BeAttackModel();

            // A non-integer action piece still yields a model, with beAttackAction set to 0.
            int.TryParse(beAttackValue[i], out beAttackModel.beAttackAction);

            if (beAttackActionTypeValue.Length > i)
                int.TryParse(beAttackActionTypeValue[i], out beAttackModel.beAttackActionLoopType);

            if (beAttackActionPlayTypeValue.Length > i)
                int.TryParse(beAttackActionPlayTypeValue[i], out beAttackModel.beAttackActionPlayType);

            if (beAttackEffectValue.Length > i)
                int.TryParse(beAttackEffectValue[i], out beAttackModel.beAttackEffect);

            if (beAttackEffectParamValue.Length > i)
                GeneralUtils.TryParseFloat(beAttackEffectParamValue[i], out beAttackModel.beAttackEffectParam);

            // ParseFly and ParseBack receive the raw piece as it is, with no parsing done here.
            if (flyValue.Length > i)
            {
                beAttackModel.ParseFly(flyValue[i]);
            }

            if (flyValue2.Length > i)
            {
                int.TryParse(flyValue2[i], out beAttackModel.beAttackPathEaseType);
            }

            if (backValue.Length > i)
            {
                beAttackModel.ParseBack(backValue[i]);
            }

            if (backValue2.Length > i)
            {
                int.TryParse(backValue2[i], out beAttackModel.beAttackBackPathEaseType);
            }

            if (beAttackBackActionValue.Length > i)
                int.TryParse(beAttackBackActionValue[i], out beAttackModel.beAttackBackAction);

            // A shake piece that fails to parse stores 0 in shakeAnimationId.
            if (shakeParamValue.Length > i)
            {
                int shake;
                int.TryParse(shakeParamValue[i], out shake);
                beAttackModel.shakeAnimationId = shake;
            }
            beAttackModelList.Add(beAttackModel);
        }
    }

}
