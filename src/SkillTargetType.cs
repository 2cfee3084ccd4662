/// <summary>
/// Team target codes numbered without gaps from 2001 to 2028, all TEAM_ names even though
/// SkillTarget uses the same range for enemy codes.
/// </summary>
public class SkillTargetType
{
	public const int TEAM_FACE_MULTIPLE = 2001;

	public const int TEAM_FACE_MULTIPLE_AND_RANDOM = 2002;

	public const int TEAM_FACE_AND_BEHIND = 2003;

	public const int TEAM_FACE_AND_MARK = 2004;

	/// <summary>
	/// Not the same value as SkillTarget.TEAM_SELF (1001), so the two classes' codes cannot be
	/// swapped by name.
	/// </summary>
	public const int TEAM_SELF = 2005;

	public const int TEAM_SELF_AND_RANDOM = 2006;

	public const int TEAM_MULTIPLE_RANDOM = 2007;

	public const int TEAM_RANDOM_BEHIND = 2008;

	public const int TEAM_LEAST_BLOOD = 2009;

	public const int TEAM_LEAST_BLOOD_BEHIND = 2010;

	public const int TEAM_LEAST_BLOOD_MARK = 2011;

	public const int TEAM_MOST_BLOOD = 2012;

	public const int TEAM_MOST_BLOOD_BEHIND = 2013;

	public const int TEAM_MOST_BLOOD_MARK = 2014;

	public const int TEAM_CAST_SKILL_RANDOM = 2015;

	public const int TEAM_CAST_SKILL_BEHIND = 2016;

	public const int TEAM_CAST_SKILL_AND_MARK = 2017;

	public const int TEAM_COLUMN_ONE = 2018;

	public const int TEAM_COLUMN_TWO = 2019;

	public const int TEAM_COLUMN_THREE = 2020;

	public const int TEAM_COLUMN_RANDOM = 2021;

	/// <summary>
	/// The three FORCE codes repeat the names of 2005, 2001 and 2007 with a suffix, as separate
	/// values that a check for the plain code will not match.
	/// </summary>
	public const int TEAM_SELF_FORCE = 2022;

	public const int TEAM_FACE_MULTIPLE_FORCE = 2023;

	public const int TEAM_MULTIPLE_RANDOM_FORCE = 2024;

	public const int TEAM_MARK_MULTIPLE_RANDOM = 2025;

	public const int TEAM_LEAST_BLOOD_COPY = 2026;

	public const int TEAM_LEAST_BLOOD_EXCEPT_COPY = 2027;

	public const int TEAM_DEAD_HERO_MULTIPLE = 2028;
}
