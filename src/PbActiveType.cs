/// <summary>
/// Function bubble kinds (ActiveTypeEnum.ACTIVE_TYPE_FUNC and the four after it).
/// </summary>
public enum PbActiveType
{
    ACTIVE_REFRESH_MOTIVATE_TASK = (int)ActiveTypeEnum.ACTIVE_TYPE_FUNC,
    ACTIVE_INTENSIFY = (int)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 1,
    ACTIVE_STONE = (int)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 2,
    ACTIVE_UPGRADE_MATERIALS = (int)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 3,
    ACTIVE_PRACTICE = (int)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 4,
}
