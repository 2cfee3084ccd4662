/// <summary>
/// Buff trigger condition codes. The xx percentages come from the buff's effect condition value.
/// </summary>
public class BuffEffectConditionConst{
    /// 没有条件
    public const int CONDITION_NONE = 0;

    /// 外功大于内功 xx%就增加此效果值
    public const int CONDITION_ONE = 1;

    /// 内功大于外功 xx%就增加此效果值
    public const int CONDITION_TWO = 2;

    /// 当前拥有xx%以上的怒气，就增加此效果值
    public const int CONDITION_THREE = 3;

    /// 当前所有护盾值的总和除以自身最大生命值大于xx%，xx为效果条件
    public const int CONDITION_FOUR = 4;

    /// 生命百分数
    /// 当自己血量大于xx%的时候。增加此效果值
    public const int CONDITION_FIVE = 5;

    /// 生命百分数
    /// 当自己血量小于xx%的时候。增加此效果值
    public const int CONDITION_SIX = 6;

    /// 当自己是独行侠的时候 + effectValue + effectValue%属性 不去
    public const int CONDITION_SEVEN = 7;

    /// 当自己队伍有替补的时候 + effectValue + effectValue%属性
    public const int CONDITION_EIGHT = 8;

    /// 我方有XX状态存在时，BUFF生效
    public const int CONDITION_NINE = 9;

    /// 我方被施展XX状态时，BUFF生效
    public const int CONDITION_TEN = 10;

    /// 药神被侠客使用时 + effectValue%最大生命
    public const int CONDITION_ELEVEN = 11;
    /// <summary>
    /// 根据当前装备的侠客数量增加效果 条件12
    /// </summary>
    public const int CONDITION_TWELVE = 12;
}
