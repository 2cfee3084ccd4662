/// <summary>
/// What a sell-book reply was about: a book or a book page.
/// </summary>
public enum SellType
{
    TYPE_SELL_BOOKINFO = 1,
    TYPE_SELL_BOOKLEAF = 2,
}
