public class AIPursueType
	{
	/// <summary>
	/// Three distinct pursue type codes, numbered one through three.
	/// </summary>
	public const int PURSUE_A = 1;
	public const int PURSUE_B = 2;
	public const int PURSUE_C = 3;
	}
