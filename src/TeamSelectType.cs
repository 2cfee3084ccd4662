/// <summary>
/// Kind of team search: any team, or one of the given level range.
/// </summary>
public enum TeamSelectType
{
    TEATE_TYPE_Normal = 0,
    TEATE_TYPE_Specail = 1,
}
