/// <summary>
/// Request to combine item fragments: the item id; the bag refresh comes back as 6696.
/// </summary>
public class Cmd_6695
{
    public const uint CMD = 6695;
}
