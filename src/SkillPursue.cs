/// <summary>
/// Four codes, with GetDes mapping each to a localized label.
/// </summary>
public class SkillPursue
{
	public const int A_ER_FA = 1;

	public const int BEI_TA = 2;

	public const int GA_MA = 3;

	public const int LIAN_JI_SHU = 4;

	/// <summary>
	/// Any code outside 1–4, including 0, gives an empty string rather than an error.
	/// </summary>
	public static string GetDes(int type)
	{
		switch (type)
		{
		case 1:
			return LanguageXml.GetLanguage("天元");
		case 2:
			return LanguageXml.GetLanguage("地元");
		case 3:
			return LanguageXml.GetLanguage("人元");
		case 4:
			return LanguageXml.GetLanguage("高连击");
		default:
			return string.Empty;
		}
	}
}
