/// <summary>
/// Numeric codes 0 to 3 stand for daily or seven-day experience and resource recovery.
/// GetRecoveryName maps each code to its localized name and any other code to an empty string.
/// </summary>
public class RecoveryType
{
    public const uint YERSTER_DAY_EXP = 0u;

    public const uint YERSTER_DAY_RES = 1u;

    public const uint SEVEN_DAYS_EXP = 2u;

    public const uint SEVEN_DAYS_RES = 3u;

    public static string GetRecoveryName(uint type)
    {
        switch (type)
        {
            case YERSTER_DAY_EXP:
                return LanguageXml.GetLanguage("日常经验找回");
            case YERSTER_DAY_RES:
                return LanguageXml.GetLanguage("日常资源找回");
            case SEVEN_DAYS_EXP:
                return LanguageXml.GetLanguage("七日经验找回");
            case SEVEN_DAYS_RES:
                return LanguageXml.GetLanguage("七日资源找回");
        }

        return string.Empty;
    }
}
