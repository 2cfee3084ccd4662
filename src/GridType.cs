/// <summary>
/// Six grid modes, numbered implicitly from 0 (Normal) to 5 (Replay).
/// </summary>
public enum GridType
{
    Normal,
    Normal_BossGod,
    Normal_CSPK,
    Preview,
    Fight,
    Replay,
}
