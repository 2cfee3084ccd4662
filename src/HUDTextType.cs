/// <summary>
/// Three HUD text kinds, numbered implicitly from 0 (Damage) to 2 (Level).
/// </summary>
public enum HUDTextType
{
    Damage,
    Healing,
    Level,
}
