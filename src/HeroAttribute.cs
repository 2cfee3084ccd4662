/// <summary>
/// Numbers hero attributes and turns them into display text by passing fixed Chinese keys to
/// LanguageXml.GetLanguage. GetDes and GetXiulianPropDes switch on the constants below, but
/// GetPropDes switches on its own raw 1 to 10 numbering, so the same number can name different
/// stats in different methods. Each method returns an empty string for numbers it does not handle.
/// </summary>
public class HeroAttribute {
    
    /// <summary>
    /// Ids 1 to 12; GetDes covers all of them, GetXiulianPropDes only ATK through BLOOD.
    /// </summary>
    public const int ATK = 1;
    public const int MAGIC_ATK = 2;
    public const int DEF = 3;
    public const int MAGIC_DEF = 4;
    public const int BLOOD = 5;
    public const int SPEED = 6;
    public const int PURSUE = 7;
    public const int CRITICAL = 8;
    public const int CRITICAL_ADD = 9;
    public const int CONTROL = 10;
    public const int HIT = 11;
    public const int DODGE = 12;

    /// <summary>
    /// Returns the translated short stat name; for example SPEED (6) looks up the key for speed.
    /// </summary>
    public static string GetDes(int attribute)
    {
        switch (attribute)
        {
            case HeroAttribute.ATK:
                return LanguageXml.GetLanguage("外攻");
            case HeroAttribute.MAGIC_ATK:
                return LanguageXml.GetLanguage("内攻");
            case HeroAttribute.DEF:
                return LanguageXml.GetLanguage("外防");
            case HeroAttribute.MAGIC_DEF:
                return LanguageXml.GetLanguage("内防");
            case HeroAttribute.BLOOD:
                return LanguageXml.GetLanguage("生命");
            case HeroAttribute.SPEED:
                return LanguageXml.GetLanguage("速度");
            case HeroAttribute.PURSUE:
                return LanguageXml.GetLanguage("追击");
            case HeroAttribute.CRITICAL:
                return LanguageXml.GetLanguage("暴击");
            case HeroAttribute.CRITICAL_ADD:
                return LanguageXml.GetLanguage("暴伤");
            case HeroAttribute.CONTROL:
                return LanguageXml.GetLanguage("控制");
            case HeroAttribute.HIT:
                return LanguageXml.GetLanguage("命中");
            case HeroAttribute.DODGE:
                return LanguageXml.GetLanguage("闪避");
        }

        // Reached for 0, negatives and anything above 12.
        return string.Empty;
    }

    /// <summary>
    /// Uses a separate 1 to 10 scale instead of the constants: here 1 is the battle life cap and 8
    /// the speed text, while the constants give BLOOD as 5 and SPEED as 6.
    /// </summary>
    public static string GetPropDes(int attribute)
    {
        switch (attribute)
        {
            case 1:
                return LanguageXml.GetLanguage("战斗中的生命上限");
            case 2:
                return LanguageXml.GetLanguage("对目标造成外攻伤害的上限");
            case 3:
                return LanguageXml.GetLanguage("降低对自己的外攻伤害");
            case 4:
                return LanguageXml.GetLanguage("对目标造成内攻伤害的上限");
            case 5:
                return LanguageXml.GetLanguage("降低对自己的内攻伤害");
            case 6:
                return LanguageXml.GetLanguage("提高暴击的概率/降低对自己暴击的概率");
            case 7:
                return LanguageXml.GetLanguage("提高暴击伤害的数量/降低对自己暴击伤害的数量");
            case 8:
                return LanguageXml.GetLanguage("提高行动速度");
            case 9:
                return LanguageXml.GetLanguage("提高普通攻击追击率/降低对自己普通攻击的追击率");
            case 10:
                return LanguageXml.GetLanguage("提高对敌方控制成功的概率/降低自己被控制的概率");
        } 
        // Numbers outside 1 to 10 get an empty description.
        return string.Empty;
    }
    /// <summary>
    /// Training text exists only for the five base stats; SPEED and later ids fall through to the
    /// empty string.
    /// </summary>
    public static string GetXiulianPropDes(int attribute)
    {
        switch (attribute)
        {
            case HeroAttribute.ATK:
                return LanguageXml.GetLanguage("增加侠客造成外攻伤害的上限");
            case HeroAttribute.MAGIC_ATK:
                return LanguageXml.GetLanguage("增加侠客造成内攻伤害的上限");
            case HeroAttribute.DEF:
                return LanguageXml.GetLanguage("降低侠客受到的外攻伤害");
            case HeroAttribute.MAGIC_DEF:
                return LanguageXml.GetLanguage("降低侠客受到的内攻伤害");
            case HeroAttribute.BLOOD:
                return LanguageXml.GetLanguage("增加侠客生命上限");
        }

        return string.Empty;
    }
}
