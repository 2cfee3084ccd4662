/// <summary>
/// Maps a raw hero quality number onto tiers: 1 on its own, then bands of four (2-5, 6-9, 10-13,
/// 14-17), then 18 and above. GetQualityType gives the tier from 1 to 6, GetQualityLevel the step
/// inside its band, and GetQualityName joins the tier's colour word with that step and colours it
/// through QualityColor.GetColorText. Quality 0 or below falls outside every band.
/// </summary>
public class HeroQuality {
	/// <summary>
	/// Returns 0 for quality below 1; for example 11 lies in 10-13 and gives tier 4.
	/// </summary>
	public static int GetQualityType(int quality)
    {
        if (quality == 1) {
            return 1;
        } else if (quality >= 2 && quality <= 5) {
            return 2;
        } else if (quality >= 6 && quality <= 9) {
            return 3;
        } else if (quality >= 10 && quality <= 13) {
            return 4;
        } else if (quality >= 14 && quality <= 17) {
            return 5;
        } else if (quality >= 18) {
            return 6;
        }
        return 0;
    }

    /// <summary>
    /// Tiers 5 and 6 share tips_ss, and out-of-range input falls back to the lowest sprite, tips_c.
    /// </summary>
    public static string GetQualitySpriteName(int quality)
    {
        if (quality == 1) {
            return "tips_c";
        } else if (quality >= 2 && quality <= 5) {
            return "tips_b";
        } else if (quality >= 6 && quality <= 9) {
            return "tips_a";
        } else if (quality >= 10 && quality <= 13) {
            return "tips_s";
        } else if (quality >= 14 && quality <= 17) {
            return "tips_ss";
        } else if (quality >= 18) {
            return "tips_ss";
        }
        return "tips_c";
    }
    
    /// <summary>
    /// Offset from the start of the band, 0 to 3 in the middle bands; from 18 upward it keeps
    /// growing, so 21 yields 3 and 25 yields 7.
    /// </summary>
    public static int GetQualityLevel(int quality)
    {
        if (quality == 1) {
            return quality - 1;
        } else if (quality >= 2 && quality <= 5) {
            return quality - 2;
        } else if (quality >= 6 && quality <= 9) {
            return quality - 6;
        } else if (quality >= 10 && quality <= 13) {
            return quality - 10;
        } else if (quality >= 14 && quality <= 17) {
            return quality - 14;
        } else if (quality >= 18) {
            return quality - 18;
        }
        return 0;
    }
    
    /// <summary>
    /// Picks the translated colour word for the tier; non-positive quality yields an empty string.
    /// </summary>
    public static string GetNameByQuality(int quality)
    {
        if (quality == 1) {
            return LanguageXml.GetLanguage("绿");
        } else if (quality >= 2 && quality <= 5) {
            return LanguageXml.GetLanguage("蓝");
        } else if (quality >= 6 && quality <= 9) {
            return LanguageXml.GetLanguage("紫");
        } else if (quality >= 10 && quality <= 13) {
            return LanguageXml.GetLanguage("金");
        } else if (quality >= 14 && quality <= 17) {
            return LanguageXml.GetLanguage("橙");
        } else if (quality >= 18) {
            return LanguageXml.GetLanguage("红");
        }
        return string.Empty;
    }

    /// <summary>
    /// For quality 7 the tier is 3 and the step 1, so the name becomes the purple word plus "+1"
    /// wrapped in [db00da]...[-]; a step of 0 adds no suffix.
    /// </summary>
    public static string GetQualityName(int quality)
    {
        string name = GetNameByQuality(quality);
        int level = GetQualityLevel(quality);
        if (level > 0)
            name += "+" + level;
        return QualityColor.GetColorText(name, GetQualityType(quality));
    }
}
