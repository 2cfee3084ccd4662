/// <summary>
/// Target selection codes: 1001–1015 for the caster's team and 2001–2015 for the enemy. The enemy
/// list has no self entry, so each matching pair differs by one in its last digits, such as
/// TEAM_SINGLE_RANDOM 1002 against ENEMY_SINGLE_RANDOM 2001.
/// </summary>
public class SkillTarget
{
	public const int TEAM_SELF = 1001;

	public const int TEAM_SINGLE_RANDOM = 1002;

	public const int TEAM_SINGLE_SELECT = 1003;

	public const int TEAM_HORIZONTAL_SELF = 1004;

	public const int TEAM_HORIZONTAL_RANDOM = 1005;

	public const int TEAM_HORIZONTAL_SELECT = 1006;

	public const int TEAM_VERTICAL_SELF = 1007;

	public const int TEAM_VERTICAL_RANDOM = 1008;

	public const int TEAM_VERTICAL_SELECT = 1009;

	public const int TEAM_LEAST_BLOOD = 1010;

	public const int TEAM_MOST_BLOOD = 1011;

	public const int TEAM_AROUND_RANDOM = 1012;

	public const int TEAM_AROUND_SELECT = 1013;

	public const int TEAM_MULTIPLE_RANDOM = 1014;

	public const int TEAM_MULTIPLE_SELECT = 1015;

	/// <summary>
	/// 2001 also equals SkillTargetType.TEAM_FACE_MULTIPLE and SkillBuff.XUAN_YUN, so a stored code
	/// only has meaning together with the class it came from.
	/// </summary>
	public const int ENEMY_SINGLE_RANDOM = 2001;

	public const int ENEMY_SINGLE_SELECT = 2002;

	public const int ENEMY_HORIZONTAL_SELF = 2003;

	public const int ENEMY_HORIZONTAL_RANDOM = 2004;

	public const int ENEMY_HORIZONTAL_SELECT = 2005;

	public const int ENEMY_VERTICAL_CLOSE = 2006;

	public const int ENEMY_VERTICAL_RANDOM = 2007;

	public const int ENEMY_VERTICAL_SELECT = 2008;

	public const int ENEMY_LEAST_BLOOD = 2009;

	public const int ENEMY_MOST_BLOOD = 2010;

	public const int ENEMY_AROUND_RANDOM = 2011;

	public const int ENEMY_AROUND_SELECT = 2012;

	public const int ENEMY_MULTIPLE_RANDOM = 2013;

	public const int ENEMY_MULTIPLE_SELECT = 2014;

	public const int ENEMY_FACE_TO_FACE_TARGET = 2015;
}
