/// <summary>
/// Card type ids as the server sends them; MONTH and MONTH_HK are treated alike everywhere in the
/// panel.
/// </summary>
public class VipCardType
{
    /// <summary>
    /// 月卡
    /// </summary>
    public const uint MONTH = 201;
    /// <summary>
    /// 年卡
    /// </summary>
    public const uint YEAR = 202;
    /// <summary>
    /// 越南月卡
    /// </summary>
    public const uint MONTH_HK = 204;
}
