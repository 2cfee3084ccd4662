/// <summary>
/// Two item kinds with explicit values 3001 and 4001; other integers name no member.
/// </summary>
public enum BaseItemType
{
    zhuangbei = 3001,
    baoshi = 4001,
}
