/// <summary>
/// Task table stepType: what a task step asks for. 1 is a dialogue step and 29 is handled by
/// number in TaskManager.
/// </summary>
public enum TASK_STEPTYPE
{
    P_CopyExit = 2,             // clear a dungeon
    P_NpcmonsterKill = 3,
    P_missionWorkComplete = 4,
    P_CopyXsec = 5,
    P_XsecCollect = 6,
    P_player_LV = 7,
    P_phantomRefining = 8,
    P_playerMonsterKill = 9,
    P_playerCollect = 10,
    P_yellowpackComplete = 11,
    P_PKhave = 12,
    P_phantomComposite = 13,
    P_Guide_Reverse = 14,
    Client_Enterscene = 15,
    Client_Collect = 16,
    CAMP_BUILD_TASK = 17,
    VOCATION_GRADE = 18,
    P_timeRecovery = 19,
    P_monsterKill = 30,         // kill monsters in the field
}
