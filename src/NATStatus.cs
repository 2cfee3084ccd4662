/// <summary>
/// Three outcomes, numbered 0 to 2; the default value is None.
/// </summary>
public enum NATStatus
{
    None,
    Success,
    Failure,
}
