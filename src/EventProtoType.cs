/// <summary>
/// Command id of the sell-item request.
/// </summary>
public enum EventProtoType
{
    SALE_ITEM_REQ = 6152,
}
