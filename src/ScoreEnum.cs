/// <summary>
/// Holds two enums of explicit activity numbers: ActiveEnum has one member, and ActiveIDEnum runs
/// from 101 to 120 with 108 skipped.
/// </summary>
public enum ActiveEnum
{
    WORLD_BOSS = 1,
}

public enum ActiveIDEnum
{
    wuJueMiZang = 101,
    youLingShanZhuang = 102,
    menPaiShiLian = 103,
    tongJiRenWu = 104,
    ziJinZhiDian = 105,
    piPeiSai = 106,
    zhenYingZhan = 107,
    menPaiYaBiao = 109,
    menPaiJieBiao = 110,
    lingQuTiLi = 111,
    dianShiChengJin = 112,
    jiuSeCaiQi = 113,
    yaoQianShu = 114,
    zhenYingJuYi = 115,
    teamFuben = 116,
    gangWar = 117,
    zuDuiTongJi = 118,
    waiDiLaiXi = 119,
    dongYingRuQin = 120,
}
