/// <summary>
/// Four mask states, numbered 0 (Opened) to 3 (None); the default value is Opened.
/// </summary>
public enum UIMaskType
{
    Opened,
    OpenComplete,
    Closed,
    None,
}
