/// <summary>
/// Ten up/down pairs for speed, special and physics attack and defence, numbered 0 to 9.
/// </summary>
public enum AttributeSpriteNameType
{
    SpeedUp,
    SpeedDown,
    SpecialDefUp,
    SpecialDefDown,
    SpecialAtkUp,
    SpecialAtkDown,
    PhysicsAtkUp,
    PhysicsAtkDown,
    PhysicsDefUp,
    PhysicsDefDown,
}
