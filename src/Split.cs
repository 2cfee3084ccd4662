/// <summary>
/// Shared separator arrays for string.Split, one char each: '-', ',', ';', ':', '|', '#', '/' and
/// '_'. They are static fields, so a change to an element shows for every user.
/// </summary>
public class Split
{
	public static char[] SPLIT_1 = new char[]
	{
		'-'
	};

	public static char[] SPLIT_2 = new char[]
	{
		','
	};

	public static char[] SPLIT_3 = new char[]
	{
		';'
	};

	public static char[] SPLIT_4 = new char[]
	{
		':'
	};

	public static char[] SPLIT_5 = new char[]
	{
		'|'
	};

	public static char[] SPLIT_6 = new char[]
	{
		'#'
	};

	public static char[] SPLIT_7 = new char[]
	{
		'/'
	};

	public static char[] SPLIT_UNDERLINE = new char[]
	{
		'_'
	};
}
