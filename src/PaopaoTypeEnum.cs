/// <summary>
/// Bubble kinds: from the system or from a player.
/// </summary>
public enum PaopaoTypeEnum
{
    PAOPAO_TYPE_SYSTEM = 1,
    PAOPAO_TYPE_PERSON = 2,
}
