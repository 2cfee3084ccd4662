/// <summary>
/// Map ids of the boss maps (guild boss, privilege boss, ultimate boss), where every player is
/// shown.
/// </summary>
public class BossXml
{
    public const int UnionBossMapId = 504;
    public const int PrivilegeBossMapId = 505;
    public const int UltimateBossMapId = 506;
}
