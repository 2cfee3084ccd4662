/// <summary>
/// Damage category codes from 0 (NONE) to 3 (MIX).
/// </summary>
public class SkillDamageType
{
	public const int NONE = 0;

	public const int PHYSICS = 1;

	public const int MAGIC = 2;

	public const int MIX = 3;
}
