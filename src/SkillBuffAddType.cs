/// <summary>
/// Codes 0, 1 and 2; NO_ADD gets 0 as the int default, and none are const.
/// </summary>
public class SkillBuffAddType
{
	public static int NO_ADD;
	public static int ADD = 1;
	public static int OWN_ADD = 2;
}
