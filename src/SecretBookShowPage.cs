/// <summary>
/// Tabs of the secret book screen, in tab order (the value indexes the tab buttons).
/// </summary>
public enum SecretBookShowPage
{
    UNDERSTAND = 0,
    BREAKTHROUGH = 1,
    REWRITE = 2,
}
