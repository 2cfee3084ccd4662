/*
 * Maps small integer codes to display values: a tier level to a localized text via LanguageXml,
 * and a quality or rank to a fixed RGB color with components divided by 255.
 */
using UnityEngine;

public class StringDesUtil
{
    /// <summary>
    /// Levels 0 to 5 each pick a fixed key for LanguageXml.GetLanguage; any other level, including
    /// negatives, uses the default key.
    /// </summary>
    public static string GetLevelDes(int level)
    {
        switch (level)
        {
            case 0:
                return LanguageXml.GetLanguage("英勇青铜");
            case 1:
                return LanguageXml.GetLanguage("不屈白银");
            case 2:
                return LanguageXml.GetLanguage("荣耀黄金");
            case 3:
                return LanguageXml.GetLanguage("华贵铂金");
            case 4:
                return LanguageXml.GetLanguage("璀璨钻石");
            case 5:
                return LanguageXml.GetLanguage("最强王者");
            default:
                return LanguageXml.GetLanguage("英勇黄铜");
        }
    }

    public static Color GetTitleNameColor(int quality)
    {
        switch (quality)
        {
            // Quality 1 and every unlisted quality return the same color; for example, quality 2
            // gives (1, 246/255 ≈ 0.965, 0).
            case 1:
                return new Color(13/255f, 192/255f, 225/255f);
            case 2:
                return new Color(1, 246/255f, 0);
            case 3:
                return new Color(111/255f, 239/255f, 100/255f);
            case 4:
                return new Color(219/255f, 111/255f, 1);
            case 5:
                return new Color(1, 65/255f, 65/255f);

            default:
                return new Color(13/255f, 192/255f, 225/255f);
        }
    }

    public static Color GetWorldBossLabelColor(uint rank = 0)
    {
        // The default rank of 0 falls to the default color; ranks 1 to 4 keep red at 1 while green
        // rises from 24 to 247.
        switch (rank)
        {
            case 1:
                return new Color(1, 24/255f, 0/255f);
            case 2:
                return new Color(1, 114/255f, 0/255f);
            case 3:
                return new Color(1, 187/255f, 0/255f);
            case 4:
                return new Color(1, 247/255f, 153/255f);
            default:
                return new Color(0, 1, 33/255f);
        }
    }
}
