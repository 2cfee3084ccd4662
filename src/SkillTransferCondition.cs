/// <summary>
/// Condition codes, with 0 for none and 1 to 5 as plainly numbered conditions.
/// </summary>
public class SkillTransferCondition
{
	public const int CONDITION_NONE = 0;

	public const int CONDITION_ONE = 1;

	public const int CONDITION_TWO = 2;

	public const int CONDITION_THREE = 3;

	public const int CONDITION_FOUR = 4;

	public const int CONDITION_FIVE = 5;
}
