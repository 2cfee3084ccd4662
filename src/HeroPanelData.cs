/// <summary>
/// Holds a hero ID and the HeroPanelTag tab to open for it.
/// </summary>
public class HeroPanelData
{
    public int heroID;//查看的侠客ID号
    public HeroPanelTag tag = HeroPanelTag.SHENG_JI;//标签页

    public HeroPanelData(int heroID , HeroPanelTag tag)
    {
        this.heroID = heroID;
        this.tag = tag;
    }
}
