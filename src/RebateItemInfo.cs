/// <summary>
/// One rebate tier read from config: its id, recharge amount and rebate value.
/// </summary>
public class RebateItemInfo
{
    public int id;
    public int recharge;
    public int rebate;
    public RebateItemInfo()
    {

    }
}
