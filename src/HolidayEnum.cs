/// <summary>
/// Holiday activity functions; SALEFUN is the discount sale.
/// </summary>
public enum HolidayEnum
{
    SALEFUN = 1,
}
