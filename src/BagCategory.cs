/// <summary>
/// Item table Type of drop items.
/// </summary>
public enum BagCategory
{
    DROP = 1,
}
