/// <summary>
/// What a secret book grid holds: a whole book or a book page.
/// </summary>
public enum SecretBookType
{
    secretBook,
    secretBookPart,
}
