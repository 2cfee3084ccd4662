/// <summary>
/// Fragments combined: the body holds the item id (ItemBagPanel reads it).
/// </summary>
public class Cmd_6696
{
    public const uint CMD = 6696;
}
