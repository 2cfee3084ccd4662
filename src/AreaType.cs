/// <summary>
/// Three areas, numbered implicitly from 0 (Area1) to 2 (Area3).
/// </summary>
public enum AreaType
{
    Area1,
    Area2,
    Area3,
}
