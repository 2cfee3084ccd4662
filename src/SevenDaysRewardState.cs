/// <summary>
/// Task status codes: go (0), claimable (1), claimed (2).
/// </summary>
public class SevenDaysRewardState
{
	public const int NO = 0;

	public const int GET = 1;

	public const int GETTED = 2;
}
