/// <summary>
/// Explicit values 1 to 17 with gaps, so 10, 13, 14 and 15 name no member.
/// </summary>
public enum TaskConditionType
{
    LevelShangLian = 1,
    TongJiRenWu = 2,
    HeroUpLevel = 3,
    HeroUpQuality = 4,
    HeroUpStar = 5,
    HeroWakeUp = 6,
    HeroUpStrong = 7,
    EquipUpStrong = 8,
    EquipUpGrade = 9,
    zhenYingAward = 11,
    fuben = 12,
    MultiLevelFb = 16,
    IdleReward = 17,

}
