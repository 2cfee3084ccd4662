/// <summary>
/// A hero as the mountain-villa mode sends it: a full hero record.
/// </summary>
public class ShanZhuangHeroInfo
{
    public HeroInfo hero_info;

    public ShanZhuangHeroInfo(ByteArray data)
    {
        hero_info = new HeroInfo(data);
    }
}
