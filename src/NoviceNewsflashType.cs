/// <summary>
/// Hex values 1 to 4, then 100 to 102 (0x64 to 0x66).
/// </summary>
public enum NoviceNewsflashType
{
    Active = 0x1,
    Award = 0x2,
    BossGod = 0x3,
    Boss = 0x4,

    Level = 0x64,
    Task = 0x65,
    VIP = 0x66,
}
