/// <summary>
/// Kind of a hero's extra attribute (hero table), by number.
/// </summary>
public enum SingleExAttributeType
{
    NONE = 0,
}
