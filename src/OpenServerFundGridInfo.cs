/// <summary>
/// One row's data. The type field selects which of the two configs applies.
/// </summary>
public class OpenServerFundGridInfo
{
    public OpenServerFundType type;
    public int state;
    public int index;
    public OpenServerFundConf openServerFundConf;
    public OpenServerWelfareConf openServerWelfareConf;
}
