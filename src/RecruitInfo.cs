/// <summary>
/// One entry of a recruit: a hero id, an item id and an amount.
/// </summary>
public class RecruitInfo
{
    //侠客的id
    public int heroId;
    //道具id
    public int itemId;
    //数量
    public int count;
}
