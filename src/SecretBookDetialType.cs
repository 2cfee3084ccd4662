/// <summary>
/// How the secret book detail opens: a book in the bag, the installed one, or both side by side.
/// </summary>
public enum SecretBookDetialType
{
    IN_BAG,
    INSTALL,
    COMPARE,
    COMPARE_LEFT,
    COMPARE_RIGHT,
}
