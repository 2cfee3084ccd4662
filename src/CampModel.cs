/// <summary>
/// The camp screen's data: the player's camp, its standing and the owners of the two camps.
/// </summary>
public class CampModel
{
    public int campId;
    public bool isCamp;
    public int zhangong;
    public int guanwei;
    public int coins;
    public int leftChangeCampTime;
    public int totalGuidCount;
    public string erenguOwnerName = string.Empty;
    public int erenguOwnerSex;
    public string wulinmengOwnerName = string.Empty;
    public int wulinmengOwnerSex;

    public CampModel()
    {
    }
}
