/// <summary>
/// Holds the flags and integer amounts that describe one attack's result; every field starts at its
/// default.
/// </summary>
public class AIAttackInfo
{
	public bool IsDodge;
	public bool IsCritical;
	public bool IsAvoidHurt;
	public bool IsAvoidMagicAtk;
	public bool IsAvoidAtk;
	public int Vampire;
	public int RebackValue;
	public int Value;
	
	public AIAttackInfo ()
	{
		
	}
}
