/// <summary>
/// Store row kinds; ALL_IS_DISCOUNT rows have no total purchase limit.
/// </summary>
public enum StoreSpecialKind
{
    NORMAL = 0,
    ALL_IS_DISCOUNT = 1,
}
