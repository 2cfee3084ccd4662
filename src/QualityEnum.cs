/// <summary>
/// Hero quality values by colour; White is the lowest.
/// </summary>
public enum QualityEnum
{
    White = 0,
}
