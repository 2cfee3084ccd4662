//传入ER界面的数据
public class EquipPanelData
{
    public int heroID;
    public EquipNewPanel.EquipPanelFlag page = EquipNewPanel.EquipPanelFlag.CHUAN_DAI;
    /// <summary>
    /// Both fields come from the arguments, so the CHUAN_DAI default of page never survives
    /// construction.
    /// </summary>
    public EquipPanelData(int heroID, EquipNewPanel.EquipPanelFlag page)
    {
        this.heroID = heroID;
        this.page = page;
    }
}
