/// <summary>
/// Fourteen values, numbered implicitly from 0 (None) to 13 (Zongzhang).
/// </summary>
public enum MenpaiID
{
    None,
    Shanglong,
    Jinyazi,
    Lanfeng,
    Tiandao,
    Qidi,
    Miaozhu,
    Feiyu,
    Heilong,
    Qianmu,
    Xuanchi,
    Meirenyu,
    Diyu,
    Zongzhang,
}
