/*
 * Carries one skill effect's configured settings, such as effect, timing, position, path and sound
 * values, plus a BeAttackModel assigned at runtime and a conversion of the stored ease number into
 * an iTween ease type.
 */
using UnityEngine;

public class SkillEffectModel
{
    public int skillEffect;//特效ID
    public int skillEffectType;//特效播放类型（关系到动画状态机）
    public int skillEffectFollowType;//1:出手  2：施法  多个特效循环使用时决定特效Follow集合 1\2索引
    //特效都有高度移除，出手、施法特效在ActionAnimation 攻击前赋值 与骨骼无关的受击与技能特效 使用载入数据的高度赋值
    //特效位置、所属部位相关
    public int isSkillPath;//引导线ID
    public float skillEffectTriggerDelay;//触发延时
    public float skillEffectPlayDelay;//播放时长
    public int skillEffectPt;//出现位置
    public int skillEffectPt2;//出现位置2
    public int skillEffectPathType;//路线类型
    public float skillEffectPathParam;//引导线配置参数  接口的持续时间参数

    public float skillEffectPathWorkParam;//引导线工作参数 接口的持续时间参数
    public int skillEffectPathEaseType;//运动曲线设置
    public int skillSound;//音效
    public int isMoreTarget;
    public float moreTargetParam;//引导线配置范围
    public Vector3 targetScale;//基于载入资源缩放，目前只用于场景特效、对象特效不起作用

    //基于特效动态赋值 不由数据库配置
    BeAttackModel beAttackModel;
    public BeAttackModel BeAttackModel
    {
        get
        {
            return beAttackModel;
        }
        set
        {
            beAttackModel = value;
        }
    }
    public iTween.EaseType SkillEffectPathEaseType
    {
        get
        {
            // Stored value 0 means linear; any other value n selects the enum member whose
            // underlying value is n - 1, so 1 gives the member with value 0.
            if (skillEffectPathEaseType == 0)
            {
                return iTween.EaseType.linear;
            }
            // GetName returns null for a number with no matching member, and Parse then throws.
            string name = System.Enum.GetName(typeof(iTween.EaseType), skillEffectPathEaseType - 1);
            iTween.EaseType easeType = (iTween.EaseType)System.Enum.Parse(typeof(iTween.EaseType), name);
            return easeType;
        }
    }
}
