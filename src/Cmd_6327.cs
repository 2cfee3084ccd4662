/*
 * Parses a team-bounty message in which assigning TaskID has side effects. Any id above 0 loads
 * the task config and stores it on TaskManager. When the hero model is in a team, the setter also
 * derives the average level and instance id and fires TASK_MONSTER.
 */
using UnityEngine;

public class Cmd_6327 
{
    private int taskID;

    public int teamWantedLastNum;
    public int totalNum;
    public TaskConf taskConf;
    public int averageLevel;
    public int fubenID; 
    public Cmd_6327(ByteArray data)
    {
        // This assignment goes through the setter, so the event fires inside the constructor,
        // before teamWantedLastNum and totalNum are read; listeners still see those as 0.
        TaskID = (int)data.ReadUnsignedInt();
        teamWantedLastNum = (int)data.ReadUnsignedInt();
        totalNum = (int)data.ReadUnsignedInt();
    }

    public int TaskID
    {
        get { return taskID; }
        set
        {
            taskID = value;
            if (TaskID > 0)
            {
                taskConf = ConfigManager.Instance.getTaskByID(TaskID);
                TaskManager.Instance.currentTeamWantedTaskConf = taskConf;

                if (PlayerManager.Instance.HeroModel.IsInTeam)
                {
                    averageLevel = 0;//队伍平均等级
                    for (int i = 0; i < TeamManager.Instance.MyTeamInfo.member_list.Count; i++) 
                    {
                        averageLevel += (int)TeamManager.Instance.MyTeamInfo.member_list[i].level;
                    }
                    // Integer average: levels 35 and 42 give 77 / 2 = 38. An empty member list
                    // would throw on this division.
                    averageLevel /= TeamManager.Instance.MyTeamInfo.member_list.Count;

                    fubenID = ConfigManager.Instance.getCurrentPlayerLevelFubenID(taskConf.monsterID, averageLevel);

                    TaskManager.DispatchEvent(new TaskEvent("TASK_MONSTER", null, TaskID));

                }
            }
        }
    }

    /// <summary>
    /// Swaps the third digit of the monster id for averageLevel / 10 - 1. Id 10523 at level 38
    /// gives offset 2, then "1023", then 10223. Below level 10 the offset -1 inserts a "-" and
    /// int.Parse throws.
    /// </summary>
    private int getMonesterID()
    {
        int monsterID = taskConf.monsterID;

        string monsterTempID = monsterID.ToString();

        int levelOffset = averageLevel / 10 - 1;

        string monsterDeleteChar = monsterTempID.Remove(2, 1);

        string monsterIDNew = monsterDeleteChar.Insert(2, levelOffset.ToString());

        return int.Parse(monsterIDNew);
    }
}
