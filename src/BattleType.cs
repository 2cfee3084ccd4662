/// <summary>
/// Battle kinds: server-run ones as BattlePVPManager.PvpType values, local ones as enemy types.
/// </summary>
public class BattleType
{
    public const int BATTLE_PVP_TEAM_FUBEN = (int)PvpTypeEnum.ONLINE_PVE_TEAM_TASK;
    public const int BATTLE_DONGYING_PVP = (int)PvpTypeEnum.ONLINE_PVE_DY_ELITE;
    public const int BATTLE_ALONE_DONGYING_PVP = (int)PvpTypeEnum.ONLINE_PVE_DY_BOSS;
    public const int TASK_FUBEN = 1;
    public const int KTPVEType = 1;
}
