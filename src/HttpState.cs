/// <summary>
/// Declares no members, so every value, including the default 0, is unnamed.
/// </summary>
public enum HttpState
{
}
